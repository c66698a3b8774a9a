/*
 * Runs a settings window that toggles music and sound effects, shows or hides buttons by game
 * state, and steps through a chain of how-to-play pages. Start collects the how-to-play pages and
 * warms each one up in turn. It then reads the saved audio preferences and shows them on two Spine
 * toggle buttons. The static GameIsActive value is polled every frame so the button layout follows
 * it. The how-to-play handlers take a single lock flag and release it in an animation-end
 * callback, so presses are ignored until the running animation finishes. On destroy, an analytics
 * event is sent for each audio setting whose final value differs from the one loaded at start.
 */
#region Namespaces

using System;
using System.Collections.Generic;

using DarkTonic.MasterAudio;

using GameAnalyticsSDK;

using Spine;

using UnityEngine;
using UnityEngine.SocialPlatforms;

using Parse;

using System.Collections;
#endregion

#region Enums

/// <summary>
/// Chooses which buttons InitializeDynamicInterface shows; ActiveTOT also hides how-to-play and
/// changes how the end-game and cancel buttons behave.
/// </summary>
public enum SettingsType
{
	ActiveGame = 0,
	InactiveGame = 1,
	ActiveTOT = 2
}

#endregion

public class SettingsUI : MonoBehaviour
{
	#region Public Properties

	/// <summary>
	/// Set true only at the end of Start, once the window is wired.
	/// </summary>
	public static bool settingsActive = false;

	public Transform brivorioLinkButton;
	public Transform endGameButton;
	public Transform logOutButton;
	public Transform howToPlayButton;

	public Transform musicVolumeButton;
	public Transform effectsVolumeButton;

	public GameObject LoseLifeWarning;

	#endregion

	#region Private Properties

	private const string toggleOnAnimation = "TurnOn";
	private const string toggleOffAnimation = "TurnOff";

	/// <summary>
	/// howToPlayCurrent is the visible page index, or -1 while no page is open. howToPlayPrevious
	/// is the page to deactivate once a switch animation ends. howToPlayInit is the page being
	/// warmed up, starting at -1 so the first chain step moves it to 0.
	/// </summary>
	private int howToPlayCurrent = -1;
	private int howToPlayPrevious = -1;
	private int howToPlayInit = -1;

	/// <summary>
	/// Lock flag for animated button actions; see AquireButtonAction and ReleaseButtonActions.
	/// </summary>
	private bool buttonActionsEnabled = true;

	public static SettingsType GameIsActive;
	/// <summary>
	/// Last state applied to the buttons, compared with the static GameIsActive in Update to detect
	/// a change.
	/// </summary>
	private SettingsType gameIsActiveLocal;

	private SkeletonAnimation musicVolumeAnimation;
	private SkeletonAnimation soundEffectsAnimation;

	private bool musicIsOn;
	private bool soundIsOn;

	/// <summary>
	/// Values loaded in InitializeSettings, kept so OnDestroy can report only settings that
	/// actually changed.
	/// </summary>
	private bool oldMusicOn;
	private bool oldSoundOn;

	private List<Transform> howToPlayTransforms;

	#endregion

	#region Monobehaviour Callbacks

	void Start()
	{
		InitializeDynamicInterface();

		howToPlayTransforms = new List<Transform>();
		int i = 1;
		// Finds HowToPlay1, HowToPlay2 and so on, stopping at the first missing number; if 1 to 3
		// exist and 4 does not, the list holds three pages at indices 0 to 2.
		while (true)
		{
			Transform child = GlobalVar.GetChild(transform, "HowToPlay" + i++);
			if (child == null)
			{
				break;
			}
			howToPlayTransforms.Add(child);
		}
		InitializeHowToPlayChain();

		musicVolumeAnimation = musicVolumeButton.gameObject.GetComponent<SkeletonAnimation>();
		soundEffectsAnimation = effectsVolumeButton.gameObject.GetComponent<SkeletonAnimation>();

		// These handlers re-show the text label that UpdateToggleButton hides when a toggle
		// animation starts.
		musicVolumeAnimation.state.PercentCompleted += musicAnimationCompleted;
		soundEffectsAnimation.state.PercentCompleted += soundAnimationCompleted;
		// Must run after both animations are fetched, because it calls UpdateToggleButton on them.
		InitializeSettings();

		settingsActive = true;
	}

	private void musicAnimationCompleted(AnimationState state, int trackIndex)
	{
		musicVolumeAnimation.GetComponentInChildren<TextMesh>().GetComponent<MeshRenderer>().enabled = true; ;
	}

	private void soundAnimationCompleted(AnimationState state, int trackIndex)
	{
		soundEffectsAnimation.GetComponentInChildren<TextMesh>().GetComponent<MeshRenderer>().enabled = true; ;
	}

	void Update()
	{
		if (gameIsActiveLocal != SettingsUI.GameIsActive)
		{
			InitializeDynamicInterface();
		}
	}

