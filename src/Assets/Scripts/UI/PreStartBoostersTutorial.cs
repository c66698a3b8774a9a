/*
 * Grants a free booster on its unlock level and spotlights that booster's card in the pre-start
 * window while the window's own controls are blocked. Awake grants the booster and looks up the
 * Play, Close and LogIn buttons and the leaderboard. OnEnable disables them and fades the panel
 * in, and setUpTutorial lifts the booster's renderers above the window. The tutorial ends through
 * skip, boosterPressed or the TutorialEnd event, which restore the controls, fade out and
 * deactivate the object. Static flags shared with other code record what happened, and OnDestroy
 * takes the booster back unless it was both used and followed by Play, then saves.
 */
using System.Collections;
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

//***********************************************************
public class PreStartBoostersTutorial : Tutorial
{
    public static PreStartBoostersTutorial instance;

    const string OnTopOfWindows_SortingLayer = "OnWindowUI";
    const string Windows_SortingLayer = "WindowsUI";
    private GameObject activeBooster;

    static public bool isBoosterUsed = false;
    static public bool isPlayPressed = false;
    static public bool active = false;

    /// <summary>
    /// Parallel to PRESTART_BOOSTER_UNLOCK_LEVELS: getPathOfCurrent returns boosterNames[i] for the
    /// level equal to entry i, so both arrays must keep the same order.
    /// </summary>
    static public string[] boosterNames = new string[] { "BoosterBackgroundPlusFive", "BoosterBackgroundExtraFive", "BoosterBackgroundSuperClover" };

    private GameObject panel;
    private Button play, close, login;
    private List<Button> inactiveButtons;
    private Transform leaderboard;
    private Canvas canvas;
    private CanvasScaler canvasScaler;
    /// <summary>
    /// Set by preKill when a kill arrives before any instance exists; the next Awake then destroys
    /// its object, and OnDisable skips restoring state. OnDestroy clears it.
    /// </summary>
    private static bool killed = false;
    public event System.Action TutorialEnd;

    public static bool isTimeForTutorial()
    {
        // True only on an unlock level whose saved score list holds exactly level - 1 entries. For
        // example, level 7 with 6 scores gives true, and replaying level 7 with 7 scores gives
        // false.
        for (int i = 0; i < GlobalVar.PRESTART_BOOSTER_UNLOCK_LEVELS.Length; i++)
        {
            if (GlobalVar.level == GlobalVar.PRESTART_BOOSTER_UNLOCK_LEVELS[i] && GameStateSaver.current.savedProperties.scoresByLevel.Count == GlobalVar.level - 1)
                return true;
        }
        return false;
    }

    public static void invokeKillEvent()
    {
        // Outside tutorial time the call does nothing. With no instance yet, the kill is stored
        // for Awake to act on. Otherwise TutorialEnd subscribers (killTutorial among them) run,
        // the buy button is shown again and the use button stays disabled.
        if (!isTimeForTutorial())
            return;
        if (instance == null)
            preKill();
        else
        {
            if(instance.TutorialEnd != null)
            {
                instance.TutorialEnd();
                instance.activeBooster.transform.FindChild("LockedContent/BuyButton").gameObject.SetActive(true);
                instance.activeBooster.transform.FindChild("LockedContent/UseButton").GetComponent<Button>().enabled = false;
            }
            // Set even when nobody subscribed to TutorialEnd, so OnDestroy keeps the booster.
            isBoosterUsed = true;
        }
    }

    private static void preKill()
    {
        killed = true;
    }

    //***********************************************************
    void Awake()
    {
        // Returning here also skips giveOneBooster, so a killed tutorial grants nothing.
        if (killed)
        {
            Destroy(gameObject);
            return;
        }

        isBoosterUsed = false;
        isPlayPressed = false;
        instance = this;

        // Looked up once in Awake so OnEnable and fadeOutAndEnd can toggle them; both null-check
        // each button and the leaderboard before use.
        panel = this.gameObject.transform.FindChild("onlu").gameObject;
        play = GlobalVar.GetChild(InGameMenu.Instance.transform, "PreStartWindow_Play").GetComponentInChildren<Button>();
        close = GlobalVar.GetChild(InGameMenu.Instance.transform, "CloseButton").GetComponent<Button>();
        login = GlobalVar.GetChild(InGameMenu.Instance.transform, "PreStartWindow_LogIn").GetComponentInChildren<Button>();
        // Because Leaderboard was activated when the game was started we have to find it in the scene
        leaderboard = GlobalVar.GetChild(InGameMenu.Instance.transform, "Leaderboard");
        canvas = GetComponentInChildren<Canvas>();
        canvas.worldCamera = Camera.main;
        canvasScaler = canvas.GetComponent<CanvasScaler>();

        // Granted on wake; OnDestroy decrements the same counter when the booster is not kept.
        giveOneBooster();
    }

