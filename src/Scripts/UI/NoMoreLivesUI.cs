/*
 * A Unity window shown when the player is out of lives: it shows the price of refilling lives and
 * a countdown, and lets the player buy lives with cloverGold, ask friends, or watch a video ad.
 * Start fills in text and picks the initial layout, and Update then re-reads the saved lives every
 * frame to refresh the price, countdown, full-lives area and video button. Button handlers play an
 * animation whose end callback adds follow-up actions to WindowClosed and usually calls XButton.
 * XButton plays the Outro, then fires WindowClosed and destroys the window. When gold is short,
 * the window instead opens the store and hands its WindowClosed subscribers over to that store
 * window.
 */
using System;
using UnityEngine;
using Activities;
using GameAnalyticsSDK;
using System.Collections.Generic;

public class NoMoreLivesUI : MonoBehaviour
{
	/// <summary>
	/// Follow-up actions queued here run only after this window closes: from XWindowOutroEnd, or
	/// from the store window when subscribeEventsToNextManagerWindow re-attaches them.
	/// </summary>
	public event GlobalVar.WindowClosedHandler WindowClosed;
    public TextMesh priceText;
    public TextMesh countdownText;
    public GameObject AskForLivesPrefab;
    public Action FacebookNotLoggedInHandler;
    public GameObject fullLivesArea;
    public GameObject buyButton;
    public GameObject notFullLivesArea;
    public GameObject watchVideoButton;

    /// <summary>
    /// Consumed by AquireButtonAction and never reset, so the not-enough-gold path of
    /// BuyButtonPressed proceeds at most once per window.
    /// </summary>
    bool buttonsActionsEnabled = true;

    /// <summary>
    /// Once set, checkIfFullLives stops polling; 5 is the lives cap used throughout this class.
    /// </summary>
    bool livesFull;
    byte startCountLives;
    int localLivesPrice;

	void Start()
	{
		GetComponent<AnimationGroup>().PlayAnimation ("Intro", false, true, true, null, null, false);

		Transform info = GlobalVar.GetChild(this.transform, "InfoText");

		if (info != null)
		{
			TextMesh text = info.GetComponent<TextMesh>();
			// Localized text may hold literal backslash-n sequences; these become real line
			// breaks.
			text.text = text.text.Replace("\\n", "\n");
		}

        Transform description = GlobalVar.GetChild(this.transform, "Description");

		if (description != null)
		{
            string _string = LocalisationController.getStringForCurrentLanguage(LivesKeys.Lives_Get_Description.ToString());
			description.GetComponent<TextMesh>().text = _string.Replace("%count%", GlobalPrices.Lives.Count.ToString());
        }

        checkLivesPrice();
        livesFull = 5 == GameStateSaver.current.savedProperties.lives;
        setEnableAreas(livesFull);
        checkToShowWatchVideo();
	}

    protected void OnEnable () {
        // XButton handles the back key while the window is open; XWindowOutroEnd and NoMoreGold
        // pop this listener again.
        GlobalVar.backKeyPressHandler.PushListener (XButton, BackKeyPressHandler.State.Window);
    }

	void Update()
	{
        checkLivesPrice();
        countdownText.text = GameStateSaver.current.timeRemainingUntilNextLife();

        // Only switches to the full layout; nothing here switches it back.
        checkIfFullLives();
        checkToShowWatchVideo();
    }

    void setEnableAreas (bool fullLives) {
        fullLivesArea.SetActive(fullLives);
        buyButton.SetActive(!fullLives);
        notFullLivesArea.SetActive(!fullLives);
    }

    void checkIfFullLives () {
        if (livesFull)
            return;

        if (GameStateSaver.current.savedProperties.lives == 5) {
            setEnableAreas(true);
            livesFull = true;
        }
    }

    void checkLivesPrice () {
        var buffer = localLivesPrice;
        // Price scales with the missing lives: with Price 100 and Count 5, having 2 lives gives
        // (5-2)*100/5 = 60. Multiplying before the integer division keeps the result from
        // truncating to zero early.
        localLivesPrice = (5 - GameStateSaver.current.savedProperties.lives) * GlobalPrices.Lives.Price / GlobalPrices.Lives.Count;

        // The label is rewritten only when the price changes, not on every frame.
        if (buffer != localLivesPrice && priceText != null)
            priceText.text = localLivesPrice + "";
    }

