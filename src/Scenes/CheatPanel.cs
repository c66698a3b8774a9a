using UnityEngine;
using UnityEngine.UI;

// The main menu's cheat panel (MainMenu.cheatPanel): a field for each value BoostComponent writes; finishing an
// edit calls BoostComponent.componentValueChanged, which saves.
public static class CheatPanel
{
    public static GameObject Build(Transform parent)
    {
        GameObject panel = Prefabs.Child("CheatPanel", parent, typeof(RectTransform));
        foreach (string component in new[] { "levelReached", "cloverGold", "SPINS" })
        {
            GameObject field = Prefabs.Child(component, panel.transform, typeof(RectTransform), typeof(InputField));
            BoostComponent boost = field.AddComponent<BoostComponent>();
            boost.component = component;
            field.GetComponent<InputField>().onEndEdit.AddListener(text => boost.componentValueChanged());
        }
        panel.SetActive(false);
        return panel;
    }
}