    private string basePath;
    //***********************************************************
    void OnEnable()
    {
        active = true;
        if (play != null)
            play.enabled = false;
        if (close != null)
            close.enabled = false;
        if (login != null)
            login.enabled = false;
        if(leaderboard != null)
        {
            deactivateLeaderBoard();
        }

        instance.StartCoroutine(fadeIn(panel, null));

        // Added on every enable; killTutorial removes itself when it runs.
        TutorialEnd += killTutorial;
        isBoosterUsed = false;
        // Forcing a mismatch lets setCanvasScaler pass its guard now and makes the first Update
        // run UpdateOrientation too.
        wasLandscape = !isLandscape;
        setCanvasScaler();
        setGoldIndicatorLayerName(OnTopOfWindows_SortingLayer);
        PreStartTopUI.enableClickOnButtons = false;
    }

    //***********************************************************
    void OnDisable()
    {
        // After a kill, the gold indicator, booster buttons and top UI flag are left as they are.
        if (killed)
            return;
        setGoldIndicatorLayerName("Default");
        enableInactiveBoosterButtons();
        PreStartTopUI.enableClickOnButtons = true;
    }

    //***********************************************************
    void Start()
    {

    }

    //***********************************************************
    void OnDestroy()
    {
        if (!killed)
        {
            // Equivalent to !isBoosterUsed || !isPlayPressed: the booster is kept only if it was
            // used and Play was then pressed. The counter chosen mirrors giveOneBooster.
            if (!isBoosterUsed || (isBoosterUsed && !isPlayPressed))
            {
                if (GlobalVar.level == GlobalVar.PRESTART_BOOSTER_UNLOCK_LEVELS[0])
                    GameStateSaver.current.savedProperties.fiveMoreCount--;
                else if (GlobalVar.level == GlobalVar.PRESTART_BOOSTER_UNLOCK_LEVELS[1])
                    GameStateSaver.current.savedProperties.fivePowerCount--;
                else if (GlobalVar.level == GlobalVar.PRESTART_BOOSTER_UNLOCK_LEVELS[2])
                    GameStateSaver.current.savedProperties.clowneyCount--;
            }
        }
        // Clears every static flag so the next instance starts fresh, then saves the adjusted
        // booster counts.
        isBoosterUsed = killed = isPlayPressed = active = false;
        SaveLoad.Save();
    }

    protected override void Update()
    {
        base.Update();

        // wasLandscape is updated only after both the scaler and the text box have been adjusted.
        if (wasLandscape != isLandscape)
        {
            setCanvasScaler();
            UpdateOrientation(isLandscape);

            wasLandscape = isLandscape;
        }
    }

    private bool wasLandscape;
    private void setCanvasScaler()
    {
        if (wasLandscape != isLandscape)
        {
            // 1 matches height in landscape, 0 matches width in portrait.
            canvasScaler.matchWidthOrHeight = isLandscape ? 1 : 0;
        }
    }

    //***********************************************************
    public override void skip()
    {
        instance.StartCoroutine(fadeOutAndEnd(instance.panel));
    }

    public void boosterPressed()
    {
        StartCoroutine(fadeOutAndEnd(panel));
    }

    Transform oldParent;

    //***********************************************************
    void init(string basePath)
    {
        this.basePath = basePath;
        string localizationKeyWord = "Tutorial.PreStart.Level";
        // Pads the level to two digits: level 7 gives "Tutorial.PreStart.Level07", level 12 gives
        // "Tutorial.PreStart.Level12".
        if (GlobalVar.level < 10)
            localizationKeyWord += "0" + GlobalVar.level;
        else
            localizationKeyWord += "" + GlobalVar.level;
        ui = base.transform.FindChild("Canvas/TutorialUI").gameObject;
        textBoxLayout = ui.transform.FindChild("TextBoxLayout").GetComponent<TextBoxLayout>();
        textBoxLayout.text = LocalisationController.getStringForCurrentLanguage(localizationKeyWord).ToUpper();
    }


