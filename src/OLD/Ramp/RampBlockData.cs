/*
 * Stores one save's ramp state and derives a countdown and a key count from it. Apart from the
 * countdown's use of its own fields, the methods read and write SGP.rampInfo, not the instance
 * they are called on. initializeRampData starts a ramp, the two queries read it, and clearData
 * resets it and drops GlobalVar.RampWindow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RampBlockData
{

    public DateTime dateReached;
    public Dictionary<string,int> unlockKeys;
    public int originalRemainingTimeInDays;
    public bool isActive ;
    public int identifier ;
    public int secretQuestsFinished;


    public RampBlockData(){
        dateReached= new DateTime(2100,8,6);
        unlockKeys = new Dictionary<string, int>();
        originalRemainingTimeInDays = 3;
        identifier = -1;
        isActive = false;
        secretQuestsFinished = 0 ;
    }

    public RampBlockData(DateTime _dateReached, Dictionary<string,int>_unlockKeys , int _originalRemainingTimeInDays,int _identifier,bool _isActive,int _secretQuestsFinished)
    {
        dateReached= _dateReached;
        // A new dictionary keeps the copy's keys separate from the source's.
        unlockKeys = new Dictionary<string, int>(_unlockKeys);
        originalRemainingTimeInDays = _originalRemainingTimeInDays;
        identifier = _identifier;
        isActive = _isActive;
        secretQuestsFinished = _secretQuestsFinished;
    }

    public RampBlockData(RampBlockData original)
        :this(original.dateReached,original.unlockKeys,original.originalRemainingTimeInDays,original.identifier,original.isActive,original.secretQuestsFinished){
    }
    

    public string[] calculateRemainingTimeToUnlock(SavedGamesProperties SGP){

        // The countdown only runs while the window's ticket count is below the saved day count;
        // otherwise zeros are returned.
        if (GlobalVar.RampWindow.currentTickets <SGP.rampInfo.originalRemainingTimeInDays)
        {
            var timeElapsed= DateTime.UtcNow - dateReached;
            // Elapsed days wrap every period; with period 3 and 1.25 days elapsed this is 1.75,
            // giving {"18","00","00"}, since whole remaining days are dropped.
            double timeRemaining = ((double)originalRemainingTimeInDays ) - (((double)timeElapsed.TotalDays)%((double)originalRemainingTimeInDays));
            
            double hoursRemaining = 24 * (timeRemaining %1);
            double minutesRemaining = 60 * (hoursRemaining % 1);
            double secondsRemaining = 60 * (minutesRemaining % 1);

            string[] time={((int)hoursRemaining).ToString("D2"),((int)minutesRemaining).ToString("D2"),((int)secondsRemaining).ToString("D2")};
            return time;
        }

        string[] tim={"00","00","00"};
        return tim;

    }


    public int numberOfKeysFound(SavedGamesProperties SGP){

        if (!SGP.rampInfo.isActive)
        {
            return -1;
        }

        int numberOfKeysFound = SGP.rampInfo.secretQuestsFinished;

        foreach (var item in SGP.rampInfo.unlockKeys)
        {
            if (item.Value == SGP.rampInfo.identifier)
            {   
                numberOfKeysFound++;
            }
        }
        var elapsedDays = DateTime.UtcNow -  SGP.rampInfo.dateReached;
        // A future dateReached, as set by clearData, gives a negative span, clamped to 0.
        int proportionalTime = Mathf.Max((int)elapsedDays.TotalDays,0);

        // Example: one finished quest, one matching key and 2.5 days give 1+1+2 = 4, capped to 3
        // when the day count is 3.
        return  Mathf.Min(proportionalTime+numberOfKeysFound ,SGP.rampInfo.originalRemainingTimeInDays);
    }


    public void clearData(SavedGamesProperties SGP){
        // Restores the parameterless constructor's values except identifier, which keeps its
        // current value.
        SGP.rampInfo.dateReached= new DateTime(2100,8,6);
        SGP.rampInfo.unlockKeys.Clear();
        SGP.rampInfo.originalRemainingTimeInDays = 3;
        SGP.rampInfo.isActive = false;
        SGP.rampInfo.secretQuestsFinished = 0 ;
        GlobalVar.RampWindow = null;
    }

    public void initializeRampData(SavedGamesProperties SGP,int days){
        SGP.rampInfo.dateReached = DateTime.UtcNow;
        SGP.rampInfo.originalRemainingTimeInDays = days;
        SGP.rampInfo.identifier = GameStateSaver.current.savedProperties.levelReached - 1;
        SGP.rampInfo.isActive=true;
        SGP.rampInfo.secretQuestsFinished=0;
    }

}
