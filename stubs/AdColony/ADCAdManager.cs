// Stand-in for AdColony's ADCAdManager helper (video ads): plays the zone's video at once and reports it watched.
using System.Collections.Generic;
using UnityEngine;

public class ADCAdManager : MonoBehaviour
{
    // Zone keys of the videos played (and watched to the end), in order.
    public static readonly List<string> VideosWatched = new List<string>();

    public static void ShowVideoAdByZoneKey(string zoneKey, bool showPopUpBeforeAd, bool showPopUpAfterAd)
    {
        VideosWatched.Add(zoneKey);
        Debug.Log("[AdColony] video ad for zone '" + zoneKey + "' played and watched");
    }
}