    private void setGoldIndicatorLayerName(string layerName)
    {
        try
        {
            // When that object is absent, Find returns null and the dereference throws; the catch
            // treats that as being outside the pre-start area.
            Transform trans = GameObject.Find("MapUI_Map&PreStart(Clone)").transform;
            GlobalVar.GetChild(trans, "GoldBackground").gameObject.GetComponent<Renderer>().sortingLayerName = layerName;
            GlobalVar.GetChild(trans, "GoldText").gameObject.GetComponent<Renderer>().sortingLayerName = layerName;
            GlobalVar.GetChild(trans, "GoldImage").gameObject.GetComponent<Renderer>().sortingLayerName = layerName;
        }
        catch (System.NullReferenceException e)
        {
            Debug.Log("Not in prestart area\n" + e.StackTrace);
        }
    }

    private void giveOneBooster()
    {
        if (GlobalVar.level == GlobalVar.PRESTART_BOOSTER_UNLOCK_LEVELS[0])
        {
            GameStateSaver.current.savedProperties.fiveMoreCount++;
            GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", 1, "fiveMoreCount", "Tutorial");
        }
        else if (GlobalVar.level == GlobalVar.PRESTART_BOOSTER_UNLOCK_LEVELS[1])
        {
            GameStateSaver.current.savedProperties.fivePowerCount++;
            GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", 1, "fivePowerCount", "Tutorial");
        }
        else if (GlobalVar.level == GlobalVar.PRESTART_BOOSTER_UNLOCK_LEVELS[2])
        {
            GameStateSaver.current.savedProperties.clowneyCount++;
            GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", 1, "clowneyCount", "Tutorial");
        }
    }

    public void setUpTutorial()
    {
        List<string> others;
        string currentBooster = getPathOfCurrent(out others);
        // Empty means the current level is not an unlock level, so the tutorial fades out at once.
        if (currentBooster == string.Empty)
        {
            instance.StartCoroutine(fadeOutAndEnd(instance.panel));
            return;
        }
        Transform boosterPreStart = GameObject.Find(basePath).transform;
        // Found on the first call only; later calls reuse the cached card.
        if(activeBooster == null)
            activeBooster = GlobalVar.GetChild(boosterPreStart, currentBooster).gameObject;
        // Moves every renderer, inactive ones included, onto the top layer without touching their
        // order in layer.
        setRenderersOrderInLayer(OnTopOfWindows_SortingLayer, false);
        StartCoroutine(lateDisableButtons());
    }

    //***********************************************************
    void UpdateOrientation(bool isLandscape)
    {
        // set the bubble position accordingly to Landscape or Portrait Mode
        RectTransform textBox = textBoxLayout.GetComponent<RectTransform>();
        if (isLandscape)
        {
            textBox.anchorMin = new Vector2(0.5f, 0.5f);
            textBox.anchorMax = new Vector2(0.5f, 0.5f);
            textBox.anchoredPosition = new Vector2(3.06f, -1.360001f);
        }
        else
        {
            textBox.anchorMin = new Vector2(0.5f, 0f);
            textBox.anchorMax = new Vector2(0.5f, 0f);
            textBox.anchoredPosition = new Vector2(-0.58f, 245.12f);
        }
        textBox.localScale = new Vector2(0.015f, 0.015f);
    }

    IEnumerator lateDisableButtons()
    {
        yield return null;
        yield return null;
        // Runs two frames after setUpTutorial; invokeKillEvent shows this button again.
        instance.activeBooster.transform.FindChild("LockedContent/BuyButton").gameObject.SetActive(false);
    }

    private void putBoosterBack()
    {
        // Returns renderers to the window layer and sets the buy button and its price label to
        // order 3.
        setRenderersOrderInLayer(Windows_SortingLayer, true);
    }

    private void setRenderersOrderInLayer(string oil, bool enableSorting)
    {
        Renderer[] trans = activeBooster.GetComponentsInChildren<Renderer>(true);
        foreach (Renderer tr in trans)
        {
            tr.sortingLayerName = oil;
            if(tr.gameObject.name == "BuyButton" && enableSorting)
            {
                tr.GetComponent<SortingOrder>().OrderInLayer = 3;
                GlobalVar.GetChild(tr.transform, "BoosterPrice").GetComponent<SortingOrder>().OrderInLayer = 3;
            }
        }
    }

