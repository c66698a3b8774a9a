/*
 * Shows a translated string on this object's TextMesh or UI Text when
 * TOTButtonsController.InitializeTexts fires. If the flag is true it uses firstTimeKey's text, or
 * blank text for None; otherwise it uses the inherited key.
 */
using UnityEngine;

public class BonusGameKeyspace : LocalisationKeyspace<BonusGameKeys> {

    public BonusGameKeys firstTimeKey;

    void Awake() {
        TOTButtonsController.InitializeTexts += setText;
    }

    void Start() {
    }

    private void setText(bool firstTime) {
        if (firstTime) {
            // None clears the component instead of looking up a key named "None".
            if (firstTimeKey == BonusGameKeys.None) {
                setBonusGameStringToComponent(string.Empty);
            } else {
                setBonusGameStringToComponent(LocalisationController.getStringForCurrentLanguage(firstTimeKey.ToString()));
            }
        } else {
            setStringToComponent();
        }
    }

    /// <summary>
    /// Returns as soon as a TextMesh is set, so UI Text is only read when no TextMesh exists.
    /// </summary>
    private void setBonusGameStringToComponent(string str) {
        TextMesh textMesh = GetComponent<TextMesh>();
        if (textMesh != null) {
            textMesh.text = str;
            return;
        }

        // continue: try with UI Text
        UnityEngine.UI.Text text = GetComponent<UnityEngine.UI.Text>();
        if (text != null) {
            text.text = str;
        } else {
            Debug.LogError("No Text nor TextMesh component on gameObject " + gameObject.name);
        }
    }
}