	private void OnDestroy()
	{
		musicVolumeAnimation.state.PercentCompleted -= musicAnimationCompleted;
		soundEffectsAnimation.state.PercentCompleted -= soundAnimationCompleted;

		// Compares the final value with the loaded one, so toggling twice sends no event.
		if (oldMusicOn != musicIsOn)
		{
			GameAnalytics.NewDesignEvent(musicIsOn ? "guiClick:musicOn" : "guiClick:musicOff", (float)GameStateSaver.current.savedProperties.levelReached);
		}

		if (oldSoundOn != soundIsOn)
		{
			GameAnalytics.NewDesignEvent(soundIsOn ? "guiClick:soundEffectsOn" : "guiClick:soundEffectsOff", (float)GameStateSaver.current.savedProperties.levelReached);
		}
	}

	#endregion

	#region Custom Methods

	public void MusicToggle()
	{
		musicIsOn = !musicIsOn;
		UpdateToggleButton(musicVolumeAnimation, musicIsOn);
		// The new value is saved at once and applied through GlobalVar, not deferred until the
		// window closes.
		GameStateSaver.current.savedProperties.isMusicOn = musicIsOn;
		SaveLoad.Save();
		GlobalVar.setMusicAndEffectSounds();

        // Restart irish music if TOT was active
        if (musicIsOn && GameIsActive == SettingsType.ActiveTOT)
        {
            StartCoroutine(playIrishMusicWhenTurnedOn());
        }
	}

    /// <summary>
    /// This coroutine is used to call the Irish music only after the InGame music passes completely.
    /// </summary>
    /// <returns>The irish music when turned on.</returns>
    IEnumerator playIrishMusicWhenTurnedOn()
    {
        yield return new WaitForSeconds(0.5f);
        MasterAudio.PlaySound("Lep_Irish_Atmo");
    }

	public void SoundToggle()
	{
		soundIsOn = !soundIsOn;
		UpdateToggleButton(soundEffectsAnimation, soundIsOn);
		GameStateSaver.current.savedProperties.areSoundEfectsOn = soundIsOn;
		SaveLoad.Save();
		GlobalVar.setMusicAndEffectSounds();
	}

	public void LoadHowToPlay()
	{
		// Ignored while another action holds the lock; HowToPlayPressedAnimationEnd releases it.
		if (!AquireButtonAction()) return;

		WindowsManager.PlayAnimation("HowToPlayPressed", HowToPlayPressedAnimationEnd);
	}

	public void CloseHowToPlay()
	{
		// Expects howToPlayCurrent to be a valid page, which holds while the back-key listener
		// pushed on opening is registered.
		howToPlayTransforms[howToPlayCurrent].gameObject.SetActive(false);
		WindowsManager.SetWindowActive(true);
		WindowsManager.PlayAnimation("Intro");
		howToPlayCurrent = -1;
		howToPlayPrevious = -1;
		GlobalVar.backKeyPressHandler.RemoveListener();
	}

	public void LoadNextHowToPlay()
	{
		// Out-of-range indices are ignored by SwitchBetweenHowToPlays, so Next on the last page
		// and Previous on the first do nothing.
		SwitchBetweenHowToPlays(howToPlayCurrent + 1);
	}

	public void LoadPreviousHowToPlay()
	{
		SwitchBetweenHowToPlays(howToPlayCurrent - 1);
	}

	public void EndGameButton()
	{
		if (!AquireButtonAction()) return;

		if (GameIsActive == SettingsType.ActiveTOT)
		{
			// In TOT mode the end is handed to TOT.Manager instead of the lose-life warning.
			GameObject.Find("TOT").GetComponent<TOT.Manager>().EndGame(gameObject);
		}
		else
		{
			// Attach the on close event from the settings window to the lose lives window, to avoid closing the settings window
			// before the lose lives window has.
			// Fix for tablets, when the lose lives window was opening before the settings window started closing,
			// resulting in the settings window closing the lose lives window.
			System.Delegate[] eventHandlers = WindowsManager.GetOnWindowClosedEvents();
			// The handlers captured above are re-attached to the warning window's WindowClosed
			// inside this callback, so they run only when that window closes.
			WindowsManager.AttachOnWindowClosedEvent(() =>
			{
				GameObject.Find("Board").GetComponent<Board>().failedOrPaused = true;
				GameObject newWindow = UnityEngine.Object.Instantiate(LoseLifeWarning);

				EndGame.onPurposeEndLevel = true;
				EndGame endGameComponent = newWindow.GetComponent<EndGame>();
				// Clears the Board's paused flag again if the warning window is closed.
				endGameComponent.WindowClosed += EndGameCancel;
				foreach (var eventHandler in eventHandlers)
				{
					// Each captured handler is cast to System.Action, so the close handlers are
					// expected to take no arguments.
					endGameComponent.WindowClosed += () => (eventHandler as System.Action).Invoke();
				}
			});
		}

		WindowsManager.CloseWindow();
	}

