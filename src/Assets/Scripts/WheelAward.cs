/*
 * Holds one wheel award type with its probability, and can list every value of
 * SpinTheWheelAwardType.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class WheelAward
{
    public SpinTheWheelAwardType AwardType;
    public float Probability;

    /// <summary>
    /// Probability stays 0 with this constructor.
    /// </summary>
    public WheelAward(SpinTheWheelAwardType awardType)
    {
        AwardType = awardType;
    }

    /// <summary>
    /// Both fields are an enum and a float, so the copy is independent of the original.
    /// </summary>
    public WheelAward(WheelAward original)
    {
        AwardType = original.AwardType;
        Probability = original.Probability;
    }


    //getting all awards for SpinTheWheel in string that are used
    public static List<SpinTheWheelAwardType> GetAllAwardTypes()
    {
        // Parses each enum name back into its value; the order follows Enum.GetNames, which sorts
        // by underlying value.
        return System.Enum.GetNames(typeof(SpinTheWheelAwardType)).Select(x => (SpinTheWheelAwardType) System.Enum.Parse(typeof (SpinTheWheelAwardType), x)).ToList();
    }

}
