using UnityEngine;

// The "log in with Facebook first" message (InfoWindow) that the map, the ramp window and the pre-start instantiate.
public static partial class WindowPrefabs
{
    public static GameObject DisconnectedFromFB()
    {
        GameObject go = new GameObject("DisconnectedFromFB");
        go.AddComponent<RectTransform>();
        go.AddComponent<AnimationGroup>();
        InfoWindow window = go.AddComponent<InfoWindow>();
        Prefabs.Animated(Prefabs.Child("Window_Small", go.transform), "Intro", "Outro");
        Prefabs.Child("InfoText", go.transform, typeof(TextMesh)).GetComponent<TextMesh>().text = "Connect to Facebook to play with your friends.";
        Prefabs.Button(Prefabs.Child("CloseButton", go.transform), window.XButton);
        return go;
    }
}
