/*
 * Runs the window in which the player asks Facebook friends for a ramp key. The select-all
 * controls and send button stay hidden until the friends list reports loading; then they are
 * shown, or the window switches to a no-friends layout. Sending builds one request per selected
 * friend carrying the level before the current one, hands the requests to ParseBridge, and closes
 * the window after the send and outro animations. The request callback is moved onto the main
 * thread, and an empty result sets up a disconnected window to open as the window closes. The
 * invite button instead swaps the map's close handler for one that opens the invite window.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;

public class AskForRampKeyUI : CanvasWindow
{	
	public System.Action OnInviteFriends;
	
	private FriendsList friendsList;

	private List<GameObject> friendsListDependentObjects;
	/// <summary>
	/// Set when the first Intro ends, and used to decide whether the no-friends layout must first
	/// play FriendsAvailableOutro.
	/// </summary>
	private bool firstIntroAnimationEnded = false;

	/// <summary>
	/// Set only when the send callback returns no friend IDs, and read when the closing Outro ends.
	/// </summary>
	private System.Action posibleDisconnected;

	protected override bool InitializeWindow ()
	{
		friendsList = GlobalVar.GetChild(transform, "FriendsList").GetComponent<FriendsList>();

		var checkbox = GlobalVar.GetChild(transform, "SelectAllCheckbox").GetComponent<Checkbox>();
		friendsList.SelectAllCheckbox = checkbox;
		friendsListDependentObjects = new List<GameObject> { checkbox.gameObject, 
			GlobalVar.GetChild(transform, "SelectAllText").gameObject, 
			GlobalVar.GetChild(transform, "TallSendRampKeyRequest_Send").gameObject };
		// Hidden until FriendsListLoadedHandler knows whether any friends exist.
		SetFriendsListDependendObjectsActive(false);

		friendsList.OnListLoaded += FriendsListLoadedHandler;

		GetComponent<AnimationGroup>().PlayAnimation("Intro", false, true, false, (Spine.AnimationState s, int t) => 
		                                              { firstIntroAnimationEnded = true; }, null, false);

		// Closing always destroys the window object.
		WindowClosed += delegate { Destroy(gameObject); };

        OnInviteFriends += delegate
        {
            WindowsManager.OpenWindow(WindowType.InviteOrGiftFriends, true, true);
            // Hands MapUI's close handler to the newly opened invite window through
            // WindowsManager.
            WindowsManager.AttachOnWindowClosedEvent(MapUI.instance.WindowClosed);
        };

		return true;
	}

	protected override void UpdateWindow ()
	{
	
	}

	public void SendButtonPressed()
	{	
		// AquireButtonAction gates the press, and a false result makes the press do nothing.
		if (!AquireButtonAction()) { return; }

		var friendIds = friendsList.GetIDsOfSelectedFriends().ToArray();
		Dictionary<string, FacebookRequest> extraData = new Dictionary<string, FacebookRequest>();

		foreach (string friendId in friendIds)
		{
			//the level for which we send a ramp pass is an extra property which we add downstream to the requestProperties

			object arg = GameStateSaver.current.savedProperties.levelReached - 1;
			// The dictionary is keyed by friend ID, so a repeated ID yields a single request.
			extraData[friendId] = new FacebookRequest(FacebookRequestType.RampKeyAquired, AccessToken.CurrentAccessToken.UserId, arg);
		}

		try
		{			
			// Any exception is logged and the send and outro animations still run, so the window
			// closes either way.
			ParseBridge.Instance.sendFBRequests(extraData, sendFBRequestCallback, null);
		}
		catch (System.Exception ex)
		{
			Debug.LogException(ex);
		}

		GetComponent<AnimationGroup>().PlayAnimation("SendPressed", false, true, false, SendButtonPressedAnimationEnd, null, false);
	}
	

    public void sendFBRequestCallback(string[] friendIDs, GameObject go)
    {
        // The work is queued on DoOnMainThread's queue so that it runs on the main thread instead
        // of the caller's thread.
        DoOnMainThread.ExecuteOnMainThread.Enqueue(() => { sendFBRequestMainThreadCallback(friendIDs); });
    }

    private void sendFBRequestMainThreadCallback(string[] friendIDs)
    {
        // An empty ID array is treated as a failed send, and the disconnected window is deferred
        // until the window's Outro ends instead of being opened here.
        if (friendIDs.Length > 0)
        {
            SocialActivities.Instance.FB_AskForRampKey(friendIDs);
        }
        else
        {
            posibleDisconnected = delegate
            {
                WindowsManager.CloseThanOpenWindow(WindowType.DisconnectedFromInternet, true, true, true);
            };
        }
    }


	public void InviteFriendsButtonPressed()
	{	
		if (!AquireButtonAction()) { return; }

		GetComponent<AnimationGroup>().PlayAnimation("InviteFriendsPressed", false, true, false, (state1, trackIndex1) =>
		{
			GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, true, (s, i) => 
			{
				if (OnInviteFriends != null) 
				{ 
					if (MapUI.instance != null) { WindowClosed -= MapUI.instance.WindowClosed; }
					// The invite window opens only after this window has closed, in place of the
					// MapUI handler removed just above.
					WindowClosed += () => { OnInviteFriends(); };
				}
                CloseWindow();
			}, new List<string>{WindowName}, false);
		}, null, false);
	}

	

	//================================================================ private UI methods

	private void FriendsListLoadedHandler()
	{
		// When friends exist, both the list area and its dependent controls are shown and the
		// window switches to its tall size.
		if (friendsList.FriendsCount > 0) 
		{
			GlobalVar.GetChild(transform, "FriendsAvailable").gameObject.SetActive(true);
			GlobalVar.GetChild(transform, "NoFriends").gameObject.SetActive(false);
			SetFriendsListDependendObjectsActive(true);	
			IsTallWindow = true;
		}
		else 
		{
			//in case this gets called before the intro animation finishes, 
			//we must call the intro animation after the outro animation call

			if (firstIntroAnimationEnded) 
			{
				GetComponent<AnimationGroup>().PlayAnimation("FriendsAvailableOutro", false, true, true, 
					(s, t) => LoadNoFriendsAvailable(), null, false);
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
		GetComponent<AnimationGroup>().PlayAnimation("Intro", false, true, false, null, null, false);
		IsTallWindow = false;
		isBigWindow = false;
	}

	private void SetFriendsListDependendObjectsActive(bool isActive)
	{
		friendsListDependentObjects.ForEach(x => x.SetActive(isActive));
	}

	private void SendButtonPressedAnimationEnd(Spine.AnimationState state, int trackIndex)	
	{
		// Unsubscribes itself so that a later End event on the same state does not rerun the close
		// sequence.
		state.End -= SendButtonPressedAnimationEnd;
		GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, true, (st, t) => 
		{
            if (posibleDisconnected != null) 
            { 
                // MapUI's close handler is taken off this window, then attached through
                // WindowsManager after the disconnected window is opened.
                if (MapUI.instance != null) { WindowClosed -= MapUI.instance.WindowClosed; }
                posibleDisconnected();
                WindowsManager.AttachOnWindowClosedEvent(MapUI.instance.WindowClosed);
            }
            CloseWindow();
            
		}, new List<string>{WindowName}, false);
	}
}
