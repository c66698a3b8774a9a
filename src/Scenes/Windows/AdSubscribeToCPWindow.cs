using UnityEngine;

// The after-level invitation to subscribe (shown until the player has subscribed).
public static partial class WindowPrefabs
{
    public static GameObject AdSubscribeToCPWindow(Window window)
    {
        window.Size = WindowSize.Small;
        GameObject go = InfoContent("AdSubscribeToCPWindow", "Subscribe to our news and never miss a new level!");
        Prefabs.Animated(Prefabs.Child("Kangaroo", Prefabs.Child("Outline", go.transform).transform), "Intro", "Outro");
        return go;
    }
}
