/*
 * Runs a friend-invite window. On setup it plays the intro, links the select-all checkbox to the
 * friends list, and hides the controls that need the list until the list reports it has loaded.
 * Pressing send checks the internet connection. When online, it invites the selected friends, then
 * plays the send and outro animations before closing. When offline, it plays the send animation,
 * closes, and opens the disconnected-from-internet window.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InviteFriends : CanvasWindow
{
	private FriendsList friendsList;

	private List<GameObject> friendsListDependentObjects;

	protected override bool InitializeWindow()
	{
		AnimationGroup component = GetComponent<AnimationGroup>();
		component.PlayAnimation("Intro", false, true, false, null, null, false);
		friendsList = GlobalVar.GetChild(base.transform, "FriendsList").GetComponent<FriendsList>();
		Checkbox component2 = GlobalVar.GetChild(base.transform, "SelectAllCheckbox").GetComponent<Checkbox>();
		friendsList.SelectAllCheckbox = component2;
		friendsListDependentObjects = new List<GameObject>
		{
			component2.gameObject,
			GlobalVar.GetChild(base.transform, "SelectAllText").gameObject,
			GlobalVar.GetChild(base.transform, "TallInviteFriends_Send").gameObject
		};
		// Stays hidden until FriendsListLoadedHandler shows the checkbox, its text and the send
		// button, so they cannot be used before the list exists.
		SetFriendsListDependendObjectsActive(false);
		friendsList.OnListLoaded += FriendsListLoadedHandler;
		return true;
	}

	protected override void UpdateWindow()
	{
	}

	public void SendButtonPressed()
	{
		// When AquireButtonAction returns false, the press does nothing.
		if (AquireButtonAction())
		{
			ConnectionChecker.instance.InvokeCheckInternetConnection(delegate
			{
				string[] iDsOfSelectedFriends = friendsList.GetIDsOfSelectedFriends().ToArray();
				SocialActivities.Instance.FB_Invite(iDsOfSelectedFriends, null);
				GetComponent<AnimationGroup>().PlayAnimation("SendPressed", false, true, false, SendButtonPressedAnimationEnd, null, false);
			}, delegate
			{
				GetComponent<AnimationGroup>().PlayAnimation("SendPressed", false, true, false, WindowOutroAnimationEndWithInternetCheck, null, false);
			});
		}
	}

	public void XButton()
	{
		base.GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, true, WindowOutroAnimationEnd, new List<string> { "Window_Tall" }, false);
	}

	private void FriendsListLoadedHandler()
	{
		SetFriendsListDependendObjectsActive(true);
	}

	private void SetFriendsListDependendObjectsActive(bool isActive)
	{
		friendsListDependentObjects.ForEach(delegate(GameObject x)
		{
			x.SetActive(isActive);
		});
	}

	private void SendButtonPressedAnimationEnd(Spine.AnimationState state, int trackIndex)
	{
		// Each end handler removes itself from state.End before acting, so it fires only once.
		state.End -= SendButtonPressedAnimationEnd;
		base.GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, true, WindowOutroAnimationEnd, new List<string> { "Window_Tall" }, false);
	}

	private void WindowOutroAnimationEnd(Spine.AnimationState state, int trackIndex)
	{
		state.End -= WindowOutroAnimationEnd;
		CloseWindow();
	}

	private void WindowOutroAnimationEndWithInternetCheck(Spine.AnimationState state, int trackIndex)
	{
		state.End -= WindowOutroAnimationEndWithInternetCheck;
		CloseWindow();
		// This window closes first; the disconnected notice then opens in its place.
		WindowsManager.CloseThanOpenWindow(WindowType.DisconnectedFromInternet, false, true, true);
	}
}
