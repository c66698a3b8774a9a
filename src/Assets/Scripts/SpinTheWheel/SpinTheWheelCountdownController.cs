using UnityEngine;
using UnityEngine.UI;
using System;

using DarkTonic.MasterAudio;

public class SpinTheWheelCountdownController : MonoBehaviour {

    public TextMesh buttonText;
    public Button cantWaitButton;
    public TextMesh headlineText;
    public TextMesh descriptionText;
    public TextMesh time;

    private bool markedForExit = false;

    /// <summary>
    /// Start this window.
    /// </summary>
    void Start()
    {
        headlineText.text = LocalisationController.getStringForCurrentLanguage(SebastiansCountdownKeys.SebastiansCountdown_Window_Tittle.ToString());
        descriptionText.text = LocalisationController.getStringForCurrentLanguage(SebastiansCountdownKeys.SebastiansCountdown_Window_Description.ToString());
        buttonText.text = GlobalPrices.superSpinsPackage_price;
    }
    void Update()
    {
        if(!markedForExit)
        { 
            calculateTimeRemaining();
        }
    }

    /// <summary>
    /// cant wait button pushed and the animation has been started
    /// after the animation is finished, the super spins package purchase is started
    /// </summary>
    public void cantWaitPressed()
    {
        cantWaitButton.enabled = false;

        // start animation
        GetComponentInParent<AnimationGroup>().PlayAnimation("cantWaitPressed", false, true, true, canWaitPressedAnimationEndHandler);
    }

    /// <summary>
    /// cant wait animation end event handler, the super spins package is bought here
    /// </summary>
    /// <param name="state"></param>
    /// <param name="trackIndex"></param>
    private void canWaitPressedAnimationEndHandler(Spine.AnimationState state, int trackIndex)
    {
        state.End -= canWaitPressedAnimationEndHandler;

        ConnectionChecker.instance.InvokeCheckInternetConnection(() => {
            ShoppingController.Instance.BuySuperSpinsPack();

            WindowsManager.CloseWindow(skipAnimations:true, destroyWindow:true);
        }, () => {
            WindowsManager.CloseThanOpenWindow(WindowType.DisconnectedFromInternet, skipAnimations:true, destroyWindow:true, forceUpdate:true);
        });
    }

    /// <summary>
    /// Calculates the time remaining until the next free spin and updates the timer.
    /// </summary>
    void calculateTimeRemaining()
    {
        // special callback when we have new super spin from friend request
        if( GameStateSaver.current.savedProperties.superSpinCount > 0 )
        {
            markedForExit = true;
            WindowsManager.CloseWindow(skipAnimations: true, destroyWindow: true);
        }

        double hrs;
        double mins;
        double secs;

        TimeSpan remaining = DateTime.Now - GameStateSaver.current.savedProperties.lastSuperSpinDate;
        hrs = 24 - (remaining.TotalHours % 24);
        mins = 60 - (remaining.TotalMinutes % 60);

        if( (remaining.TotalHours >= 24) || (remaining.TotalHours < 0))
        {
            time.text="00:00:00";
        }else
        {
           secs = 60 * (mins % 1);
           time.text = ((int)hrs).ToString("D2") + ":" + ((int)mins).ToString("D2") + ":" + ((int)secs).ToString("D2");
        }
        
        
    }
}
