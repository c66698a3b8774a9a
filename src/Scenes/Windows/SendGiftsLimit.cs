using UnityEngine;

// Told after sending gifts when some friends already got one from the player in the last 24 hours.
public static partial class WindowPrefabs
{
    public static GameObject SendGiftsLimit(Window window)
    {
        window.Size = WindowSize.Small;
        return InfoContent("SendGiftsLimit", "You can send one gift to each friend once a day.");
    }
}
