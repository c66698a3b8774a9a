/*
 * Ramp unlock window: it shows a countdown, up to three collected key tickets and buttons to ask
 * friends for a key, buy one with cloverGold, or unlock the ramp once enough keys exist. Each
 * button plays a press animation, and that animation's end callback plays the outro or acts
 * directly. Update re-reads the saved ramp info every frame, so a bought or received key shows up
 * without reopening the window. Awake registers the window in GlobalVar.RampWindow and sets the
 * handler used when Facebook is not logged in.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine;
using AssemblyCSharp;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class RampLockWindow : CanvasWindow {

	public Transform askForKeyPrefab;
	public Transform DisconnectedFromFBPrefab;
	public System.Action FacebookNotLoggedInHandler = null;

	public TextMesh timerTextHours;
	public TextMesh timerTextMinutes;
	public TextMesh timerTextSeconds;
	public TextMesh ticketPrice;
	public Transform buttonGroupCall;
	public Transform buttonGroupUnlock;
	public Transform rampTicket1;
	public Transform rampTicket2;
	public Transform rampTicket3;
	
	/// <summary>
	/// Starts at -1 so the first Update sees a change for any non-negative key count and redraws
	/// the tickets.
	/// </summary>
	private int tickets = -1;
	public int currentTickets;
	private string[] timerTexts;
	/// <summary>
	/// Latches after the first button swap so Update does not repeat it every frame.
	/// </summary>
	public bool unlockActivated;

	private Canvas canvas;
	private CanvasScaler canvasScalerLocal;
	/// <summary>
	/// Defaults to false, so the first rotation check only changes the scaler when the screen
	/// starts in landscape.
	/// </summary>
	bool isLandscapeLocal;

	private void Awake() {
		FacebookNotLoggedInHandler = OpenDisconnectedFromFBWindow;
		GlobalVar.RampWindow = this;
		ticketPrice.text = GlobalPrices.rampKeyPrice.ToString ();

		// Draws the tickets once before the first frame so the intro animation already shows the
		// current keys.
		currentTickets = GameStateSaver.current.savedProperties.rampInfo.numberOfKeysFound (GameStateSaver.current.savedProperties);
		initializeTickets (currentTickets);

		GetComponent<AnimationGroup> ().PlayAnimation ("Intro", false, true, false, null, null, false);
		canvas = GetComponent<Canvas> ();
		canvasScalerLocal = GetComponent<CanvasScaler> ();
	}

	/// <summary>
	/// Routes window closing and the no-gold event to MapUI; returning true lets initialisation
	/// continue.
	/// </summary>
	protected override bool InitializeWindow() {
		WindowClosed +=  MapUI.instance.WindowClosed;
		OnNoMoreGold += MapUI.instance.OnNoMoreGoldHandler;
		return true;
	}

	protected override void UpdateWindow() {}

	private void Update() {
		UpdateScreenRotation();
		
		// The returned array holds hours, minutes and seconds at indices 0, 1 and 2.
		timerTexts = GameStateSaver.current.savedProperties.rampInfo.calculateRemainingTimeToUnlock (GameStateSaver.current.savedProperties);
		timerTextHours.text = timerTexts [0];
		timerTextMinutes.text = timerTexts [1];
		timerTextSeconds.text = timerTexts [2];

		currentTickets = GameStateSaver.current.savedProperties.rampInfo.numberOfKeysFound (GameStateSaver.current.savedProperties);
		if (tickets != currentTickets) {
			tickets = currentTickets;
			initializeTickets (tickets);
		}

		// Unlock becomes available when the key count equals originalRemainingTimeInDays; for
		// example, with a value of 3 and three keys found, the call buttons hide and the unlock
		// buttons show.
		if (currentTickets == GameStateSaver.current.savedProperties.rampInfo.originalRemainingTimeInDays && !unlockActivated) {
			unlockActivated = true;
			buttonGroupCall.gameObject.SetActive (false);
			buttonGroupUnlock.gameObject.SetActive (true);
		}
	}

	void UpdateScreenRotation()
	{
		bool wasLandscape = isLandscapeLocal;
		// An aspect above 1 means the camera view is wider than it is tall.
		isLandscapeLocal = canvas.worldCamera.aspect > 1;
		
		if (wasLandscape != isLandscapeLocal)
		{
			// Landscape matches the canvas to height (1) and portrait to width (0); the scaler is
			// only written when the orientation flips.
			canvasScalerLocal.matchWidthOrHeight = isLandscapeLocal ? 1f : 0f;
		}
	}

	public void askFriendsPressed() {
		base.GetComponent<AnimationGroup> ().PlayAnimation ("AskFriendsPressed", false, true, false, AskFriendsButtonPressedAnimationEnd, null, false);
	}
	private void AskFriendsButtonPressedAnimationEnd(Spine.AnimationState state, int trackIndex) {
		GetComponent<AnimationGroup> ().PlayAnimation("Outro", false, true, true, AskFriendsButtonWindowOutroAnimationEnd, new List<string>{"Window_Tall"}, false);
	}

	private void AskFriendsButtonWindowOutroAnimationEnd(Spine.AnimationState state, int trackIndex) {
		// The window is closed first, and another window opens only if MapUI grants the opening.
		CloseWindow();
		if (!MapUI.instance.AquireWindowOpening()) {
			return;
		}
		
		// A logged-in user gets the ask-for-key window, whose closing is reported to MapUI;
		// otherwise the replaceable FacebookNotLoggedInHandler runs, which by default opens the
		// disconnected window.
		if (Facebook.Unity.FB.IsLoggedIn) {
			AskForRampKeyUI AskForKeyWindow = Instantiate(askForKeyPrefab).GetComponent<AskForRampKeyUI>();
			AskForKeyWindow.WindowClosed += MapUI.instance.WindowClosed;
		} else {
			if (FacebookNotLoggedInHandler != null) {
				FacebookNotLoggedInHandler();
			}
		}
	}

	public void buyKeyPressed() {
		base.GetComponent<AnimationGroup> ().PlayAnimation ("BuyKeyPressed", false, true, false, BuyKeyPressedAnimationEnd, null, false);
	}
	private void BuyKeyPressedAnimationEnd(Spine.AnimationState state, int trackIndex) {
		// On success the gold is deducted, a key entry named from the UTC time and mapped to the
		// ramp identifier is added, an analytics sink is recorded and the game is saved. The
		// window stays open and Update picks up the new key. Without enough gold it plays the
		// outro and then raises the no-gold flow.
		if (GameStateSaver.current.savedProperties.cloverGold >= GlobalPrices.rampKeyPrice) {
			GameStateSaver.current.savedProperties.cloverGold -= GlobalPrices.rampKeyPrice;
			GameStateSaver.current.savedProperties.rampInfo.unlockKeys.Add ("PaidKey-" + System.DateTime.UtcNow.ToString (), 
					GameStateSaver.current.savedProperties.rampInfo.identifier);
			GameAnalytics.NewResourceEvent (GAResourceFlowType.Sink, "cloverGold", GlobalPrices.rampKeyPrice, 
				"cloverGold", "RampKey_Buy");
			SaveLoad.Save ();
		} else {
			GetComponent<AnimationGroup> ().PlayAnimation("Outro", false, true, true, BuyButtonWindowOutroAnimationEnd, new List<string>{"Window_Tall"}, false);
		}
	}
	private void BuyButtonWindowOutroAnimationEnd(Spine.AnimationState state, int trackIndex) {
		CloseWindow();
		NoMoreGold();
	}

	private void NoMoreGold() {
		// The no-gold event fires only when handlers exist and MapUI grants a window opening.
		if (NoMoreGoldHandlersAvailable()) {
			if (!MapUI.instance.AquireWindowOpening()) {
				return;
			}
			SimpleTriggerNoMoreGoldEvent();
		}
	}

	public void unlockButtonPressed() {
		base.GetComponent<AnimationGroup> ().PlayAnimation ("UnlockPressed", false, true, false, UnlockButtonPressedAnimationEnd, null, false);
	}
	private void UnlockButtonPressedAnimationEnd(Spine.AnimationState state, int trackIndex) {
		GetComponent<AnimationGroup> ().PlayAnimation("Outro", false, true, true, UnlockButtonWindowOutroAnimationEnd, new List<string>{"Window_Tall"}, false);
	}
	private void UnlockButtonWindowOutroAnimationEnd(Spine.AnimationState state, int trackIndex) {
		// The order matters: the identifier is read into UnlockedRamps before clearData resets
		// rampInfo, and the level reload and save happen before the window closes.
		GlobalVar.RampControl.liftTheRampUp ();
		GameStateSaver.current.savedProperties.UnlockedRamps.Add (GameStateSaver.current.savedProperties.rampInfo.identifier);
		GameStateSaver.current.savedProperties.rampInfo.clearData (GameStateSaver.current.savedProperties);
		GameObject.Find("Map").GetComponent<MapScript>().callLoadActiveLevel (false);
		SaveLoad.Save ();
		CloseWindow();
	}

	void OpenDisconnectedFromFBWindow() {
		Transform disconnectedWindow = Instantiate (DisconnectedFromFBPrefab);
		InfoWindow DisconnectedWindowScript = disconnectedWindow.GetComponent<InfoWindow> ();
		DisconnectedWindowScript.WindowClosed += MapUI.instance.WindowClosed;
		// Opens the disconnected info window, reports its closing to MapUI and disables the
		// attached objects.
		ToggleActiveAttachedObject.SetEnableAttachedObjects (false);
	}
		
	private void rampWindowActivated() {
	}

	/// <summary>
	/// Enables the first N ticket sprites for N from 1 to 3, for example 2 turns on tickets 1 and
	/// 2. It only turns sprites on, so other counts leave the sprites as they are.
	/// </summary>
	private void initializeTickets(int ticketsLocal) {
		switch (ticketsLocal) {
		case 1:
			rampTicket1.GetComponent<SpriteRenderer> ().enabled = true;
			break;
		case 2:
			rampTicket1.GetComponent<SpriteRenderer> ().enabled = true;
			rampTicket2.GetComponent<SpriteRenderer> ().enabled = true;
			break;
		case 3:
			rampTicket1.GetComponent<SpriteRenderer> ().enabled = true;
			rampTicket2.GetComponent<SpriteRenderer> ().enabled = true;
			rampTicket3.GetComponent<SpriteRenderer> ().enabled = true;
			break;
		}
	}
}