    void checkToShowWatchVideo() {
        // Shown only at zero lives and when the watched-ad counter still allows another ad.
        if (GameStateSaver.current.savedProperties.lives == 0 && adAllowable())
        {
            if (!watchVideoButton.activeInHierarchy)
                watchVideoButton.SetActive(true);
        }
        else if (watchVideoButton.activeInHierarchy)
        {
            watchVideoButton.SetActive(false);
        }
    }

    bool adAllowable() {
        return GameStateSaver.current.savedProperties.addLivesMenuWatchedCount.isWatchAdAllowed();
    }

    public void HideOverlay()
    {
		GlobalVar.GetChild(this.transform, "Panel").gameObject.SetActive(false);
    }

    public void BuyButtonPressed()
    {
        Spine.AnimationState.StartEndDelegate delegateAction = null;
        // With enough gold, the price for the missing lives is paid here and lives are capped at
        // 5.
        if (GameStateSaver.current.savedProperties.cloverGold >= localLivesPrice)
        {
            delegateAction = (state, trackIndex) => 
            {
                XButton ();
            };


            GameStateSaver.current.savedProperties.cloverGold -= localLivesPrice;
            GameStateSaver.current.savedProperties.lives = (byte)Math.Min(GameStateSaver.current.savedProperties.lives + GlobalPrices.Lives.Count, 5);

            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "cloverGold", localLivesPrice, "cloverGold", "Lives_Buy");
            // The reported quantity comes from the charged price: charging 60 with Price 100 gives
            // 60*5/100 = 3 lives.
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "itemCount", localLivesPrice * 5 / GlobalPrices.Lives.Price, "lives", "Lives_Buy");

