// Stand-in for GameAnalyticsSDK: records and prints each event.
using System;
namespace GameAnalyticsSDK
{
    public static class GameAnalytics { }
}
