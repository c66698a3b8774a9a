/*
 * Runs several clash-mode dialogs from one component, and WindowType picks which setup runs and
 * which child the Outro animation targets. Nearly every button first takes the button-action lock,
 * plays a named animation on the AnimationGroup, and does its real work in that animation's end
 * callback. That callback usually ends with XButton, which plays the Outro and closes the window.
 * Rewards and purchases change bomb and defuse-kit counts and cloverGold in
 * GameStateSaver.current.savedProperties and persist them with SaveLoad.Save. Sub-windows are
 * instantiated from the prefab fields, and this window resumes from their WindowClosed events.
 */
using UnityEngine;
using GameAnalyticsSDK;
using Parse;
using System.Collections;
using System.Collections.Generic;
using Spine;
using LoadingScreen;
using System.Linq;
using SmartLocalization;
using AnimationState = Spine.AnimationState;

public class ClashModeWindow : CanvasWindow
{
	/// <summary>
	/// Filled with the bailout price in InitializeWindow; windows whose prefab leaves it unassigned
	/// only log a message.
	/// </summary>
	public TextMesh bailoutPrice;
	/// <summary>
	/// Friend ID put into the HashSet that is passed as an argument when a BombAgain window opens
	/// the clash menu.
	/// </summary>
	public string fbID;
	/// <summary>
	/// Selects the setup branch in InitializeWindow, the hierarchy name used for Outro, and whether
	/// ApplyActionButton delays OnActionApplied.
	/// </summary>
	public ClashModeWindowType WindowType;
	public Transform ExitClashModePrefab;
	public Transform ClashModeRulesPrefab;
	public Transform NotEnoughItems;
	public Transform BuyDefusersPrefab;

	/// <summary>
	/// Raised by the reward buttons and by ApplyActionButton; a BombAgain window subscribes its own
	/// handler to reopen the clash menu.
	/// </summary>
	public event System.Action OnActionApplied;

	/// <summary>
	/// Set only for EnterBombedLevel and ClashMenu windows; in the clash menu it follows the active
	/// tab. While it is null, sending and custom selection do nothing.
	/// </summary>
	private FriendsList friendsList;
	/// <summary>
	/// Assigned only in InitializeClashMenu, so SendBombOrDefuserButtonClicked relies on the window
	/// being a clash menu.
	/// </summary>
	private TabPanel tabPanel;

	/// <summary>
	/// Clover gold granted by CloverCashRewardButton and shown in the CashText child of reward
	/// windows.
	/// </summary>
	private readonly int CashReward = 8;

	/// <summary>
	/// Child object that the Outro animation is restricted to: the tall layout for EnterBombedLevel
	/// and ClashMenu, and the small one for every other type.
	/// </summary>
	private string WindowHierarchyName
	{
		get
		{
			switch (WindowType)
			{
				case ClashModeWindowType.EnterBombedLevel:
				case ClashModeWindowType.ClashMenu:
					return "Window_Tall";
				default:
					return "Window_Small";
			}
		}
	}



	#region Initialization

	protected override bool InitializeWindow()
	{
		try
		{
			// An unassigned TextMesh throws here; the catch logs it so that window types without a
			// bailout label still open.
			bailoutPrice.text = GlobalPrices.ClashModeBailout.ToString();
		}
		catch
		{
			Debug.Log("Clash mode no bailout price text mesh");
		}

		// initializing windows depending on type
		switch (WindowType)
		{
			case ClashModeWindowType.LevelPassed:
			case ClashModeWindowType.MissionSuccessfull:
				InitializeRewardButtons();
				break;
			case ClashModeWindowType.EnterBombedLevel:
				InitializeEnterBombedLevelWindow();
				break;
			case ClashModeWindowType.ClashMenu:
				InitializeClashMenu();
				break;
			case ClashModeWindowType.BuyDefusers:
				InitializeDefuserPriceAndCount();
				break;
			case ClashModeWindowType.BombAgain:
				// Lets the end callback of ApplyActionButton open the clash menu once this window
				// has started closing.
				OnActionApplied += openClashMenuWhenBombAgainPressed;
				break;
			default:
				break;
		}

		// plays animation which declares start of the window
		GetComponent<AnimationGroup>().PlayAnimation("Intro", false, true);
		GetComponent<AnimationGroup>().QueueAnimation("Idle", true);

		if (MapUI.instance != null)
		{
			MapUI.instance.windowOpened = true;
		}
	
		return true;
	}

