using UnityEngine;

// Told when the ad network has no video to show.
public static partial class WindowPrefabs
{
    public static GameObject NoVideoAvailable(Window window)
    {
        window.Size = WindowSize.Small;
        return InfoContent("NoVideoAvailable", "No video is available right now. Please try again later.");
    }
}
