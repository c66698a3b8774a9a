using UnityEngine;
using UnityEngine.UI;

// A row of the friends' best scores on a level (HorizontalVerticalHighScores.EntryPrefab of the pre-start and
// success windows): the friend's "Picture", "Name" and "Score".
public static class Leaderboard
{
    public static Transform Entry()
    {
        return Prefabs.Prefab("LeaderboardEntry", go =>
        {
            go.AddComponent<RectTransform>();
            Prefabs.Child("Picture", go.transform, typeof(RectTransform), typeof(RawImage));
            Prefabs.Child("Name", go.transform, typeof(RectTransform), typeof(Text));
            Prefabs.Child("Score", go.transform, typeof(RectTransform), typeof(Text));
        }).transform;
    }
}
