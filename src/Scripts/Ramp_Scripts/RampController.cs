/*
 * Shows a ramp that blocks the map path as a Spine animation, and decides whether its lock window
 * appears. On start it looks up the level that precedes this ramp. If that level is in the saved
 * unlocked list, it plays the raised loop; otherwise it plays the lowered pose and checks whether
 * the player is waiting at the ramp. While the lock window is shown the controller registers
 * itself in GlobalVar.RampControl, and liftTheRampUp plays the raise animation and clears that
 * registration.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class RampController : MonoBehaviour {

	private int levelPriorToRamp;
	private int initialDaysToUnlock;

	public GameObject rampSpine;	
	public GameObject rampLockSmallWindow;
	private SkeletonAnimation rampSkeleton;

	/// <summary>
	/// These are indexes into RAMP_ANIMATION_NAMES, so their order must match the array.
	/// </summary>
	private byte RAMP_DOWN=0;
	private byte RAMP_LIFT=1;
	private byte RAMP_UP=2;

    static string[] RAMP_ANIMATION_NAMES ={
		"animation",
		"rampUp",
		"rampUpLoop",

	};

	void Start () {
		initialize();
	}

	
	private void initialize(){

		rampSkeleton= rampSpine.GetComponent<SkeletonAnimation>();
		var ramp = GetComponentInParent<RampIdentifier>();

		// The parent's identifier picks the level after which this ramp sits, and unlocked ramps
		// are stored by that level number.
		levelPriorToRamp = GlobalVar.LEVELS_BEFORE_RAMP[ramp.identifier];
		initialDaysToUnlock = ramp.days;

		if (GetComponentInParent<Transform>().localScale.x < 0F )
		{
			transform.localScale = Vector3.one;
		}

		this.rampLockSmallWindow.GetComponent<RampSmallWindowController>().initializePositionsInSmallWindow(ramp.smallWindowPosition,ramp.smallWindowScale,ramp.smallWindowTicketScale,ramp.smallWindowTicketOrder);


		if (GameStateSaver.current.savedProperties.UnlockedRamps != null)
		{
			if(GameStateSaver.current.savedProperties.UnlockedRamps.Contains(levelPriorToRamp)){
			    rampSkeleton.state.SetAnimation(0,RAMP_ANIMATION_NAMES[RAMP_UP],true);

				this.rampLockSmallWindow.SetActive(false);
			}
			else{
                rampSkeleton.state.SetAnimation(0,RAMP_ANIMATION_NAMES[RAMP_DOWN],true);

				checkToActivateWindow();
			}

		}else{
            // A null list means no ramp data was ever saved, so the saved and backup copies both
            // get empty containers and are written out at once.
            rampSkeleton.state.SetAnimation(0,RAMP_ANIMATION_NAMES[RAMP_DOWN],true);

			GameStateSaver.current.savedProperties.UnlockedRamps = new List<int> ();
			GameStateSaver.current.savedProperties.rampInfo = new RampBlockData ();
			GameStateSaver.current.backUpProperties.UnlockedRamps = new List<int> ();
			GameStateSaver.current.backUpProperties.rampInfo = new RampBlockData ();

			checkToActivateWindow();

			SaveLoad.Save();
		}
	}



	public void liftTheRampUp(){
		// The one-shot lift on track 0 is followed by the looping raised pose, queued with no
		// delay.
		rampSkeleton.state.SetAnimation(0, RAMP_ANIMATION_NAMES[RAMP_LIFT], false);
		rampSkeleton.state.AddAnimation(0, RAMP_ANIMATION_NAMES[RAMP_UP], true, 0);
		this.rampLockSmallWindow.SetActive(false);
		MasterAudio.PlaySound("RampClose");
		GlobalVar.RampControl = null;
	}

	public void reInitializeRamp(){
		initialize ();
	}

	public bool checkToActivateWindow(){

		// The window shows only while the player's next level is the one right after this ramp:
		// with levelPriorToRamp 20, levelReached 21 qualifies and 22 does not.
		if (GameStateSaver.current.savedProperties.levelReached - 1 == levelPriorToRamp){

			// Ramp data is set up with the days countdown only once, and later calls reuse the
			// saved state.
			if (!GameStateSaver.current.savedProperties.rampInfo.isActive){

				GameStateSaver.current.savedProperties.rampInfo.initializeRampData(GameStateSaver.current.savedProperties,initialDaysToUnlock);
				SaveLoad.Save();
			}

			GlobalVar.RampControl = this;
			this.rampLockSmallWindow.SetActive(true);
			return true;

		}else{
			this.rampLockSmallWindow.SetActive(false);
			return false;
		}

	}
}
