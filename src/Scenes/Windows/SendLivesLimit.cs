using UnityEngine;

// Told after sending lives when some friends already got one from the player in the last 24 hours.
public static partial class WindowPrefabs
{
    public static GameObject SendLivesLimit(Window window)
    {
        window.Size = WindowSize.Small;
        return InfoContent("SendLivesLimit", "You can send one life to each friend once a day.");
    }

    // A window content holding only a message in "Inline".
    static GameObject InfoContent(string name, string text)
    {
        GameObject go = new GameObject(name);
        Transform inline = Prefabs.Child("Inline", go.transform).transform;
        Prefabs.Child("InfoText", inline, typeof(TextMesh)).GetComponent<TextMesh>().text = text;
        return go;
    }
}
