using UnityEngine;

// The first-visit popup for players not logged in: free coins await those who connect with Facebook.
public static partial class WindowPrefabs
{
    public static GameObject FreeCoinsAwait(Window window)
    {
        window.TitleKey = GeneralKeys.General_CloverCash.ToString();
        GameObject go = new GameObject("FreeCoinsAwait");
        GameObject inline = Prefabs.Child("Inline", go.transform);
        Prefabs.Child("Coins", inline.transform, typeof(SpriteRenderer));
        Prefabs.Child("ConnectText", inline.transform, typeof(TextMesh)).AddComponent<GeneralKeyspace>().key = GeneralKeys.General_Connect;
        Prefabs.Animated(Prefabs.Child("Twitchy", Prefabs.Child("Outline", go.transform).transform), "Intro", "Outro");
        return go;
    }
}
