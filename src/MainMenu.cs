/*
 * Main menu scene controller. On wake it creates any missing long-lived controller objects and
 * loads saved data. On start it plays orientation-dependent intro animations, shows first-visit
 * popups after a short delay and registers the back-key listener. The play, settings and connect
 * handlers first play an animation and do their work in its end callback; menu buttons are hidden
 * while a window is open and shown again by SettingsClosedHandler or QuitWindowClosed. isRotated
 * is shared state that picks Horizontal or Vertical animation names and the children's vertical
 * offset in InvokeIntro. Static helpers keep at most one pending like-us and one subscribe request
 * in the saved game state.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine.UI;
using Parse;

public class MainMenu : MonoBehaviour {

	public GameObject cheatPanel;
	public TextMesh connectText;
	/// <summary>
	/// True selects the Vertical animations and a zero Y offset for children; false selects the
	/// Horizontal animations and HorizontalModeYMovement.
	/// </summary>
	private bool isRotated = false;
	public GameObject quitConfirm;
	public GameObject mainMenuCanvas;
	public GameObject scene;
	public GameObject mainMenuButtons;
	public GameObject CloversPoolPrefab;
	public float HorizontalModeYMovement;
	public List<string> HorizontalModeYIgnoreList;
	
	[Header("One time instantiate prefabs")]
	public GameObject openIABEventManager;
	public GameObject clashModeController;
	public GameObject facebookController;
	public GameObject fbCanvasDecorator;
	public GameObject shoppingController;
	public GameObject socialActivitiesController;
	public GameObject parseController;
	public GameObject mainThreadQueue;
	public GameObject connectionChecker;
	public GameObject chartBoostPrefab;
	public GameObject scratchCard;
	public GameObject backKeyHandler;
	
	private float aspectRatio;
	private AnimationGroup animationGroup;
	private CanvasScaler canvasScaler;
	private float screenWidth;
	private float screenHeight;
	
	private GameObject playButton;
	
	private bool animationsAreInitialized = false;
	/// <summary>
	/// Holds the connect and play buttons, filled in Awake; InvokeIntro passes each of them the
	/// current orientation.
	/// </summary>
	private HorizontalVerticalPosition[] arrayOfMoveableItemsOnRotate;
	
	void Awake () {
		// Controllers are created before SaveLoad.Load and before the Find calls below. Those
		// calls need objects named ConnectButton and PlayButton in the scene, otherwise
		// GetComponent is called on null and throws.
		instantiateNetworkControllers();
		
		SaveLoad.Load();
		
		playButton = GameObject.Find("PlayButton");
		
		arrayOfMoveableItemsOnRotate = new HorizontalVerticalPosition[]{
				GameObject.Find("ConnectButton").GetComponent<HorizontalVerticalPosition>(),
				playButton.GetComponent<HorizontalVerticalPosition>()
		};
	}
	
	// Use this for initialization
	void Start () {
		
		animationGroup = GetComponent<AnimationGroup>();
		canvasScaler = GetComponent<CanvasScaler>();
		
		GlobalVar.backKeyPressHandler.isKeyActive = true;
		
		mainMenuCanvas = GameObject.Find("MainMenuCanvas");
		mainMenuButtons = mainMenuCanvas.transform.FindChild("MainMenuButtons").gameObject;
		GlobalVar.setMusicAndEffectSounds();
		mainMenuButtons.SetActive(false);
		
		// Delayed by 0.3 seconds, so the first-visit popup logic in instantiateFreeCoinsAwait runs
		// after Start has finished.
		Invoke("instantiateFreeCoinsAwait", 0.3f);
		
		// Lives are recalculated and saved only when they are not already at 5.
		if(GameStateSaver.current.savedProperties.lives != 5){
			GameStateSaver.current.calculateLives();
			SaveLoad.Save();
		}
		
		GlobalVar.checkOrientation(isRotated,
			() => {
				initializeOrientation();
			},
			() => {
				initializeOrientation();
			}, true);
		
		LoadingScreenManager.Deactivate();
		
		// InvokeIntro reads isRotated and canvasScaler, so it comes after both are set up above.
		InvokeIntro();
		
		SettingsUI.GameIsActive = SettingsType.InactiveGame;
		
		// Registers PressEscape as the back-key action for the MainMenu state.
		GlobalVar.backKeyPressHandler.PushListener( PressEscape, BackKeyPressHandler.State.MainMenu );
	}

	// Update is called once per frame
	void Update () {
		GlobalVar.checkOrientation(isRotated,
		() => {
			calculateAspect();
		}, 
		() => {
			calculateAspect();
		}, false);
		
	}
	
	void PressEscape()
	{
		// Buttons stay hidden until QuitWindowClosed, wired below, shows them again.
		mainMenuButtons.SetActive(false);
		
		var newMessageWindow = Instantiate(quitConfirm);
		// Local scale is read before reparenting and written back afterwards. Assigning
		// transform.parent keeps the world scale, which would otherwise change the window's local
		// scale.
		var scale = newMessageWindow.transform.localScale;
		
		newMessageWindow.transform.parent = this.transform;
		newMessageWindow.transform.localPosition = Vector3.zero;
		newMessageWindow.transform.localScale = scale;
		
		QuitWindowUI winController = (QuitWindowUI)newMessageWindow.GetComponent<QuitWindowUI>();
		winController.WindowClosed += new GlobalVar.WindowClosedHandler(QuitWindowClosed);
	}
	
	void OnApplicationFocus(bool pauseStatus) {
        // Only on regaining focus: the orientation is checked again and the intro replayed, which
        // restarts the idle loop.
        if (pauseStatus != true) {
			GlobalVar.checkOrientation(isRotated,
			() => {
				initializeOrientation();
			},
			() => {
				initializeOrientation();
			}, true);
			
			InvokeIntro();
		}
    }
	
	public void initializeOrientation(){
		// The aspect is fixed at 0.5, so 0.5 < 1 makes isRotated true and matchWidthOrHeight 0,
		// scaling the canvas by width.
		aspectRatio = 0.5f;
		isRotated = aspectRatio < 1;
		canvasScaler.matchWidthOrHeight = isRotated ? 0f : 1f;
	}
	
	public void calculateAspect(){
		// Flips isRotated instead of measuring the screen, so each call from Update's orientation
		// check alternates the layout. A matchWidthOrHeight of 0 scales by width and 1 by height;
		// the intro then replays for the new layout.
		isRotated = !isRotated;
		canvasScaler.matchWidthOrHeight = isRotated ? 0f : 1f;
		InvokeIntro();
	}
	
	private void instantiateNetworkControllers(){
		// Each prefab is created only when no object with its name exists. It is renamed from the
		// default clone name so the next check finds it. The scratch card is checked through its
		// static instance instead, and the chartBoostPrefab copy by its unrenamed clone name.
		if (GameObject.Find("OpenIABEventManager") == null){
			GameObject obj = Instantiate(openIABEventManager) as GameObject;
			obj.name = "OpenIABEventManager";
		}

		if (GameObject.Find("ParseController") == null){
			GameObject obj = Instantiate(parseController) as GameObject;
			obj.name = "ParseController";
		}
		
		if (GameObject.Find("ClashModeController") == null){
			GameObject obj = Instantiate(clashModeController) as GameObject;
			obj.name = "ClashModeController";
		}
		
		if (GameObject.Find("FacebookController") == null){
			GameObject obj = Instantiate(facebookController) as GameObject;
			obj.name = "FacebookController";
		}
		
		if (GameObject.Find("ConnectionChecker") == null){
			GameObject obj = Instantiate(connectionChecker) as GameObject;
			obj.name = "ConnectionChecker";
		}
		
		if (GameObject.Find("SocialActivities") == null){
			GameObject obj = Instantiate(socialActivitiesController) as GameObject;
			obj.name = "SocialActivities";
		}
		
		if (GameObject.Find("ShoppingController") == null){
			GameObject obj = Instantiate(shoppingController) as GameObject;
			obj.name = "ShoppingController";
		}
		
		if (GameObject.Find("MainThreadQueue") == null){
			GameObject obj = Instantiate(mainThreadQueue) as GameObject;
			obj.name = "MainThreadQueue";
		}
		
		if( ScratchCardController.instance == null )
		{
			GameObject obj = Instantiate(scratchCard) as GameObject;
			obj.name = "Scratch card";
		}
		
		if (GameObject.Find("LifetimeBackKeyHandler") == null){
			GameObject obj = Instantiate(backKeyHandler) as GameObject;
			obj.name = "LifetimeBackKeyHandler";
		}
		
		if (GameObject.Find("Chartboost(Clone)") == null){
			GameObject obj = Instantiate(chartBoostPrefab) as GameObject;
		}
	}
	
	public GameObject getMainMenuButtons{
		get {return mainMenuButtons;}
	}
	
	public void PlayPressed(){
		
		// Ignored while WindowsManager reports buttons disabled. The scene change happens in
		// PlayAnimationEndHandler once the press animation ends.
		if(!WindowsManager.ButtonsEnabled())
		{ 
			return;
		}
		
		// isRotated false picks HorizontalPlay; true picks VerticalPlay.
		string playAnimName = (!isRotated) ? "HorizontalPlay" : "VerticalPlay";
		animationGroup.PlayAnimation(playAnimName, false, true, true, PlayAnimationEndHandler);
	}
	
	
	public void SettingsPressed(){
		
		if(!WindowsManager.ButtonsEnabled())
		{ 
			return;
		}
		
		animationGroup.PlayAnimation("SettingsPressed", false, true, true, SettingsAnimationEndHandler);
	}
	
	public void LogoPressed(){
		string logoAnim = (!isRotated) ? "HorizontalLogo" : "VerticalLogo";
		animationGroup.PlayAnimation(logoAnim, false, true, false, null);
	}
	
	/// <summary>
	/// Also serves as the close callback for the FreeCoinsAwait and LikeUsWindow windows opened by
	/// instantiateFreeCoinsAwait.
	/// </summary>
	public void SettingsClosedHandler()
	{
		mainMenuButtons.SetActive(true);
		if(cheatPanel != null)
		{
			cheatPanel.SetActive(true);
		}
		
		InvokeIntro();
	}
	
	void InvokeIntro(){
		// Stays 0 in vertical layout, which moves children back to Y 0; horizontal layout uses
		// HorizontalModeYMovement.
		var horizontalYMovement = 0f;
		foreach (var item in arrayOfMoveableItemsOnRotate) {
			// Each button receives true for horizontal layout.
			item.UpdateOrientation(isRotated == false);
		}
		
		if(!isRotated){
			// The intro plays once and the idle animation is queued to loop after it.
			animationGroup.PlayAnimation("HorizontalIntro", false, false, true, null);
			animationGroup.QueueAnimation("HorizontalIdle", true);
			horizontalYMovement = HorizontalModeYMovement;
		}
		else{
			
			animationGroup.PlayAnimation("VerticalIntro", false, false, true, null);
			animationGroup.QueueAnimation("VerticalIdle", true);			
		}
		
		animationsAreInitialized = true;
		
		// Only direct children are repositioned. Each child not listed in
		// HorizontalModeYIgnoreList must have a RectTransform. Only the Y of anchoredPosition
		// changes; X is kept.
		foreach (Transform item in transform) {
			if (HorizontalModeYIgnoreList.Contains(item.gameObject.name)){ 
				continue;
			}
			item.GetComponent<RectTransform>().anchoredPosition = new Vector2(item.GetComponent<RectTransform>().anchoredPosition.x, horizontalYMovement);
		}
	}
	
	AsyncOperation op;
	
	void loadMapAsync(Spine.AnimationState state, int trackIndex){
		// op is set once loading starts, so later calls do not start a second load.
		if(op == null){
			StartCoroutine("loadMapScene");
		}
	}
	
	IEnumerator loadMapScene(){
		op = Application.LoadLevelAsync("Map");
		// With activation off, the Map scene loads in the background but is not switched to until
		// allowSceneActivation is set to true.
		op.allowSceneActivation = false;
		yield return op;
	}
	
	void PlayAnimationEndHandler(Spine.AnimationState state, int trackIndex){
		// The loading screen shows while connectivity is checked. Online players go through
		// TryPlayGame; offline players go straight to TransferToMap without waiting for a sync.
		LoadingScreenManager.Activate();
		
		ConnectionChecker.instance.InvokeCheckInternetConnection(
			playerOnline,
			playerOffline);
	}
	
	void playerOnline(){
		// Waits at most 10 seconds for the saved state to sync.
		StartCoroutine(TryPlayGame(10f));
	}
	
	void playerOffline(){
		callTransferToMap();
	}
	
	IEnumerator TryPlayGame(float timeout){
		
		// Waits one frame before timing starts.
		yield return null;
			
		var startTime = Time.time;
		
		if (FBControl.Instance.IsLoggedIn()){
			// Polls once per frame while the state is out of sync. With startTime 5 and timeout
			// 10, it gives up once Time.time passes 15. Players who are not logged in skip the
			// wait.
			while (GameStateSaver.current.outOfSync && startTime + timeout >= Time.time){
				yield return null;
			}
			
			if (GameStateSaver.current.outOfSync){
				// The loading screen is hidden and a 0.1 second pause passes before the sync error
				// window opens; the player stays in the menu.
				LoadingScreenManager.Deactivate();
				yield return new WaitForSeconds(0.1f);
				WindowsManager.OpenWindow(WindowType.SynchronizationError, true, false);
			
			}
			else{
				callTransferToMap();
			}
		}
		else{
			callTransferToMap();
		}
	}
	
	void callTransferToMap(){
		Application.LoadLevel("TransferToMap");
	}
	
	/// <summary>
	/// Returns whether a SubscribeToCP request exists. With more than one, all but the first are
	/// deleted: 3 requests give GetRange(1, 2), which deletes the second and third, and the method
	/// returns true.
	/// </summary>
	static bool hasRequestSubscribe(){
		var reqs = GlobalVar.GetFacebookRequests(FacebookRequestType.SubscribeToCP);
		
		if (reqs.Count == 0){
			return false;
		}
		else if(reqs.Count == 1){
			return true;
		}
		
		deleteFacebookRequests(reqs.GetRange(1, reqs.Count-1));
		return true;
	}
	
	/// <summary>
	/// Same pruning as hasRequestSubscribe, applied to LikeUs requests.
	/// </summary>
	static bool hasRequestToLikeUs(){
		var reqs = GlobalVar.GetFacebookRequests(FacebookRequestType.LikeUs);
		
		if (reqs.Count == 0){
			return false;
		}
		else if (reqs.Count == 1){
			return true;
		}
		
		deleteFacebookRequests(reqs.GetRange(1, reqs.Count-1));
		return true;
	}
	
	public static void arrangeLikeUsAndSubscribeRequests(){
		
		// Keeps one pending like-us request while the player has not liked, is logged in and has
		// the wheel unlocked, and removes all such requests once likedUs is set.
		// hasRequestToLikeUs runs last in the condition, so extra requests are pruned only when
		// the earlier checks pass.
		if (GameStateSaver.current.savedProperties.likedUs == false){
			
			if (SocialActivities.Instance.FB_IsLoggedIn() && 
				GameStateSaver.current.savedProperties.spinTheWheelLocked == false && 
				!hasRequestToLikeUs())
			{
				GlobalVar.SendFBrequestToMyself(FacebookRequestType.LikeUs, "Twitchy");
			}
		}
		else {
			deleteFacebookRequests( GlobalVar.GetFacebookRequests(FacebookRequestType.LikeUs) );
		}
		
		// The subscribe branch follows the same rules but does not require a login.
		if (GameStateSaver.current.savedProperties.subscribedToCP == false){
			
			if (GameStateSaver.current.savedProperties.spinTheWheelLocked == false &&
				!hasRequestSubscribe())
			{
				GlobalVar.SendFBrequestToMyself(FacebookRequestType.SubscribeToCP, "Kangaroo");
			}
		}
		else {
			deleteFacebookRequests( GlobalVar.GetFacebookRequests(FacebookRequestType.SubscribeToCP) );
		}	
	}
	
	/// <summary>
	/// Requests found in localFacebookRequests are removed from that list. The others have their ID
	/// recorded in deletedFacebookRequestIDs and are removed from facebookRequests. One save covers
	/// the whole batch, and an empty list still triggers a save.
	/// </summary>
	public static void deleteFacebookRequests(List<FacebookRequest> requestsToDelete){
		
		// Created on first use when the saved list is null.
		if (GameStateSaver.current.savedProperties.deletedFacebookRequestIDs == null){
			GameStateSaver.current.savedProperties.deletedFacebookRequestIDs = 
				new List<string>();
		}
		
		FacebookRequest reqFromSaveData = null;
		
		for (var i = 0; i < requestsToDelete.Count; ++i){
			
			// Matched by RequestID, not by reference.
			reqFromSaveData = GameStateSaver.current.savedProperties.localFacebookRequests.Find(x => x.RequestID == requestsToDelete[i].RequestID);
			if (reqFromSaveData == null){
				GameStateSaver.current.savedProperties.deletedFacebookRequestIDs.Add(requestsToDelete[i].RequestID);
				GameStateSaver.current.savedProperties.facebookRequests.Remove( requestsToDelete[i].RequestID );
			}
			else{
				GameStateSaver.current.savedProperties.localFacebookRequests.Remove(reqFromSaveData);
			}	
		}
		
		SaveLoad.Save();
	}
	
	void SettingsAnimationEndHandler(Spine.AnimationState state, int trackIndex){
		// The buttons and cheat panel are hidden while Settings is open; SettingsClosedHandler
		// restores them when the window closes.
		mainMenuButtons.SetActive(false);
		
		if(cheatPanel != null)
		{
			cheatPanel.SetActive(false);
		}
		
		WindowsManager.OpenWindow( WindowType.Settings, true, true );
		WindowsManager.AttachOnWindowClosedEvent(SettingsClosedHandler);
	}
	
	void QuitWindowClosed()
	{
		// Enables the back key again and shows the buttons that PressEscape hid.
		GlobalVar.backKeyPressHandler.isKeyActive = true;
		
		mainMenuButtons.SetActive(true);
	}
	
	public void fbConnectPressed(){
		transform.GetComponent<AnimationGroup>().PlayAnimation("ConnectPress", false, true, true, connectPressedAnimationEndHandler);
	}
	
	void connectPressedAnimationEndHandler(Spine.AnimationState state, int trackIndex){
		// Online, a logged-in player is logged out: the state is marked out of sync, the button
		// shows Connect again, and clash mode is turned off and saved. Otherwise a login starts
		// and OnFacebookLogInOutHandler updates the label when it finishes. Offline, the
		// disconnected window opens.
		ConnectionChecker.instance.InvokeCheckInternetConnection(
			() => {
				var social = SocialActivities.Instance;
				if (social != null){
					if (social.FB_IsLoggedIn()){
						social.FB_Logout();
						GameStateSaver.current.outOfSync = true;
						connectButtonSwitchText(true);
						
						GlobalVar.isInClashMode = false;
						GameStateSaver.current.savedProperties.isPlayingBattleMode = GlobalVar.isInClashMode;
						SaveLoad.Save();
					}
					else{
						// Subscribed just before the login call; the handler removes itself, so it
						// runs once per attempt.
						SocialActivities.Instance.OnFacebookLogInOut += OnFacebookLogInOutHandler;
						social.FB_Login();
					}
				}
			},
			() => {
				WindowsManager.OpenWindow(WindowType.DisconnectedFromInternet, true, true);
			});
	}
	
	void OnFacebookLogInOutHandler(bool loggedIn){
		SocialActivities.Instance.OnFacebookLogInOut -= OnFacebookLogInOutHandler;
		
		// The label follows the current login state from SocialActivities, not the loggedIn
		// argument.
		if (SocialActivities.Instance.FB_IsLoggedIn()){
			connectButtonSwitchText(false);
		}
		else{
			connectButtonSwitchText(true);
		}
	}
	
	public void connectButtonSwitchText(bool switchToConnect){
		// true shows the Connect label with its Coins and PrizeFlag siblings; false shows Log Out,
		// prefixed with two spaces, and hides them. Both children must exist under connectText's
		// parent.
		if (switchToConnect){
			connectText.text = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_Connect.ToString());
			connectText.transform.parent.FindChild("Coins").gameObject.SetActive(true);
			connectText.transform.parent.FindChild("PrizeFlag").gameObject.SetActive(true);
		}
		else{
			connectText.text = "  "+LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_LogOut.ToString());
			connectText.transform.parent.FindChild("Coins").gameObject.SetActive(false);
			connectText.transform.parent.FindChild("PrizeFlag").gameObject.SetActive(false);
		}
	}
	
	void instantiateFreeCoinsAwait(){
		// Only the first main menu visit opens a popup: FreeCoinsAwait when logged out, or
		// LikeUsWindow when logged in, not yet liked, wheel unlocked and online. Every other case
		// just shows the buttons.
		if (!SocialActivities.Instance.FB_IsLoggedIn()){
			connectButtonSwitchText(true);
			
			if (GlobalVar.firstTimeMainMenu){
				mainMenuButtons.SetActive(false);
				if(cheatPanel != null) {
					cheatPanel.SetActive(false);
				}
				WindowsManager.OpenWindow( WindowType.FreeCoinsAwait, true, true );
				WindowsManager.AttachOnWindowClosedEvent(SettingsClosedHandler);
			}
			else{
				mainMenuButtons.SetActive(true);
			}
		}
		else{
			connectButtonSwitchText(false);
			
			if (GlobalVar.firstTimeMainMenu && 
				!GameStateSaver.current.savedProperties.likedUs && 
				!GameStateSaver.current.savedProperties.spinTheWheelLocked)
			{
				ConnectionChecker.instance.InvokeCheckInternetConnection(
					() => {
						mainMenuButtons.SetActive(false);
						
						if(cheatPanel != null) {
							cheatPanel.SetActive(false);
						}
						WindowsManager.OpenWindow( WindowType.LikeUsWindow, true, true );
						WindowsManager.AttachOnWindowClosedEvent(SettingsClosedHandler);
					},
					() => {
						mainMenuButtons.SetActive(true);
					});
			}
			else{
				mainMenuButtons.SetActive(true);
			}
		}
		
		// Cleared right away, even though the like-us window may open later from the connection
		// check callback.
		GlobalVar.firstTimeMainMenu = false;
	}
}
