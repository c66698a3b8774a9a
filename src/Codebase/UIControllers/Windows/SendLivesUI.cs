using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using Spine;
using GameAnalyticsSDK;

/// <summary>
/// Window that is shown when player toggles send lives to friends
/// </summary>
public class SendLivesUI : CanvasWindow
{

    // Handles inviting friends
    public Action OnInviteFriends;

    private FriendsList friendsList;
    private List<GameObject> friendsListDependentObjects;
    private bool firstIntroAnimationEnded;

    /// <summary>
    /// This flag indicates there are friends that were sent lives to within 24h. When player already sent lives to all friends
    /// we'll show this information.
    /// The flag exists to avoid showing error in case player selects from some friends and some of them already got lives - this should not show error.
    /// </summary>
    private bool limitReached;


    // to solve a strange bug
    // maybe it will help me/us debugging what is wrong in fb/parse plugins
    private Action posibleDisconnected;

    #region Window lifecycle

    protected override bool InitializeWindow()
    {

        // SelectAllCheckbox is assigned before the load handler is attached, so the list has it
        // when the load finishes.
        friendsList = GlobalVar.GetChild(transform, "FriendsList").GetComponent<FriendsList>();
        Checkbox selectAllCheckbox = GlobalVar.GetChild(transform, "SelectAllCheckbox").GetComponent<Checkbox>();
        friendsList.SelectAllCheckbox = selectAllCheckbox;

        friendsListDependentObjects = new List<GameObject>() { selectAllCheckbox.gameObject,
            GlobalVar.GetChild(transform, "SelectAllText").gameObject,
            GlobalVar.GetChild(transform, "TallSendLives_Send").gameObject };

        // The checkbox, its label and the send button stay hidden until the list reports friends.
        SetFriendsListDependendObjectsActive(false);
        friendsList.OnListLoaded += FriendsListLoadedHandler;

        // When "Intro" is over, we remember that the first intro has ended
        GetComponent<AnimationGroup>().PlayAnimation("Intro", false, true, false,
            delegate (Spine.AnimationState state, int trackIndex)
            {
                firstIntroAnimationEnded = true;
            });

        return true;
    }

    protected override void UpdateWindow()
    {

    }
    #endregion

    #region Button events

    public void SendButtonPressed()
    {
        // When AquireButtonAction returns false, the press is ignored.
        if (!AquireButtonAction())
        {
            return;
        }

        string[] finalFriendsArray = friendsList.GetIDsOfSelectedFriends().ToArray();
        Dictionary<string, FacebookRequest> requestsToBeSent = new Dictionary<string, FacebookRequest>();

        // lazy instantiation
        if (GameStateSaver.current.savedProperties.livesSent == null)
        {
            // livesSent can be missing from older saved data, so it is created on first use.
            GameStateSaver.current.savedProperties.livesSent = new Dictionary<string, DateTime>();
        }

        foreach (string friendID in finalFriendsArray)
        {
            // checks for friends that haven't got a gift yet or haven't received one in the past 24h                
            if (GameStateSaver.current.savedProperties.livesSent.ContainsKey(friendID) && DateTime.UtcNow.Subtract(GameStateSaver.current.savedProperties.livesSent[friendID]).TotalDays < 1)
            {
                // A friend sent a life less than a day ago is skipped. For example, 20 hours is
                // 0.83 days. The flag only opens the limit window later and does not block the
                // other friends.
                limitReached = true;
                continue;
            }

            requestsToBeSent[friendID] = new FacebookRequest(FacebookRequestType.LifeGift, AccessToken.CurrentAccessToken.UserId);
            // The timestamp is stored before the request goes out, and it is saved only when at
            // least one request was sent.
            GameStateSaver.current.savedProperties.livesSent[friendID] = DateTime.UtcNow;
        }

        try
        {
            // Parse may throw an exception in a separate worker thread that can't be caught here
            if (requestsToBeSent.Count > 0)
            {
                ParseBridge.Instance.sendFBRequests(requestsToBeSent, sendFBRequestCallback);
                SaveLoad.Save();
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }

        GetComponent<AnimationGroup>().PlayAnimation("SendPressed", false, true, false, SendButtonPressedAnimationEnd);

    }
    
    public void sendFBRequestCallback(string[] friendIDs, GameObject go)
    {
        // The callback may arrive off the main thread, so the Unity work is queued onto it.
        DoOnMainThread.ExecuteOnMainThread.Enqueue(() => sendFBRequestMainThreadCallback(friendIDs));
    }

    private void sendFBRequestMainThreadCallback(string[] friendIDs)
    {
        if (friendIDs.Length > 0)
        {
            SocialActivities.Instance.FB_SendLife(friendIDs);
        } else {
            // An empty result is treated as lost connectivity. It is acted on only after the outro
            // closes this window.
            posibleDisconnected = () => {
                WindowsManager.CloseThanOpenWindow(WindowType.DisconnectedFromInternet);
            };
        }
    }       

    public void InviteFriendsButtonPressed()
    {
        if (!AquireButtonAction())
        {
            return;
        }

        GetComponent<AnimationGroup>().PlayAnimation("InviteFriendsPressed", false, true, false, delegate (Spine.AnimationState state, int trackIndex)
        {

            GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, true, delegate (Spine.AnimationState state1, int trackIndex1)
            {
                // The invite action runs only after the window has fully closed.
                WindowClosed += () =>
                {
                    if (OnInviteFriends != null)
                    {
                        OnInviteFriends();
                    }
                };

                CloseWindow();

            }, new List<string>() { WindowName }); // Very important!
        });
    }

