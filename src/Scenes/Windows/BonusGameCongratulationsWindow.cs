using UnityEngine;

// The prize window of the like-us reward (LikeUsInitializer adds LikeUsPrizeWindowController to "Controller"):
// headline and prize text in "Inline", headline frame, character, prize picture and the collect button in "Outline".
public static partial class WindowPrefabs
{
    public static GameObject BonusGameCongratulationsWindow(Window window)
    {
        window.Size = WindowSize.Big;
        GameObject go = new GameObject("BonusGameCongratulationsWindow");
        Transform inline = Prefabs.Child("Inline", go.transform).transform;
        Transform outline = Prefabs.Child("Outline", go.transform).transform;
        Prefabs.Child("Controller", go.transform);

        Prefabs.Child("HeadlineText", inline, typeof(TextMesh));
        Prefabs.Child("prizeDescription", inline, typeof(TextMesh));
        Prefabs.Child("HeadlineImage", outline, typeof(SpriteRenderer));
        Prefabs.Child("Character", outline, typeof(SpriteRenderer));
        Prefabs.Child("PrizeImage", outline, typeof(SpriteRenderer));

        GameObject collect = Prefabs.Child("CollectButton", outline);
        Transform path = collect.transform;
        foreach (string name in new[] { "SkeletonUtility-Root", "root", "window_bn", "Button", "Button" })
            path = Prefabs.Child(name, path).transform;
        path.gameObject.AddComponent<UnityEngine.UI.Button>();
        return go;
    }
}
