/*
 * Friends leaderboard window: it fetches friend scores from ParseBridge, resolves the IDs to
 * Facebook friends and fills FriendsList with the friends sorted by score, together with their
 * ranks and score texts. In clash mode, each friend other than the current user also gets a bomb
 * button that opens the clash menu for that friend after this window closes. The list items are
 * updated at once if the list is loaded, or otherwise when it reports loading.
 */
using UnityEngine;
using Spine;
using AssemblyCSharp;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.UI;

public class RankingsWindow : CanvasWindow
{
	private GameObject bombButton;

    protected override bool InitializeWindow() {
		GetComponent<AnimationGroup> ().PlayAnimation ("Intro", false, true, true, null, null, false);
		// The bomb button in the scene is a hidden template; only its clones are shown as
		// attachments.
		this.bombButton = GlobalVar.GetChild (transform, "BombButton").gameObject;
		bombButton.SetActive (false);

		ParseBridge.Instance.getFriendsScores (delegate(Dictionary<string, int> scores) {
			FBControl.Instance.GetFriendsForCustomIDs(scores.Keys.ToList(), new HashSet<FriendsRequestType>() { FriendsRequestType.CloverFriends }, 
			delegate(string requestID, List<FBControl.Friend> friends, JobTerminationCode jobTerminationCode)
			{
				// Negating the comparison sorts the friends by descending score.
				friends.Sort((FBControl.Friend x, FBControl.Friend y) => (-scores[x.id].CompareTo(scores[y.id])));
	
				FriendsList friendsList = GlobalVar.GetChild(transform, "FriendsList").GetComponent<FriendsList>();
				friendsList.InitializeFriends(friends);

				Dictionary<string, int> orders = new Dictionary<string, int>();
				Dictionary<string, FriendAttachment> attachments = new Dictionary<string, FriendAttachment>();
				Dictionary<string, FriendCustomText> customTexts = new Dictionary<string, FriendCustomText>();

				// Ties share a rank: scores 50, 50 and 40 give ranks 1, 1 and 3, because realOrder
				// only advances to the running position when the score drops.
				int realOrder = 0;
				int order = 0; 
				// Starting at int.MaxValue makes the first friend get rank 1 for any lower score.
				int lastScore = int.MaxValue;
				foreach (var friend in friends)
				{
					order++;
					string friendID = friend.id;
					int score = scores[friendID];

					if (score < lastScore) {
						realOrder = order;
					}
					lastScore = score;
					orders[friendID] = realOrder;
					customTexts[friendID] = new FriendCustomText(friend.id, scores[friend.id].ToString(), new Vector2(1.53f, 0.51f), new Vector2(0.008f, 0.008f), TextAnchor.MiddleRight);
					if (GlobalVar.isInClashMode && !friendID.Equals(Facebook.Unity.AccessToken.CurrentAccessToken.UserId)) {
						GameObject attachmentObj = Instantiate (this.bombButton);
						attachmentObj.SetActive(true);
						Button attachmentButton = attachmentObj.GetComponent<Button>();
						if (attachmentButton != null) {
							attachmentButton.onClick.AddListener (delegate() {
								// The click adds a close handler that captures this friend's ID
								// and then closes the window, so the clash menu opens only after
								// this window has closed.
								WindowClosed += delegate() {
									GlobalVar.OpenWindow (typeof(ClashModeWindow), new List<object>() { ClashModeWindowType.ClashMenu, new HashSet<string>() { friendID }});
								};
								XButton();
							});
						}
						attachments[friendID] = new FriendAttachment(friendID, attachmentObj, new Vector2(2.94f, -0.04f));
					}
				}
				// The dictionaries are applied now or on OnListLoaded, and the x offset is shifted
				// only outside clash mode, where there are no attachments.
				if (friendsList.IsLoaded) {
					friendsList.UpdateFriendsItems(orders, attachments, customTexts);
					if (!GlobalVar.isInClashMode) {
						friendsList.SetXOffset(1f);
					}
				} else {
					friendsList.OnListLoaded+= delegate() {
						friendsList.UpdateFriendsItems(orders, attachments, customTexts);
						if (!GlobalVar.isInClashMode) {
							friendsList.SetXOffset(1f);
						}
					};
				}
			});
		});
				
		return true;
	}

	protected override void UpdateWindow() {

	}
}
