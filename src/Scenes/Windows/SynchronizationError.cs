using UnityEngine;

// The message that the progress could not be synchronised with the server (MainMenu on play, GameStateSaver after the retries).
public static partial class WindowPrefabs
{
    public static GameObject SynchronizationError()
    {
        GameObject go = new GameObject("SynchronizationError");
        GameObject inline = Prefabs.Child("Inline", go.transform);
        Prefabs.Child("InfoText", inline.transform, typeof(TextMesh)).GetComponent<TextMesh>().text = "Your progress could not be synchronised. Check your connection and try again.";
        return go;
    }
}