            SaveLoad.Save();
        }
        else
        {
            // Extra taps are ignored once this path has run.
            if (!AquireButtonAction() )
                return;

            delegateAction = (state, trackIndex) => 
            {
                // Plays the Outro directly instead of XButton, so WindowClosed is not fired here;
                // NoMoreGold passes its subscribers on to the store window.
                GetComponent<AnimationGroup>().PlayAnimation ("Outro", false, true, true, (callbackState, callbackTrackIndex) => 
                {
                    NoMoreGold();
                }, new List<string>{"Window_Tall"}, false);
            };
        }

        // The delegate chosen above is passed as the callback for this press animation.
        GetComponent<AnimationGroup>().PlayAnimation("BuyPressed", false, true, false, delegateAction, null, false);
    }

    public void AskFriendsPressed()
    {
        Spine.AnimationState.StartEndDelegate delegateAction = (state, trackIndex) => 
        {
            // The first callback runs when a connection exists, the second when there is none.
            ConnectionChecker.instance.InvokeCheckInternetConnection(()=>
            {
                if(FBControl.Instance.IsLoggedIn())
                {
                    if(Application.loadedLevelName.Equals("Game"))
                    {
                        // In the Game scene, the pre-start intro is detached here and re-attached
                        // to the AskForLives window in OpenAskFriends, so it opens after that
                        // window.
                        WindowClosed -= GameObject.Find("MapUI_Map&PreStart(Clone)").GetComponent<PreStartTopUI>().PreStartIntroWindow;
                    }
                    WindowClosed += OpenAskFriends;
                }
                else
                {
                    if(Application.loadedLevelName.Equals("Game"))
                    {
                        WindowClosed -= GameObject.Find("MapUI_Map&PreStart(Clone)").GetComponent<PreStartTopUI>().PreStartIntroWindow;
                        // When not logged in, the disconnected-from-Facebook window opens after
                        // this one closes.
                        WindowClosed += MapUI.instance.OpenDisconnectedFromFBWindowOnGame;
                    }
                    else
                    {
                        WindowClosed += MapUI.instance.OpenDisconnectedFromFBWindow;
                    }
                }
                XButton ();
            },()=>
            {
                if(Application.loadedLevelName.Equals("Game"))
                {
                    WindowClosed -= GameObject.Find("MapUI_Map&PreStart(Clone)").GetComponent<PreStartTopUI>().PreStartIntroWindow;
                    // When offline, the internet-disconnected window opens first, and the removed
                    // intro handler is attached to that window's close.
                    WindowClosed += () => 
                    {
                        WindowsManager.OpenWindow(WindowType.DisconnectedFromInternet, true, true);
                        WindowsManager.AttachOnWindowClosedEvent(GameObject.Find("MapUI_Map&PreStart(Clone)").GetComponent<PreStartTopUI>().PreStartIntroWindow);
                    };
                }
                else if (MapUI.instance != null)
                {
                    // The map's close handler is moved behind the disconnected window in the same
                    // way.
                    WindowClosed -= MapUI.instance.WindowClosed;
                    WindowClosed += () => 
                    {
                        WindowsManager.OpenWindow(WindowType.DisconnectedFromInternet, true, true);
                        WindowsManager.AttachOnWindowClosedEvent(MapUI.instance.WindowClosed);
                    };
                }
                XButton ();
            });
        };

        GetComponent<AnimationGroup>().PlayAnimation ("AskFriends", false, true, false, delegateAction, null, false);
    }

    public void watchVideoPressed()
    {
        Spine.AnimationState.StartEndDelegate delegateAction = (state, trackIndex) => 
        {
            WindowClosed += () => 
            {
                // The ad is requested only after this window has played its Outro and is being
                // destroyed.
                ADCAdManager.ShowVideoAdByZoneKey("Life", false, false);
            };

            XButton();
        };

        GetComponent<AnimationGroup>().PlayAnimation ("WatchVideo", false, true, false, delegateAction, null, false);

    }

    void OpenAskFriends()
    {
        // Unsubscribes itself so it runs only once.
        WindowClosed -= OpenAskFriends;
        CanvasWindow win = Instantiate(AskForLivesPrefab).GetComponent<CanvasWindow>();
        if(Application.loadedLevelName.Equals("Game"))
        {
            win.WindowClosed += GameObject.Find("MapUI_Map&PreStart(Clone)").GetComponent<PreStartTopUI>().PreStartIntroWindow;
        }
    }

    public void XButton()
    {
        GetComponent<AnimationGroup>().PlayAnimation ("Outro", false, true, true, XWindowOutroEnd,  new List<string> { "Window_Tall" }, false);
    }

    public void XWindowOutroEnd(Spine.AnimationState state, int trackIndex)
    {
        // Detached first so the animation state does not call back into a destroyed object.
        state.End -= XWindowOutroEnd;
		GlobalVar.backKeyPressHandler.RemoveListener ();
		if (WindowClosed != null)
		    WindowClosed();

        // Destroyed only after the subscribers have run.
        Destroy(gameObject);
    }

    void NoMoreGold() {
		GameAnalytics.NewDesignEvent ("Store initiated:Map:AddLives:Buy");
        HideOverlay();
		GlobalVar.backKeyPressHandler.RemoveListener ();
		// The store replaces this window, which was only hidden; the attached handler restores the
		// map and destroys this object when the store closes.
		WindowsManager.CloseThanOpenWindow (WindowType.Store, true, true, true);
        WindowsManager.AttachOnWindowClosedEvent (delegate
        {
			MapUI.instance.WindowClosed ();
            Destroy(gameObject);
        });
        // This path never reaches XWindowOutroEnd, so queued WindowClosed actions are forwarded to
        // the store window's close.
        subscribeEventsToNextManagerWindow ();
    }

    void subscribeEventsToNextManagerWindow () {
        var invocationList = WindowClosed != null ? WindowClosed.GetInvocationList () : null;
        if (invocationList == null)
            return;

        foreach (var item in invocationList) {
            // A per-iteration copy, so each attached delegate invokes its own subscriber;
            // DynamicInvoke is needed because the list items are typed as Delegate.
            var del = item;
            WindowsManager.AttachOnWindowClosedEvent (delegate {
                del.DynamicInvoke ();
            });
        }
    }

    bool AquireButtonAction() {
        if (buttonsActionsEnabled) {
            buttonsActionsEnabled = false;
            return true;
        }
        return false;
    }
}
