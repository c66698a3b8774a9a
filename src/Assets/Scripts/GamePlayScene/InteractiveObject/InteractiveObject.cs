/*
 * Counts clicks on this object and, after a random number of taps, grants one randomly chosen
 * award, then blocks awards for a cooldown. Three seconds without a tap starts a new tap sequence,
 * and a roll then decides whether that sequence can earn an award at all.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

public class InteractiveObject : MonoBehaviour
{
    public List<AwardType> Awards;

    public int MinTaps = 5;
    public int MaxTaps = 15;

    public int AwardProbability = 30;

    /// <summary>
    /// Starting at float.MinValue makes the first tap always begin a new sequence.
    /// </summary>
    float LastTapTime = float.MinValue;
    const float ResetCounterTimeout = 3f;

    const float AwardCooldown = 30f;
    float AwardCooldownTime;

    int TapCountdown = 0;

    System.Random rnd;
    // Use this for initialization
    void Start()
    {
        rnd = new System.Random();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnMouseDown()
    {
        if (AwardCooldownTime > Time.time) //On cool down
        {
            return;
        }

        if (Time.time - LastTapTime > ResetCounterTimeout)
        {
            InitializeTapCountdown();
        }

        LastTapTime = Time.time;

        if (TapCountdown < 0) //Reward not allowed for this set of clicks
        {
            return;
        }

        TapCountdown--;

        if (TapCountdown <= 0)
        {
            GenerateAward();
            InitializeTapCountdown();
        }
    }

    void InitializeTapCountdown()
    {
        // Gives a value from 0 to 99, so AwardProbability of 30 means a 30% chance.
        int value = rnd.Next(100);

        if (value < AwardProbability)
        {
            // The upper bound is exclusive, so defaults give 5 to 14 taps.
            TapCountdown = rnd.Next(MinTaps, MaxTaps);
        }
        else
        {
            // Marks a sequence that can't earn an award. Taps still refresh LastTapTime, so this
            // holds until three idle seconds pass.
            TapCountdown = -1;
        }

        Debug.Log("TapCountdown " + TapCountdown, null);
    }

    void GenerateAward()
    {
        if (Awards.Count == 0)
        {
            return;
        }

        AwardType currentAward = Awards[rnd.Next(Awards.Count)];
        // The drawn entry leaves the list, so it can't be drawn again.
        Awards.Remove(currentAward);

        Debug.Log("Player got an award " + currentAward, null);

        AwardCooldownTime = Time.time + AwardCooldown;
    }

}