    #endregion

    #region Consecuence of events

    private void FriendsListLoadedHandler()
    {

        if (friendsList.FriendsCount > 0)
        {
            GlobalVar.GetChild(transform, "FriendsAvailable").gameObject.SetActive(true);
            GlobalVar.GetChild(transform, "NoFriends").gameObject.SetActive(false);

            SetFriendsListDependendObjectsActive(true);

            // window becomes bigger to fit all checkboxes
            IsTallWindow = true;
        }
        else
        {
            // Once the first intro has ended, the friends content plays its outro before it is
            // swapped. Before that, it is swapped directly.
            if (firstIntroAnimationEnded)
            {
                GetComponent<AnimationGroup>().PlayAnimation("FriendsAvailableOutro", false, true, true, delegate
                {
                    LoadNoFriendsAvailable();
                });
            }
            else
            {
                LoadNoFriendsAvailable();
            }
        }
    }

    private void LoadNoFriendsAvailable()
    {
        GlobalVar.GetChild(transform, "FriendsAvailable").gameObject.SetActive(false);
        GlobalVar.GetChild(transform, "NoFriends").gameObject.SetActive(true);

        // The intro replays to reveal the no-friends content.
        GetComponent<AnimationGroup>().PlayAnimation("Intro", false, true, false);

        IsTallWindow = false;
    }

    private void SetFriendsListDependendObjectsActive(bool isActive)
    {
        friendsListDependentObjects.ForEach(x => x.SetActive(isActive));
    }

    /// <summary>
    /// Call after SendPressed animation end
    /// Also closes window kind of automatically and opens LIMIT window in case limit
    /// </summary>
    /// <param name="state"></param>
    /// <param name="trackIndex"></param>
    private void SendButtonPressedAnimationEnd(Spine.AnimationState state, int trackIndex)
    {
        // The handler unsubscribes itself so that a later end event on this state does not run it
        // again.
        state.End -= SendButtonPressedAnimationEnd;

        GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, true, delegate (Spine.AnimationState state2, int trackIndex2)
        {
            CloseWindow();
            
            // The disconnect window takes precedence over the limit window. Both open only after
            // CloseWindow.
            if (posibleDisconnected != null)
            {
                posibleDisconnected();
            } else if (limitReached && MapUI.instance != null && MapUI.instance.AquireWindowOpening())
            {
                // This HAS to be done after window is closed to prevent huge error in WindowsManager
                WindowsManager.OpenWindow(WindowType.SendLivesLimit);
                // MapUI is told when the limit window closes.
                WindowsManager.AttachOnWindowClosedEvent(MapUI.instance.WindowClosed);
            }
        }, new List<string>() { WindowName });
    }

    #endregion


}
