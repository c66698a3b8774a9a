/*
 * Keeps the player's saved state and reconciles it with an online copy held through ParseBridge,
 * after a Facebook login. It also runs a timed life-refill clock. The single shared instance,
 * reached through current, holds four snapshots: the live local state, a backup taken at the last
 * successful sync, the downloaded online state, and the merged result. Login analysis and
 * checkForsync start asynchronous ParseBridge calls. Their callbacks are pushed onto the
 * main-thread queue, where they download, merge field by field using attributes read by
 * reflection, upload the merge, and then adopt it locally. Each path ends by raising
 * OnCheckForSyncEvent with true for in sync or false for failed or offline, except the new-login
 * download path, which raises no event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameAnalyticsSDK;

/// <summary>
/// This class saves savedProperties which is the current state of the User in Locally and Online
/// </summary>
[System.Serializable]
public class GameStateSaver
{

    
    /// <summary>
    /// Starts out of sync so that the first checkForsync attempts a download. onlineProperties and
    /// mergeProperties stay null until a sync creates them.
    /// </summary>
    public GameStateSaver()
    {
        savedProperties = new SavedGamesProperties();
        backUpProperties = new SavedGamesProperties();
        outOfSync = true;
    }

    /*
    Attribute Tags Description
    •	GetBetterAwards: used in fields, keeps every award found locally or online
    •	GetBetterScores: used in fields, keeps the better score of each level
    •	ManageDifferences: replace the value in the DB with the value in the local save with sum of the differences that may exist between the two
    •	SumResults: similar to ManageDifferences
    •	ManageBoolsFavorTrue: if something occurs locally, in the backup or online then we set it true
    •	ManageBoolsFavorFalse: the opposite of ManageBoolsFavorTrue
    •	ManageDictionaries: a combination of the current local, current online and backup
    •	GetFromDB: if the sync does not occur the value will be lost and the one online will stay the same
    •	GetFromLocal: if the sync does not occur the value will be lost and the one local will stay the same
    •	FBRequests: similar to GetFromDB
    •	GetBetterRampInfo: similar to GetBetterScore but with only one type that is the RampBlockData
    •	LivesSent: real special. it uses the merge of dictionaries for complex comparisons with the times that every request was sent
    •	NewerDate: the newer date
    •	BiggerInt: the bigger int
    */

    [field: System.NonSerialized]
    public event System.Action<bool> OnCheckForSyncEvent;

    /// <summary>
    /// Lazily creates the shared instance on first read, so callers never see null. Assigning null
    /// makes the next read create a fresh, empty instance. Nearly every method works on this shared
    /// instance rather than on this, so every path acts on the same state.
    /// </summary>
    public static GameStateSaver current {
        get {
            if (currentPrivate == null) {
                currentPrivate = new GameStateSaver();
            }
            return currentPrivate;
        }
        set {
            currentPrivate = value;
        }
    }

    private static GameStateSaver currentPrivate;

    /// <summary>
    /// True whenever the local state has not been confirmed against the online copy. Only a
    /// successful upload or download sets it to false.
    /// </summary>
    public bool outOfSync = true;

    /// <summary>
    /// The live local state that the game reads and writes. It is replaced wholesale after a merge
    /// or an account switch.
    /// </summary>
    public SavedGamesProperties savedProperties;

    /// <summary>
    /// Snapshot of the local state at the last successful sync. Merge rules subtract it from the
    /// local value to find what changed locally since then, so it must be retaken after every sync
    /// that changes savedProperties.
    /// </summary>
    public SavedGamesProperties backUpProperties;

    /// <summary>
    /// Filled by ParseBridge during a download and discarded (set to null) once the merge is
    /// adopted or fails.
    /// </summary>
    public SavedGamesProperties onlineProperties;

    /// <summary>
    /// Result of syncronizeWithDB. It stays non-null only between a successful merge and the
    /// handling of the upload's result.
    /// </summary>
    public SavedGamesProperties mergeProperties;

    private int numberOfSavesInitiated;

    /// <summary>
    /// Checks if the given date is less than the refill time after the fifth life was lost.
    /// </summary>
    public bool isDifferenceLessThanTimeToRefill(System.DateTime timeToCompare)
    {
        // Any date earlier than fifthLifeLost gives a negative difference and also returns true.
        // For example, 20 minutes after gives true, and 45 minutes after gives false.
        if ((timeToCompare - savedProperties.fifthLifeLost).TotalMinutes < 30)
            return true;
        return false;
    }

    /// <summary>
    /// Sets the fifth life to an old date, and will be used to check whether the player's slots are full.
    /// </summary>
    public void setFifthLifeLostToOld()
    {
        // A fixed date far in the past makes the elapsed time since it far exceed 30 minutes, so
        // the next calculateLives raises lives to the cap of 5.
        savedProperties.fifthLifeLost = new System.DateTime(2008, 1, 1, 06, 32, 00);
    }
    
    /// <summary>
    /// Calculates the lives based on the fifth life time passed. 
    /// If the lives are less than five, the fifthLifeLost field is recalculated to represent the time remaining for the next life reward.
    /// </summary>
    public void calculateLives()
    {
        // fifthLifeLost marks the start of the current 30-minute refill cycle, so whole cycles
        // elapsed since it equal the lives earned.
        var timeDifference = System.DateTime.Now - savedProperties.fifthLifeLost;
        var livesLost = savedProperties.lives;
        // Adds one life per full 30 minutes and caps the total at 5. For example, 2 lives and 75
        // minutes elapsed gives 75 / 30 = 2, so lives become 4.
        savedProperties.lives = (byte)Mathf.Min(5, savedProperties.lives + (int)(timeDifference.TotalMinutes / 30));
    	// Reports only the change produced by the line above to analytics, as a resource source.
    	if (livesLost != savedProperties.lives) {
    		GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "itemCount", savedProperties.lives - livesLost, "lives", "TimedIncrement");
    	}	
        // When still below the cap, the cycle start is moved so that the partial cycle is kept.
        // With 75 minutes elapsed the remainder is 15, so fifthLifeLost becomes now minus 15
        // minutes, and the next life arrives in 15 minutes. At the cap, fifthLifeLost is left
        // unchanged.
        if (savedProperties.lives < 5) {
            var neededMinutesToRefillLives = timeDifference.TotalMinutes % 30; 
            savedProperties.fifthLifeLost = System.DateTime.Now;
            savedProperties.fifthLifeLost = savedProperties.fifthLifeLost.AddMinutes(-1 * neededMinutesToRefillLives);
        }
    }

    /// <summary>
    /// Method responsible for calculating the time which is remaining until the next life is earned and then returning this time formattedly.
    /// It works by subtracting the minutes that pass through the circle of getting a life from the total time of getting a life,
    /// which will result in the time that is remaining. If the player has five lives, the remaining time is already 0 because he has already
    /// receveied five lives so then he won't receive any more lives.
    /// </summary>
    public string timeRemainingUntilNextLife()
    {
        double remainingTimeInMinutes;

        // At the cap no life is pending, so the text reads 00:00.
        if (savedProperties.lives == 5)
            remainingTimeInMinutes = 0;
        else
        {
            var difference = (System.DateTime.Now - savedProperties.fifthLifeLost);
            // Minutes left in the current 30-minute cycle. For example, 12.5 minutes elapsed gives
            // 30 - 12.5 = 17.5.
            remainingTimeInMinutes = 30 - (difference.TotalMinutes
                                                                     % 30);
        }

        // Formats the value as minutes:seconds. The whole part gives minutes, and the fraction
        // times 60 gives seconds, so 17.5 becomes "17:30".
        return ((int)remainingTimeInMinutes).ToString("D2") + ":" + ((int)(60 * (remainingTimeInMinutes % 1))).ToString("D2");
    }

    /// <summary>
    /// Analyzes the login.
    /// </summary>
    /// <param name="retryCount">Retry count.</param>
    public void analyzeLogIn(int retryCount = 5)
    {
        // Each failed user lookup calls back here with retryCount reduced by one. With the default
        // of 5, six lookups are tried before the synchronization error window opens.
        if (retryCount < 0)
        {
            WindowsManager.CloseThanOpenWindow(WindowType.SynchronizationError, true, true, true);
            return;
        }

        // An empty string stands for "not logged in to Facebook", so the comparisons below treat a
        // missing token like a blank id.
        string fbID = Facebook.Unity.AccessToken.CurrentAccessToken == null ? string.Empty : Facebook.Unity.AccessToken.CurrentAccessToken.UserId;

        // No account is stored locally yet. If a token exists, this searches for a database user
        // with that id and continues in the first-login callback. With no token, nothing happens.
        if (current.savedProperties.facebookId == null || current.savedProperties.facebookId == string.Empty)
        {
            if (!string.IsNullOrEmpty(fbID))
            {
                try{
                    ParseBridge.Instance.isUserAlreadyInDatabase((string objectId, bool success) =>
                        onUserSearchListenerFirstLogin(objectId, fbID, success, retryCount), fbID);
                }catch(System.Exception e){
                    // A lookup that throws here only flags the map to show the disconnected
                    // message. No retry is scheduled.
                    MapUI.OpenDisconnectedFromInternetOnMapLoad = true;
                    Debug.LogException(e);
                }
            }
        }
        else
        {
            // The logged-in account differs from the stored one. An empty token leaves the stored
            // account untouched, while a different non-empty id starts a new-login lookup.
            if (fbID != current.savedProperties.facebookId)
            {
                if (!string.IsNullOrEmpty(fbID))
                {
                    // The old document id belongs to the previous account. It is cleared in both
                    // snapshots so that no later save or merge targets that account's document.
                    current.savedProperties.parseId = null;
                    current.backUpProperties.parseId = null;
                    try{
                        ParseBridge.Instance.isUserAlreadyInDatabase((string objectId, bool success) =>
                        onUserSearchListenerNewLogin(objectId, fbID, success, retryCount), fbID);
                    }catch(System.Exception e){
                        Debug.LogException(e);
                    }
                }
            }
            else
            {
                if(fbID == current.savedProperties.facebookId)
                {
                    // Same account as stored. Forcing outOfSync makes checkForsync download and
                    // merge instead of reporting success straight away.
                    current.outOfSync = true;
                    this.checkForsync();
                }
            }
        }
    }

    /// <summary>
    /// Calls checkForSync so that it's not repetitive
    /// </summary>
    /// <param name="synced">If set to <c>true</c> synced.</param>
    private void recallCheckForSync(bool synced)
    {
        // A one-shot subscriber. It removes itself before re-running the check, so one queued
        // rerun produces exactly one new check.
        current.OnCheckForSyncEvent -= current.recallCheckForSync;
        this.checkForsync();
    }

    /// <summary>
    /// checks if the local save was out of sync from the online one. If so it initiates the treatment of the two
    /// </summary>
    public void checkForsync()
    {
        // A non-null event is taken to mean a check is still in progress. In that case, the else
        // branch queues a rerun instead of starting a second, overlapping sync.
        if (current.OnCheckForSyncEvent == null)
        {
            // SaveLoad's listener must be attached before any branch below raises the event. Some
            // branches raise it synchronously within this call.
            current.OnCheckForSyncEvent += SaveLoad.OnCheckForSyncListener;

            // Without a stored Facebook id there is no online document to compare with, so the
            // check fails immediately.
            if (current.savedProperties.facebookId == null || current.savedProperties.facebookId == string.Empty)
            {
                current.outOfSync = true;
                if (current.OnCheckForSyncEvent != null)
                    current.OnCheckForSyncEvent(false);
            }
            else
            {
                if (current.outOfSync)
                {
                    if (Facebook.Unity.FB.IsLoggedIn)
                    {
                        // Logged in but no online document yet. This grants the 20 clover gold
                        // first-login prize and creates the document. onDocumentAddListener then
                        // reports the outcome.
                        if (current.savedProperties.parseId == null || current.savedProperties.parseId == string.Empty)
                        {
                            current.savedProperties.cloverGold += 20;

                            ParseBridge.Instance.AddInDatabase(onDocumentAddListener);
                            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "cloverGold", 20, "cloverGold", "FirstLogIn_Prize");
                            GameAnalytics.NewDesignEvent("LoggedIntoFacebook");
                        }
                        else
                        {
                            // An existing document is downloaded only after an internet check,
                            // which runs from the main-thread queue. A failed check goes to
                            // unsuccessfulDownloadOnlineState, which reports false.
                            DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
                                           ConnectionChecker.instance.InvokeCheckInternetConnection(
                    downloadOnlineState,
                    unsuccessfulDownloadOnlineState
                ));
                        }
                    }
                    else
                    {
                        if (current.OnCheckForSyncEvent != null)
                            current.OnCheckForSyncEvent(false);
                    }
                }
                else
                {
                    // Already in sync, so this reports success without any network call.
                    if (current.OnCheckForSyncEvent != null)
                        current.OnCheckForSyncEvent(true);
                }
            }
        }
        else{
            // Removing before adding keeps at most one queued rerun, however many checks arrive
            // while one is running.
            current.OnCheckForSyncEvent -= current.recallCheckForSync;
            current.OnCheckForSyncEvent += current.recallCheckForSync;
        }
    }

    /// <summary>
    /// Downloads the online state.
    /// </summary>
    private void downloadOnlineState()
    {
        // A fresh target object ensures that no values from an earlier download leak into this
        // merge. The document id is taken from the backup snapshot.
        current.onlineProperties = new SavedGamesProperties();
        ParseBridge.Instance.DownloadAllFromDatabaseToCustom(current.backUpProperties.parseId, current.onlineProperties, onDocumentDownloadToCustomListener);
    }

    /// <summary>
    /// Manages an unsuccessful download of the online state.
    /// </summary>
    private void unsuccessfulDownloadOnlineState()
    {
        // Reports failure without touching outOfSync, which is still true from the start of the
        // check.
        if (current.OnCheckForSyncEvent != null)
            current.OnCheckForSyncEvent(false);
    }

    /// <summary>
    /// The sync itself
    /// </summary>
    public bool syncronizeWithDB()
    {
        // Each public field and property of SavedGamesProperties is merged according to the
        // attributes it carries. The case labels must equal each attribute's ToString() text,
        // which for an attribute that does not override it is its type's full name. Members with
        // no matching attribute keep whatever a new SavedGamesProperties holds.
        System.Type type = typeof(SavedGamesProperties);

        mergeProperties = new SavedGamesProperties();

        // If a member carries several matching attributes, each one writes the merged member in
        // turn, and the last one wins.
        foreach (System.Reflection.FieldInfo field in type.GetFields()) {
            foreach (var attribute in field.GetCustomAttributes(false)) {
                switch (attribute.ToString()) {
                    case "GetBetterScores":
                        // Any failure, such as a wrong cast or a null collection, aborts the whole
                        // merge with false. The partly filled mergeProperties is then discarded by
                        // the caller.
                        try {
                            field.SetValue(mergeProperties, getBetterScoreManager((List<int>)(typeof(SavedGamesProperties).GetField(field.Name)).GetValue(savedProperties),
                                (List<int>)(typeof(SavedGamesProperties).GetField(field.Name)).GetValue(onlineProperties)));
                        } catch (System.Exception) {
                            Debug.Log(field.Name + " unsuccessfull sync");
                            return false;
                        }

                        break;

                    case "GetBetterAwards":
                        try {
                            field.SetValue(mergeProperties, getBetterAwardsManager((List<int>)(typeof(SavedGamesProperties).GetField(field.Name)).GetValue(savedProperties),
                                (List<int>)(typeof(SavedGamesProperties).GetField(field.Name)).GetValue(onlineProperties)));
                        } catch (System.Exception) {
                            Debug.Log(field.Name + " unsuccessfull sync");
                            return false;
                        }

                        break;

                    case "GetFromLocal":
                        try {
                            field.SetValue(mergeProperties, (typeof(SavedGamesProperties).GetField(field.Name)).GetValue(savedProperties));
                        } catch (System.Exception) {
                            Debug.Log(field.Name + " unsuccessfull sync");
                            return false;
                        }

                        break;

                    case "ManageDifferences":
                        try {
                            // Three-way merge: local minus backup is the local change since the
                            // last sync, and that change is added onto the online value. For
                            // example, backup 100, local 130 and online 110 give 130 - 100 + 110 =
                            // 140, so changes from both sides survive. The result is floored at 0.
                            if (!string.Equals(field.Name, "lives"))
                            {
                                field.SetValue(mergeProperties, Math.Max(0, (int)typeof(SavedGamesProperties).GetField(field.Name).GetValue(savedProperties) -
                                               (int)typeof(SavedGamesProperties).GetField(field.Name).GetValue(backUpProperties) +
                                               (int)typeof(SavedGamesProperties).GetField(field.Name).GetValue(onlineProperties)));
                            }
                            else
                            {
                                // lives is a byte field, so the same sum is computed in int and
                                // cast back to byte after the floor at 0.
                                field.SetValue(mergeProperties, (byte)Math.Max(0, (byte)typeof(SavedGamesProperties).GetField(field.Name).GetValue(savedProperties) -
                                               (byte)typeof(SavedGamesProperties).GetField(field.Name).GetValue(backUpProperties) +
                                               (byte)typeof(SavedGamesProperties).GetField(field.Name).GetValue(onlineProperties)));
                            }
                        } catch (System.Exception) {
                            Debug.Log(field.Name + " unsuccessfull sync");
                            return false;
                        }

                        break;

                    case "ManageBoolsFavorTrue":
                        try {
                            // True if any of local, backup or online is true.
                            field.SetValue(mergeProperties, (bool)typeof(SavedGamesProperties).GetField(field.Name).GetValue(savedProperties)
                            || (bool)typeof(SavedGamesProperties).GetField(field.Name).GetValue(backUpProperties)
                            || (bool)typeof(SavedGamesProperties).GetField(field.Name).GetValue(onlineProperties));
                        } catch (System.Exception) {
                            Debug.Log(field.Name + " unsuccessfull sync");
                            return false;
                        }

                        break;

                    case "ManageBoolsFavorFalse":
                        try {
                            // True only if local, backup and online are all true.
                            field.SetValue(mergeProperties, (bool)typeof(SavedGamesProperties).GetField(field.Name).GetValue(savedProperties)
                            && (bool)typeof(SavedGamesProperties).GetField(field.Name).GetValue(backUpProperties)
                            && (bool)typeof(SavedGamesProperties).GetField(field.Name).GetValue(onlineProperties));
                        } catch (System.Exception) {
                            Debug.Log(field.Name + " unsuccessfull sync");
                            return false;
                        }

                        break;

                    case "ManageDictionaries":
                        try {
                            field.SetValue(mergeProperties, mergeDictionaries((Dictionary<string, int>)typeof(SavedGamesProperties).GetField(field.Name).GetValue(savedProperties),
                                                                                                   (Dictionary<string, int>)typeof(SavedGamesProperties).GetField(field.Name).GetValue(backUpProperties),
                                                                                                   (Dictionary<string, int>)typeof(SavedGamesProperties).GetField(field.Name).GetValue(onlineProperties)));
                        } catch (System.Exception) {
                            Debug.Log(field.Name + " unsuccessfull sync");
                            return false;
                        }

                        break;

                    case "SumResults":
                        try {
                            // Same three-way sum as ManageDifferences but with no floor, so the
                            // result can be negative.
                            field.SetValue(mergeProperties, (int)typeof(SavedGamesProperties).GetField(field.Name).GetValue(savedProperties) -
                                               (int)typeof(SavedGamesProperties).GetField(field.Name).GetValue(backUpProperties) +
                                               (int)typeof(SavedGamesProperties).GetField(field.Name).GetValue(onlineProperties));
                        } catch (System.Exception) {
                            Debug.Log(field.Name + " unsuccessfull sync");
                            return false;
                        }

                        break;

                    case "GetFromDB":
                        try {
                            field.SetValue(mergeProperties, (typeof(SavedGamesProperties).GetField(field.Name)).GetValue(onlineProperties));
                        } catch (System.Exception) {
                            Debug.Log(field.Name + " unsuccessfull sync");
                            return false;
                        }

                        break;

                    case "FBRequests":
                        try {
                            field.SetValue(mergeProperties, (typeof(SavedGamesProperties).GetField(field.Name)).GetValue(onlineProperties));
                        } catch (System.Exception) {
                            Debug.Log(field.Name + " unsuccessfull sync");
                            return false;
                        }

                        break;

                    case "GetBetterRampInfo":
                        try {
                            field.SetValue(mergeProperties, getBetterRampInfo((RampBlockData)(typeof(SavedGamesProperties).GetField(field.Name)).GetValue(savedProperties),
                                                                              (RampBlockData)(typeof(SavedGamesProperties).GetField(field.Name)).GetValue(backUpProperties),
                                                                              (RampBlockData)(typeof(SavedGamesProperties).GetField(field.Name)).GetValue(onlineProperties)));
                        } catch (System.Exception) {
                            Debug.Log(field.Name + " unsuccessfull sync");
                            return false;
                        }

                        break;

                    case "LivesSent":
                        try {
                            field.SetValue(mergeProperties, mergeLivesSent((Dictionary<string, System.DateTime>)typeof(SavedGamesProperties).GetField(field.Name).GetValue(savedProperties),
                                                                           (Dictionary<string, System.DateTime>)typeof(SavedGamesProperties).GetField(field.Name).GetValue(onlineProperties)));
                        } catch (System.Exception) {
                            Debug.Log(field.Name + " unsuccessfull sync");
                            return false;
                        }

                        break;

                    case "NewerDate":
                        try {
                            // Keeps the later of the local and online dates. On a tie the online
                            // date is taken.
                            field.SetValue(mergeProperties, (System.DateTime.Compare((System.DateTime)(typeof(SavedGamesProperties).GetField(field.Name)).GetValue(savedProperties),
                                                                                     (System.DateTime)(typeof(SavedGamesProperties).GetField(field.Name)).GetValue(onlineProperties)) > 0
                                    ? (System.DateTime)(typeof(SavedGamesProperties).GetField(field.Name)).GetValue(savedProperties)
                                    : (System.DateTime)(typeof(SavedGamesProperties).GetField(field.Name)).GetValue(onlineProperties)));
                        } catch (System.Exception e) {
                            Debug.Log(field.Name + " unsuccessfull sync " + e.Message);
                            return false;
                        }

                        break;

                    case "BiggerInt":
                        try {
                            // The fixed 0 in the set makes the result never negative. For example,
                            // local -3 and online -1 give 0.
                            field.SetValue(mergeProperties, Mathf.Max(new int[] {  0,
                                                                                   (int)(typeof(SavedGamesProperties).GetField(field.Name)).GetValue(savedProperties),
                                                                                   (int)(typeof(SavedGamesProperties).GetField(field.Name)).GetValue(onlineProperties)
                                }
                            ));
                        } catch (System.Exception) {
                            Debug.Log(field.Name + " unsuccessfull sync");
                            return false;
                        }

                        break;
                }
            }
        }

        // Properties follow the same rules as fields, but only these four tags are handled for
        // them.
        foreach (System.Reflection.PropertyInfo property in type.GetProperties()) {
            foreach (var attribute in property.GetCustomAttributes(false)) {
                switch (attribute.ToString()) {
                    case "ManageDifferences":
                        try {
                            property.SetValue(mergeProperties, Math.Max(0, (int)typeof(SavedGamesProperties).GetProperty(property.Name).GetValue(savedProperties, null) -
                                               (int)typeof(SavedGamesProperties).GetProperty(property.Name).GetValue(backUpProperties, null) +
                                               (int)typeof(SavedGamesProperties).GetProperty(property.Name).GetValue(onlineProperties, null)), null);
                        } catch (System.Exception) {
                            Debug.Log(property.Name + " unsuccessfull sync");
                            return false;
                        }

                        break;

                    case "GetFromLocalAttribute":
                        try {
                            property.SetValue(mergeProperties, (typeof(SavedGamesProperties).GetProperty(property.Name)).GetValue(savedProperties, null), null);
                        } catch (System.Exception) {
                            Debug.Log(property.Name + " unsuccessfull sync");
                            return false;
                        }

                        break;

                    case "GetFromDB":
                        try {
                            property.SetValue(mergeProperties, (typeof(SavedGamesProperties).GetProperty(property.Name)).GetValue(onlineProperties, null), null);
                        } catch (System.Exception) {
                            Debug.Log(property.Name + " unsuccessfull sync");
                            return false;
                        }

                        break;

                    case "NewerDate":
                        try {
                            property.SetValue(mergeProperties, (System.DateTime.Compare((System.DateTime)(typeof(SavedGamesProperties).GetProperty(property.Name)).GetValue(savedProperties, null),
                                                                                        (System.DateTime)(typeof(SavedGamesProperties).GetProperty(property.Name)).GetValue(onlineProperties, null)) > 0
                                    ? (System.DateTime)(typeof(SavedGamesProperties).GetProperty(property.Name)).GetValue(savedProperties, null)
                                    : (System.DateTime)(typeof(SavedGamesProperties).GetProperty(property.Name)).GetValue(onlineProperties, null)), null);
                        } catch (System.Exception) {
                            Debug.Log(property.Name + " unsuccessfull sync");
                            return false;
                        }

                        break;
                }
            }
        }

        // The first-launch analytics event fires once, only after the merged state holds at least
        // one level score, and then the flag is cleared.
        if (GlobalVar.firstTimeLaunchedLevel1)
        {
            if (current.mergeProperties.scoresByLevel.Count > 0)
            {
                GameAnalytics.NewDesignEvent("FirstTimeLaunchedLevel1");
                GlobalVar.firstTimeLaunchedLevel1 = false;
            }
        }



        return true;

    }
    #region Merge methods
    /// <summary>
    /// Starts from the backup, lets online values overwrite it, then lets local entries overwrite
    /// that only when they are new or changed since the backup. For example, backup {a:1}, online
    /// {a:2, b:5} and local {a:1, c:3} give {a:2, b:5, c:3}: the unchanged local a loses to online.
    /// Keys removed locally but present in the backup or online stay in the result.
    /// </summary>
    public Dictionary<string, int> mergeDictionaries(Dictionary<string, int> currentLocal, Dictionary<string, int> backupLocal, Dictionary<string, int> currentOnline)
    {
        Dictionary<string, int> ReturnDict = new Dictionary<string, int>();

        foreach (KeyValuePair<string, int> element in backupLocal) {
            ReturnDict[element.Key] = element.Value;
        }

        foreach (KeyValuePair<string, int> element in currentOnline) {
            ReturnDict[element.Key] = element.Value;
        }

        foreach (KeyValuePair<string, int> element in currentLocal) {
            if (!backupLocal.ContainsKey(element.Key) || backupLocal[element.Key] != element.Value) {
                ReturnDict[element.Key] = element.Value;
            }
        }


        return ReturnDict;
    }

    /// <summary>
    /// Per-index maximum, where an index is a level position. The longer list's extra entries are
    /// kept. For example, local [3,1] and online [2,2,1] give [3,2,1]. A null local list throws
    /// here, which fails the whole sync.
    /// </summary>
    public List<int> getBetterScoreManager(List<int> currentLocal, List<int> currentOnline)
    {
        List<int> ReturnList = new List<int>(currentLocal);
        int localCount = currentLocal.Count;
        for (int i = 0; i < currentOnline.Count; i++) {
            if (i < localCount) {
                if (ReturnList[i] < currentOnline[i]) {
                    ReturnList[i] = currentOnline[i];
                }
            } else {
                ReturnList.Add(currentOnline[i]);
            }
        }
        return ReturnList;
    }

    /// <summary>
    /// Union of award ids: local entries first, in their order, then online ids not already
    /// present. A null local list yields a copy of the online list.
    /// </summary>
    public List<int> getBetterAwardsManager(List<int> currentLocal, List<int> currentOnline)
    {
        if (currentLocal == null) {
            return new List<int>(currentOnline);
        }
        List<int> ReturnList = new List<int>(currentLocal);
        for (int i = 0; i < currentOnline.Count; i++) {
            // The Contains check runs against the growing result, so an id repeated in the online
            // list is added only once. Repeats already in the local list are kept.
            if (!ReturnList.Contains(currentOnline[i])) {
                ReturnList.Add(currentOnline[i]);
            }
        }

        return ReturnList;
    }

    /// <summary>
    /// For each key, keeps the later of the local and online times. Keys present on only one side
    /// are copied as they are. A null local dictionary yields a copy of the online one, or an empty
    /// dictionary when both are null.
    /// </summary>
    public Dictionary<string, System.DateTime> mergeLivesSent(Dictionary<string, System.DateTime> currentLocal, Dictionary<string, System.DateTime> currentOnline)
    {
        if (currentLocal == null) {
            return currentOnline != null ? new Dictionary<string, System.DateTime>(currentOnline) : new Dictionary<string, System.DateTime>();
        }
        Dictionary<string, System.DateTime> ReturnDict = new Dictionary<string, System.DateTime>();

        foreach (KeyValuePair<string, System.DateTime> element in currentLocal) {
            if (!currentOnline.ContainsKey(element.Key)) {
                ReturnDict[element.Key] = element.Value;
            } else if (element.Value.CompareTo(currentOnline[element.Key]) > 0) {
                ReturnDict[element.Key] = element.Value;
            } else {
                ReturnDict[element.Key] = currentOnline[element.Key];
            }
        }

        foreach (KeyValuePair<string, System.DateTime> element in currentOnline) {
            if (!currentLocal.ContainsKey(element.Key)) {
                ReturnDict[element.Key] = element.Value;
            }
        }

        return ReturnDict;
    }
    
    public RampBlockData getBetterRampInfo(RampBlockData currentLocal, RampBlockData currentBackUp, RampBlockData currentOnline)
    {
        // With no local data, the online object itself is returned, not a copy.
        if(currentLocal == null) {
            return currentOnline;
        }

        RampBlockData ReturnValue = new RampBlockData();

        // The higher identifier marks the newer ramp. Only snapshots carrying that identifier
        // contribute values below. Values from stale snapshots are replaced by neutral defaults.
        ReturnValue.identifier = Mathf.Max(currentLocal.identifier, currentOnline.identifier);

        // The result stays inactive, with only its identifier set, when neither side is active or
        // when the only active side is the stale, lower-identifier one. For example, local active
        // with id 3 and online inactive with id 4 gives an inactive ramp with id 4. RampWindow is
        // cleared in that case.
        if((!currentLocal.isActive && !currentOnline.isActive)
          || (currentLocal.isActive && !currentOnline.isActive && currentLocal.identifier < currentOnline.identifier)
          || (!currentLocal.isActive && currentOnline.isActive && currentLocal.identifier > currentOnline.identifier))
        {
            GlobalVar.RampWindow = null;
            return ReturnValue;
        }

        ReturnValue.isActive = true;

        // Same three-way sum as ManageDifferences, floored at 0, counting only snapshots on the
        // current identifier. For example, local 5, backup 3 and online 4, all on one id, give 5 -
        // 3 + 4 = 6.
        ReturnValue.secretQuestsFinished = Mathf.Max(0, (currentLocal.identifier == ReturnValue.identifier ? currentLocal.secretQuestsFinished : 0) -
                                                        (currentBackUp.identifier == ReturnValue.identifier ? currentBackUp.secretQuestsFinished : 0) +
                                                        (currentOnline.identifier == ReturnValue.identifier ? currentOnline.secretQuestsFinished : 0));

        // A stale side contributes 3 days, so the larger of the two values is kept.
        ReturnValue.originalRemainingTimeInDays = Mathf.Max((currentLocal.identifier == ReturnValue.identifier ? currentLocal.originalRemainingTimeInDays : 3),
                                                            (currentOnline.identifier == ReturnValue.identifier ? currentOnline.originalRemainingTimeInDays : 3));

        // Picks the earlier reach date. A stale side is given a far-future date so that it never
        // wins the comparison. When both are current, the earlier of the two is taken.
        ReturnValue.dateReached = DateTime.Compare((currentLocal.identifier == ReturnValue.identifier ? currentLocal.dateReached : new DateTime(2100, 8, 6)),
                                                   (currentOnline.identifier == ReturnValue.identifier ? currentOnline.dateReached : new DateTime(2100, 8, 6))) < 0
                                                 ? currentLocal.dateReached
                                                 : currentOnline.dateReached;

        // Copies only unlock keys whose value equals the current identifier, from each side on
        // that identifier. Both sides then write the same value, so the result is the union of
        // their keys.
        if (currentLocal.identifier == ReturnValue.identifier) {
            foreach (KeyValuePair<string, int> element in currentLocal.unlockKeys) {
                if (element.Value == ReturnValue.identifier) {
                    ReturnValue.unlockKeys[element.Key] = element.Value;
                }
            }
        }

        if (currentOnline.identifier == ReturnValue.identifier) {
            foreach (KeyValuePair<string, int> element in currentOnline.unlockKeys) {
                if (element.Value == ReturnValue.identifier) {
                    ReturnValue.unlockKeys[element.Key] = element.Value;
                }
            }
        }

        return ReturnValue;
    }

    #endregion

    #region SaveMethodCallbacks
    /// <summary>
    /// ParseBridge callbacks are not handled in place. The real work is queued onto the main-thread
    /// queue. The same pattern applies to every public listener below.
    /// </summary>
    public void onDocumentDownloadToCustomListener(string objectID)
    {
        DoOnMainThread.ExecuteOnMainThread.Enqueue(() => onDocumentDownloadToCustomListenerCallback(objectID));
    }

    private void onDocumentDownloadToCustomListenerCallback(string objectID)
    {
        // A null objectID means the download failed. It is treated like being offline: the
        // disconnected message is flagged and false is reported.
        if (objectID != null)
        {
            if (!current.syncronizeWithDB())
            {
                // The merge failed, so both temporary snapshots are dropped and the state stays
                // out of sync. The local state is untouched.
                current.onlineProperties = null;
                current.mergeProperties = null;
                current.outOfSync = true;
                if (current.OnCheckForSyncEvent != null)
                    current.OnCheckForSyncEvent(false);
            }
            else
            {
                // The merge is uploaded before being adopted locally, so the local state changes
                // only once the online copy holds the same data.
                ParseBridge.Instance.updateOrInsertCustomDocument(current.mergeProperties, onCustomDocumentAddedToDBListener);
            }
        }
        else
        {
            MapUI.OpenDisconnectedFromInternetOnMapLoad = true;
            current.outOfSync = true;
            if (current.OnCheckForSyncEvent != null)
                current.OnCheckForSyncEvent(false);
        }
    }

    public void onCustomDocumentAddedToDBListener(string objectID)
    {
        DoOnMainThread.ExecuteOnMainThread.Enqueue(() => onCustomDocumentAddedToDBListenerCallback(objectID));
    }

    private void onCustomDocumentAddedToDBListenerCallback(string objectID)
    {
        // If mergeProperties was already cleared, this callback does nothing and raises no event.
        if (current.mergeProperties != null)
        {
            if (objectID != null)
            {
                current.onlineProperties = null;
                // The order matters here. Listeners move from the old object to the merged one
                // before the swap. allPropertiesChanged runs after the swap so that listeners see
                // merged values. The backup is retaken last, so the next merge measures local
                // changes from this synced state.
                current.mergeProperties.copyChangePropertiesListeners(current.savedProperties);
                current.savedProperties = current.mergeProperties;
				GlobalVar.isInClashMode             = current.mergeProperties.isPlayingBattleMode;
                current.mergeProperties = null;
                current.savedProperties.allPropertiesChanged();
                current.backUpProperties = new SavedGamesProperties(current.savedProperties, false);
                current.outOfSync = false;
                // Pending Facebook request deletions are handed to GlobalVar and the list is
                // cleared. Only when there are none is a plain local save made here.
                if (current.savedProperties.deletedFacebookRequestIDs != null
                   && current.savedProperties.deletedFacebookRequestIDs.Count > 0)
                {
                    GlobalVar.DeleteFacebookRequests(current.savedProperties.deletedFacebookRequestIDs);
                    current.savedProperties.deletedFacebookRequestIDs.Clear();
                }
                else
                    SaveLoad.SimpleSave();

                if (current.OnCheckForSyncEvent != null)
                    current.OnCheckForSyncEvent(true);
            }
            else
            {
                MapUI.OpenDisconnectedFromInternetOnMapLoad = true;
                current.onlineProperties = null;
                current.mergeProperties = null;
                current.outOfSync = true;
                if (current.OnCheckForSyncEvent != null)
                    current.OnCheckForSyncEvent(false);
            }
        }
    }

    public void onUserSearchListenerFirstLogin(string objectID, string fbID, bool success, int retryCount)
    {
        DoOnMainThread.ExecuteOnMainThread.Enqueue(() => onUserSearchListenerFirstLoginCallback(objectID, fbID, success, retryCount));
    }

    private void onUserSearchListenerFirstLoginCallback(string objectID, string fbID, bool success, int retryCount)
    {
        // A failed lookup retries through analyzeLogIn with one fewer attempt left. That call
        // opens the error window once the count drops below zero.
        if(!success){
            analyzeLogIn(retryCount - 1);
            return;
        }

        // The account id is written to the backup too, so the backup matches the local state on
        // identity.
        current.savedProperties.facebookId = fbID;
        current.backUpProperties.facebookId = current.savedProperties.facebookId;
        // The account already has a document. Its id is stored, and checkForsync then downloads
        // and merges it with the local progress.
        if (objectID != null)
        {
            current.outOfSync = true;
            current.savedProperties.parseId = objectID;
            current.backUpProperties.parseId = objectID;
            this.checkForsync();
        }
        else
        {
            current.outOfSync = true;
            // No document exists for this account. The first-login prize is granted and a document
            // is created from the current local state.
            current.savedProperties.cloverGold += 20;

            ParseBridge.Instance.AddInDatabase(onDocumentAddListener);
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "cloverGold", 20, "cloverGold", "FirstLogIn_Prize");
        }
    }

    public void onDocumentAddListener(string objectID)
    {
        DoOnMainThread.ExecuteOnMainThread.Enqueue(() => onDocumentAddListenerCallback(objectID));
    }

    private void onDocumentAddListenerCallback(string objectID)
    {
        if (objectID != null)
        {
            // The backup is retaken only after the document exists online, so it reflects what was
            // uploaded.
            current.backUpProperties = new SavedGamesProperties(current.savedProperties, false);
            current.outOfSync = false;
            if (current.OnCheckForSyncEvent != null)
                current.OnCheckForSyncEvent(true);
        }
        else
        {
            MapUI.OpenDisconnectedFromInternetOnMapLoad = true;
            current.outOfSync = true;
            if (current.OnCheckForSyncEvent != null)
                current.OnCheckForSyncEvent(false);
        }
    }

    public void onUserSearchListenerNewLogin(string objectID, string fbID, bool success, int retryCount)
    {
        DoOnMainThread.ExecuteOnMainThread.Enqueue(() => onUserSearchListenerNewLoginCallback(objectID, fbID, success, retryCount));
    }

    private void onUserSearchListenerNewLoginCallback(string objectID, string fbID, bool success, int retryCount)
    {
        // Same retry rule as the first-login lookup.
        if (!success){
            analyzeLogIn(retryCount - 1);
            return;
        }

        // Switching to an account that already has a document replaces the local state with the
        // downloaded one.
        if (objectID != null)
        {
            ParseBridge.Instance.DownloadAllFromDatabaseToCurrent(objectID, onDocumentDownloadToCurrentListener);
        }
        else
        {
            // Switching to an account with no document starts from a fresh state. Listeners carry
            // over, and the new id and prize are set. The previous account's local progress is not
            // kept.
            SavedGamesProperties newSavedGamesProperties = new SavedGamesProperties();
            newSavedGamesProperties.copyChangePropertiesListeners(current.savedProperties);
            current.savedProperties = newSavedGamesProperties;
            current.savedProperties.facebookId = fbID;
            current.savedProperties.cloverGold += 20;
            current.backUpProperties = new SavedGamesProperties(current.savedProperties, false);
            ParseBridge.Instance.AddInDatabase(onDocumentAddListener);
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "cloverGold", 20, "cloverGold", "FirstLogIn_Prize");
        }
    }

    public void onDocumentDownloadToCurrentListener(string objectID)
    {
        DoOnMainThread.ExecuteOnMainThread.Enqueue(() => onDocumentDownloadToCurrentListenerCallback(objectID));
    }

    private void onDocumentDownloadToCurrentListenerCallback(string objectID)
    {
        // Download into the live state succeeded. The backup and local save capture it as the
        // synced baseline.
        if (objectID != null)
        {
            current.backUpProperties = new SavedGamesProperties(current.savedProperties, false);
            SaveLoad.SimpleSave();
            current.outOfSync = false;
        }
        else
        {
            // Download failed. Local state is reset to a fresh object tied to the current token's
            // id, with parseId set to the null objectID, and marked out of sync.
            SavedGamesProperties newSavedGamesProperties = new SavedGamesProperties();
            newSavedGamesProperties.copyChangePropertiesListeners(current.savedProperties);
            current.savedProperties = newSavedGamesProperties;
            current.savedProperties.facebookId = Facebook.Unity.AccessToken.CurrentAccessToken == null ? string.Empty : Facebook.Unity.AccessToken.CurrentAccessToken.UserId;
            current.savedProperties.parseId = objectID;
            current.backUpProperties = new SavedGamesProperties(current.savedProperties, false);

            MapUI.OpenDisconnectedFromInternetOnMapLoad = true;
            current.outOfSync = true;

        }

        // Runs on both outcomes, so listeners always refresh after the account switch.
        current.savedProperties.allPropertiesChanged();
    }
    #endregion



}
