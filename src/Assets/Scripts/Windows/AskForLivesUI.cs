/*
 * Lets the player pick friends from a tabbed friends list and send them Facebook life requests. On
 * initialization it plays an intro, gives every tab's list the same select-all checkbox, and hides
 * the select-all and send controls until the active tab's list reports it has loaded. Switching
 * tabs moves the loaded-event subscription to the new tab's list. Pressing send plays a press
 * animation, then an outro only when friends are selected, and passes one request per selected ID
 * to ParseBridge. Its callback runs on the main-thread queue and, when no IDs came back, rewires
 * the close handlers to show a disconnected window before closing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Spine;
using UnityEngine;
using AnimationState = Spine.AnimationState;

public class AskForLivesUI : CanvasWindow
{
	private FriendsList friendsList;

	private Checkbox selectAllCheckbox;

	private List<GameObject> friendsListDependentObjects;

	public AskForLivesUI()
	{
	}

	protected override bool InitializeWindow()
	{
		base.GetComponent<AnimationGroup>().PlayAnimation("Intro", false, true, false, null, null, false);
		TabPanel component = GlobalVar.GetChild(base.transform, "TabPanel").GetComponent<TabPanel>();
		this.selectAllCheckbox = GlobalVar.GetChild(base.transform, "SelectAllCheckbox").GetComponent<Checkbox>();
		this.friendsListDependentObjects = new List<GameObject>()
		{
			this.selectAllCheckbox.gameObject,
			GlobalVar.GetChild(base.transform, "SelectAllText").gameObject,
			GlobalVar.GetChild(base.transform, "TallSendLives_Send").gameObject
		};
		// These controls stay hidden until the list has loaded, so select-all and send can't act
		// on an empty list.
		this.SetFriendsListDependendObjectsActive(false);
		// Every tab's list shares this one checkbox, so whichever tab is active drives it.
		foreach (Transform allTabContent in component.GetAllTabContents())
		{
			GlobalVar.GetChild(allTabContent, "FriendsList").GetComponent<FriendsList>().SelectAllCheckbox = this.selectAllCheckbox;
		}
		Transform activeTabContent = component.GetActiveTabContent();
		if (activeTabContent != null)
		{
			this.friendsList = GlobalVar.GetChild(activeTabContent, "FriendsList").GetComponent<FriendsList>();
			if (!this.friendsList.IsLoaded)
			{
				// If the list is not loaded yet, the controls are shown later by
				// FriendsListLoadedHandler.
				this.friendsList.OnListLoaded += new FriendsList.ListIsLoadedHandler(this.FriendsListLoadedHandler);
			}
			else
			{
				this.SetFriendsListDependendObjectsActive(true);
			}
		}
		component.OnTabActivation += new TabPanel.UpdateTabContent(this.TabActivationHandler);
		component.OnTabInitialization += new TabPanel.UpdateTabContent(this.TabInitializationHandler);
		MapUI.instance.AquireWindowOpening();
		// MapUI's opening lock is acquired above and released through this close handler.
		base.WindowClosed += new GlobalVar.WindowClosedHandler(MapUI.instance.WindowClosed);
		return true;
	}

	protected override void OnEnable()
	{
		// The back key routes to XButton, so it closes with the same outro as the close button.
		GlobalVar.backKeyPressHandler.PushListener(new LifetimeKeyPressHandler<Stack>.OnKeyPressed(this.XButton), BackKeyPressHandler.State.Window);
	}

	protected override void UpdateWindow()
	{
	}

	public void SendButtonPressed()
	{
		// If AquireButtonAction returns false, the press is ignored.
		if (!this.AquireButtonAction())
		{
			return;
		}
		base.GetComponent<AnimationGroup>().PlayAnimation("SendPressed", false, true, false, new AnimationState.StartEndDelegate(this.SendButtonPressedAnimationEnd), null, false);
	}

	public void sendFBRequestCallback(string[] friendIDs, GameObject go)
	{
		// The work is queued on DoOnMainThread, so the Unity calls inside run from that queue.
		DoOnMainThread.ExecuteOnMainThread.Enqueue(() => {
			// With IDs, requests go out and the design event records the count, for example 3 IDs
			// logs 3.
			if (friendIDs.Length > 0)
			{
				SocialActivities.Instance.FB_AskForLife(friendIDs);
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent("RequestHearts", (float)friendIDs.Length);
			}
            else if (Application.loadedLevelName.Equals("Game"))
			{
				// With no IDs in the Game scene, the PreStart close handler is swapped for one
				// that opens the DisconnectedFromInternet window first. The PreStart intro is then
				// attached to that window's close.
				base.WindowClosed -= new GlobalVar.WindowClosedHandler(GameObject.Find("MapUI_Map&PreStart(Clone)").GetComponent<PreStartTopUI>().PreStartIntroWindow);
				base.WindowClosed += () => {
					WindowsManager.OpenWindow(WindowType.DisconnectedFromInternet, true, true);
					WindowsManager.AttachOnWindowClosedEvent(new Action(GameObject.Find("MapUI_Map&PreStart(Clone)").GetComponent<PreStartTopUI>().PreStartIntroWindow));
				};
			}
			else if (MapUI.instance != null)
			{
				// This is the same swap on the map, with MapUI's close handler deferred behind the
				// disconnected window.
				base.WindowClosed -= new GlobalVar.WindowClosedHandler(MapUI.instance.WindowClosed);
				base.WindowClosed += () => {
					WindowsManager.OpenWindow(WindowType.DisconnectedFromInternet, true, true);
					WindowsManager.AttachOnWindowClosedEvent(new Action(MapUI.instance.WindowClosed));
				};
			}
			// The window closes in every branch, including after a successful send.
			this.CloseWindow();
		});
    }

    public void XButton()
	{
		base.GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, true, new AnimationState.StartEndDelegate((AnimationState state, int trackIndex) => {
			this.CloseWindow();
		}), new List<string>()
		{
			base.WindowName
		}, false);
	}

	private void TabInitializationHandler(Transform tabContent)
	{
		tabContent.FindChild("FriendsList").GetComponent<FriendsList>().SelectAllCheckbox = this.selectAllCheckbox;
	}

	private void TabActivationHandler(Transform tabContent)
	{
		// Detaching from an unloaded previous list stops its late load from showing the controls
		// on the wrong tab.
		if (this.friendsList != null && !this.friendsList.IsLoaded)
		{
			this.friendsList.OnListLoaded -= new FriendsList.ListIsLoadedHandler(this.FriendsListLoadedHandler);
		}
		this.friendsList = GlobalVar.GetChild(tabContent, "FriendsList").GetComponent<FriendsList>();
		this.friendsList.UpdateSelectAllCheckbox(new bool?());
		this.SetFriendsListDependendObjectsActive(this.friendsList.IsLoaded);
		if (!this.friendsList.IsLoaded)
		{
			this.friendsList.OnListLoaded += new FriendsList.ListIsLoadedHandler(this.FriendsListLoadedHandler);
		}
	}

	private void FriendsListLoadedHandler()
	{
		this.SetFriendsListDependendObjectsActive(true);
	}

	private void SendButtonPressedAnimationEnd(AnimationState state, int trackIndex)
	{
		// Unsubscribing stops this handler from firing again when later animations on the same
		// state end.
		state.End -= new AnimationState.StartEndDelegate(this.SendButtonPressedAnimationEnd);
		// With nothing selected, the button lock is released so Send works again and the window
		// stays open.
		if (this.friendsList.GetIDsOfSelectedFriends().Count<string>() != 0)
		{
			base.GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, true, new AnimationState.StartEndDelegate(this.WindowOutroAnimationEnd), new List<string>()
			{
				base.WindowName
			}, false);
		}
		else
		{
			this.ReleaseButtonActions();
		}
	}

	private void SetFriendsListDependendObjectsActive(bool isActive)
	{
		this.friendsListDependentObjects.ForEach((GameObject x) => x.SetActive(isActive));
	}

	private void WindowOutroAnimationEnd(AnimationState state, int trackIndex)
	{
		state.End -= new AnimationState.StartEndDelegate(this.WindowOutroAnimationEnd);
		string[] array = this.friendsList.GetIDsOfSelectedFriends().ToArray<string>();
		Dictionary<string, FacebookRequest> facebookRequests = new Dictionary<string, FacebookRequest>();
		foreach (string text in array)
		{
			// The dictionary is keyed by friend ID, so duplicate IDs give one request. Each
			// request is LifeAquired and carries the current user's ID.
			facebookRequests[text] = new FacebookRequest(FacebookRequestType.LifeAquired, Facebook.Unity.AccessToken.CurrentAccessToken.UserId, null);
		}
		try
		{
			// Any exception from sending is logged and not rethrown, so the callback and window
			// close never run in that case.
			ParseBridge.Instance.sendFBRequests(facebookRequests, new Action<string[], GameObject>(this.sendFBRequestCallback), null);
		}
		catch (Exception ex)
		{
			Debug.LogException(ex, null);
		}
	}
}