	/// <summary>
	/// Turns clash mode on, mirrors the flag into the saved properties and opens a new clash menu
	/// window with the friend ID as an argument.
	/// </summary>
	private void openClashMenuWhenBombAgainPressed()
	{
		GlobalVar.isInClashMode = true;
		GameStateSaver.current.savedProperties.isPlayingBattleMode = GlobalVar.isInClashMode;
		MapUI.instance.windowOpened = false;

		ToggleActiveAttachedObject.SetEnableAttachedObjects(true);
		GlobalVar.OpenWindow(typeof(ClashModeWindow), new List<object> { ClashModeWindowType.ClashMenu, new HashSet<string> { fbID } });
	   
		// other components save game state by themselves, this one has to do it explicitly
		SaveLoad.Save();
		
		// unsubscribe prevents firing end event which leads to the closing of the game
		OnActionApplied -= openClashMenuWhenBombAgainPressed;
	}



	#endregion
	


	#region Updating

	protected override void UpdateWindow() {}

	/// <summary>
	/// Replaces every occurrence of token in the Description child's text, for example "%count%"
	/// with "3". Does nothing when there is no Description child or it has no TextMesh. After a
	/// replacement the token is gone, so a second call with the same token changes nothing.
	/// </summary>
	public void UpdateTokenInDescription(string token, string value)
	{
		Transform description = GlobalVar.GetChild(transform, "Description");

		if (description == null)
			return;
		
		var descriptionTextMesh = description.GetComponent<TextMesh>();
		var descriptionFontSizeScaler = description.GetComponent<FontSizeScaler>();

		if (descriptionTextMesh != null)
		{
			descriptionTextMesh.text = descriptionTextMesh.text.Replace(token, value);

			// resizes font to make declared min and max text width met
			if (descriptionFontSizeScaler != null)
				descriptionFontSizeScaler.Recalculate();
		}
	}


	#endregion



	#region Button callbacks

	public void ClashModeToggleButton()
	{
		// A failed lock means another button action is running, so this press is ignored.
		if (!AquireButtonAction())
		{
			return;
		}
		GetComponent<AnimationGroup>().PlayAnimation("ClashModeTogglePressed", false, true, true, ClashModeToggleAnimationEnd);
	}

	public void ReturnButton()
	{
		if (!AquireButtonAction())
		{
			return;
		}
		GetComponent<AnimationGroup>().PlayAnimation("ReturnPressed", false, true, true, CloseOnAnimationEnd);
	}

	/// <summary>
	/// The bomb count is raised and saved at once while the animation plays. OnActionApplied fires
	/// before the close callback runs.
	/// </summary>
	public void BombRewardButton()
	{
		if (!AquireButtonAction())
		{
			return;
		}

		GetComponent<AnimationGroup>().PlayAnimation("BombReward", false, true, true, CloseOnAnimationEnd);
		GameStateSaver.current.savedProperties.clashModeBombCount += 1;
		SaveLoad.Save();

		if (OnActionApplied != null)
		{
			OnActionApplied();
		}
	}

	public void DefuseKitRewardButton()
	{
		if (!AquireButtonAction())
		{
			return;
		}

		GetComponent<AnimationGroup>().PlayAnimation("DefuseKitReward", false, true, true, CloseOnAnimationEnd);
		GameStateSaver.current.savedProperties.clashModeDefuseKitCount += 1;
		SaveLoad.Save();

		if (OnActionApplied != null)
		{
			OnActionApplied();
		}
	}

	/// <summary>
	/// Adds CashReward (8) to cloverGold and reports it to GameAnalytics as a resource source
	/// before saving.
	/// </summary>
	public void CloverCashRewardButton()
	{
		if (!AquireButtonAction())
		{
			return;
		}

		GetComponent<AnimationGroup>().PlayAnimation("CoinsReward", false, true, true, CloseOnAnimationEnd);
		GameStateSaver.current.savedProperties.cloverGold += CashReward;
		GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "cloverGold", CashReward, "cloverGold", "ClashMode_Prize");
		SaveLoad.Save();


