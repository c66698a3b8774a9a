/*
 * Spends clash-mode items (time bombs and defuse kits) by sending them to Facebook friends, and
 * tells the senders of received bombs how those bombs ended. The send methods first take the count
 * off the saved total. They then pass ParseBridge a dictionary of requests keyed by address, and
 * its callback queues work onto the main thread. There a Facebook app request is shown and the
 * game is saved, or, if the friend list is empty, the count is given back and the disconnected
 * window opens. The outcome methods find the bomb requests recorded at level start, delete them
 * with retries, and notify the friends who sent them. Lasting state lives in
 * GameStateSaver.current.savedProperties; two pending counters carry a send's amount over to its
 * callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class TakingActions : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points to whichever instance woke last.
    /// </summary>
    public static TakingActions Instance;
    /// <summary>
    /// Holds the amount taken off by the latest SendTimeBomb so the main-thread callback can give
    /// it back; a second send before that callback replaces it.
    /// </summary>
    private int pendingBombCount;
    private int pendingDefuseKitCount;
    void Awake()
    {
        Instance = this;
    }

    #region Time bomb
    public void SendTimeBomb(string[] addresses)
    {
        Debug.Log("SENDING A BOMB");
        // With too few bombs nothing is sent or changed. Example: 3 bombs and 2 addresses leaves 1
        // bomb and sets the pending count to 2.
        if (GameStateSaver.current.savedProperties.clashModeBombCount >= addresses.Length)
        {
            Dictionary<string, FacebookRequest> dict = new Dictionary<string, FacebookRequest>();
            foreach (string address in addresses)
            {
                dict[address] = new FacebookRequest(FacebookRequestType.ClashModeBomb, Facebook.Unity.AccessToken.CurrentAccessToken.UserId);
            }
            // The count is taken off before the request goes out; the only path that gives it back
            // is the empty-list branch of the main-thread callback.
            GameStateSaver.current.savedProperties.clashModeBombCount -= addresses.Length;
            pendingBombCount = addresses.Length;
            try
            {
                ParseBridge.Instance.sendFBRequests(dict, sendTimeBombRequestCallback);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
    /// <summary>
    /// ParseBridge may call this from another thread, and Unity and Facebook SDK calls belong on
    /// the main thread, so the work is queued through DoOnMainThread.
    /// </summary>
    public void sendTimeBombRequestCallback(string[] friendIDs, GameObject go)
    {
        DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
        {
            sendTimeBombRequestMainThreadCallback(friendIDs);
        });
    }
    void sendTimeBombRequestMainThreadCallback(string[] friendIDs)
    {
        // An empty friend list counts as failure: the pending bombs are returned to the saved
        // count and the player sees the disconnected window.
        if (friendIDs.Length > 0)
        {
            // Send Request to friends

            Facebook.Unity.FB.AppRequest("Sending a level trap",
                Facebook.Unity.OGActionType.SEND,
                "TIME_BOMB_OBJECT_ID",
                friendIDs,
                data: "TimeBomb",
                title: "Sending A Level Trap", callback: BombSentCallback);
            // Saving here stores the count that was taken off in SendTimeBomb.
            SaveLoad.Save();
        }
        else
        {
            GameStateSaver.current.savedProperties.clashModeBombCount += pendingBombCount;
            WindowsManager.CloseThanOpenWindow(WindowType.DisconnectedFromInternet);
        }
    }
    /// <summary>
    /// Only logs; the counts are not changed whatever the result.
    /// </summary>
    void BombSentCallback(Facebook.Unity.IAppRequestResult res)
    {
        if (res.Error != null)
        {
            Debug.Log(res.Error);
        }
        else
        {
            Debug.Log("Bomb sent!");
        }
    }
    #endregion 

    #region Defuse kit
    /// <summary>
    /// Works like SendTimeBomb, but uses the defuse-kit counter and the ClashModeDefuserGift
    /// request type.
    /// </summary>
    public void SendDefuseKit(string[] addresses)
    {
        Debug.Log("SENDING A DEFUSE KIT");
        if (GameStateSaver.current.savedProperties.clashModeDefuseKitCount >= addresses.Length)
        {
            Dictionary<string, FacebookRequest> dict = new Dictionary<string, FacebookRequest>();
            foreach (string address in addresses)
            {
                dict[address] = new FacebookRequest(FacebookRequestType.ClashModeDefuserGift, Facebook.Unity.AccessToken.CurrentAccessToken.UserId);
            }
            GameStateSaver.current.savedProperties.clashModeDefuseKitCount -= addresses.Length;
            pendingDefuseKitCount = addresses.Length;
            try
            {
                ParseBridge.Instance.sendFBRequests(dict, sendDefuseKitRequestCallback);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
    public void sendDefuseKitRequestCallback(string[] friendIDs, GameObject go)
    {
        DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
        {
            sendDefuseKitRequestMainThreadCallback(friendIDs);
        });
    }
    /// <summary>
    /// Same branches as the bomb callback: show the Facebook request and save, or give back
    /// pendingDefuseKitCount and show the disconnected window.
    /// </summary>
    void sendDefuseKitRequestMainThreadCallback(string[] friendIDs)
    {
        if (friendIDs.Length > 0)
        {
            // Send Request to friends

            Facebook.Unity.FB.AppRequest("Sending a trap remover",
                Facebook.Unity.OGActionType.SEND,
                "DEFUSE_KIT_OBJECT_ID",
                friendIDs,
                data: "DefuseKit",
                title: "Send A Trap Remover", callback: DefuseKitSentCallback);
            SaveLoad.Save();
        }
        else
        {
            GameStateSaver.current.savedProperties.clashModeDefuseKitCount += pendingDefuseKitCount;
            WindowsManager.CloseThanOpenWindow(WindowType.DisconnectedFromInternet);
        }
    }
    void DefuseKitSentCallback(Facebook.Unity.IAppRequestResult res)
    {
        if (res.Error != null)
        {
            Debug.Log(res.Error);
        }
        else
        {
            Debug.Log("Defuse kit sent!");
        }
    }
    #endregion 

    #region Ask for Defuse Kit
    /// <summary>
    /// Only opens a Facebook ask-for request; no counter is touched and ParseBridge is not
    /// involved.
    /// </summary>
    public void AskForDefuseKit(string[] addresses)
    {
        Debug.Log("ASKING FOR A DEFUSE KIT");
        Facebook.Unity.FB.AppRequest("Asking for a trap remover",
            Facebook.Unity.OGActionType.ASKFOR,
            "DEFUSE_KIT_OBJECT_ID",
            addresses,
            data: "DefuseKitAskedFor",
            title: "Ask For A Trap Remover", callback: DefuseKitAskedForCallback);

    }
    void DefuseKitAskedForCallback(Facebook.Unity.IAppRequestResult res)
    {
        Debug.Log("Defuse kit sent!");
    }
    #endregion

    #region Bomb exploded (failed defusing)
    /// <summary>
    /// Runs when the player fails against bombs received at level start. The senders are found, the
    /// requests are deleted, and if the delete works each sender gets a ClashModeMissionSuccessfull
    /// request. bombedLevelPassed is reset and the game saved either way.
    /// </summary>
    public void BombExplodedEvent()
    {
        // The sender IDs are read before the delete, so the matching requests can still be found.
        // Only requests whose IDs are in timeBombIDsAtLevelStart count.
        string[] addresses = GlobalVar.GetFacebookRequests(FacebookRequestType.ClashModeBomb)
            .FindAll(x => GameStateSaver.current.savedProperties.timeBombIDsAtLevelStart.Contains(x.RequestID))
            .Select(x => x.FriendID).ToArray();
        bool result= GlobalVar.RunRetryableAction(() =>
        {
            return GlobalVar.DeleteFacebookRequests(GameStateSaver.current.savedProperties.timeBombIDsAtLevelStart);
        });
        // If the delete fails even after retries, the recorded IDs are kept and no sender is
        // notified.
        if (result)
        {
            GameStateSaver.current.savedProperties.timeBombIDsAtLevelStart.Clear();
            if (addresses.Length > 0)
            {
                Dictionary<string, FacebookRequest> dict = new Dictionary<string, FacebookRequest>();
                foreach (string address in addresses)
                {
                    dict[address] = new FacebookRequest(FacebookRequestType.ClashModeMissionSuccessfull, Facebook.Unity.AccessToken.CurrentAccessToken.UserId);
                }
                try
                {
                    ParseBridge.Instance.sendFBRequests(dict, bombExplodedFBRequestCallback);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
        GameStateSaver.current.savedProperties.bombedLevelPassed = false;
        SaveLoad.Save();
    }
    public void bombExplodedFBRequestCallback(string[] friendIDs, GameObject go)
    {
        DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
        {
            bombExplodedFBRequestMainThreadCallback(friendIDs);
        });
    }
    /// <summary>
    /// Unlike the send paths, this callback does not save, and an empty list only opens the
    /// disconnected window.
    /// </summary>
    void bombExplodedFBRequestMainThreadCallback(string[] friendIDs)
    {
        if (friendIDs.Length > 0)
        {
            // Send Request to friends
            Facebook.Unity.FB.AppRequest((!string.IsNullOrEmpty(FBControl.Instance.userName) ? FBControl.Instance.userName : "Friend") + " is now one level back!",
                friendIDs,
                data: "BombExploded", title: "Mission Successfull");
        }
        else 
            WindowsManager.CloseThanOpenWindow(WindowType.DisconnectedFromInternet);
    }
    #endregion

    #region Bomb did not explode
    /// <summary>
    /// Works like BombExplodedEvent but sends ClashModeMissionFailed. If the delete fails,
    /// bombedLevelPassed is set to true before saving.
    /// </summary>
    public void BombDidNotExplodeEvent()
    {
        string[] addresses = GlobalVar.GetFacebookRequests(FacebookRequestType.ClashModeBomb)
          .FindAll(x => GameStateSaver.current.savedProperties.timeBombIDsAtLevelStart.Contains(x.RequestID))
          .Select(x => x.FriendID).ToArray();
        bool result = GlobalVar.RunRetryableAction(() =>
        {
            return GlobalVar.DeleteFacebookRequests(GameStateSaver.current.savedProperties.timeBombIDsAtLevelStart);
        });
        if (result)
        {
            GameStateSaver.current.savedProperties.timeBombIDsAtLevelStart.Clear();
            if (addresses.Length > 0)
            {
                Dictionary<string, FacebookRequest> dict = new Dictionary<string, FacebookRequest>();
                foreach (string address in addresses)
                {
                    dict[address] = new FacebookRequest(FacebookRequestType.ClashModeMissionFailed, Facebook.Unity.AccessToken.CurrentAccessToken.UserId);
                }
                try
                {
                    ParseBridge.Instance.sendFBRequests(dict, bombDidNotExplodeFBRequestCallback);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
        else
        {
            GameStateSaver.current.savedProperties.bombedLevelPassed = true;
        }
        SaveLoad.Save();
    }
    public void bombDidNotExplodeFBRequestCallback(string[] friendIDs, GameObject go)
    {
        DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
        {
            bombDidNotExplodeFBRequestMainThreadCallback(friendIDs);
        });
    }
    /// <summary>
    /// Sets bombedLevelPassed to false once the senders are notified, or to true on an empty list.
    /// Neither value is saved here; it waits for the next SaveLoad.Save.
    /// </summary>
    void bombDidNotExplodeFBRequestMainThreadCallback(string[] friendIDs)
    {
        if (friendIDs.Length > 0)
        {
            // Send Request to friends
            Facebook.Unity.FB.AppRequest((!string.IsNullOrEmpty(FBControl.Instance.userName) ? FBControl.Instance.userName : "Friend") + " has passed the level you bombed!",
                friendIDs,
                data: "BombDidNotExplode", title: "Mission Failed");
            GameStateSaver.current.savedProperties.bombedLevelPassed = false;
        }
        else
        {
            WindowsManager.CloseThanOpenWindow(WindowType.DisconnectedFromInternet);
            GameStateSaver.current.savedProperties.bombedLevelPassed = true;
        }
    }
    #endregion

    /// <summary>
    /// Uses one defuse kit to clear every bomb request the player has now, not only those from
    /// level start, and returns whether a kit was used.
    /// </summary>
    public bool DefuseTheBomb()
    {
        // A count of zero or less returns false and changes nothing.
        if (GameStateSaver.current.savedProperties.clashModeDefuseKitCount <= 0)
            return false;

        // Replaces the level-start list with the IDs of all current bomb requests, because
        // BombDidNotExplodeEvent reads that list to decide what to delete and whom to tell.
        GameStateSaver.current.savedProperties.timeBombIDsAtLevelStart =
            GlobalVar.GetFacebookRequests(FacebookRequestType.ClashModeBomb)
            .Select(x => x.RequestID).ToList(); ;
        BombDidNotExplodeEvent();
        // The kit is used even if the delete inside BombDidNotExplodeEvent failed. Example: 2 kits
        // and 3 pending bombs leaves 1 kit and, on success, 3 senders notified.
        GameStateSaver.current.savedProperties.clashModeDefuseKitCount--;
        // BombDidNotExplodeEvent has already saved, so this second save stores the lower kit
        // count.
        SaveLoad.Save();
        Debug.Log("Bomb defused");
        return true;
    }
}