    private void blockBoosterButtons(Transform booster)
    {
        if(inactiveButtons == null)
        {
            inactiveButtons = new List<Button>();
        }
        // Buttons accumulate across calls until enableInactiveBoosterButtons re-enables and clears
        // them.
        inactiveButtons.Add(booster.FindChild("LockedContent/BuyButton/Button").GetComponent<Button>());
        inactiveButtons.Add(booster.FindChild("LockedContent/UseButton").GetComponent<Button>());
        disableInactiveBoosterButtons();
    }

    private void disableInactiveBoosterButtons()
    {
        foreach (Button button in inactiveButtons)
        {
            button.enabled = false;
        }
    }

    private void enableInactiveBoosterButtons()
    {
        if(inactiveButtons != null)
        {
            foreach (Button button in inactiveButtons)
            {
                button.enabled = true;
            }
            inactiveButtons.Clear();
        }
        // Removes the handler from the instance's event whether or not it was subscribed; a null
        // list is skipped above.
        instance.TutorialEnd -= instance.enableInactiveBoosterButtons;
    }

    private void killTutorial()
    {
        putBoosterBack();
        instance.StartCoroutine(fadeOutAndEnd(instance.panel));
        // Unsubscribing keeps a later enable from adding a second copy alongside the one OnEnable
        // adds.
        TutorialEnd -= killTutorial;
    }

    private string getPathOfCurrent(out List<string> others)
    {
        others = new List<string>();
        for (int i = 0; i < boosterNames.Length; i++)
        {
            // Returns at the first matching level; others collects only the names checked before
            // it.
            if (GlobalVar.level == GlobalVar.PRESTART_BOOSTER_UNLOCK_LEVELS[i])
                return boosterNames[i];
            others.Add(boosterNames[i]);
        }
        return string.Empty;
    }

    IEnumerator fadeOutAndEnd(GameObject panel)
    {
        // Controls are re-enabled before the fade starts rather than after it.
        if (play != null)
            play.enabled = true;
        if (close != null)
            close.enabled = true;
        if (login != null)
            login.enabled = true;
        if(leaderboard != null)
        {
            activateLeaderBoard();
        }

        // Deactivating the object afterwards triggers OnDisable, which restores the gold indicator
        // and booster buttons.
        yield return StartCoroutine(instance.fadeOut(panel));
        ui.SetActive(false);
        gameObject.SetActive(false);
    }

    private void deactivateLeaderBoard()
    {
        if (leaderboard.gameObject.activeInHierarchy)
        {
            // Removing before adding keeps a single subscription across repeated enables; nothing
            // subscribes while the leaderboard is inactive.
            leaderboard.GetComponent<HorizontalVerticalHighScores>().leaderboardLoadingFinished -= PreStartBoostersTutorial_leaderboardLoadingFinished;
            leaderboard.GetComponent<HorizontalVerticalHighScores>().leaderboardLoadingFinished += PreStartBoostersTutorial_leaderboardLoadingFinished;
        }
    }

    private void PreStartBoostersTutorial_leaderboardLoadingFinished()
    {
        // Runs each time the leaderboard reports loading finished while this handler is
        // subscribed.
        leaderboard.GetComponentInChildren<ScrollRect>().enabled = false;
        Button[] buttons = leaderboard.GetComponentsInChildren<Button>();
        foreach (var button in buttons)
        {
            button.enabled = false;
        }
    }

    private void activateLeaderBoard()
    {
        // Always unsubscribes, but re-enables the scroll view and buttons only while the
        // leaderboard is active.
        leaderboard.GetComponent<HorizontalVerticalHighScores>().leaderboardLoadingFinished -= PreStartBoostersTutorial_leaderboardLoadingFinished;
        if (leaderboard.gameObject.activeInHierarchy)
        {
            leaderboard.GetComponentInChildren<ScrollRect>().enabled = true;
            Button[] buttons = leaderboard.GetComponentsInChildren<Button>();
            foreach (var button in buttons)
            {
                button.enabled = true;
            }
        }
    }
}