	private void EndGameCancel()
	{
        try {
            // When the scene is being left, Find can return null; the resulting
            // NullReferenceException is caught and logged.
            GameObject.Find("Board").GetComponent<Board>().failedOrPaused = false;
        }
        catch (System.NullReferenceException exception) 
        {
            Debug.Log("Exiting game scene! " + exception.StackTrace);
        }
	}

	public void CancelButton()
	{
		if (GameIsActive == SettingsType.ActiveTOT)
		{
			// In TOT mode the background trail is reactivated before the window closes.
			BackgroundController.instance.activateTrail();
		}

		WindowsManager.CloseWindow();
	}

	public void BrivorioButton()
	{
		WindowsManager.PlayAnimation("TBLinkPress");
		Application.OpenURL("https://www.panzagames.com/");
	}

	public void CreditsButton()
	{
		WindowsManager.PlayAnimation("CreditsPress", CreditsButtonAnimationEnd);
	}

	/// <summary>
	/// Chained callbacks: CreditsPress ends, then Outro plays, then this window closes and the
	/// Credits window opens.
	/// </summary>
	void CreditsButtonAnimationEnd(AnimationState state, int trackIndex)
	{
		WindowsManager.PlayAnimation("Outro", OutroAnimationEnd);
	}

	void OutroAnimationEnd(AnimationState state, int trackIndex)
	{
		WindowsManager.CloseWindow(false);
		WindowsManager.OpenWindow(WindowType.Credits);
	}

	public void SetRenderersOrderInLayer(int orderInLayer)
	{
		GetComponent<SortingOrder>().OrderInLayer = orderInLayer;
	}

	private void InitializeDynamicInterface()
	{
		// ActiveGame shows end game and hides log out, InactiveGame does the reverse, and
		// ActiveTOT is like ActiveGame but also hides how-to-play.
		if (GameIsActive == SettingsType.ActiveGame)
		{
			endGameButton.gameObject.SetActive(true);
			logOutButton.gameObject.SetActive(false);
		}
		else if (GameIsActive == SettingsType.InactiveGame)
		{
			endGameButton.gameObject.SetActive(false);
			logOutButton.gameObject.SetActive(true);
		}
		else
		{
			endGameButton.gameObject.SetActive(true);
			logOutButton.gameObject.SetActive(false);
			howToPlayButton.gameObject.SetActive(false);
		}
		// Recording the applied state stops Update from reinitializing on every frame.
		gameIsActiveLocal = GameIsActive;
	}