		if (OnActionApplied != null)
		{
			OnActionApplied();
		}
	}

	public void ApplyActionButton()
	{
		if (!AquireButtonAction())
		{
			return;
		}

		// BombAgain raises OnActionApplied only after the press animation ends, inside
		// CloseOnAnimEnd_BombAgain. Every other type raises it immediately.
		if (WindowType == ClashModeWindowType.BombAgain)
		{
			GetComponent<AnimationGroup>().PlayAnimation("ApplyActionPressed", false, true, true, CloseOnAnimEnd_BombAgain);
		}
		else
		{
			GetComponent<AnimationGroup>().PlayAnimation("ApplyActionPressed", false, true, true, CloseOnAnimationEnd);
			if (OnActionApplied != null)
			{
				OnActionApplied(); // send bomb or defuser
			}
		}
	}

	public void ReturnToMapButton()
	{
		if (!AquireButtonAction())
		{
			return;
		}

		returnToMapButtonNoCheck();
	}

	// to avoid stack overflow exception
	private void returnToMapButtonNoCheck()
	{
		// After the Outro, ReturnToMapWindowOutroEnd closes the window and loads the transfer
		// scene.
		GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, true, ReturnToMapWindowOutroEnd, new List<string> { WindowHierarchyName });
	}
	
	public void UseDefuserButton()
	{
		if (!AquireButtonAction())
		{
			return;
		}

		GetComponent<AnimationGroup>().PlayAnimation("UseDefuser", false, true, true, UseDefuserAnimationEnd);
	}

	/// <summary>
	/// Neither buy button takes the button lock; the gold check and the purchase happen in the
	/// animation end callback.
	/// </summary>
	public void BuyBombButton()
	{
		GetComponent<AnimationGroup>().PlayAnimation("BuyBomb", false, true, true, BuyBombButtonAnimationEnd);
	}

	public void BuyDefuseKitButton()
	{
		GetComponent<AnimationGroup>().PlayAnimation("BuyDefuseKit", false, true, true, BuyDefuseKitButtonAnimationEnd);
	}

	/// <summary>
	/// Sends to all selected friends from the active tab: tab 0 sends bombs, any other tab sends
	/// defusers. If the stock covers every selected friend, the items are sent and the window
	/// closes. Otherwise the shortfall is shown in the NotEnoughItems window.
	/// </summary>
	public void SendBombOrDefuserButtonClicked()
	{
		if (!AquireButtonAction())
		{
			return;
		}
		
		if (GlobalVar.isInClashMode && friendsList != null)
		{
			string[] friendIDs = friendsList.GetIDsOfSelectedFriends().ToArray();

			if (friendIDs.Length > 0)
			{
				int missingItemsCount = 0;
				string itemType = string.Empty;

				// send bombs
				if (tabPanel.ActiveTab == 0)
				{
					if (GameStateSaver.current.savedProperties.clashModeBombCount >= friendIDs.Length)
					{
						GetComponent<AnimationGroup>().PlayAnimation("SendBombOrDefuser", false, true, true, CloseOnAnimationEnd);
						TakingActions.Instance.SendTimeBomb(friendIDs);
						// Returns without releasing the button lock, because the window is
						// closing.
						return;
					}
					else // if materials missing
					{
						// Example: 5 friends selected and 2 bombs held gives 3 missing, and the
						// plural item word "blasties".
						missingItemsCount = friendIDs.Length - GameStateSaver.current.savedProperties.clashModeBombCount;
						itemType = missingItemsCount > 1 ? "blasties" : "blasty";
					}
				}
				else // send defusers
				{
					if (GameStateSaver.current.savedProperties.clashModeDefuseKitCount >= friendIDs.Length)
					{
						GetComponent<AnimationGroup>().PlayAnimation("SendBombOrDefuser", false, true, true, CloseOnAnimationEnd);
						TakingActions.Instance.SendDefuseKit(friendIDs);
						return;
					}
					else // if materials missing
					{
						missingItemsCount = friendIDs.Length - GameStateSaver.current.savedProperties.clashModeDefuseKitCount;
						itemType = missingItemsCount > 1 ? "defusers" : "defuser";
					}
				}

				// Plays the send animation, then the Outro, then opens the warning window with
				// both tokens filled. When that window closes, this one replays Intro and takes
				// back window opening on the map.
				GetComponent<AnimationGroup>().PlayAnimation("SendBombOrDefuser", false, true, true, delegate(AnimationState state, int trackIndex)
				{
					if (missingItemsCount > 0) // shows warning prefab if there is not enough items
					{
						GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, true, delegate(AnimationState _state, int _trackIndex)
						{
							ClashModeWindow window = ((Transform)Instantiate(NotEnoughItems)).GetComponent<ClashModeWindow>();
							window.UpdateTokenInDescription("%count%", missingItemsCount.ToString());
							window.UpdateTokenInDescription("%item_type%", itemType);

							window.WindowClosed += delegate()
							{
							   GetComponent<AnimationGroup>().PlayAnimation("Intro", false, true, true);

								// release button action and window opening
								ReleaseButtonActions();

								if (MapUI.instance != null)
								{
									MapUI.instance.AquireWindowOpening();
								}
							};
						}, new List<string> { WindowHierarchyName });
					}
				});
			}
		}

		// Reached when clash mode is off, no friend list exists, nothing is selected, or items are
		// short. In the short case it runs right away, before the warning animations finish.
		ReleaseButtonActions();
	}

	public void ClashModeRulesButtonClicked()
	{
		if (!AquireButtonAction())
		{
			return;
		}

		GetComponent<AnimationGroup>().PlayAnimation("GameRules", false, true, true, ClashModeRulesAnimationEnd);
	}

	public void LevelFailureOKButton()
	{
		if (!AquireButtonAction())
		{
			return;
		}

		GetComponent<AnimationGroup>().PlayAnimation("OKPressed", false, true, true, LevelFailureOKAnimationEnd);
	}

	public void LevelFailureBailoutButton()
	{
		if (!AquireButtonAction())
		{
			return;
		}

		GetComponent<AnimationGroup>().PlayAnimation("BailoutPressed", false, true, true, LevelFailureBailoutAnimationEnd);
	}

	public void ExitClashModeButtonClicked()
	{
		if (!AquireButtonAction())
		{
			return;
		}

		GetComponent<AnimationGroup>().PlayAnimation("ExitClashMode", false, true, true, ExitClashModeAnimationEnd);
	}

	public void BuyDefusersButtonClicked()
	{
		if (!AquireButtonAction())
		{
			return;
		}

		GetComponent<AnimationGroup>().PlayAnimation("BuyDefusers", false, true, true, BuyAdditionalDefuseKitsAnimationEnd);
	}

	public void XButton()
	{
		GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, true, XButtonWindowOutroEnd, new List<string> { WindowHierarchyName });
	}

	#endregion


	#region Not grouped methods

	/// <summary>
	/// Works only in the Map scene. Plays the ClashModeButton's "press" animation when turning on
	/// and "press_rambo" when turning off, on track 0 without looping.
	/// </summary>
	public static void ClashModeIconPressed(bool turnOn)
	{
		if (Application.loadedLevelName == "Map")
		{
			SkeletonAnimation animation = GameObject.Find("ClashModeButton").GetComponent<SkeletonAnimation>();

			if (turnOn)
			{
				if (animation != null)
					animation.state.SetAnimation(0, "press", false);
			}
			else
			{
				if (animation != null)
					animation.state.SetAnimation(0, "press_rambo", false);
			}
		}
	}

	/// <summary>
	/// A coroutine that must be started with StartCoroutine. It waits one second and then plays the
	/// animation once on track 0.
	/// </summary>
	public static IEnumerator animationStartDelayed(AnimationState sa, string animation)
	{
		yield return new WaitForSeconds(1.0f);

		sa.SetAnimation(0, animation, false);
	}

	#endregion



	#region Supporting methods

	/// <summary>
	/// Applies the selection now if the list is loaded, otherwise when it finishes loading. Each
	/// call made before loading adds another handler.
	/// </summary>
	public void MakeCustomFriendSelection(HashSet<string> friendIDs)
	{
		if (friendsList != null)
		{
			if (friendsList.IsLoaded)
			{
				friendsList.MakeCustomSelection(friendIDs);
			}
			else
			{
				friendsList.OnListLoaded += delegate()
				{
					friendsList.MakeCustomSelection(friendIDs);
				};
			}
		}
	}

	

	#endregion



	#region Window-specific initialization methods

	void InitializeRewardButtons()
	{
		GlobalVar.GetChild(this.transform, "CashText").GetComponent<TextMesh>().text = CashReward.ToString();
	}

	/// <summary>
	/// Collects the sender IDs of pending ClashModeBomb Facebook requests and asks FBControl to
	/// resolve them, limited to CloverFriends. The callback fills the friend list.
	/// </summary>
	void InitializeEnterBombedLevelWindow()
	{
		InitializeDefusersCount();

		// get list of friends who bombed me
		friendsList = GlobalVar.GetChild(transform, "FriendsList").GetComponent<FriendsList>();
		FBControl fb = FBControl.Instance;
		
		var friendIDs = GlobalVar.GetFacebookRequests(FacebookRequestType.ClashModeBomb).Select(x => x.FriendID).ToList();
		fb.GetFriendsForCustomIDs(friendIDs, new HashSet<FriendsRequestType> { FriendsRequestType.CloverFriends }, GetFriendsWhoBombedMeCallback);
	}

	void InitializeDefusersCount()
	{
		GlobalVar.GetChild(transform, "DefusersCount").GetComponent<TextMesh>().text = GameStateSaver.current.savedProperties.clashModeDefuseKitCount.ToString();
	}

	void GetFriendsWhoBombedMeCallback(string requestID, List<FBControl.Friend> friends, JobTerminationCode terminationCode)
	{
		// requestID and terminationCode are ignored, so a failed request still passes its friend
		// list on.
		friendsList.InitializeFriends(friends);
	}

	void InitializeClashMenu()
	{
		tabPanel = GlobalVar.GetChild(transform, "TabPanel").GetComponent<TabPanel>();
		// Each tab's friend list gets its own select-all checkbox so that a whole tab can be
		// multi-selected.
		foreach (var tabContent in tabPanel.GetAllTabContents())
		{			
			// set select all checkbox to friend list and fire event when cb is checked/unchecked, this is used to multiselect friends
			var checkbox = GlobalVar.GetChild(tabContent, "SelectAllCheckbox").GetComponent<Checkbox>();
			tabContent.FindChild("FriendsList").GetComponent<FriendsList>().SelectAllCheckbox = checkbox;
		}

		// get friends friend list component from tab content
		var activeTabContent = tabPanel.GetActiveTabContent();
		if (activeTabContent != null)
			friendsList = activeTabContent.FindChild("FriendsList").GetComponent<FriendsList>();

		// Keeps friendsList pointing at the list of whichever tab becomes active.
		tabPanel.OnTabActivation += ClashMenuTabActivationHandler;

		// set prices to buttons
		GlobalVar.GetChild(transform, "BuyBomb").FindChild("Button").FindChild("Text").GetComponent<TextMesh>().text = GlobalPrices.ClashModeBomb.ToString();
		GlobalVar.GetChild(transform, "BuyDefuseKit").FindChild("Button").FindChild("Text").GetComponent<TextMesh>().text = GlobalPrices.ClashModeDefuseKit.ToString();

		// update count of bombs and defuse kits
		UpdateClashMenuInfoFields();
	}

	void InitializeDefuserPriceAndCount()
	{
		// Shows the quantity and price of the defuse-kit package that
		// BuyAdditionalDefuseKitsAnimationEnd sells.
		GlobalVar.GetChild(transform, "DefusersCount").GetComponent<TextMesh>().text = GlobalPrices.ClashModeDefuseKitPackage.Count.ToString();
		GlobalVar.GetChild(transform, "DefusersPrice").GetComponent<TextMesh>().text = GlobalPrices.ClashModeDefuseKitPackage.Price.ToString();
	}



	#endregion



	#region Clash menu supporting methods

	/// <summary>
	/// Called on open and after each successful single purchase, so the counters match the saved
	/// properties.
	/// </summary>
	void UpdateClashMenuInfoFields()
	{
		GlobalVar.GetChild(transform, "BombsCountText").GetComponent<TextMesh>().text = GameStateSaver.current.savedProperties.clashModeBombCount.ToString();
		GlobalVar.GetChild(transform, "DefusersCountText").GetComponent<TextMesh>().text = GameStateSaver.current.savedProperties.clashModeDefuseKitCount.ToString();
	}

	#endregion



	#region Animation events

	// called when animation 'ClashModeTogglePressed' is played back to end
	void ClashModeToggleAnimationEnd(AnimationState state, int trackIndex)
	{
		// Turning on requires a Facebook login; without one nothing changes. Turning off is always
		// allowed. XButton closes the window in every case.
		if (GlobalVar.isInClashMode == false)
		{
			if (SocialActivities.Instance.FB_IsLoggedIn())
			{
				// Toggle Clash Mode button turned on
				GlobalVar.isInClashMode = true;
				GameStateSaver.current.savedProperties.isPlayingBattleMode = GlobalVar.isInClashMode;
				SaveLoad.Save();
			}
		}
		else if (GlobalVar.isInClashMode == true)
		{
			// Toggle Clash Mode button turned off
			GlobalVar.isInClashMode = false;
			GameStateSaver.current.savedProperties.isPlayingBattleMode = GlobalVar.isInClashMode;
			SaveLoad.Save();
		}
		XButton();
	}


	// called when animation 'UseDefuser' is played back to end
	void UseDefuserAnimationEnd(AnimationState state, int trackIndex)
	{
		// With at least one kit, defuses the bomb and closes. With none, this window hides, its
		// buttons are re-enabled and the BuyDefusers window opens with the no-gold handlers copied
		// over. When that window closes, this one reappears with a refreshed count.
		if (GameStateSaver.current.savedProperties.clashModeDefuseKitCount > 0)
		{
			TakingActions.Instance.DefuseTheBomb();
			XButton();
		}
		else
		{
			GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, false, delegate(AnimationState _state, int _trackIndex)
			{
				gameObject.SetActive(false);
				enableButtons();

				var window = ((Transform)Instantiate(BuyDefusersPrefab)).GetComponent<ClashModeWindow>();
				CopyOnNoMoreGoldToOtherWindow(window);

				window.WindowClosed += delegate()
				{
					gameObject.SetActive(true);
					InitializeDefusersCount();

					GetComponent<AnimationGroup>().PlayAnimation("Intro", false, true, true);
				};
				
			});
		}
	}

	// called when animation 'BuyBomb' is played back to end
	void BuyBombButtonAnimationEnd(AnimationState state, int trackIndex)
	{
		// Example: with 10 gold and a price of 4, gold becomes 6 and the bomb count rises by one.
		// With less gold than the price, NoMoreGold runs and nothing changes.
		if (GameStateSaver.current.savedProperties.cloverGold >= GlobalPrices.ClashModeBomb)
		{
			GameStateSaver.current.savedProperties.clashModeBombCount += 1;
			GameStateSaver.current.savedProperties.cloverGold -= GlobalPrices.ClashModeBomb;
			GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "cloverGold", GlobalPrices.ClashModeBomb, "cloverGold", "ClashBomb_Buy");
			SaveLoad.Save();

			UpdateClashMenuInfoFields();
		}
		else
		{
			NoMoreGold();
		}
	}

	// called when animation 'BuyDefuseKit' is played back to end
	void BuyDefuseKitButtonAnimationEnd(AnimationState state, int trackIndex)
	{
		if (GameStateSaver.current.savedProperties.cloverGold >= GlobalPrices.ClashModeDefuseKit)
		{
			GameStateSaver.current.savedProperties.clashModeDefuseKitCount += 1;
			GameStateSaver.current.savedProperties.cloverGold -= GlobalPrices.ClashModeDefuseKit;
			GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "cloverGold", GlobalPrices.ClashModeDefuseKit, "cloverGold", "ClashDefuser_Buy");
			SaveLoad.Save();

			UpdateClashMenuInfoFields();
		}
		else
		{
			NoMoreGold();
		}
	}

	/// <summary>
	/// Buys the whole package, adding its Count kits for its Price, then closes. A window that
	/// opened this one refreshes its own count on WindowClosed.
	/// </summary>
	void BuyAdditionalDefuseKitsAnimationEnd(AnimationState state, int trackIndex)
	{
		if (GameStateSaver.current.savedProperties.cloverGold >= GlobalPrices.ClashModeDefuseKitPackage.Price)
		{
			GameStateSaver.current.savedProperties.cloverGold -= GlobalPrices.ClashModeDefuseKitPackage.Price;
			GameStateSaver.current.savedProperties.clashModeDefuseKitCount += GlobalPrices.ClashModeDefuseKitPackage.Count;
			GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "cloverGold", GlobalPrices.ClashModeDefuseKitPackage.Price, "cloverGold", "ClashDefPack_Buy");
			SaveLoad.Save();

			XButton();
		}
		else
		{
			NoMoreGold();
		}
	}

	// called when animation 'GameRules' is played back to end
	void ClashModeRulesAnimationEnd(AnimationState state, int trackIndex)
	{
		GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, true, ClashModeRulesWindowOutroEnd, new List<string> { WindowHierarchyName });
	}

	// called when animation 'OKPressed' is played back to end
	void LevelFailureOKAnimationEnd(AnimationState state, int trackIndex)
	{
		returnToMapButtonNoCheck();
	}

	// called when animation 'BailoutPressed' is played back to end
	void LevelFailureBailoutAnimationEnd(AnimationState state, int trackIndex)
	{
		// On success this sets the bailout flag and closes. On a shortfall the lock is released
		// before NoMoreGold, so the player can press again.
		if (GameStateSaver.current.savedProperties.cloverGold >= GlobalPrices.ClashModeBailout)
		{
			GlobalVar.isBailedout = true;

			CloseWindow();
		}
		else
		{
			ReleaseButtonActions();
			NoMoreGold();
		}
	}

	void ClashModeRulesWindowOutroEnd(AnimationState state, int trackIndex)
	{
		// This window only played its Outro and stays alive. When the rules window closes it
		// replays Intro and releases its locks.
		Transform clashModeRulesPrefab = Instantiate(ClashModeRulesPrefab) as Transform;
		ClashModeWindow clashModeWindow = clashModeRulesPrefab.GetComponent<ClashModeWindow>();

		clashModeWindow.WindowClosed += delegate()
		{
			GetComponent<AnimationGroup>().PlayAnimation("Intro", false, true, true);

			// release button action and window opening
			ReleaseButtonActions();

			if (MapUI.instance != null)
			{
				MapUI.instance.AquireWindowOpening();
			}
		};
	}

	// called when animation 'ExitClashMode' is played back to end
	void ExitClashModeAnimationEnd(AnimationState state, int trackIndex)
	{
		GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, true, ExitClashModeWindowOutroEnd, new List<string> { WindowHierarchyName });
	}
	
	void ExitClashModeWindowOutroEnd(AnimationState state, int trackIndex)
	{
		Transform exitClashModePrefab = Instantiate(ExitClashModePrefab) as Transform;
		ClashModeWindow exitClashModeWindow = exitClashModePrefab.GetComponent<ClashModeWindow>();
		// The new exit window takes over this window's WindowClosed subscribers before this object
		// is destroyed, so listeners are notified when the exit window closes.
		CopyWindowClosedToOtherWindow(exitClashModeWindow);

		Destroy(gameObject);
	}

	void CloseOnAnimationEnd(AnimationState state, int trackIndex)
	{
		XButton();
	}

	void CloseOnAnimEnd_BombAgain(AnimationState state, int trackIndex)
	{
		// Closes first and then raises OnActionApplied. In a BombAgain window that is
		// openClashMenuWhenBombAgainPressed, which removes itself afterwards.
		XButton();

		if (OnActionApplied != null)
			OnActionApplied();
	}
	
	// called when animation 'Outro' is played back to end
	void XButtonWindowOutroEnd(AnimationState state, int trackIndex)
	{
		// MapUI.instance is used only in the Map scene, where the window-closed notice is needed.
		if (Application.loadedLevelName == "Map")
		{
			MapUI.instance.WindowClosed();
		}

		CloseWindow();
	}

	// called when animation 'Outro' is played back to end
	void ReturnToMapWindowOutroEnd(AnimationState state, int trackIndex)
	{
		CloseWindow();
		// The loading screen is shown before the TransferToMap scene load starts.
		LoadingScreenManager.Activate();
		Application.LoadLevel("TransferToMap");
	}

	void ClashMenuTabActivationHandler(Transform tabContent)
	{
		// Refreshes the select-all checkbox so that it matches the newly shown list.
		friendsList = tabContent.FindChild("FriendsList").GetComponent<FriendsList>();
		friendsList.UpdateSelectAllCheckbox();
	}

	#endregion


	#region Auxiliary methods

	void NoMoreGold()
	{	
		// When no no-gold handler is available, nothing happens and the window stays as it is.
		// Otherwise the Outro plays first and the event fires at its end.
		if (NoMoreGoldHandlersAvailable())
		{
			GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, true, delegate (AnimationState state, int trackIndex) 
			{
				TriggerNoMoreGoldEvent();
			}, new List<string> { WindowHierarchyName });			
		}
	}

	#endregion
}
