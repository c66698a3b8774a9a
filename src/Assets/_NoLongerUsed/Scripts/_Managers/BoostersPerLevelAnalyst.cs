/*
 * Counts booster use during one level and reports it to GameAnalytics. The counts live in a
 * string-keyed dictionary behind one property per booster. The constructor zeroes all nine counts,
 * then adds one for each pre-start booster flag set in GlobalVar. Push sends every count as a
 * design event for the given level. It also sends one resource sink for each of the three
 * pre-start boosters that was used.
 */
using UnityEngine;
using System.Collections.Generic;
using GameAnalyticsSDK;

public class BoostersPerLevelAnalyst
{
	private Dictionary<string, int> boosters;

	/// <summary>
	/// This value is not stored in the dictionary, so Push never reports it.
	/// </summary>
	public bool turboTrimmerActive
	{
		get;
		set;
	}

	public int shuffleCount
	{
		// The constructor adds every key these properties use, so each lookup finds its entry.
		get { return boosters["shuffleCount"]; }
		set { boosters["shuffleCount"] = value; }
	}

	public int changeCloversCount
	{
		get { return boosters["changeCloversCount"]; }
		set { boosters["changeCloversCount"] = value; }
	}

	public int removeOneCloverCount
	{
		get { return boosters["removeOneCloverCount"]; }
		set { boosters["removeOneCloverCount"] = value; }
	}

	public int removeColorCount
	{
		get { return boosters["removeColorCount"]; }
		set { boosters["removeColorCount"] = value; }
	}

	public int removeObstaclesCount
	{
		get { return boosters["removeObstaclesCount"]; }
		set { boosters["removeObstaclesCount"] = value; }
	}

	public int fiveMoreCount
	{
		get { return boosters["fiveMoreCount"]; }
		set { boosters["fiveMoreCount"] = value; }
	}

	public int fivePowerCount
	{
		get { return boosters["fivePowerCount"]; }
		set { boosters["fivePowerCount"] = value; }
	}

	public int clowneyCount
	{
		get { return boosters["clowneyCount"]; }
		set { boosters["clowneyCount"] = value; }
	}

	public int keepPlayingCount
	{
		get { return boosters["keepPlayingCount"]; }
		set { boosters["keepPlayingCount"] = value; }
	}

	public BoostersPerLevelAnalyst()
	{
		boosters = new Dictionary<string, int>();

		boosters.Add("shuffleCount", 0);
		boosters.Add("changeCloversCount", 0);
		boosters.Add("removeOneCloverCount", 0);
		boosters.Add("removeColorCount", 0);
		boosters.Add("removeObstaclesCount", 0);
		boosters.Add("fiveMoreCount", 0);
		boosters.Add("fivePowerCount", 0);
		boosters.Add("clowneyCount", 0);
		boosters.Add("keepPlayingCount", 0);

		setPrestartBoosters();
	}

	/// <summary>
	/// Calling this again after construction increments the pre-start counts a second time.
	/// </summary>
	public void setPrestartBoosters()
	{
		if(GlobalVar.preStartBoosterFiveMoreMoves)
			fiveMoreCount++;
		if(GlobalVar.preStartBoosterFivePowerMoves)
			fivePowerCount++;
		if(GlobalVar.preStartBoosterExtraSuperClover)
			clowneyCount++;
	}
	
	public void Push(int level)
	{		
		foreach(KeyValuePair<string, int> boosterPair in boosters)
		{
			// Example: level 7 gives event ids such as level_0007:shuffleCount, with the count
			// sent as the float value.
			GameAnalytics.NewDesignEvent(string.Format("level_{0}:{1}", level.ToString("D4"), boosterPair.Key), (float)boosterPair.Value);
			
			// The sink amount is always 1, whatever the count is.
			if(boosterPair.Key.Equals("fiveMoreCount") && fiveMoreCount != 0)
				GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "itemCount", 1, boosterPair.Key, "PlusFive_Used");

			else if(boosterPair.Key.Equals("fivePowerCount") && fivePowerCount != 0)
				GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "itemCount", 1, boosterPair.Key, "PowerFive_Used");

			else if(boosterPair.Key.Equals("clowneyCount") && clowneyCount != 0)
				GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "itemCount", 1, boosterPair.Key, "Clowney_Used");
		}
	}
}
