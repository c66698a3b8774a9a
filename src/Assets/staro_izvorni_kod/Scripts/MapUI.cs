/*
 * Runs the map screen's top interface: button presses, opening windows one at a time, adapting the
 * layout to screen rotation, polling Facebook requests for the message badge, and awarding daily
 * super spins and gifts. The windowOpened flag works as a lock. AquireWindowOpening takes it and
 * disables map input, and WindowClosed, attached to each window's close event, gives it back. Most
 * buttons play a Spine press animation first, and a handler subscribed to that animation's End or
 * Complete event opens the window. OnEnable and Start do the setup, and LoadContent fills in the
 * button animation fields after a delay. Counters saved in GameStateSaver reach the labels through
 * PropertyChanged, queued onto the main thread.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using Facebook.Unity;
using Parse;
using DarkTonic.MasterAudio;
using Spine;
using GameAnalyticsSDK;
using AnimationState = Spine.AnimationState;

public class MapUI : PreStartTopUI
{
	/// <summary>
	/// Set in OnEnable to the MapUI that was enabled most recently. activateSpinButton checks it
	/// before touching the spin UI.
	/// </summary>
	public static MapUI instance = null;
	
	/// <summary>
	/// When true, Start runs an internet check and opens the disconnected window only if that check
	/// fails. The flag is then cleared, so one request leads to one check.
	/// </summary>
	public static bool OpenDisconnectedFromInternetOnMapLoad = false;
	
	/// <summary>
	/// Raised by the windowOpened setter, only when the value actually changes, with the new value.
	/// </summary>
	public event Action<bool> OnWindowIsOpenedChange;
    /// <summary>
    /// Raised by UpdateInterface with the friend list and whether the request download succeeded.
    /// </summary>
    public event Action<List<FBControl.Friend>, bool> OnInterfaceUpdate;

    public GameObject contentCanvas;
	
	[Header("Transform Prefabs")]
	public Transform InviteFriendsPrefab;
	public Transform SendLifePrefab;
	public Transform NoMoreLivesPrefab;
	public Transform RankingsPrefab;
	public Transform DisconnectedFromFBPrefab;
	
	public Transform EnterClashModePrefab;
	public Transform ClashMenuPrefab;
	public Transform TOTGameEndPrefab;
	
	[Header("GameObject Prefabs")]
	public GameObject curtainPrefab;
	
	[Header("Other Public Values")]
	public float RefreshRate;
	public TextMesh spinCountText;
	/// <summary>
	/// Parent of spinCountText, resolved in Awake. It is shown only while the super spin count is
	/// above zero.
	/// </summary>
	GameObject spinCountContainer;
	
	CanvasScaler canvasScaler;
		
	Camera mapCamera;
	MapCameraControler mapCameraController;
	/// <summary>
	/// Cached orientation. Update compares it with the camera aspect to detect a rotation.
	/// </summary>
	bool isLandscape;

	bool windowOpenedPrivate;
	public bool windowOpened
	{
		get
		{
			return windowOpenedPrivate;
		}
		set
		{
			// The event fires before the field is stored, so a handler that reads windowOpened
			// still sees the old value.
			if (value != windowOpenedPrivate && OnWindowIsOpenedChange != null)
				OnWindowIsOpenedChange(value);
			windowOpenedPrivate = value;
		}
	}

	SkeletonAnimation settingsButtonAnimation;
	SkeletonAnimation mapMessagesButtonAnimation;
	SkeletonAnimation friendsButtonAnimation;
	SkeletonAnimation sendLifeButtonAnimation;
	SkeletonAnimation openStoreButtonAnimation;
	public SkeletonAnimation spinTheWheelButtonAnimation;
	SkeletonAnimation gameCentralButtonAnimation;
	SkeletonAnimation achievementsButtonAnimation;
	SkeletonAnimation totCardButtonAnimation;
	
	/// <summary>
	/// Press animation used by most map buttons. The store and spin buttons play "Press" instead.
	/// </summary>
	string pressAnimationName = "mapUI-HOR_Press";
	
	/// <summary>
	/// Filled once in Start by walking this object's hierarchy. onOrientationChange updates each
	/// entry.
	/// </summary>
	List<HorizontalVerticalPosition> repositioningObjects;
	List<HorizontalVerticalScale> rescalableObjects;
	
	GameObject _tot;
	
	/// <summary>
	/// Guard that keeps a second Facebook request fetch from starting while one runs. It is cleared
	/// by UpdateInterface or when the friend lookup reports Failure.
	/// </summary>
	bool isObtainingFacebookRequests = false;

	GameObject messagesCountContainer;
	TextMesh messagesCountTextPrivate;
	/// <summary>
	/// Looked up by name on first access, and the badge container is cached at the same time.
	/// setMessagesCount reads this property before it uses messagesCountContainer, so the container
	/// is always set by then.
	/// </summary>
	TextMesh messagesCountText
	{
		get
		{
			if (messagesCountTextPrivate == null)
			{
				messagesCountTextPrivate = GlobalVar.GetChild(transform, "MessagesCountText").GetComponent<TextMesh>();
				messagesCountContainer = messagesCountTextPrivate.transform.parent.gameObject;
			}
			return messagesCountTextPrivate;
		}
	}
	/// <summary>
	/// Gets the messages count quick
	/// Try checking messagesCountText.text, but if MapUI isn't instantinated dbtext will throw an object reference is not set to instance of an object exception
	/// </summary>
	public string MessagesCount { get { return messagesCountText.text; } }
	/// <summary>
	/// For example, a count of 3 shows "3" with the badge visible, and a count of 0 writes "0" but
	/// hides the badge.
	/// </summary>
	void setMessagesCount(int count)
	{
		messagesCountText.text = count.ToString();
		messagesCountContainer.SetActive(count > 0);
	}
	
	GameObject loadingScreen;
	
	[Header("Tutorial")]
	public GameObject TutorialMask;
	public GameObject MapTutorialUI;

    void Awake()
    {
        // Resolved here so that it exists before OnEnable calls updateSuperSpinCount.
        spinCountContainer = spinCountText.transform.parent.gameObject;
    }

	protected override void OnEnable()
	{
		base.OnEnable();
		instance = this;
		
		// Subscription to saved counter changes. OnDisable removes it, so a disabled map stops
		// reacting.
		GameStateSaver.current.savedProperties.PropertyChanged +=MapUIcountersChanged;
		updateSuperSpinCount();

		// FindChild searches direct children only. The loading screen is then faded out at once
		// with no callback.
		loadingScreen = transform.FindChild("Loading").gameObject;
		SetLoadingScreenEnabled(false, null);
		
		GlobalVar.OpenWindowEvent += HandleOpenWindowEvent;

		SettingsUI.GameIsActive = SettingsType.InactiveGame;
	}
	
	// Use this for initialization
	void Start()
	{
		canvasScaler = GetComponent<CanvasScaler>();
		
		mapCamera = Camera.main;
		mapCameraController = Camera.main.GetComponent<MapCameraControler>();
		repositioningObjects = new List<HorizontalVerticalPosition>();
		// Both component lists are gathered before UpdateScreenRotation, so every element gets its
		// first orientation from that call.
		FillRepositioningElements(transform);
		rescalableObjects = new List<HorizontalVerticalScale>();
		FillRescalableElements(transform);
		UpdateScreenRotation();
		loadSpriteEnterClash();
        // Runs asynchronously. The button animation fields stay unset until its delay has passed.
        StartCoroutine(LoadContent());
        
        StartCoroutine(RefreshFacebookStuff());

		mapTutorialCheck();

		if (OpenDisconnectedFromInternetOnMapLoad)
		{
			// The first action runs when connected and does nothing here. The second runs when
			// offline and shows the disconnected window under the window lock.
			ConnectionChecker.instance.InvokeCheckInternetConnection(()=>{}, 
			                                                 ()=>{if(AquireWindowOpening())
			                                                 	{
			                                                 		WindowsManager.CloseThanOpenWindow(WindowType.DisconnectedFromInternet, true, true, true);
																 		WindowsManager.AttachOnWindowClosedEvent(WindowClosed);
																 	}
			});
			OpenDisconnectedFromInternetOnMapLoad = false;
		}
		
		activateSpinButton();
		
		// Checks the daily gift right away and then every RefreshRate seconds.
		InvokeRepeating("calculateGiftCount", 0.0f, RefreshRate);
		
	}
	protected override void Update()
	{
		// An aspect above 1 means the screen is wider than it is tall. The layout is recomputed
		// only when this changes, not every frame.
		if (isLandscape != (mapCamera.aspect > 1))
		{
			UpdateScreenRotation();
		}
		base.Update();
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		GameStateSaver.current.savedProperties.PropertyChanged -= MapUIcountersChanged;
		GlobalVar.OpenWindowEvent -= HandleOpenWindowEvent;
	}

	public void SetLoadingScreenEnabled(bool enabled, Action callback)
	{
		var fadeObject = loadingScreen.GetComponent<FadeObjectInOut>();
		// Both fade callbacks are cleared first, so a callback from an earlier call cannot fire on
		// a later fade.
		fadeObject.OnFadeIn = null;
		fadeObject.OnFadeOut = null;
		// The callback is attached to the fade that matches the requested direction: fade-in when
		// enabling, fade-out when disabling.
		if (callback != null)
		{
			if (enabled)
				fadeObject.OnFadeIn = callback;
			else
				fadeObject.OnFadeOut = callback;
		}
		if (enabled)
		{
			// Localized "loading" text, followed by an ellipsis.
			loadingScreen.GetComponentInChildren<TextMesh>().text = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_Loading.ToString()) + "...";
			fadeObject.StartIn();
		}
		else
		{
			fadeObject.StartOut();
		}
	}
	
	#region Opening Windows
	public override void BuyMoreLivesWindow()
	{
		if (!AquireWindowOpening())
			return;
		NoMoreLivesUI livesUI=initAndGet_BuyMoreLives("UI");
		livesUI.WindowClosed += WindowClosed;
		livesUI.FacebookNotLoggedInHandler=OpenDisconnectedFromFBWindow;
	}
	/// <summary>
	/// Does not take the window lock. Both WindowClosed and the caller's callback run when the gold
	/// window closes.
	/// </summary>
	public override void OnNoMoreGoldHandler(Action callback)
	{
		initAndGet_BuyMoreGold();
		
		WindowsManager.AttachOnWindowClosedEvent(WindowClosed);
		WindowsManager.AttachOnWindowClosedEvent(callback);			
	}
	public void OpenNoMoreLivesWindow()
	{
		if (!AquireWindowOpening())
			return;
		#region instantiate window object
		// Opens the lives window from a prefab rather than through WindowsManager. Its
		// WindowClosed event releases the lock.
		RectTransform nomoreLifes = Instantiate(NoMoreLivesPrefab) as RectTransform;
		nomoreLifes.name = "NoMoreLifes";
		
		// Assigning parent keeps the world transform and so changes localScale. The prefab's scale
		// is saved and restored around the assignment.
		Vector3 scale = nomoreLifes.localScale;
		nomoreLifes.parent = GameObject.Find("UI").transform;
		nomoreLifes.transform.localScale = scale;
		nomoreLifes.anchoredPosition = Vector2.zero;
		#endregion
		 
		NoMoreLivesUI no_more_lives_ui = nomoreLifes.GetComponent<NoMoreLivesUI>();
		no_more_lives_ui.WindowClosed += WindowClosed;
		no_more_lives_ui.FacebookNotLoggedInHandler=OpenDisconnectedFromFBWindow;
	}
	public void OpenNoVideoAvailable()
	{
		if (!AquireWindowOpening())
			return;
		WindowsManager.OpenWindow(WindowType.NoVideoAvailable, true, true);
		WindowsManager.AttachOnWindowClosedEvent(WindowClosed);
	}

	#endregion
	
	#region Button clicks
		
	/// <summary>
	/// Button pattern: take the lock, subscribe the handler to the animation's End, then play the
	/// press. The handler unsubscribes itself and opens the window.
	/// </summary>
	public void SettingsButtonClicked()
	{
		if (!AquireWindowOpening())
			return;
		settingsButtonAnimation.state.End += SettingsButtonHandler;
		settingsButtonAnimation.state.SetAnimation(0, pressAnimationName, false);
	}
	public void MapMessagesButtonClicked()
	{
		if (!AquireWindowOpening())
			return;
		// The press animation plays only when the internet check succeeds. Otherwise the
		// disconnected window opens, and closing it releases the lock.
		ConnectionChecker.instance.InvokeCheckInternetConnection(()=>{mapMessagesButtonAnimation.state.End += MessagesButtonHandler;
		mapMessagesButtonAnimation.state.SetAnimation(0, pressAnimationName, false);},
		                                                 ()=>{WindowsManager.OpenWindow(WindowType.DisconnectedFromInternet, true, true);
			WindowsManager.AttachOnWindowClosedEvent(DisconnectedFromInternetClosed);});
	}
	public void FriendsButtonClicked()
	{
		if (!AquireWindowOpening())
			return;
		friendsButtonAnimation.state.End += FriendsButtonHandler;
		friendsButtonAnimation.state.SetAnimation(0, pressAnimationName, false);
	}
	public void SendLifeButtonClicked()
	{
		if (!AquireWindowOpening())
			return;
		ConnectionChecker.instance.InvokeCheckInternetConnection(()=>{sendLifeButtonAnimation.state.End += SendLifeButtonHandler;
			sendLifeButtonAnimation.state.SetAnimation(0, pressAnimationName, false);},
		                                                 ()=>{WindowsManager.OpenWindow(WindowType.DisconnectedFromInternet, true, true);
			WindowsManager.AttachOnWindowClosedEvent(DisconnectedFromInternetClosed);});
	}
	
	public void OpenStoreButtonClicked()
	{
		if (!AquireWindowOpening())
			return;
		openStoreButtonAnimation.state.End += OpenStoreButtonHandler;
		openStoreButtonAnimation.state.SetAnimation(0, "Press", false);
	}
	
	public void SpinTheWheelButtonClicked()
	{
		if (!AquireWindowOpening())
			return;
		// Also blocks raycasts on the whole canvas group while the spin flow runs.
		enableSpinButton(false);
		// Uses Complete rather than End, so the handler has the three-argument signature.
		spinTheWheelButtonAnimation.state.Complete += spinButtonPressedCallback;
		spinTheWheelButtonAnimation.state.SetAnimation(0, "Press", false);
	}

	void spinButtonPressedCallback(AnimationState state, int trackIndex, int loopCount)
	{
		spinTheWheelButtonAnimation.state.Complete -= spinButtonPressedCallback;

		// With spins left, the wheel scene loads additively with its sound and the map music
		// muted. With none, the countdown info window opens instead.
		if (GameStateSaver.current.savedProperties.superSpinCount > 0)
		{
			Application.LoadLevelAdditive("SpinTheWheelScene");
			MasterAudio.PlaySound("Spin");
			MasterAudio.MutePlaylist("PlaylistControllerMusic");
		}
		else
		{
			noMoreSpinsInfo();
		}
	}

	public void noMoreSpinsInfo()
	{
		// A curtain placed 10 units in front of the camera along z, scaled 2×2, to cover the map
		// behind the window.
		GameObject curtain = Instantiate(curtainPrefab, Camera.main.transform.position + new Vector3(0f,0f,10f), Quaternion.identity) as GameObject;
		curtain.transform.localScale = new Vector3(2f,2f,1f);

		WindowsManager.OpenWindow(WindowType.SebastianSuperSpinCountdown, true, true);
		WindowsManager.AttachOnWindowClosedEvent(WindowClosed);
		// On close, WindowClosed releases the lock, then the spin button is re-enabled and the
		// curtain destroyed.
		WindowsManager.AttachOnWindowClosedEvent(()=> 
		                                         {
			enableSpinButton(true); 
			destroyGameObjects(new List<GameObject>() {curtain});
		});
	}

	public void enableSpinButton(bool enable)
	{
		// false blocks input to this canvas and marks a window as open. true reverses both.
		// Setting windowOpened raises OnWindowIsOpenedChange.
		GetComponent<CanvasGroup>().blocksRaycasts = enable;
		windowOpened = !enable;
	}

	public void destroyGameObjects(List<GameObject> objectsToDestroy)
	{
		for (int i=0; i<objectsToDestroy.Count; i++)
		{
			Destroy(objectsToDestroy[i]);
		}
	}
	
	public void GameCentralButtonClicked()
	{
		if (!AquireWindowOpening())
			return;
		ConnectionChecker.instance.InvokeCheckInternetConnection(()=>{gameCentralButtonAnimation.state.End += GameCentralButtonHandler;
			gameCentralButtonAnimation.state.SetAnimation(0, pressAnimationName, false);},
		                                                 ()=>{WindowsManager.OpenWindow(WindowType.DisconnectedFromInternet, true, true);
			WindowsManager.AttachOnWindowClosedEvent(DisconnectedFromInternetClosed);});
	}
	
	public void AchievementsButtonClicked()
	{
		if (!AquireWindowOpening())
			return;
		ConnectionChecker.instance.InvokeCheckInternetConnection(()=>{achievementsButtonAnimation.state.End += AchievementsButtonHandler;
			achievementsButtonAnimation.state.SetAnimation(0, pressAnimationName, false);},
		                                                 ()=>{WindowsManager.OpenWindow(WindowType.DisconnectedFromInternet, true, true);
			WindowsManager.AttachOnWindowClosedEvent(DisconnectedFromInternetClosed);});
	}
	
	
	public void EnterClashButtonClicked()
	{
		if (!AquireWindowOpening())
			return;
		ConnectionChecker.instance.InvokeCheckInternetConnection(()=>{
			if (SocialActivities.Instance.FB_IsLoggedIn())
			{
				Transform prefab = Instantiate(GlobalVar.isInClashMode ? ClashMenuPrefab : EnterClashModePrefab) as Transform;
				ClashModeWindow enterClashMode = prefab.GetComponent<ClashModeWindow>();
				enterClashMode.WindowClosed += WindowClosed;
				enterClashMode.OnNoMoreGold += OnNoMoreGoldHandler;
				
				windowOpened = true;
				ToggleActiveAttachedObject.SetEnableAttachedObjects(false);
			}
			else
			{
				OpenDisconnectedFromFBWindow();
			}
		},
		() => {
			WindowsManager.OpenWindow(WindowType.DisconnectedFromInternet, true, true);
			WindowsManager.AttachOnWindowClosedEvent(DisconnectedFromInternetClosed);
		});
	}

	public void DisconnectedFromInternetEnabled()
	{
		if (!AquireWindowOpening())
			return;
	}

	/// <summary>
	/// Reacts only to a ClashModeWindow request whose first parameter is ClashMenu, while logged in
	/// to Facebook and in clash mode. An optional second parameter, a set of friend IDs, is applied
	/// to the new menu.
	/// </summary>
	public void HandleOpenWindowEvent(Type windowClass, List<object> parameters)
	{
		//OPEN CLASH MENU
		if (windowClass == typeof(ClashModeWindow) && SocialActivities.Instance.FB_IsLoggedIn() && parameters != null && parameters.Count > 0)
		{
			// The as-cast gives null when the first parameter is not a ClashModeWindowType, so
			// HasValue screens out other payloads.
			ClashModeWindowType? type = parameters[0] as ClashModeWindowType?;
			if (type.HasValue && type.Value == ClashModeWindowType.ClashMenu && GlobalVar.isInClashMode)
			{
				if ( AquireWindowOpening() )
				{
					Transform prefab = Instantiate(ClashMenuPrefab) as Transform;
					ClashModeWindow windowScript = prefab.GetComponent<ClashModeWindow>();
					windowScript.WindowClosed += WindowClosed;
					windowScript.OnNoMoreGold += OnNoMoreGoldHandler;
					if (parameters.Count > 1)
					{
						var friendIDs = parameters[1] as HashSet<string>;
						if (friendIDs != null)
						{
							// If the window is not ready, the selection is deferred until its
							// WindowInitialized event fires.
							if (windowScript.IsInitialized)
							{
								windowScript.MakeCustomFriendSelection(friendIDs);
							}
							else
							{
								windowScript.WindowInitialized += () => {
									windowScript.MakeCustomFriendSelection(friendIDs);
								};
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns false if a window already holds the lock. Otherwise it disables attached objects,
	/// marks a window as open and stops camera movement. Each true result needs a matching
	/// WindowClosed.
	/// </summary>
	public bool AquireWindowOpening()
	{
		if (windowOpened)
			return false;
		ToggleActiveAttachedObject.SetEnableAttachedObjects(false);
		windowOpened = true;
		mapCameraController.MoveEnabled = false;
		return true;
	}

		
	/// <summary>
	/// Only tests the lock and changes nothing.
	/// </summary>
	public bool AquireButtonPress()
	{
		if (windowOpened)
			return false;
		return true;
	}	
	#endregion
	IEnumerator LoadContent()
	{	
		// Waits 1.1 seconds before showing the content canvas, then one more frame before looking
		// up child objects under it.
		yield return new WaitForSeconds(1.1f);
		contentCanvas.SetActive(true);
		yield return new WaitForEndOfFrame();
		
		settingsButtonAnimation = GlobalVar.GetChild(transform, "MapUI_Settings").GetComponent<SkeletonAnimation>();
		mapMessagesButtonAnimation = GlobalVar.GetChild(transform, "MapUI_MapMessages").GetComponent<SkeletonAnimation>();
		friendsButtonAnimation = GlobalVar.GetChild(transform, "MapUI_Friends").GetComponent<SkeletonAnimation>();
		sendLifeButtonAnimation = GlobalVar.GetChild(transform, "MapUI_SendLife").GetComponent<SkeletonAnimation>();
		openStoreButtonAnimation =  GlobalVar.GetChild(transform, "Store").GetComponent<SkeletonAnimation>();
		spinTheWheelButtonAnimation = GlobalVar.GetChild(transform, "SpinTheWheelButton").GetComponent<SkeletonAnimation>();
		gameCentralButtonAnimation = GlobalVar.GetChild(transform, "MapUI_GameCentral").GetComponent<SkeletonAnimation>();
		achievementsButtonAnimation = GlobalVar.GetChild(transform, "MapUI_Achievements").GetComponent<SkeletonAnimation>();


		// The button animations are resolved by child name before initLives runs.
		initLives();
	}

	
	private void UpdateScreenRotation()
	{
		isLandscape = (mapCamera.aspect > 1);
		onOrientationChange();
	}

	private void onOrientationChange()
	{
		// A value of 1 makes the scaler match height in landscape, and 0 makes it match width in
		// portrait.
		canvasScaler.matchWidthOrHeight = (isLandscape ? 1 : 0);
		foreach (HorizontalVerticalPosition rObj in repositioningObjects)
		{
			rObj.UpdateOrientation(isLandscape);
		}
		foreach (HorizontalVerticalScale rObj in rescalableObjects)
		{
			rObj.UpdateOrientation(isLandscape);
		}
	}
	/// <summary>
	/// May be called off the main thread, so the UI work is queued for the main thread instead of
	/// running here.
	/// </summary>
	public void MapUIcountersChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
	{
		if(e.PropertyName == "superSpinCount")
		{
			DoOnMainThread.ExecuteOnMainThread.Enqueue(()=>{
				updateSuperSpinCount();
			});
		}	

		if(e.PropertyName == "isPlayingBattleMode")
		{	
			DoOnMainThread.ExecuteOnMainThread.Enqueue(()=>{
				// The clash button animation is refreshed one second after the battle mode flag
				// changes.
				StartCoroutine(switchRamboAnimation());
			});
		}
	}
	
	public IEnumerator switchRamboAnimation()
	{
		yield return new WaitForSeconds(1f);
		
		loadSpriteEnterClash();
	}
	
	IEnumerator RefreshFacebookStuff()
	{
		// Each pass rearranges the like/subscribe requests, then fetches Facebook requests, then
		// waits RefreshRate seconds.
		while(true)
		{
			MainMenu.arrangeLikeUsAndSubscribeRequests();
			ObtainFacebookRequests();
			yield return new WaitForSeconds(RefreshRate);
		}
	}
		
	public void ObtainFacebookRequests()
	{
		// Returns at once while an earlier fetch is still in progress.
		if (isObtainingFacebookRequests)
			return;
		isObtainingFacebookRequests = true;

		if (SocialActivities.Instance.FB_IsLoggedIn())
		{
			// Downloads requests for the logged-in user. The result is handled on the main thread.
			ParseBridge.Instance.DownloadFacebookRequests(AccessToken.CurrentAccessToken.UserId, (fbID) =>
			                                              {
        DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
		{
			// A null result counts as offline: the interface updates with the imaginary friends
			// only, filtered to offline messages.
			if (fbID == null)
			{
				UpdateInterface(FBControl.Instance.ImaginaryFriends, false);
								return;
			}
			else
			{
				// Facebook-side requests are deleted before the downloaded ones are processed.
				SocialActivities.Instance.FB_DeleteFacebookRequests();
				DownloadFacebookRequestsCallback(fbID);
			}
		});
			                                              }
			                                             );
		}
		else
		{
			UpdateInterface(FBControl.Instance.ImaginaryFriends, false);
		}
	}
	/// <summary>
	/// The string is the downloaded ID. Being non-null is what later marks the interface as online.
	/// </summary>
	public void DownloadFacebookRequestsCallback(string success)
	{
		DoOnMainThread.ExecuteOnMainThread.Enqueue(()=>{ DownloadFacebookRequestsMainThreadCallback(success); });
	}
	
	void DownloadFacebookRequestsMainThreadCallback(string success)
	{
		FBControl fbc = FBControl.Instance;
		// Collects the sender IDs of stored requests and asks for only the CloverFriends request
		// type.
		var friendsIDs = GlobalVar.GetFacebookRequests().Select(x => x.FriendID).ToList();
		HashSet<FriendsRequestType> typesOfInterest = new HashSet<FriendsRequestType>();
		typesOfInterest.Add(FriendsRequestType.CloverFriends);
		fbc.GetFriendsForCustomIDs(friendsIDs, typesOfInterest, (requestID, friends, status) => {
			try
			{
				List<FBControl.Friend> friendsOfInterest = new List<FBControl.Friend>();
				if (friends != null && friends.Count != 0)
				{
					friendsOfInterest.AddRange(friends);
				}
				// Imaginary friends always follow any real friends in the list.
				friendsOfInterest.AddRange(FBControl.Instance.ImaginaryFriends);
				// A Failure status releases the fetch guard without updating the badge or raising
				// OnInterfaceUpdate.
				if (status != JobTerminationCode.Failure)
					UpdateInterface(friendsOfInterest, (success != null));
				else
					isObtainingFacebookRequests = false;
			}
			catch (Exception)
			{
				Debug.Log("Probably loged out before FB requests are received");
			}
		});
	}
	
	void UpdateInterface(List<FBControl.Friend> friendsOfInterest, bool internetConnectionAvailable)
	{
		isObtainingFacebookRequests = false;
		
		// Counts only requests whose type has a message string. Offline, it keeps only offline
		// types. For example, 5 requests with 4 known types, one of them offline, give 4 online
		// and 1 offline.
		var lastInteraction = GlobalVar.GetFacebookRequests().FindAll(x => GlobalVar.MessagesStrings.ContainsKey(x.RequestType)).ToList();
		
		
		if (!internetConnectionAvailable)
			lastInteraction = lastInteraction.FindAll(x => MessageUI.IsOfflineType(x.RequestType)).ToList();
		
		setMessagesCount(lastInteraction.Count);
		if (OnInterfaceUpdate != null)
			OnInterfaceUpdate(friendsOfInterest, internetConnectionAvailable);
	}
	
	
	/// <summary>
	/// Refreshes the message badge after settings or messages close, then releases the lock.
	/// </summary>
	void SettingsClosed()
	{
		ObtainFacebookRequests();
		
		WindowClosed();
	}
	void MessagesClosed()
	{
		ObtainFacebookRequests();
		
		WindowClosed();
	}
	/// <summary>
	/// Undoes AquireWindowOpening: re-enables attached objects and camera movement, then clears the
	/// flag.
	/// </summary>
	public void WindowClosed()
	{
		ToggleActiveAttachedObject.SetEnableAttachedObjects(true);
		mapCameraController.MoveEnabled = true;
		windowOpened = false;
	}
	
	public void DisconnectedFromInternetClosed()
	{
		WindowClosed();
	}
	public void GooglePlayAuthenticationFinished()
	{
		WindowClosed();
	}
	
	/// <summary>
	/// Depth-first walk that includes the parent itself. It picks up a HorizontalVerticalPosition
	/// at any depth.
	/// </summary>
	void FillRepositioningElements(Transform parent)
	{
		HorizontalVerticalPosition rObj = parent.GetComponent<HorizontalVerticalPosition>();
		if (rObj != null)
		{
			repositioningObjects.Add(rObj);
		}
		foreach(Transform child in parent)
		{
			FillRepositioningElements(child);	
		}
	}
	
	void FillRescalableElements(Transform parent)
	{
		HorizontalVerticalScale rObj = parent.GetComponent<HorizontalVerticalScale>();
		if (rObj != null)
		{
			rescalableObjects.Add(rObj);
		}
		foreach(Transform child in parent)
		{
			FillRescalableElements(child);	
		}
	}
	
	
	void SettingsButtonHandler(AnimationState state, int trackIndex)
	{
		state.End -= SettingsButtonHandler;
		
		WindowsManager.OpenWindow(WindowType.Settings, true, true);
		WindowsManager.AttachOnWindowClosedEvent(SettingsClosed);
	}
	
	void MessagesButtonHandler(AnimationState state, int trackIndex)
	{
		state.End -= MessagesButtonHandler;
		
		WindowsManager.OpenWindow(WindowType.Messages, true, true);
		WindowsManager.AttachOnWindowClosedEvent(MessagesClosed);
	}
	
	void FriendsButtonHandler(AnimationState state, int trackIndex)
	{
		// state is null when this is called directly from the send-life window's invite action
		// rather than by an animation.
		if (state!=null)
			state.End -= FriendsButtonHandler;
		WindowsManager.OpenWindow(WindowType.Messages, true, true);
		WindowsManager.AttachOnWindowClosedEvent(WindowClosed);
		
	}
	
	void SendLifeButtonHandler(AnimationState state, int trackIndex)
	{
		state.End -= SendLifeButtonHandler;
		
		if (SocialActivities.Instance.FB_IsLoggedIn())
		{
			Transform prefab = Instantiate(SendLifePrefab) as Transform;
			SendLivesUI sendLifes = prefab.GetComponent<SendLivesUI>();
			sendLifes.WindowClosed += WindowClosed;
			// Inviting friends from the send-life window opens the messages window through
			// FriendsButtonHandler.
			sendLifes.OnInviteFriends = () => { FriendsButtonHandler(null, 0); };
		}
		else
		{
			OpenDisconnectedFromFBWindow();
		}
	}
	
	void OpenStoreButtonHandler(AnimationState state, int trackIndex)
	{
		state.End -= OpenStoreButtonHandler;

		// Logs an analytics design event for the store opening, then opens the store.
		GameAnalytics.NewDesignEvent("Store initiated:Map:Store");
		WindowsManager.OpenWindow(WindowType.Store, true, true);
		WindowsManager.AttachOnWindowClosedEvent(WindowClosed);
	}
	
	void GameCentralButtonHandler(AnimationState state, int trackIndex)
	{

	}
	
	void AchievementsButtonHandler(AnimationState state, int trackIndex)
	{
		state.End -= AchievementsButtonHandler;
		
		if (SocialActivities.Instance.FB_IsLoggedIn())
		{
			Transform prefab = Instantiate(RankingsPrefab) as Transform;
			RankingsWindow achievements = prefab.GetComponent<RankingsWindow>();
			achievements.WindowClosed += WindowClosed;
		}
		else
		{
			OpenDisconnectedFromFBWindow();
		}
	}

	/// <summary>
	/// Sets the same lock state as AquireWindowOpening but does not check it first. Callers reach
	/// it while already holding the lock.
	/// </summary>
	public void OpenDisconnectedFromFBWindow()
	{
		ToggleActiveAttachedObject.SetEnableAttachedObjects(false);
		windowOpened = true;
		mapCameraController.MoveEnabled = false;
		
		Transform prefab = Instantiate(DisconnectedFromFBPrefab) as Transform;
		InfoWindow disconnectedFacebook = prefab.GetComponent<InfoWindow>();
		disconnectedFacebook.WindowClosed += WindowClosed;
		ToggleActiveAttachedObject.SetEnableAttachedObjects(false);
	}
	
	/// <summary>
	/// Leaves windowOpened untouched. On close it runs WindowClosed and the intro window of the
	/// pre-start UI object found by name.
	/// </summary>
	public void OpenDisconnectedFromFBWindowOnGame()
	{
		Transform prefab = Instantiate(DisconnectedFromFBPrefab) as Transform;
		InfoWindow disconnectedFacebook = prefab.GetComponent<InfoWindow>();
		disconnectedFacebook.WindowClosed += WindowClosed;
		disconnectedFacebook.WindowClosed += GameObject.Find("MapUI_Map&PreStart(Clone)").GetComponent<PreStartTopUI>().PreStartIntroWindow;
		ToggleActiveAttachedObject.SetEnableAttachedObjects(false);
	}

	public override void buyMoreGold()
	{
		if (!AquireWindowOpening())
			return;
		GameAnalytics.NewDesignEvent("Store initiated:Map:GoldPlusButton");
		WindowsManager.OpenWindow(WindowType.Store, true, true);
		WindowsManager.AttachOnWindowClosedEvent(WindowClosed);
	}
	
	public void loadSpriteEnterClash()
	{
		// Picks the clash button's animation by mode: "Press" in clash mode, "Press_Rambo"
		// otherwise.
		if(GlobalVar.isInClashMode)
		{
			GetComponent<AnimationGroup>().PlayAnimation("Press", false, true);
		}
		else
		{
			GetComponent<AnimationGroup>().PlayAnimation("Press_Rambo", false, true);
		}
	}
	public void calculateSuperSpinCount()
	{
		TimeReceiver.instance.getDate((d) => 
		                              {
			// On the first run (the last date still equals MinValue), device time may stand in for
			// server time. Later runs act only when server time was obtained.
			if (GameStateSaver.current.savedProperties.lastSuperSpinDate.CompareTo(DateTime.MinValue) == 0) //first time call this method
			{
				calculateSpinsAndSaveCount(d, true);
			}
			else if (d.CompareTo(GlobalVar.FAILED_TO_GET_INTERNET_TIME) != 0)
			{
				calculateSpinsAndSaveCount(d);
			}
		});
	}
	
	void calculateSpinsAndSaveCount(DateTime localTime, bool useDeviceTimeIfNecessary = false)
	{
		if (localTime.CompareTo(GlobalVar.FAILED_TO_GET_INTERNET_TIME) != 0)
		{
			// Compares calendar dates only. For example, a last spin at 23:50 on one day and 00:10
			// the next is 1 day, so a spin is added. A gap of several days still adds one spin,
			// and the saved date moves to now.
			if ((localTime.Date - GameStateSaver.current.savedProperties.lastSuperSpinDate.Date).TotalDays >= 1)
				incrementSpinCountAndSetDate(localTime);
		}
		else if (useDeviceTimeIfNecessary)
		{
			DateTime deviceTime = DateTime.Now;
			if ((deviceTime.Date - GameStateSaver.current.savedProperties.lastSuperSpinDate.Date).TotalDays >= 1)
				incrementSpinCountAndSetDate(deviceTime);
		}
	}
	
	void incrementSpinCountAndSetDate(DateTime dateToSet)
	{
		// Increments, saves, then raises the change event so MapUIcountersChanged refreshes the
		// label through the main-thread queue.
		GameStateSaver.current.savedProperties.superSpinCount++;
		GameStateSaver.current.savedProperties.lastSuperSpinDate = dateToSet;
		
		SaveLoad.Save();
		
		GameStateSaver.current.savedProperties.OnPropertyChanged("superSpinCount");
	}
	
	public void calculateGiftCount()
	{
		TimeReceiver.instance.getDate((d) => 
		                              {
			// Adds one gift at most per calendar day and only while the count is below
			// MAX_GIFTS_COUNT. For example, at the cap, nothing changes however many days have
			// passed.
			if ((d.Date - GameStateSaver.current.savedProperties.lastGiftDate.Date).TotalDays >= 1 && GameStateSaver.current.savedProperties.giftCount < GlobalVar.MAX_GIFTS_COUNT)
			{
				GameStateSaver.current.savedProperties.giftCount++;
				GameStateSaver.current.savedProperties.lastGiftDate = d;
				
				SaveLoad.Save();
				
				GameStateSaver.current.savedProperties.OnPropertyChanged("giftCount");
			}
		});
	}
	
	
	public void updateSuperSpinCount()
	{
		spinCountText.text = GameStateSaver.current.savedProperties.superSpinCount.ToString();
		spinCountContainer.SetActive(GameStateSaver.current.savedProperties.superSpinCount > 0);
	}
	
	public void activateSpinButton()
	{
		if(instance != null)
		{
			// The spin button appears only past the unlock level, with a strictly greater
			// comparison. Only then does the daily super spin check start repeating. The text's
			// grandparent is the button root.
			if(GameStateSaver.current.savedProperties.levelReached > GlobalVar.SUPER_SPIN_UNLOCK_LEVEL)
			{
				spinCountText.transform.parent.parent.gameObject.SetActive(true);
				InvokeRepeating("calculateSuperSpinCount", 0.0f, RefreshRate);
			}
			else
			{
				spinCountText.transform.parent.parent.gameObject.SetActive(false);
			}
		}
	}

	void mapTutorialCheck()
	{
		if (MapTutorial.isTutorialActivating())
		{
			// Creates the tutorial mask and UI, parents the UI under the "UI" object, and hands
			// both to MapTutorial.
			GameObject mask = Instantiate(TutorialMask) as GameObject;
			GameObject tutorialUI = Instantiate(MapTutorialUI) as GameObject;
			tutorialUI.transform.parent = GameObject.Find("UI").transform;
			
			MapTutorial.instance.initInstance(mask, tutorialUI);
		}
	}
}
