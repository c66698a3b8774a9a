/*
 * Runs the in-level HUD: it places the moves, score and target texts, the task icons, the score
 * arc markers and the booster buttons, and it switches them between portrait and landscape
 * layouts. Awake finds the children under MainContent, locks boosters by level and writes layout
 * values into HorizontalVerticalPosition and HorizontalVerticalScale components. UpdateOrientation
 * applies those values when the camera aspect crosses 1. Booster buttons go through
 * setBoosterAnimation and then OnBoosterClick, which keeps at most one active booster in
 * GlobalVar.inGameBooster and either opens a purchase window or activates it. Goal displays are
 * driven by GlobalVar.goal and by the byte rows in board.counters.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameAnalyticsSDK;

/// <summary>
/// This class is the main game menu class. It controls the UI windows and handles the UI data.
/// </summary>
public class InGameMenu : MonoBehaviour
{
    /// <summary>
    /// Icons for order targets. changePicturesInCollectOrders chooses among them by the
    /// counter-type byte and the colour byte of a board.counters row, and it uses the four pair
    /// sprites at the end when the colour byte is zero.
    /// </summary>
    [Header("Targets")]
    public Sprite t_pinecone;
    public Sprite t_evil;
    public Sprite t_mud;
    public Sprite t_cloverBlue;
    public Sprite t_cloverPurple;
    public Sprite t_cloverYellow;
    public Sprite t_cloverGreen;
    public Sprite t_cloverPink;
    public Sprite t_cloverRed;
    public Sprite t_bombBlue;
    public Sprite t_bombPurple;
    public Sprite t_bombYellow;
    public Sprite t_bombGreen;
    public Sprite t_bombPink;
    public Sprite t_bombRed;
	public Sprite t_bombGray;
    public Sprite t_stripedBlue;
    public Sprite t_stripedPurple;
    public Sprite t_stripedYellow;
    public Sprite t_stripedGreen;
    public Sprite t_stripedPink;
    public Sprite t_stripedRed;
    public Sprite t_striped;
    public Sprite t_bombSuper;
	public Sprite t_bomb_bomb;
	public Sprite t_bomb_striped;
	public Sprite t_striped_striped;
    public Sprite t_sBomb_sBomb;

    /// <summary>
    /// Assigned in Awake and read by the static button accessors, so those accessors work only
    /// after an instance has woken. A later Awake overwrites it.
    /// </summary>
    public static InGameMenu Instance = null;
    /// <summary>
    /// Animator on the "BoosterButton" child of the booster button that currently owns the pulse.
    /// It starts on the swap button in Start and is replaced in setBoosterAnimation when a
    /// different button is pressed.
    /// </summary>
    public Animator activeBoosterAnimator;
    private short pressNameHash;
    private short activeNameHash;
    public Animator movesLeftAnimator;
    /// <summary>
    /// Radius of the arc on which PositionScoreMarkers places the star markers. It is in the same
    /// units as CENTER_HORIZONTAL and CENTER_VERTICAL.
    /// </summary>
    const float SCOREBAR_RADIUS = 1.467f;

    public GameObject TopUIPrefab;
    public GameObject topUI;
    public Transform PrestartWindowPrefab;
    public Transform BuyBoostersWindowPrefab;
    public Transform TOTGameEndPrefab;

    private Camera mainCamera;
    private CanvasScaler canvasScaler;
    /// <summary>
    /// Result of the last UpdateOrientation (camera aspect &gt; 1). Update compares the live aspect
    /// against it to detect a rotation, and OpenPreStartWindow reads it to size the window.
    /// </summary>
    private bool isLandscape = false;
    private GameObject mainContent;
    private GameObject horizontalWindow;
    private GameObject verticalWindow;
    private TextMesh movesLeftText;
    private TextMesh scoreText;
    /// <summary>
    /// targetText shows the whole target for plain goals. targetText1 to targetText4 show per-icon
    /// counts, and getTaskTextHolder maps order index 0..3 onto them.
    /// </summary>
    private TextMesh targetText;
    private TextMesh targetText1;
    private TextMesh targetText2;
    private TextMesh targetText3;
    private TextMesh targetText4;

    public Transform roundScoreBar;
    private Transform taskImage;
    private SpriteRenderer taskImage1;
    private SpriteRenderer taskImage2;
    private SpriteRenderer taskImage3;
    private SpriteRenderer taskImage4;
    public GameObject boosterShuffleButton;
    public GameObject boosterSwapButton;
    public GameObject boosterRemoveOneButton;
    public GameObject boosterRemoveColorButton;
    public GameObject boosterRemoveObstaclesButton;

    public GameObject cloverMarker1;
    public GameObject cloverMarker2;
    public GameObject cloverMarker3;

    public GameObject targetBackgroundTwitchy;
    public GameObject targetBackgroundBrown;

    public Sprite lockedCharmsButton;

    /// <summary>
    /// Centres of the score arc for portrait (vertical) and landscape (horizontal) layouts. The
    /// star marker positions are offsets from these points.
    /// </summary>
    Vector2 CENTER_VERTICAL = new Vector2(0, -2.036f); // Used for VERTICAL PHONES
    Vector2 CENTER_HORIZONTAL = new Vector2(2.2f, 1);
    /// <summary>
    /// Collected once in Awake from the existing children. Objects instantiated later, such as the
    /// top UI and the pre-start window, are not in these arrays and are not moved by
    /// UpdateOrientation.
    /// </summary>
    private HorizontalVerticalPosition[] repositioningObjects;
    private HorizontalVerticalScale[] rescalingObjects;

    public GameObject purchaseWindow;

    public GameObject cartPrefab;
    /// <summary>
    /// Spine cart animation created in Start. Its Complete event re-enables input after the
    /// remove-obstacles booster.
    /// </summary>
    SkeletonAnimation cartSkeleton;

    SpriteRenderer background;

    Board boardLocal;
    public Animator potAnimator;
    public ParticleSystem coinDrops;
    public Sprite LevelBackgroundHorizontal;
    public Sprite LevelBackgroundVertical;
    /// <summary>
    /// Needs two calls to DecreaseLoadingCountdown before the pre-start window and top UI open.
    /// Start makes one of those calls. Calls after zero push the value negative, so the windows are
    /// not opened again.
    /// </summary>
    private int loadingCountdown = 2;

    /// <summary>
    /// Looks up the GameObject named "Board" on first read and caches its Board component. A
    /// GameObject with that name must exist by then.
    /// </summary>
    Board board
    {
        get
        {
            if (boardLocal == null)
            {
                boardLocal = GameObject.Find("Board").GetComponent<Board>();
            }
            return boardLocal;
        }
    }

    /// <summary>
    /// Reads boardLocal rather than board, so it does not trigger the lookup. It stays false until
    /// some other code path has read board.
    /// </summary>
    bool turboTrimmerActivated
    {
        get
        {
            if (boardLocal == null)
            {
                return false;
            }

            return board.turboTrimmerActivated;
        }
    }

    #region external access methods
    /// <summary>
    /// Each accessor dereferences Instance and calls GetComponent on every use. They are valid only
    /// after Awake has run.
    /// </summary>
    public static UnityEngine.UI.Button getShuffleButton() { return Instance.boosterShuffleButton.GetComponent<UnityEngine.UI.Button>(); }
    public static UnityEngine.UI.Button getSwapButton() { return Instance.boosterSwapButton.GetComponent<UnityEngine.UI.Button>(); }
    public static UnityEngine.UI.Button getRemoveOneButton() { return Instance.boosterRemoveOneButton.GetComponent<UnityEngine.UI.Button>(); }
    public static UnityEngine.UI.Button getRemoveColorButton() { return Instance.boosterRemoveColorButton.GetComponent<UnityEngine.UI.Button>(); }
    public static UnityEngine.UI.Button getRemoveObstaclesButton() { return Instance.boosterRemoveObstaclesButton.GetComponent<UnityEngine.UI.Button>(); }

    #endregion

    /// <summary>
    /// Wiring order matters here. The text, animator and task-image fields must be filled before
    /// PositionTargets and PositionScoreMarkers write layout values into their components. Start's
    /// UpdateOrientation then applies those values.
    /// </summary>
    void Awake()
    {
        Instance = this;

        background = GameObject.Find("BackgroundImage").GetComponent<SpriteRenderer>();
        mainCamera = Camera.main;
        canvasScaler = GetComponent<CanvasScaler>();

        transform.GetComponent<Canvas>().worldCamera = mainCamera;

        mainContent = transform.FindChild("MainContent").gameObject;
        horizontalWindow = mainContent.transform.FindChild("Horizontal").gameObject;
        verticalWindow = mainContent.transform.FindChild("Vertical").gameObject;

        movesLeftText = mainContent.transform.FindChild("MovesText").GetComponent<TextMesh>();
        scoreText = mainContent.transform.FindChild("ScoreText").GetComponent<TextMesh>();
        targetText = mainContent.transform.FindChild("TargetText").GetComponent<TextMesh>();
        movesLeftAnimator = mainContent.transform.FindChild("MovesText").GetComponent<Animator>();

        targetText1 = targetText.gameObject.transform.FindChild("TargetText1").GetComponent<TextMesh>();
        targetText2 = targetText.gameObject.transform.FindChild("TargetText2").GetComponent<TextMesh>();
        targetText3 = targetText.gameObject.transform.FindChild("TargetText3").GetComponent<TextMesh>();
        targetText4 = targetText.gameObject.transform.FindChild("TargetText4").GetComponent<TextMesh>();

        taskImage = mainContent.transform.FindChild("TaskImage").transform;

        taskImage1 = taskImage.FindChild("TaskImage1").GetComponent<SpriteRenderer>();
        taskImage2 = taskImage.FindChild("TaskImage2").GetComponent<SpriteRenderer>();
        taskImage3 = taskImage.FindChild("TaskImage3").GetComponent<SpriteRenderer>();
        taskImage4 = taskImage.FindChild("TaskImage4").GetComponent<SpriteRenderer>();

        TurnBoostersOnOff();

        // Sets the sorting order of the Animation renderers in both frames to 10, so the frame
        // animations draw at that order.
        horizontalWindow.transform.FindChild("Animation").GetComponent<Renderer>().sortingOrder = 10;
        verticalWindow.transform.FindChild("VerticalBottom").FindChild("Animation").GetComponent<Renderer>().sortingOrder = 10;
        verticalWindow.transform.FindChild("VerticalTop").FindChild("Animation").GetComponent<Renderer>().sortingOrder = 10;

        // These arrays are what UpdateOrientation iterates, and they include the target texts and
        // task images configured below.
        repositioningObjects = GetComponentsInChildren<HorizontalVerticalPosition>();
        rescalingObjects = GetComponentsInChildren<HorizontalVerticalScale>();

        // Task icons start hidden. SetTaskImage and changePicturesInCollectOrders activate only
        // the ones a goal uses.
        taskImage1.gameObject.SetActive(false);
        taskImage2.gameObject.SetActive(false);
        taskImage3.gameObject.SetActive(false);
        taskImage4.gameObject.SetActive(false);

        TurnBoostersOnOff();
        PositionScoreMarkers();
        PositionTargets();
    }

    void Start()
    {
        // UI in game is set to horizontal by default - so we do not call Update at the beggining
        UpdateOrientation();

        // The Complete handler fires whenever a cart animation entry finishes and unpauses the
        // board through SetMainContentEnabled(true).
        cartSkeleton = ((GameObject)Instantiate(cartPrefab)).GetComponent<SkeletonAnimation>();
        cartSkeleton.state.Complete += checkForCartAnimationEnd;

        SettingsUI.GameIsActive = SettingsType.ActiveGame;
        // Frame renderers stay hidden until StartIntroAnimation turns them back on 0.1 s after the
        // intro starts.
        SetRenderersEnabledValue(horizontalWindow.transform, false);
        SetRenderersEnabledValue(verticalWindow.transform, false);

        // This is the first of the two decrements that loadingCountdown needs.
        DecreaseLoadingCountdown();

        activeBoosterAnimator = boosterSwapButton.transform.FindChild("BoosterButton").GetComponent<Animator>(); // We initialize it on Swap Button because it is the first level Booster's button
        activeBoosterAnimator.Play("Begin"); // Fix start bug of pulse animation

        // Freezes the pot animator until cloverMarkerActivate(1) sets its speed back to 1.
        potAnimator.speed = 0;
    }

    void Update()
    {
        // The comparison binds before != here, so this reads (aspect > 1) != isLandscape. While
        // the turbo trimmer is active the rotation is deferred, and a later frame picks it up once
        // the flag clears.
        if (mainCamera.aspect > 1 != isLandscape && !turboTrimmerActivated)          // UI changes only when phone rotates, not at tablet rotation.
        {
            UpdateOrientation();
        }
    }

    /// <summary>
    /// Prepares flags and saved state for the level, then starts the intro animation and the board.
    /// StartCoroutine runs StartIntroAnimation up to its first yield before Board.StartGame is
    /// called.
    /// </summary>
    public void StartGame()
    {
        // A level counts as played when the saved score list is at least as long as the level
        // number. For example, with 5 saved scores, level 5 is not first-time and level 6 is.
        if (GameStateSaver.current.savedProperties.scoresByLevel.Count >= GlobalVar.level)
        {
            GlobalVar.firstTimeCurrentLevel = false;
        }
        else
        {
            GlobalVar.firstTimeCurrentLevel = true;
        }

        //disable defuse button
        if (!GlobalVar.IsLevelBombed() || GameStateSaver.current.savedProperties.clashModeDefuseKitCount == 0)
        {
            disableDefuseButton();
        }

        // Only at the next unplayed level in clash mode (level == saved count + 1) are the IDs of
        // the pending clash-mode bomb requests recorded, and they are persisted immediately.
        if (GlobalVar.isInClashMode && GlobalVar.level == GameStateSaver.current.savedProperties.scoresByLevel.Count+1)
        {
            GameStateSaver.current.savedProperties.timeBombIDsAtLevelStart = GlobalVar.GetFacebookRequests(FacebookRequestType.ClashModeBomb).Select(x => x.RequestID).ToList();
            SaveLoad.Save();
        }
       
        StartCoroutine(StartIntroAnimation());            
        GameObject.Find("Board").GetComponent<Board>().StartGame();
    }

    /// <summary>
    /// Handler for the cart skeleton's Complete event. It undoes the pause that ActivateBooster
    /// sets for the remove-obstacles booster.
    /// </summary>
    private void checkForCartAnimationEnd(Spine.AnimationState state, int trackIndex, int loop)
    {
        SetMainContentEnabled(true);
    }

    public bool isPlayingCartAnimation()
    {
        // If current exists, the animation is not stopped
        return (cartSkeleton.state.GetCurrent(0) == null) ? false : true;
    }

    /// <summary>
    /// When the count reaches exactly zero, both coroutines start in the same frame and each waits
    /// 0.2 s on its own.
    /// </summary>
    public void DecreaseLoadingCountdown()
    {
        loadingCountdown--;

        if (loadingCountdown == 0)
        {
            StartCoroutine(OpenPreStartWindow());
            StartCoroutine(OpenTopUI());
        }
    }

    /// <summary>
    /// Creates the top bar under this canvas. Its anchored position and scale are written one frame
    /// after parenting rather than in the frame the instance was created.
    /// </summary>
    private IEnumerator OpenTopUI()
    {
        yield return new WaitForSeconds(0.2f);
        topUI = Instantiate(TopUIPrefab);
        topUI.transform.parent = transform;

        RectTransform rt = topUI.GetComponent("RectTransform") as RectTransform;
        yield return null;
        rt.anchoredPosition = new Vector2(0, 10);
        rt.localScale = new Vector2(40, 40);
    }

    /// <summary>
    /// Hides the loading screen and adds the pre-start window, sized by aspect. Landscape uses
    /// scale 1; portrait uses 0.5625 / aspect. For example, aspect 0.5 gives 1.125 and aspect 0.75
    /// gives 0.75.
    /// </summary>
    private IEnumerator OpenPreStartWindow()
    {
        yield return new WaitForSeconds(0.2f);
        LoadingScreenManager.Deactivate();
        float aspectScale = isLandscape ? 1f : 0.5625f / Camera.main.aspect;

        Transform prestartWindow = (Transform)Instantiate(PrestartWindowPrefab);
        Vector3 originalScale = prestartWindow.localScale;
        prestartWindow.name = "PreStart";
        prestartWindow.parent = this.transform;
        prestartWindow.localScale = originalScale * aspectScale;
        prestartWindow.localPosition = new Vector3(0, -28f, 0);

        // The lambda captures originalScale, so each orientation change rescales from the prefab's
        // scale instead of compounding earlier changes. The first WindowAutoSet found among the
        // children is the one subscribed.
        WindowAutoSet autoSet = GetComponentInChildren<WindowAutoSet>();

        if (autoSet != null)
        {
            Debug.Log("Auto set!!");
            autoSet.OnOrientationChange += () =>
            {
                StartCoroutine(updateTransformScale(prestartWindow, originalScale));
            };
        }
    }

    /// <summary>
    /// Reads the camera aspect one frame after the orientation event and uses the same formula as
    /// OpenPreStartWindow. It tests the live aspect rather than isLandscape.
    /// </summary>
    private IEnumerator updateTransformScale(Transform t, Vector3 originalScale)
    {
        yield return null;
        float aspectScale = Camera.main.aspect > 1 ? 1f : 0.5625f / Camera.main.aspect;
        Debug.Log("Auto set - on change!! " + originalScale + ", " + Camera.main.aspect + ", " + aspectScale);
        t.localScale = originalScale * aspectScale;
    }

    /// <summary>
    /// Opens the purchase window only when the board accepts menu clicks. The close callback
    /// restores raycasts and unpauses the board.
    /// </summary>
    private void showBoosterInfoWindow(int boosterType)
    {
        if (board.clickingOnMenusAllowed())
        {            
            InLevelPurchaseController.OpenBuyBoosterWindow(boosterType, () =>
            {
                SetMainContentEnabled(true);
            });
        }
    }

    /// <summary>
    /// Moves the pulse to the pressed button. Pressing the button that already owns the animator
    /// only clears isBoosterActive. A different button gets its BoosterButton animator restarted at
    /// "Begin".
    /// </summary>
    private void setBoosterAnimation(ref GameObject currentBooster)
    {
        // Stop the pulse animation if the pressed animation is another one, otherwise leave the pulse show bounding box
        activeBoosterAnimator.SetBool("isBoosterActive", false);
        if (currentBooster != activeBoosterAnimator.transform.parent.gameObject)
        {
            activeBoosterAnimator.StopPlayback();
            // Set the currently displayed booster sprite
            activeBoosterAnimator = currentBooster.transform.FindChild("BoosterButton").GetComponent<Animator>();
            //Play booster pulse animation
            activeBoosterAnimator.Play("Begin");
        }
    }
    /// <summary>
    /// Shuffle booster, type 1. A stored count below 1 sends the click to the purchase window
    /// instead of activating.
    /// </summary>
    public void shuffleCloversBooster()
    {
        if (board.clickingOnMenusAllowed())
        {
            setBoosterAnimation(ref boosterShuffleButton);
            OnBoosterClick(1, GameStateSaver.current.savedProperties.shuffleCount < 1);
        }
    }

    /// <summary>
    /// Swap booster, type 2. When the tutorial is active, the tutorial pointer runs after the click
    /// whether or not the booster was activated.
    /// </summary>
    public void changeCloversBooster()
    {
        // Check whether the player can click on UI elements
        if (board.clickingOnMenusAllowed())
        {
            setBoosterAnimation(ref boosterSwapButton);
            OnBoosterClick(2, GameStateSaver.current.savedProperties.changeCloversCount < 1);

            if (Tutorial.isTutorialActive)
            {
                Tutorial.instance.pointOnPositions_FirstTimeHorseShoesLevelOnly();
            }
        }
    }

    /// <summary>
    /// Remove-one booster, type 4. Same flow as the other booster buttons.
    /// </summary>
    public void removeOneCloverBooster()
    {
        // Check whether the player can click on UI elements
        if (board.clickingOnMenusAllowed())
        {
            setBoosterAnimation(ref boosterRemoveOneButton);
            OnBoosterClick(4, GameStateSaver.current.savedProperties.removeOneCloverCount < 1);
        }
    }

    /// <summary>
    /// Remove-colour booster, type 8. Same flow as the other booster buttons.
    /// </summary>
    public void removeOneColorBooster()
    {
        // Check whether the player can click on UI elements
        if (board.clickingOnMenusAllowed())
        {
            setBoosterAnimation(ref boosterRemoveColorButton);
            OnBoosterClick(8, GameStateSaver.current.savedProperties.removeColorCount < 1);
        }
    }
    /// <summary>
    /// Remove-obstacles booster, type 16. Same flow as the other booster buttons.
    /// </summary>
    public void removeObstaclesBooster()
    {
        // Check whether the player can click on UI elements
        if (board.clickingOnMenusAllowed())
        {
            setBoosterAnimation(ref boosterRemoveObstaclesButton);
            OnBoosterClick(16, GameStateSaver.current.savedProperties.removeObstaclesCount < 1);
        }
    }

    /// <summary>
    /// Toggles or switches the single active booster. For example, with 2 active, clicking 2
    /// deactivates it, clears the type and returns without the press trigger. With 2 active,
    /// clicking 4 deactivates 2 and then continues to activate 4. With nothing active and none
    /// stored, inGameBooster stays 0 and only the purchase window opens.
    /// </summary>
    private void OnBoosterClick(byte boosterType, bool openBuyBoostersWindow)
    {
        // Disable the previous booster's effect

        if (GlobalVar.inGameBooster != 0)
        {
            DeactivateBooster(GlobalVar.inGameBooster);
            if (GlobalVar.inGameBooster == boosterType)
            {
                GlobalVar.inGameBooster = 0;
                return;
            }
            else
            {
                GlobalVar.inGameBooster = 0;
            }
        }

        // Sets the new booster to be active. Keep in mind that a booster can be activated but then deactivated when adding another one
        activeBoosterAnimator.SetTrigger("isBoosterPressed");
        // Open the buy booster popup window
        if (openBuyBoostersWindow)
        {
            showBoosterInfoWindow(boosterType);
        }
        else // Keep the pulsing animation because of the active booster
        {
            // For types 2, 4 and 8 ActivateBooster does nothing, so the stored type and the pulse
            // flag are the only effects set here.
            activeBoosterAnimator.SetBool("isBoosterActive", true);
            GlobalVar.inGameBooster = boosterType;
            ActivateBooster(GlobalVar.inGameBooster);
        }



    }

    /// <summary>
    /// Only shuffle (1) and remove obstacles (16) act immediately. Other types fall through with no
    /// effect. Neither branch clears GlobalVar.inGameBooster.
    /// </summary>
    private void ActivateBooster(byte boosterType)
    {
        // Update the current booster and return it
        switch (boosterType)
        {
            case (1): // Clover shuffle
                // The board is paused before shuffling. Nothing in this class unpauses it for the
                // shuffle case.
                board.failedOrPaused = true;
                board.shuffleTheBoard(true);
                activeBoosterAnimator.SetBool("isBoosterActive", false); // Stopping the pulse animation without deactivating the booster. (We should reset all boosters after each move)
                GameUI.instance.analyst.shuffleCount++;
                return;
            case (16): // Remove charms
                // The board stays paused after removing obstacles until the cart animation
                // completes and checkForCartAnimationEnd re-enables content.
                board.failedOrPaused = true;
                board.removeObstacles();
                board.hintCloversReset();
                // Chooses the cart position from the screen pixel ratio rather than the camera
                // aspect. For example, 1920x1080 gives 1.78, so the cart goes to (1.6, 1.33);
                // 1080x1920 puts it at the origin.
                if (((float)Screen.width / (float)Screen.height) > 1f)
                {
                    cartSkeleton.transform.position = new Vector2(1.6f, 1.33f);
                }
                else
                {
                    cartSkeleton.transform.position = Vector2.zero;
                }
                cartSkeleton.state.SetAnimation(0, "cart_intro-outro", false);
                cartSkeleton.skeleton.SetToSetupPose();
                activeBoosterAnimator.SetBool("isBoosterActive", false);
                GameUI.instance.analyst.removeObstaclesCount++;
                return;
        }


    }

    /// <summary>
    /// When a swap was left half-done with one clover picked, resets that clover's animation at its
    /// rounded grid position and clears the pick count. Passing false to StopBoosterGlowAnimation
    /// charges no stored count.
    /// </summary>
    private void DeactivateBooster(byte boosterType)
    {

        if (boosterType == 2 && GlobalVar.boostedCloversCount == 1)
        {
            board.cloverMatrix[Mathf.RoundToInt(GlobalVar.positionFirstBoostedClover.x), Mathf.RoundToInt(GlobalVar.positionFirstBoostedClover.y)].cloverAnimation = GlobalVar.CLOVER_ANIMATIONS[14];
            GlobalVar.boostedCloversCount = 0;
        }


        StopBoosterGlowAnimation(boosterType, false);
    }

    /// <summary>
    /// Couples input blocking and board pausing, so they always change together. It is skipped when
    /// mainContent is missing, including after RemoveMenu, because Unity's null check treats
    /// destroyed objects as null.
    /// </summary>
    public void SetMainContentEnabled(bool enabled)
    {
        if (mainContent != null)
        {
            mainContent.GetComponent<CanvasGroup>().blocksRaycasts = enabled;
            board.failedOrPaused = !enabled;
        }
    }

    #region button_events
    /// <summary>
    /// Opens settings over the level and pauses. WindowClosedHandler is attached so that closing
    /// the window restores input.
    /// </summary>
    public void PauseButton()
    {
        if (board.clickingOnMenusAllowed())
        {
            WindowsManager.OpenWindow(WindowType.Settings, true, true);
            WindowsManager.AttachOnWindowClosedEvent(WindowClosedHandler);
            SetMainContentEnabled(false);
            SettingsUI.GameIsActive = SettingsType.ActiveGame;
        }
    }

    /// <summary>
    /// After this, SetMainContentEnabled no longer affects the board, because mainContent is gone.
    /// </summary>
    public void RemoveMenu()
    {
        Destroy(GetComponent<BoosterCounter>());
        Destroy(mainContent);
    }
    #endregion

    #region properties update
    public void UpdateMovesLeft(string movesLeft)
    {
        movesLeftText.text = movesLeft;
    }

    /// <summary>
    /// World position of the moves text, not a canvas position.
    /// </summary>
    public Vector3 GetMovesLeftPosition()
    {
        return movesLeftText.transform.position;
    }

    public void UpdateScore(string score)
    {
        scoreText.text = score;
    }

    /// <summary>
    /// Goals 2, 3 and 5 show their count in targetText1 next to the single task icon and blank the
    /// main text. Every other goal, including 4, writes to targetText.
    /// </summary>
    public void UpdateTarget(string target)
    {
        switch (GlobalVar.goal)
        {
            case (2):
            case (3):
            case (5):
                targetText.text = String.Empty;
                targetText1.text = target;
                break;
            default:
                targetText.text = target;
                break;
        }
    }
    #endregion

    #region task_set

    /// <summary>
    /// Sets the goal icon. Goals 2, 5 and 3 use one fixed sprite. Goal 4 builds one counter row per
    /// order and shows it. Every goal then selects a background.
    /// </summary>
    public void SetTaskImage(bool initializeGoalCollectTheOrders = true)
    {
        if (GlobalVar.goal == 2)
        {
            taskImage1.gameObject.SetActive(true);
            taskImage1.sprite = t_pinecone;
        }
        else if (GlobalVar.goal == 5)
        {
            taskImage1.gameObject.SetActive(true);
            taskImage1.sprite = t_evil;
        }
        else if (GlobalVar.goal == 3)
        {
            taskImage1.gameObject.SetActive(true);
            taskImage1.sprite = t_mud;
        }
        else if (GlobalVar.goal == 4)
        {
            // Each order vector is rounded into bytes {count, clover type, counter type, 0}. For
            // example, (12, 4, 0) becomes {12, 4, 0, 0}, a yellow clover icon showing "12". Values
            // above 255 wrap on the byte cast. Passing false redraws without adding rows; passing
            // true again appends duplicate rows.
            for (int i = 0; i < GlobalVar.ordersToCollect.Count; i++)
            {
                if (initializeGoalCollectTheOrders)
                {
                    byte[] counters = new byte[] { // counter remaining | clover type | counter type | ingame or not
                        (byte)Mathf.RoundToInt(GlobalVar.ordersToCollect[i].x), (byte)Mathf.RoundToInt(GlobalVar.ordersToCollect[i].y),
                        (byte)Mathf.RoundToInt(GlobalVar.ordersToCollect[i].z), 0};
                    board.counters.Add(counters);
                }
                changePicturesInCollectOrders(i);
            }
        }
        selectTargetBackground();
    }

    /// <summary>
    /// Goal 0 keeps the twitchy background, hides the brown one and gives the target text a fixed
    /// dark colour. All other goals hide the twitchy background. ResetTargets re-enables only the
    /// twitchy one.
    /// </summary>
    private void selectTargetBackground()
    {
        if (GlobalVar.goal == 0)
        {
            targetBackgroundBrown.SetActive(false);
            targetText.color = new Color(0.5234375f, 0.140625f, 0.0234375f);
        }
        else
        {
            targetBackgroundTwitchy.gameObject.SetActive(false);
        }
    }
    #endregion

    /// <summary>
    /// Only bookkeeping happens here, and only when boosterApplied is true. The matching stored
    /// count drops by one, one analytics sink event is sent and the save is written. An unknown
    /// type skips the decrement but still saves.
    /// </summary>
    public void StopBoosterGlowAnimation(byte boosterType, bool boosterApplied)
    {
        if (boosterApplied)
        {
            switch (boosterType)
            {
                case 1: // shuffle
                    GameStateSaver.current.savedProperties.shuffleCount--;
                    GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "itemCount", 1, "shuffleCount", "ShufflerUsed");
                    break;
                case 2: // change clovers
                    GameStateSaver.current.savedProperties.changeCloversCount--;                    
                    GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "itemCount", 1, "changeCloversCount", "SwapperUsed");
                    break;
                case 4: // remove one clover
                    GameStateSaver.current.savedProperties.removeOneCloverCount--;                
                    GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "itemCount", 1, "removeOneCloverCount", "ShowelUsed");
                    break;
                case 8: // remove color
                    GameStateSaver.current.savedProperties.removeColorCount--;                    
                    GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "itemCount", 1, "removeColorCount", "TrimmerUsed");
                    break;
                case 16: // remove obstacles
                    GameStateSaver.current.savedProperties.removeObstaclesCount--;                    
                    GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "itemCount", 1, "removeObstaclesCount", "BarrowUsed");
                    break;
            }
            SaveLoad.Save();
        }
    }

    /// <summary>
    /// Locks buttons from the highest unlock index down. Each lower button is checked only when
    /// every higher one is locked, so ascending thresholds are assumed. For example, a level below
    /// index 2 but at least index 1 locks obstacles, colour and remove-one while leaving swap open.
    /// Shuffle is never locked, and nothing here unlocks a button.
    /// </summary>
    public void TurnBoostersOnOff()
    {
        if (GlobalVar.level < GlobalVar.BOOSTER_UNLOCK_LEVELS[4])
        {
            Sprite lockedCharms = lockedCharmsButton;
            boosterRemoveObstaclesButton.transform.FindChild("BoosterButton").FindChild("Booster").GetComponentInChildren<SpriteRenderer>().sprite = lockedCharms;
            boosterRemoveObstaclesButton.GetComponent<UnityEngine.UI.Button>().enabled = false;            
            boosterRemoveObstaclesButton.GetComponentInChildren<TextMesh>().color = new Color(1, 1, 1, 0); 
            if (GlobalVar.level < GlobalVar.BOOSTER_UNLOCK_LEVELS[3])
            {
                boosterRemoveColorButton.transform.FindChild("BoosterButton").FindChild("Booster").GetComponentInChildren<SpriteRenderer>().sprite = lockedCharms;
                boosterRemoveColorButton.GetComponent<UnityEngine.UI.Button>().enabled = false;                
                boosterRemoveColorButton.GetComponentInChildren<TextMesh>().color = new Color(1, 1, 1, 0);
                if (GlobalVar.level < GlobalVar.BOOSTER_UNLOCK_LEVELS[2])
                {
                    boosterRemoveOneButton.transform.FindChild("BoosterButton").FindChild("Booster").GetComponentInChildren<SpriteRenderer>().sprite = lockedCharms;
                    boosterRemoveOneButton.GetComponent<UnityEngine.UI.Button>().enabled = false;                    
                    boosterRemoveOneButton.GetComponentInChildren<TextMesh>().color = new Color(1, 1, 1, 0);
                    if (GlobalVar.level < GlobalVar.BOOSTER_UNLOCK_LEVELS[1])
                    {
                        boosterSwapButton.transform.FindChild("BoosterButton").FindChild("Booster").GetComponentInChildren<SpriteRenderer>().sprite = lockedCharms;
                        boosterSwapButton.GetComponent<UnityEngine.UI.Button>().enabled = false;
                        boosterSwapButton.GetComponentInChildren<TextMesh>().color = new Color(1, 1, 1, 0);                        
                    }
                }
            }
        }
    }

    /// <summary>
    /// Places markers 1 and 2 on a half circle at angle π·(1 − target/target3), so target3 sits at
    /// angle 0. For example, target 1000 and target3 4000 give ratio 0.25, angle 135° and a
    /// landscape position of (2.2 − 1.037, 1 + 1.037) = (1.163, 2.037). Only the stored layout
    /// changes; UpdateOrientation applies it.
    /// </summary>
    void PositionScoreMarkers()
    {
        HorizontalVerticalPosition horizontalVerticalPosition;
        horizontalVerticalPosition = mainContent.transform.FindChild("CloverMarker1").gameObject.GetComponent<HorizontalVerticalPosition>();
        horizontalVerticalPosition.Horizontal.x = CENTER_HORIZONTAL.x + (float)(SCOREBAR_RADIUS * Mathf.Cos(Mathf.PI * (1 - (float)GlobalVar.target / GlobalVar.target3)));
        horizontalVerticalPosition.Horizontal.y = CENTER_HORIZONTAL.y + (float)(SCOREBAR_RADIUS * Mathf.Sin(Mathf.PI * (1 - (float)GlobalVar.target / GlobalVar.target3)));
        horizontalVerticalPosition.Vertical.x = CENTER_VERTICAL.x + (float)(SCOREBAR_RADIUS * Mathf.Cos(Mathf.PI * (1 - (float)GlobalVar.target / GlobalVar.target3)));
        horizontalVerticalPosition.Vertical.y = CENTER_VERTICAL.y + (float)(SCOREBAR_RADIUS * Mathf.Sin(Mathf.PI * (1 - (float)GlobalVar.target / GlobalVar.target3)));

        horizontalVerticalPosition = mainContent.transform.FindChild("CloverMarker2").gameObject.GetComponent<HorizontalVerticalPosition>();
        horizontalVerticalPosition.Horizontal.x = CENTER_HORIZONTAL.x + (float)(SCOREBAR_RADIUS * Mathf.Cos(Mathf.PI * (1 - (float)GlobalVar.target2 / GlobalVar.target3)));
        horizontalVerticalPosition.Horizontal.y = CENTER_HORIZONTAL.y + (float)(SCOREBAR_RADIUS * Mathf.Sin(Mathf.PI * (1 - (float)GlobalVar.target2 / GlobalVar.target3)));
        horizontalVerticalPosition.Vertical.x = CENTER_VERTICAL.x + (float)(SCOREBAR_RADIUS * Mathf.Cos(Mathf.PI * (1 - (float)GlobalVar.target2 / GlobalVar.target3)));
        horizontalVerticalPosition.Vertical.y = CENTER_VERTICAL.y + (float)(SCOREBAR_RADIUS * Mathf.Sin(Mathf.PI * (1 - (float)GlobalVar.target2 / GlobalVar.target3)));
    }

    /// <summary>
    /// Puts the target display back to the plain single-text layout at scale 0.5. Task icons keep
    /// their active state but lose their sprites.
    /// </summary>
    public void ResetTargets()
    {
        HorizontalVerticalScale horizontalVerticalScale = targetText.gameObject.GetComponent<HorizontalVerticalScale>();
        horizontalVerticalScale.Vertical = new Vector2(0.5f, 0.5f);
        horizontalVerticalScale.Horizontal = new Vector2(0.5f, 0.5f);
        targetText.GetComponent<RectTransform>().localScale = new Vector3(0.5f, 0.5f, 1.0f);

        taskImage1.sprite = null;
        taskImage2.sprite = null;
        taskImage3.sprite = null;
        taskImage4.sprite = null;

        targetBackgroundTwitchy.SetActive(true);

        targetText1.text = string.Empty;
        targetText2.text = string.Empty;
        targetText3.text = string.Empty;
        targetText4.text = string.Empty;
    }

    /// <summary>
    /// Writes per-orientation positions and scales for the target texts and icons. These take
    /// effect on the next UpdateOrientation, except targetText's localScale, which is set directly.
    /// </summary>
    public void PositionTargets()
    {
        if (GlobalVar.goal == 4)
        {
            targetText.anchor = TextAnchor.MiddleCenter;

            HorizontalVerticalPosition horizontalVerticalPosition;
            HorizontalVerticalScale horizontalVerticalScale = targetText.gameObject.GetComponent<HorizontalVerticalScale>();
            horizontalVerticalScale.Vertical = new Vector2(0.0012f, 0.0012f);
            horizontalVerticalScale.Horizontal = new Vector2(0.0012f, 0.0012f);
            targetText.GetComponent<RectTransform>().localScale = new Vector3(0.0012f, 0.0012f, 1.0f);

            // The layout depends on the order count. Counts outside 1–4 leave the icon and text
            // layouts unchanged.
            switch (GlobalVar.ordersToCollect.Count)
            {
                case (1):
                    horizontalVerticalPosition = taskImage1.gameObject.GetComponent<HorizontalVerticalPosition>();
                    horizontalVerticalPosition.Vertical = new Vector2(0.2f, 0.19f);
                    horizontalVerticalPosition.Horizontal = new Vector2(0.26f, 29);
                    horizontalVerticalScale = taskImage1.gameObject.GetComponent<HorizontalVerticalScale>();
                    horizontalVerticalScale.Vertical = new Vector2(0.75f, 0.75f);
                    horizontalVerticalScale.Horizontal = new Vector2(0.75f, 0.75f);

                    horizontalVerticalPosition = targetText1.gameObject.GetComponent<HorizontalVerticalPosition>();
                    horizontalVerticalPosition.Vertical = new Vector2(22.3f, 30.5f);
                    horizontalVerticalPosition.Horizontal = new Vector2(0f, 28.7f);
                    horizontalVerticalScale = targetText1.gameObject.GetComponent<HorizontalVerticalScale>();
                    horizontalVerticalScale.Vertical = new Vector2(8.0f, 8.0f);
                    horizontalVerticalScale.Horizontal = new Vector2(10.0f, 10.0f);
                    break;
                case (2):
                    horizontalVerticalPosition = taskImage1.gameObject.GetComponent<HorizontalVerticalPosition>();
                    horizontalVerticalPosition.Vertical = new Vector2(-0.7f, 0.19f);
                    horizontalVerticalPosition.Horizontal = new Vector2(-0.48f, 29);
                    horizontalVerticalScale = taskImage1.gameObject.GetComponent<HorizontalVerticalScale>();
                    horizontalVerticalScale.Vertical = new Vector2(0.75f, 0.75f);
                    horizontalVerticalScale.Horizontal = new Vector2(0.75f, 0.75f);
                    horizontalVerticalPosition = taskImage2.gameObject.GetComponent<HorizontalVerticalPosition>();
                    horizontalVerticalPosition.Vertical = new Vector2(1.13f, 0.19f);
                    horizontalVerticalPosition.Horizontal = new Vector2(1f, 29);
                    horizontalVerticalScale = taskImage2.gameObject.GetComponent<HorizontalVerticalScale>();
                    horizontalVerticalScale.Vertical = new Vector2(0.75f, 0.75f);
                    horizontalVerticalScale.Horizontal = new Vector2(0.75f, 0.75f);

                    horizontalVerticalPosition = targetText1.gameObject.GetComponent<HorizontalVerticalPosition>();
                    horizontalVerticalPosition.Vertical = new Vector2(-1151, -324);
                    horizontalVerticalPosition.Horizontal = new Vector2(-1115, -293);
                    horizontalVerticalScale = targetText1.gameObject.GetComponent<HorizontalVerticalScale>();
                    horizontalVerticalScale.Vertical = new Vector2(5.0f, 5.0f);
                    horizontalVerticalScale.Horizontal = new Vector2(5.0f, 5.0f);
                    horizontalVerticalPosition = targetText2.gameObject.GetComponent<HorizontalVerticalPosition>();
                    horizontalVerticalPosition.Vertical = new Vector2(133, -324);
                    horizontalVerticalPosition.Horizontal = new Vector2(-77, -293);
                    horizontalVerticalScale = targetText2.gameObject.GetComponent<HorizontalVerticalScale>();
                    horizontalVerticalScale.Vertical = new Vector2(5.0f, 5.0f);
                    horizontalVerticalScale.Horizontal = new Vector2(5.0f, 5.0f);
                    break;
                case (3):
                    horizontalVerticalPosition = taskImage1.gameObject.GetComponent<HorizontalVerticalPosition>();
                    horizontalVerticalPosition.Vertical = new Vector2(-1f, 0.19f);
                    horizontalVerticalPosition.Horizontal = new Vector2(-0.84f, 29);
                    horizontalVerticalScale = taskImage1.gameObject.GetComponent<HorizontalVerticalScale>();
                    horizontalVerticalScale.Vertical = new Vector2(0.75f, 0.75f);
                    horizontalVerticalScale.Horizontal = new Vector2(0.75f, 0.75f);
                    horizontalVerticalPosition = taskImage2.gameObject.GetComponent<HorizontalVerticalPosition>();
                    horizontalVerticalPosition.Vertical = new Vector2(0.2f, 0.19f);
                    horizontalVerticalPosition.Horizontal = new Vector2(0.26f, 29);
                    horizontalVerticalScale = taskImage2.gameObject.GetComponent<HorizontalVerticalScale>();
                    horizontalVerticalScale.Vertical = new Vector2(0.75f, 0.75f);
                    horizontalVerticalScale.Horizontal = new Vector2(0.75f, 0.75f);
                    horizontalVerticalPosition = taskImage3.gameObject.GetComponent<HorizontalVerticalPosition>();
                    horizontalVerticalPosition.Vertical = new Vector2(1.4f, 0.19f);
                    horizontalVerticalPosition.Horizontal = new Vector2(1.36f, 29);
                    horizontalVerticalScale = taskImage3.gameObject.GetComponent<HorizontalVerticalScale>();
                    horizontalVerticalScale.Vertical = new Vector2(0.75f, 0.75f);
                    horizontalVerticalScale.Horizontal = new Vector2(0.75f, 0.75f);

                    horizontalVerticalPosition = targetText1.gameObject.GetComponent<HorizontalVerticalPosition>();
                    horizontalVerticalPosition.Vertical = new Vector2(-1369, -346);
                    horizontalVerticalPosition.Horizontal = new Vector2(-1368, -257);
                    horizontalVerticalScale = targetText1.gameObject.GetComponent<HorizontalVerticalScale>();
                    horizontalVerticalScale.Vertical = new Vector2(5.0f, 5.0f);
                    horizontalVerticalScale.Horizontal = new Vector2(5.0f, 5.0f);
                    horizontalVerticalPosition = targetText2.gameObject.GetComponent<HorizontalVerticalPosition>();
                    horizontalVerticalPosition.Vertical = new Vector2(-530, -346);
                    horizontalVerticalPosition.Horizontal = new Vector2(-596, -257);
                    horizontalVerticalScale = targetText2.gameObject.GetComponent<HorizontalVerticalScale>();
                    horizontalVerticalScale.Vertical = new Vector2(5.0f, 5.0f);
                    horizontalVerticalScale.Horizontal = new Vector2(5.0f, 5.0f);
                    horizontalVerticalPosition = targetText3.gameObject.GetComponent<HorizontalVerticalPosition>();
                    horizontalVerticalPosition.Vertical = new Vector2(335, -346);
                    horizontalVerticalPosition.Horizontal = new Vector2(187, -257);
                    horizontalVerticalScale = targetText3.gameObject.GetComponent<HorizontalVerticalScale>();
                    horizontalVerticalScale.Vertical = new Vector2(5.0f, 5.0f);
                    horizontalVerticalScale.Horizontal = new Vector2(5.0f, 5.0f);
                    break;
                case (4):
                    horizontalVerticalPosition = taskImage1.gameObject.GetComponent<HorizontalVerticalPosition>();
                    horizontalVerticalPosition.Vertical = new Vector2(-1.295f, 0.19f);
                    horizontalVerticalPosition.Horizontal = new Vector2(-1.2f, 29);
                    horizontalVerticalScale = taskImage1.gameObject.GetComponent<HorizontalVerticalScale>();
                    horizontalVerticalScale.Vertical = new Vector2(0.75f, 0.75f);
                    horizontalVerticalScale.Horizontal = new Vector2(0.75f, 0.75f);
                    horizontalVerticalPosition = taskImage2.gameObject.GetComponent<HorizontalVerticalPosition>();
                    horizontalVerticalPosition.Vertical = new Vector2(-0.31f, 0.19f);
                    horizontalVerticalPosition.Horizontal = new Vector2(-0.2f, 29);
                    horizontalVerticalScale = taskImage2.gameObject.GetComponent<HorizontalVerticalScale>();
                    horizontalVerticalScale.Vertical = new Vector2(0.75f, 0.75f);
                    horizontalVerticalScale.Horizontal = new Vector2(0.75f, 0.75f);
                    horizontalVerticalPosition = taskImage3.gameObject.GetComponent<HorizontalVerticalPosition>();
                    horizontalVerticalPosition.Vertical = new Vector2(0.709f, 0.19f);
                    horizontalVerticalPosition.Horizontal = new Vector2(0.8f, 29);
                    horizontalVerticalScale = taskImage3.gameObject.GetComponent<HorizontalVerticalScale>();
                    horizontalVerticalScale.Vertical = new Vector2(0.75f, 0.75f);
                    horizontalVerticalScale.Horizontal = new Vector2(0.75f, 0.75f);
                    horizontalVerticalPosition = taskImage4.gameObject.GetComponent<HorizontalVerticalPosition>();
                    horizontalVerticalPosition.Vertical = new Vector2(1.68f, 0.19f);
                    horizontalVerticalPosition.Horizontal = new Vector2(1.8f, 29);
                    horizontalVerticalScale = taskImage4.gameObject.GetComponent<HorizontalVerticalScale>();
                    horizontalVerticalScale.Vertical = new Vector2(0.75f, 0.75f);
                    horizontalVerticalScale.Horizontal = new Vector2(0.75f, 0.75f);

                    horizontalVerticalPosition = targetText1.gameObject.GetComponent<HorizontalVerticalPosition>();
                    horizontalVerticalPosition.Vertical = new Vector2(-1574, -325);
                    horizontalVerticalPosition.Horizontal = new Vector2(-1624, -292);
                    horizontalVerticalScale = targetText1.gameObject.GetComponent<HorizontalVerticalScale>();
                    horizontalVerticalScale.Vertical = new Vector2(5.0f, 5.0f);
                    horizontalVerticalScale.Horizontal = new Vector2(5.0f, 5.0f);
                    horizontalVerticalPosition = targetText2.gameObject.GetComponent<HorizontalVerticalPosition>();
                    horizontalVerticalPosition.Vertical = new Vector2(-884, -325);
                    horizontalVerticalPosition.Horizontal = new Vector2(-921, -292);
                    horizontalVerticalScale = targetText2.gameObject.GetComponent<HorizontalVerticalScale>();
                    horizontalVerticalScale.Vertical = new Vector2(5.0f, 5.0f);
                    horizontalVerticalScale.Horizontal = new Vector2(5.0f, 5.0f);
                    horizontalVerticalPosition = targetText3.gameObject.GetComponent<HorizontalVerticalPosition>();
                    horizontalVerticalPosition.Vertical = new Vector2(-164, -325);
                    horizontalVerticalPosition.Horizontal = new Vector2(-218, -292);
                    horizontalVerticalScale = targetText3.gameObject.GetComponent<HorizontalVerticalScale>();
                    horizontalVerticalScale.Vertical = new Vector2(5.0f, 5.0f);
                    horizontalVerticalScale.Horizontal = new Vector2(5.0f, 5.0f);
                    horizontalVerticalPosition = targetText4.gameObject.GetComponent<HorizontalVerticalPosition>();
                    horizontalVerticalPosition.Vertical = new Vector2(529, -325);
                    horizontalVerticalPosition.Horizontal = new Vector2(493, -292);
                    horizontalVerticalScale = targetText4.gameObject.GetComponent<HorizontalVerticalScale>();
                    horizontalVerticalScale.Vertical = new Vector2(5.0f, 5.0f);
                    horizontalVerticalScale.Horizontal = new Vector2(5.0f, 5.0f);
                    break;
            }
        }
        else if (GlobalVar.goal == 3 || GlobalVar.goal == 2 || GlobalVar.goal == 5)
        {
            HorizontalVerticalPosition horizontalVerticalPosition;
            HorizontalVerticalScale horizontalVerticalScale = targetText.gameObject.GetComponent<HorizontalVerticalScale>();
            horizontalVerticalScale.Vertical = new Vector2(0.0012f, 0.0012f);
            horizontalVerticalScale.Horizontal = new Vector2(0.0012f, 0.0012f);
            targetText.GetComponent<RectTransform>().localScale = new Vector3(0.0012f, 0.0012f, 1.0f);
            horizontalVerticalPosition = targetText1.gameObject.GetComponent<HorizontalVerticalPosition>();
            horizontalVerticalPosition.Vertical = new Vector2(22.3f, 30.5f);
            horizontalVerticalPosition.Horizontal = new Vector2(0f, 28.7f);
            horizontalVerticalScale = targetText1.gameObject.GetComponent<HorizontalVerticalScale>();
            horizontalVerticalScale.Vertical = new Vector2(8.0f, 8.0f);
            horizontalVerticalScale.Horizontal = new Vector2(10.0f, 10.0f);
            horizontalVerticalPosition = taskImage1.gameObject.GetComponent<HorizontalVerticalPosition>();
            horizontalVerticalPosition.Vertical = new Vector2(0, 0);
            horizontalVerticalPosition.Horizontal = new Vector2(0f, 28.7f);
            horizontalVerticalScale = taskImage1.gameObject.GetComponent<HorizontalVerticalScale>();
            horizontalVerticalScale.Vertical = new Vector2(1f, 1f);
            horizontalVerticalScale.Horizontal = new Vector2(1f, 1f);
        }
    }

    /// <summary>
    /// Fills at most half the round image. For example, target 1000 and target3 4000 give
    /// adjustedTarget 4, so percentage 2 fills 0.25 and percentage 4 or more fills 0.5.
    /// UpdateOrientation passes 0, which empties the bar on each rotation.
    /// </summary>
    public void UpdateScoreBar(float percentage = 0)
    {
        // Adjust the image in case of one or two starts
        float adjustedTarget = (float)GlobalVar.target3 / GlobalVar.target;

        roundScoreBar.GetComponent<Image>().fillAmount = 0.5f * Mathf.Min(1.0f, percentage / adjustedTarget);
    }

    /// <summary>
    /// Plays the animator state named by the number ("1", "2", "3") and allows 30 coins per level.
    /// For example, level 3 allows 90 particles.
    /// </summary>
    private void playPotOfGoldEffect(int level)
    {
        int particles_per_level = 30;

        potAnimator.Play(level + "");
        coinDrops.maxParticles = particles_per_level * level;
        coinDrops.Play();
    }

    /// <summary>
    /// Marker 1 also starts the pot animator frozen in Start. Unknown marker numbers skip the glow
    /// but still play the pot effect with that number.
    /// </summary>
    public void cloverMarkerActivate(int marker)
    {
        switch (marker)
        {
            case 1:
                cloverMarkerGlowActivator(cloverMarker1);
                potAnimator.speed = 1;
                break;
            case 2:
                cloverMarkerGlowActivator(cloverMarker2);
                break;
            case 3:
                cloverMarkerGlowActivator(cloverMarker3);
                break;
        }


        playPotOfGoldEffect(marker);
    }

    /// <summary>
    /// Plays "intro-2" once on the marker's skeleton. A marker without a SkeletonAnimation is
    /// skipped.
    /// </summary>
    void cloverMarkerGlowActivator(GameObject cloverMarker)
    {
        var skeleton = cloverMarker.GetComponent<SkeletonAnimation>();
        if (skeleton != null)
        {
            skeleton.state.SetAnimation(0, "intro-2", false);
            skeleton.skeleton.SetSlotsToSetupPose();
        }
    }

    public void WindowClosedHandler()
    {
        SetMainContentEnabled(true);
    }

    #region UI update
    /// <summary>
    /// Called twice per rotation, first with isLandscape and then with its negation. The frame
    /// being shown is therefore activated before the layout loops run, and the other frame is
    /// hidden after them. For example, in portrait the first call activates the vertical frame and
    /// the second deactivates the horizontal one.
    /// </summary>
    void setProperUIFrameActive(bool b)
    {
        if (b)
        {
            horizontalWindow.SetActive(isLandscape);
        }
        else
        {
            verticalWindow.SetActive(!isLandscape);
        }
    }

    /// <summary>
    /// Landscape matches canvas height and uses orthographic size 4.26. Portrait matches width and
    /// uses 3.89 / aspect + 0.49; for example, aspect 0.5625 gives about 7.41. The layout part is
    /// skipped until mainContent exists.
    /// </summary>
    void UpdateOrientation()
    {
        isLandscape = mainCamera.aspect > 1;
        canvasScaler.matchWidthOrHeight = isLandscape ? 1 : 0;
        background.sprite = isLandscape ? LevelBackgroundHorizontal : LevelBackgroundVertical;
        mainCamera.GetComponent<Camera>().orthographicSize = mainCamera.aspect > 1 ? 4.26f : 3.89f / mainCamera.aspect + 0.49f;
        if (mainContent != null)
        {
            setProperUIFrameActive(isLandscape);
            foreach (HorizontalVerticalPosition repositioningObject in repositioningObjects)
            {
                repositioningObject.UpdateOrientation(isLandscape);
            }
            foreach (HorizontalVerticalScale rescalingObject in rescalingObjects)
            {
                rescalingObject.UpdateOrientation(isLandscape);
            }
            setProperUIFrameActive(!isLandscape);

            UpdateScoreBar(0);
        }
    }
    /// <summary>
    /// Unity passes false when the application loses focus, so the orientation check runs then.
    /// UpdateOrientation is passed for both callbacks.
    /// </summary>
    void OnApplicationFocus(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            GlobalVar.checkOrientation(true, UpdateOrientation, UpdateOrientation, true);
        }
    }
    #endregion
    #region animations
    /// <summary>
    /// Restarts "UI_intro" on every active object tagged UIIntroAnimation that has a skeleton, then
    /// shows the frames that Start hid, after 0.1 s.
    /// </summary>
    IEnumerator StartIntroAnimation()
    {
        GameObject[] animations = GameObject.FindGameObjectsWithTag("UIIntroAnimation");

        foreach (GameObject animation in animations)
        {
            SkeletonAnimation skeletonAnimation = animation.GetComponent<SkeletonAnimation>();

            if (skeletonAnimation != null)
            {
                skeletonAnimation.state.ClearTracks();
                skeletonAnimation.skeleton.SetToSetupPose();
                skeletonAnimation.state.SetAnimation(0, "UI_intro", false);
            }
        }

        yield return new WaitForSeconds(0.1f);

        SetRenderersEnabledValue(horizontalWindow.transform, true);
        SetRenderersEnabledValue(verticalWindow.transform, true);
    }

    /// <summary>
    /// Recursively toggles the first matching visual component on each node, checking Renderer,
    /// RawImage, Image and then Text. A node named "Animation" is left alone, but its children are
    /// still visited.
    /// </summary>
    void SetRenderersEnabledValue(Transform parent, bool enabled)
    {
        if (parent.name != "Animation") // do not set disabled the animation renderers cause thay have no sprites
        {
            if (parent.GetComponent<Renderer>() != null)
            {
                parent.GetComponent<Renderer>().enabled = enabled;
            }
            else if (parent.GetComponent<RawImage>() != null)
            {
                parent.GetComponent<RawImage>().enabled = enabled;
            }
            else if (parent.GetComponent<Image>() != null)
            {
                parent.GetComponent<Image>().enabled = enabled;
            }
            else if (parent.GetComponent<Text>() != null)
            {
                parent.GetComponent<Text>().enabled = enabled;
            }
        }

        foreach (Transform child in parent)
        {
            SetRenderersEnabledValue(child, enabled);
        }
    }
    #endregion

    /// <summary>
    /// Hands the defuse action to TakingActions.
    /// </summary>
    public void OnDefuseKitButtonClicked()
    {
        TakingActions.Instance.DefuseTheBomb();
    }

    /// <summary>
    /// Looks only at direct children of mainContent. A missing button is ignored.
    /// </summary>
    public void disableDefuseButton()
    {
        Transform defuseButton = mainContent.transform.FindChild("DefuseTheBomb");
        if (defuseButton != null)
        {
            defuseButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Picks the icon for order i from board.counters[i]. A non-zero colour byte selects by counter
    /// type: 0 plain, 16 bomb, 15 striped, 32 super. A zero colour byte selects a pair sprite. For
    /// example, {7, 8, 16, 0} shows t_bombGreen with "7". Unmatched codes leave the sprite null,
    /// yet the icon is still activated. i must be a valid row index.
    /// </summary>
    public void changePicturesInCollectOrders(int i)
    {
        Sprite task_sprite = null;

        if (board.counters[i][1] != 0)
        {
            switch (board.counters[i][2])
            {
                case 0:
                    switch (board.counters[i][1])
                    {
                        case 1:
                            task_sprite = t_cloverBlue;
                            break;
                        case 2:
                            task_sprite = t_cloverPurple;
                            break;
                        case 4:
                            task_sprite = t_cloverYellow;
                            break;
                        case 8:
                            task_sprite = t_cloverGreen;
                            break;
                        case 32:
                            task_sprite = t_cloverPink;
                            break;
                        case 16:
                            task_sprite = t_cloverRed;
                            break;
                    }
                    break;
                case 16:
                    switch (board.counters[i][1])
                    {
                        case 1:
                            task_sprite = t_bombBlue;
                            break;
                        case 2:
                            task_sprite = t_bombPurple;
                            break;
                        case 4:
                            task_sprite = t_bombYellow;
                            break;
                        case 8:
                            task_sprite = t_bombGreen;
                            break;
                        case 32:
                            task_sprite = t_bombPink;
                            break;
                        case 16:
                            task_sprite = t_bombRed;
                            break;
                        case (byte)CloverColor.Color255:
                            task_sprite = t_bombGray;
                            break;
                    }
                    break;
                case 15:
                    switch (board.counters[i][1])
                    {
                        case 1:
                            task_sprite = t_stripedBlue;
                            break;
                        case 2:
                            task_sprite = t_stripedPurple;
                            break;
                        case 4:
                            task_sprite = t_stripedYellow;
                            break;
                        case 8:
                            task_sprite = t_stripedGreen;
                            break;
                        case 32:
                            task_sprite = t_stripedPink;
                            break;
                        case 16:
                            task_sprite = t_stripedRed;
                            break;
                        case (byte)CloverColor.Color255:
                            task_sprite = t_striped;
                            break;
                    }
                    break;
                case 32:
                    task_sprite = t_bombSuper;
                    break;
            }
        }
        else
        {
            switch (board.counters[i][2])
            {
                case (byte)StaticCloversCount.bomb_bomb:
                    task_sprite = t_bomb_bomb;
                    break;
                case (byte)StaticCloversCount.bomb_stripe:
                    task_sprite = t_bomb_striped;
                    break;
                case (byte)StaticCloversCount.striped_stripes:
                    task_sprite = t_striped_striped;
                    break;
                case (byte)StaticCloversCount.superBomb_superBomb:
                    task_sprite = t_sBomb_sBomb;
                    break;
            }
        }

        SpriteRenderer taskImageHolder = getTaskImageHolder(i);
        if (taskImageHolder != null)
        {
            taskImageHolder.gameObject.SetActive(true);
            taskImageHolder.sprite = task_sprite;
        }

        TextMesh taskTextHolder = getTaskTextHolder(i);

        if (taskTextHolder != null)
        {
            taskTextHolder.text = board.counters[i][0] + "";
        }
    }

    /// <summary>
    /// Index 0 to 2 map to the first three icons. Every other value, including 3 and negatives,
    /// returns the fourth.
    /// </summary>
    public SpriteRenderer getTaskImageHolder(int i)
    {
        switch (i)
        {
            case (0):
                return taskImage1;
            case (1):
                return taskImage2;
            case (2):
                return taskImage3;
            default:
                return taskImage4;
        }
    }

    /// <summary>
    /// Same mapping as getTaskImageHolder, for the count texts.
    /// </summary>
    public TextMesh getTaskTextHolder(int i)
    {
        switch (i)
        {
            case (0):
                return targetText1;
            case (1):
                return targetText2;
            case (2):
                return targetText3;
            default:
                return targetText4;
        }
    }

    /// <summary>
    /// Opens the store window and registers the callback with
    /// WindowsManager.AttachOnWindowClosedEvent, the same way PauseButton registers
    /// WindowClosedHandler.
    /// </summary>
    public void OnNoMoreGoldHandler(Action callback)
    {
        Debug.LogError("Store initiated:");
        WindowsManager.OpenWindow(WindowType.Store, true, true);
        WindowsManager.AttachOnWindowClosedEvent(callback);
    }
}
