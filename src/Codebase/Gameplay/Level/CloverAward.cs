using System;
using System.Collections.Generic;

public enum CloverAwardType
{
    Gold1,
    Gold2,
    Gold3,
    BoosterSwapClovers,
    BoosterRemoveOneClover,
    BoosterRemoveColor,
    BoosterRemoveObstacles
}

/// <summary>
/// Award hidden behind a bonus clover: its type, the clover skin that shows it and its chance inside its group
/// </summary>
[Serializable]
public class CloverAward
{
    public CloverAwardType AwardType;
    public string AnimationSkin;
    public float Probability = 1f;

    public CloverAward(CloverAwardType awardType)
    {
        AwardType = awardType;
    }

    public static IEnumerable<CloverAwardType> GetAllAwardTypes()
    {
        return (CloverAwardType[])Enum.GetValues(typeof(CloverAwardType));
    }
}

/// <summary>
/// Group of award types with the chance of the group and how many of its awards may be shown at once
/// </summary>
[Serializable]
public class CloverAwardsGroup
{
    public List<CloverAwardType> AwardTypes = new List<CloverAwardType>();
    public float Probability = 1f;
    public int NumberOfItemsInRewardSelection = 3;

    public CloverAwardsGroup Clone()
    {
        CloverAwardsGroup clone = new CloverAwardsGroup();
        clone.AwardTypes = new List<CloverAwardType>(AwardTypes);
        clone.Probability = Probability;
        clone.NumberOfItemsInRewardSelection = NumberOfItemsInRewardSelection;
        return clone;
    }

    // Group of the award types that are in no other group
    public static CloverAwardsGroup GetDefault()
    {
        return new CloverAwardsGroup();
    }
}