	private void InitializeSettings()
	{
		musicIsOn = oldMusicOn = GameStateSaver.current.savedProperties.isMusicOn;
		soundIsOn = oldSoundOn = GameStateSaver.current.savedProperties.areSoundEfectsOn;

		UpdateToggleButton(musicVolumeAnimation, musicIsOn);
		UpdateToggleButton(soundEffectsAnimation, soundIsOn);

		GameObject toggleLogOut = logOutButton.gameObject;
		// The label reads log out or log in from FB_IsLoggedIn, and is set only when the button is
		// active, which is the InactiveGame layout.
		if (toggleLogOut != null && toggleLogOut.activeInHierarchy)
		{
			if (SocialActivities.Instance.FB_IsLoggedIn())
				toggleLogOut.GetComponentInChildren<TextMesh>().text = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_LogOut.ToString());
			else
				toggleLogOut.GetComponentInChildren<TextMesh>().text = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_LogIn.ToString());
		}
	}

	private void SwitchBetweenHowToPlays(int newHowToPlayIndex)
	{
		// The bounds check comes before AquireButtonAction, so a rejected index never takes the
		// lock.
		if (newHowToPlayIndex < 0 || newHowToPlayIndex >= howToPlayTransforms.Count || !AquireButtonAction()) return;

		howToPlayTransforms[newHowToPlayIndex].gameObject.SetActive(true);
		// Example: moving from page 1 to page 2 plays HTP2Outro-Right with the end callback and
		// HTP3Intro-Left, because the names are one-based.
		string direction = (newHowToPlayIndex < howToPlayCurrent) ? "Left" : "Right";
		string reverseDirection = (newHowToPlayIndex < howToPlayCurrent) ? "Right" : "Left";
		WindowsManager.PlayAnimation("HTP" + (howToPlayCurrent + 1) + "Outro-" + direction, SwitchBetweenHowToPlaysEnded);
		WindowsManager.PlayAnimation("HTP" + (newHowToPlayIndex + 1) + "Intro-" + reverseDirection);

		// The old index is kept so SwitchBetweenHowToPlaysEnded can deactivate that page once its
		// outro ends.
		howToPlayPrevious = howToPlayCurrent;
		howToPlayCurrent = newHowToPlayIndex;
	}

	private void UpdateToggleButton(SkeletonAnimation skeletonAnimation, bool value)
	{
		// Resetting to the setup pose makes each toggle animation start from a known pose.
		skeletonAnimation.skeleton.SetToSetupPose();
		TextMesh textMesh = skeletonAnimation.GetComponentInChildren<TextMesh>();

		// The label stays hidden until the PercentCompleted handlers re-enable it.
		textMesh.GetComponent<MeshRenderer>().enabled = false;

		if (value)
		{
			skeletonAnimation.state.SetAnimation(0, toggleOnAnimation, false);	
			// The label sits on the left for on and on the right for off.
			textMesh.transform.localPosition = new Vector3(-0.28f, -0.016f, 0);
			textMesh.text = LocalisationController.getStringForCurrentLanguage(SettingsKeys.Settings_On.ToString());
		}
		else
		{
			skeletonAnimation.state.SetAnimation(0, toggleOffAnimation, false);
			textMesh.transform.localPosition = new Vector3(0.13f, -0.016f, 0);
			textMesh.text = LocalisationController.getStringForCurrentLanguage(SettingsKeys.Settings_Off.ToString());
		}
	}

	private void InitializeHowToPlayChain()
	{
		// Each step restores and deactivates the previous page, then activates the next one hidden
		// and plays its outro. The End callback starts the next step; with three pages the steps
		// move from -1 to 0, 1, 2, then stop at 3.
		if (howToPlayInit >= 0)
		{
			Transform howToPlayDeactivate = howToPlayTransforms[howToPlayInit];
			SetRenderersEnabledState(howToPlayDeactivate, true);
			howToPlayDeactivate.gameObject.SetActive(false);
		}

		howToPlayInit++;
		if (howToPlayInit >= howToPlayTransforms.Count)
		{
			return;
		}

		Transform howToPlay = howToPlayTransforms[howToPlayInit];
		SetRenderersEnabledState(howToPlay, false);
		howToPlay.gameObject.SetActive(true);
		AnimationState animState = howToPlay.GetComponent<SkeletonAnimation>().state;
		animState.SetAnimation(0, "Mid-Right_outro", false);
		animState.End += HowToPlayInitializationCompleted;
	}

	/// <summary>
	/// Sets the renderers enabled state for all children (children, children, children... :) )
	/// </summary>
	private void SetRenderersEnabledState(Transform parent, bool enabled)
	{
		// A Renderer takes precedence over a RawImage on the same object; the recursion then
		// reaches every descendant.
		if (parent.GetComponent<Renderer>() != null)
		{
			parent.GetComponent<Renderer>().enabled = enabled;
		}
		else if (parent.GetComponent<UnityEngine.UI.RawImage>() != null)
		{
			parent.GetComponent<UnityEngine.UI.RawImage>().enabled = enabled;
		}
		foreach (Transform child in parent)
		{
			SetRenderersEnabledState(child, enabled);
		}
	}

	void HowToPlayInitializationCompleted(AnimationState state, int trackIndex)
	{
		// Unsubscribing first keeps later animations on this state from advancing the chain again.
		state.End -= HowToPlayInitializationCompleted;
		InitializeHowToPlayChain();
	}

	void HowToPlayPressedAnimationEnd(AnimationState state, int trackIndex)
	{
		state.End -= HowToPlayPressedAnimationEnd;
		WindowsManager.PlayAnimation("Default");
		WindowsManager.SetWindowActive(false);
		// Opens on the first page; the lock taken in LoadHowToPlay is released only after this
		// page's intro starts.
		howToPlayCurrent = 0;
		howToPlayTransforms[0].gameObject.SetActive(true);
		WindowsManager.PlayAnimation("HTP1Intro-Left");
		ReleaseButtonActions();
		GlobalVar.backKeyPressHandler.PushListener(CloseHowToPlay, BackKeyPressHandler.State.Window);
	}

	void SwitchBetweenHowToPlaysEnded(AnimationState state, int trackIndex)
	{
		ReleaseButtonActions();
		state.End -= SwitchBetweenHowToPlaysEnded;
		// Skipped when the previous index is -1, which is its value after CloseHowToPlay or before
		// any switch.
		if (howToPlayPrevious > -1)
		{
			Transform inactive = howToPlayTransforms[howToPlayPrevious];
			inactive.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Returns true only to the first caller until ReleaseButtonActions runs; later callers get
	/// false and do nothing.
	/// </summary>
	private bool AquireButtonAction()
	{
		if (buttonActionsEnabled)
		{
			buttonActionsEnabled = false;
			return true;
		}
		return false;
	}

	private void ReleaseButtonActions()
	{
		buttonActionsEnabled = true;
	}

	#endregion
}
