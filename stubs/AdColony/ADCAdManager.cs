// Stand-in for AdColony's ADCAdManager helper (video ads): plays the zone's video at once and reports it watched.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ADCAdManager : MonoBehaviour
{
    // Zone keys of the videos played (and watched to the end), in order.
    public static readonly List<string> VideosWatched = new List<string>();

    // Whether the ad network has a video to play (a run can say it has none).
    public static bool VideoAvailable = true;

    // Told the zone key when its video was watched to the end, or when there was no video to play.
    public static event Action<string> OnVideoWatched;
    public static event Action<string> OnVideoNotAvailable;

    public static void ShowVideoAdByZoneKey(string zoneKey, bool showPopUpBeforeAd, bool showPopUpAfterAd)
    {
        if (!VideoAvailable)
        {
            Debug.Log("[AdColony] no video ad available for zone '" + zoneKey + "'");
            if (OnVideoNotAvailable != null) OnVideoNotAvailable(zoneKey);
            return;
        }
        VideosWatched.Add(zoneKey);
        Debug.Log("[AdColony] video ad for zone '" + zoneKey + "' played and watched");
        if (OnVideoWatched != null) OnVideoWatched(zoneKey);
    }
}
