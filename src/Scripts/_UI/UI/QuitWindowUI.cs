/*
 * Runs a quit confirmation window: it plays its intro when created, registers cancelButton for the
 * back key until destroyed, and routes each button through a Spine animation whose end callback
 * does the work. Quitting saves then exits; keeping playing chains into the outro, whose end
 * raises WindowClosed and destroys the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuitWindowUI : MonoBehaviour {

	public event GlobalVar.WindowClosedHandler WindowClosed;

	// Use this for initialization
	void Awake () 
	{
		GetComponent<AnimationGroup>().PlayAnimation("Intro", false, false, true, null, null, false);
	}

	
	void Start () 
	{	
		GlobalVar.backKeyPressHandler.PushListener(cancelButton, BackKeyPressHandler.State.Window);
	}

	void OnDestroy()
	{
		GlobalVar.backKeyPressHandler.RemoveListener();
	}
	
	public void quitGame ()
	{
        GetComponent<AnimationGroup>().PlayAnimation("EndGamePressed", false, true, true, QuitGamePressedEnd, null, false);
	}

	void QuitGamePressedEnd(Spine.AnimationState state, int trackIndex)
	{
		SaveLoad.Save();
		Application.Quit();
	}
	
	public void KeepPlayingButton ()
	{
		GetComponent<AnimationGroup>().PlayAnimation("KeepPlayingPressed", false, true, true, KeepPlayingPressEnd, null, false);
	}
	
	public void cancelButton ()
	{
		GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, true, CancelWindowOutroEnd, new List<string>{"Window_Small"}, false);
	}
	
	void KeepPlayingPressEnd(Spine.AnimationState state, int trackIndex)
	{
		// The handler unsubscribes itself so a later animation on the same state does not call it
		// again.
		state.End -= KeepPlayingPressEnd;
		cancelButton();
	}
	
	void CancelWindowOutroEnd(Spine.AnimationState state, int trackIndex)
	{	
		state.End -= CancelWindowOutroEnd;

        if (WindowClosed != null) { WindowClosed(); }
        Destroy(gameObject);
	}
}
