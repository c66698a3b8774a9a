/*
 * Runs a single level from the UI side: it charges a life at the start, keeps the score, and opens
 * the success, failure or clash-mode window when the level ends. StartGame backs up the saved life
 * count and fifth-life timestamp before charging a life. closeGame and successGame then either
 * keep that charge or restore the backup, depending on the outcome and on whether lives refilled
 * meanwhile. Life changes finish asynchronously through a time-server callback in
 * tryDecrementLife. GlobalPrices and PackagePrice hold the static shop prices and pack contents
 * that other screens read.
 */
using GameAnalyticsSDK;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SmartLocalization;

public class GameUI : MonoBehaviour
{
    /// <summary>
    /// Set in Start to the most recent instance; endGameConfirmed reads the analyst through it.
    /// </summary>
    public static GameUI instance;
    public BoostersPerLevelAnalyst analyst;

    public GameObject SuccessWindowPrefab, FailWindowPrefab, FailWindow2Prefab;
    public GameObject ClashModeSuccessWindowPrefab, ClashModeFailedWindowPrefab;

    public int currentScore;
    public GameObject inGameCanvas;
    SocialActivities sActivities;

    /// <summary>
    /// Backup taken by StartGame before any life is charged, so closeGame and successGame can tell
    /// whether the player started with full lives and can undo the timestamp change.
    /// </summary>
    byte previousNumberOfLives;
    DateTime previousDateFifthLifeLost;
    public int score { get { return currentScore; } }
    public bool keepPlayingActivated = false;
    InGameMenu inGameMenuScript;
    Board board;

    /// <summary>
    /// Caches the social, canvas, menu and board references that AddScore, closeGame, closeUI,
    /// keepPlaying and the window openers rely on, so those must run after Start.
    /// </summary>
    void Start()
    {
        instance = this;

        sActivities = GameObject.Find("SocialActivities").GetComponent<SocialActivities>();
        currentScore = 0;

        keepPlayingActivated = false;
        inGameCanvas = GameObject.Find("InGameCanvas");
        inGameMenuScript = inGameCanvas.GetComponent<InGameMenu>();
        board = GetComponentInChildren<Board>();
        StartCoroutine(AsyncInitialize());
    }

    /// <summary>
    /// Starts a fresh booster analyst per level and backs up the life state before charging a life.
    /// </summary>
    public void StartGame()
    {
        analyst = new BoostersPerLevelAnalyst();

        // Save data from before the level started.
        // It can be repeatedly overwritten with data from levels that ended in failure,
        // but before we decide to make an actual save, let's back the older data up.
        previousNumberOfLives = GameStateSaver.current.savedProperties.lives;
        previousDateFifthLifeLost = GameStateSaver.current.savedProperties.fifthLifeLost;

        // lives is a byte, so decrementing at zero would wrap to 255; a player with no lives is
        // not charged.
        if (GameStateSaver.current.savedProperties.lives != 0)
            tryDecrementLife(true);
    }

    /// <summary>
    /// Always adds to the level score, but the lifetime pointsEarned total only grows until it
    /// reaches the top threshold in POINTS_ACHIEVMENTS_LEVELS.
    /// </summary>
    public void AddScore(int ammountToAdd)
    {
        currentScore += ammountToAdd;

        // Past the top threshold the lifetime total is frozen and no achievement is posted again.
        if (GameStateSaver.current.savedProperties.pointsEarned >= GlobalVar.POINTS_ACHIEVMENTS_LEVELS[2])
            return;

        int previous = GameStateSaver.current.savedProperties.pointsEarned;
        GameStateSaver.current.savedProperties.pointsEarned += ammountToAdd;

        // At most one achievement is posted per call, the highest threshold crossed. If one large
        // addition moves the total from below index 0 to between index 1 and index 2, only the
        // index 1 achievement is posted. Because of the early return, reaching index 2 always
        // means this call crossed it.
        if (GameStateSaver.current.savedProperties.pointsEarned >= GlobalVar.POINTS_ACHIEVMENTS_LEVELS[2])
        {
            sActivities.GP_PostAchievements(Achievements._achieve200000Points, 100);
        }
        else if (GameStateSaver.current.savedProperties.pointsEarned >= GlobalVar.POINTS_ACHIEVMENTS_LEVELS[1] && previous < GlobalVar.POINTS_ACHIEVMENTS_LEVELS[1])
        {
            sActivities.GP_PostAchievements(Achievements._achieve100000Points, 100);
        }
        else if (GameStateSaver.current.savedProperties.pointsEarned >= GlobalVar.POINTS_ACHIEVMENTS_LEVELS[0] && previous < GlobalVar.POINTS_ACHIEVMENTS_LEVELS[0])
        {
            sActivities.GP_PostAchievements(Achievements._achieve50000Points, 100);
        }
    }

    /// <summary>
    /// Settles the life charged in StartGame and opens the matching end window, then destroys this
    /// game object.
    /// </summary>
    public void closeGame(bool success, bool isLevelBombed)
    {
        if (!success)
        {
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "itemCount", 1, "lives", "Level_failed");

            // The player started with full lives, so the earlier charge already set fifthLifeLost.
            // It is moved to now only when isDifferenceLessThanTimeToRefill reports false for the
            // current time.
            if (previousNumberOfLives == GlobalVar.MAX_NUMBER_OF_LIVES)
            {
                if (!GameStateSaver.current.isDifferenceLessThanTimeToRefill(DateTime.Now))
                    GameStateSaver.current.savedProperties.fifthLifeLost = DateTime.Now;
            }
            else
            {
                // Recomputes lives first; if they have refilled to the maximum during the level,
                // another life is charged so the failure still costs one. Otherwise the timestamp
                // backed up in StartGame is put back.
                GameStateSaver.current.calculateLives();
                if (GameStateSaver.current.savedProperties.lives == GlobalVar.MAX_NUMBER_OF_LIVES)
                    tryDecrementLife(true);
                else
                    GameStateSaver.current.savedProperties.fifthLifeLost = previousDateFifthLifeLost;
            }

            if (isLevelBombed)
                OpenClashModeFailedWindow();
        }
        else
        {
            if (isLevelBombed)
            {
                TakingActions.Instance.BombDidNotExplodeEvent();
                OpenClashModeSuccessWindow();
            }
            else
                OpenPostSuccessWindow();
        }

        if (GlobalVar.level == 1 && !GameStateSaver.current.savedProperties.isTutorialSkipped)
            sActivities.GP_PostAchievements(Achievements._dontSkipTutorial, 100);

        // Unity defers Destroy to the end of the frame, so callers such as closeGameAndUI and
        // successGame can still run code afterwards.
        Destroy(this.gameObject);
    }

    public void closeUI(bool success)
    {
        GlobalVar.updateGoal();
        inGameMenuScript.RemoveMenu();
        board.returnCloversToPool();
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Order matters: closeGame opens the end window before closeUI deactivates this object and
    /// returns the clovers to the pool.
    /// </summary>
    public void closeGameAndUI(bool success, bool isLevelBombed)
    {
        closeGame(success, isLevelBombed);
        closeUI(success);
    }

    /// <summary>
    /// The player couldn't collect the target before running out of moves.
    /// </summary>
    public void failedGame()
    {
        // Refreshes the life count before the fail window reads it.
        GameStateSaver.current.calculateLives();  // This should've been called before anywhere removed the lives.
        EndGame.onPurposeEndLevel = false;    // default value when failed endgame

        GameObject endGameWindowGO = Instantiate(FailWindowPrefab) as GameObject;
        EndGame endGameWindow = endGameWindowGO.GetComponent<EndGame>();
        // keepPlaying handles a closed window (continue playing) and endGameConfirmed handles
        // giving up; both detach these handlers through removeRegisteredEvents.
        endGameWindow.WindowClosed += keepPlaying;
        endGameWindow.EndGameConfirmed += endGameConfirmed;
        SetTextAndImages(endGameWindow);

        // Disables the in-game menu content while the fail window is shown; keepPlaying turns it
        // back on.
        inGameMenuScript.SetMainContentEnabled(false);
    }

    /// <summary>
    /// Detaches through EndGame.instance, not the local window reference that failedGame subscribed
    /// with.
    /// </summary>
    void removeRegisteredEvents()
    {
        EndGame.instance.WindowClosed -= keepPlaying;
        EndGame.instance.EndGameConfirmed -= endGameConfirmed;
    }

    public void saveLifeCounter()
    {
        SaveLoad.Save();
    }

    /// <summary>
    /// when the level has finished successfuly
    /// -update the highscore for level, add one life, save, and show the success window
    /// </summary>
    public void successGame()
    {
        bool isLevelBombed = GlobalVar.IsLevelBombed();

        board.RemoveInGameMenu();
        
        //set highscores
        if (GlobalVar.level > GameStateSaver.current.savedProperties.scoresByLevel.Count)
        {
            // A level with no stored score gets a new entry appended, and an existing entry is
            // only raised. For level 3 with two stored scores, the new score goes to index 2; a
            // later replay updates index 2 only if it scores higher.
            GameStateSaver.current.savedProperties.scoresByLevel.Add(score);
        }
        else if (GameStateSaver.current.savedProperties.scoresByLevel[GlobalVar.level - 1] < score)
        {
            GameStateSaver.current.savedProperties.scoresByLevel[GlobalVar.level - 1] = score;
        }

        // Add one new life.
        GameStateSaver.current.savedProperties.lives = (byte)Mathf.Min(GlobalVar.MAX_NUMBER_OF_LIVES, ++GameStateSaver.current.savedProperties.lives);
        // A won level refunds a life, capped at MAX_NUMBER_OF_LIVES, and puts the fifth-life
        // timestamp back from the StartGame backup.
        GameStateSaver.current.savedProperties.fifthLifeLost = previousDateFifthLifeLost;   // restore backup

        GameStateSaver.current.calculateLives();
        // Progress is saved before closeGameAndUI opens the result window and tears down the
        // level.
        SaveLoad.Save();
        closeGameAndUI(true, isLevelBombed);
        // Still runs after closeGameAndUI because the Destroy call there takes effect at frame
        // end.
        analyst.Push(GlobalVar.level);
        
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "level_" + GlobalVar.level.ToString("D4"));
    }

    /// <summary>
    /// Continues a failed level with five extra moves and clears the board's end-of-game flags so
    /// play can resume.
    /// </summary>
    public void keepPlaying()
    {
        removeRegisteredEvents();

        if (board != null)
        {
            board.movesLeft = 5;
            board.updateMovesUI();
            board.failedEnd = false;
            
            // startTime is reset along with the other flags so the board treats the continued
            // level as freshly started.
            board.startTime = 0;

            board.finishedAnalyzeMovesLeft = false;
            board.failedOrPaused = false;
        }

        inGameMenuScript.SetMainContentEnabled(true);

        keepPlayingActivated = true;
    }

    /// <summary>
    /// Removes a life at once, then decides inside the time-server callback whether to give it
    /// back. Other code may read the reduced count before the callback runs. The save flag controls
    /// only the save in the normal charged path.
    /// </summary>
    void tryDecrementLife(bool save)
    {
        // Begin by trying to remove the life.

        // If we have unlimited lives right now though, we'll restore it once the time is known.
        GameStateSaver.current.savedProperties.lives--;
        
        // Next, ask the server for the time.
        TimeReceiver.instance.getDate(delegate(DateTime d)
        {
            // A stored unlimited-lives duration, in hours, longer than the allowed maximum clears
            // the unlimited state. The charged life is kept and the state is saved.
            if (GlobalVar.MAX_UNLIMITED_LIFE_TIMESPAN_VALUE < new TimeSpan(GameStateSaver.current.savedProperties.unlimitedLivesDuration, 0, 0))
            {
                // Just in case some wise guy tries to mess with it.
                GameStateSaver.current.savedProperties.unlimitedLivesStart = DateTime.MinValue;
                GameStateSaver.current.savedProperties.unlimitedLivesDuration = 0;

                SaveLoad.Save();
                return;
            }

            // Falls back to the device clock when the server returns the
            // FAILED_TO_GET_INTERNET_TIME marker.
            DateTime currentDate = d.CompareTo(GlobalVar.FAILED_TO_GET_INTERNET_TIME) == 0 ? DateTime.Now : d;

            // Inside the unlimited window (start plus duration in hours), the life taken above is
            // returned. With a 2-hour duration started 90 minutes ago the life is free; after 150
            // minutes the life is charged.
            if (currentDate.Subtract(GameStateSaver.current.savedProperties.unlimitedLivesStart) <= new TimeSpan(GameStateSaver.current.savedProperties.unlimitedLivesDuration, 0, 0))
            {
                // Special case: Unlimited lives
                GameStateSaver.current.savedProperties.lives++;
                Debug.Log("This life is free!!!");
            }
            else
            {
                // Common case: No unlimited lives. Player loses a life.

                if (GameStateSaver.current.savedProperties.lives == GlobalVar.MAX_NUMBER_OF_LIVES - 1)
                    GameStateSaver.current.savedProperties.fifthLifeLost = currentDate;

                // An expired unlimited window is cleared so later checks skip it.
                GameStateSaver.current.savedProperties.unlimitedLivesStart = DateTime.MinValue;
                GameStateSaver.current.savedProperties.unlimitedLivesDuration = 0;

                if (save)
                    SaveLoad.Save();
            }
        });
    }

    /// <summary>
    /// Player gave up: logs the booster use and the failure, then closes the level as failed.
    /// </summary>
    void endGameConfirmed()
    {
        removeRegisteredEvents();
        instance.analyst.Push(GlobalVar.level);

        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, "level_" + GlobalVar.level.ToString("D4"));
        GameAnalytics.NewDesignEvent("guiClick:giveUp");

        closeGameAndUI(false, GlobalVar.IsLevelBombed());
    }

    IEnumerator AsyncInitialize()
    {
        // Only waits one second; Start launches it without using any result.
        yield return new WaitForSeconds(1f);
    }

    
    /// <summary>
    /// Chooses the fail window title by GlobalVar.goal. If the goal-specific objective (pinecones,
    /// mud or orders) is already met, the failure is put down to score. Otherwise the title names
    /// the unmet objective; unknown goals use the score message.
    /// </summary>
    void SetTextAndImages(EndGame endGameWindow)
    {
        string title;
        switch (GlobalVar.goal)
        {
            case 2:
                if (board.numberOfPineconesLeft == 0)
                    title = LocalisationController.getStringForCurrentLanguage(EndGameKeys.EndGame_Fail_Score.ToString());
                else
                    title = LocalisationController.getStringForCurrentLanguage(EndGameKeys.EndGame_Fail_Pinecone.ToString());
                break;
            // Goal 5 also tests numberOfPineconesLeft, but reports the Roboclover message when
            // some remain.
            case 5:
                if (board.numberOfPineconesLeft == 0)
                    title = LocalisationController.getStringForCurrentLanguage(EndGameKeys.EndGame_Fail_Score.ToString());
                else
                    title = LocalisationController.getStringForCurrentLanguage(EndGameKeys.EndGame_Fail_Roboclover.ToString());
                break;
            case 3:
                if (board.numberOfMudLeft == 0)
                    title = LocalisationController.getStringForCurrentLanguage(EndGameKeys.EndGame_Fail_Score.ToString());
                else
                    title = LocalisationController.getStringForCurrentLanguage(EndGameKeys.EndGame_Fail_Mud.ToString());
                break;
            case 4:
                if (board.areOrdersCollected())
                    title = LocalisationController.getStringForCurrentLanguage(EndGameKeys.EndGame_Fail_Score.ToString());
                else
                    title = LocalisationController.getStringForCurrentLanguage(EndGameKeys.EndGame_Fail_Collect.ToString());
                break;
            default:
                title = LocalisationController.getStringForCurrentLanguage(EndGameKeys.EndGame_Fail_Score.ToString());
                break;
        }

        endGameWindow.Title = title;
    }

    void OpenPostSuccessWindow()
    {
        GameObject.Find("GrayscaleCamera").SendMessage("OnGameEnded");
        GameObject windowGO = Instantiate(SuccessWindowPrefab) as GameObject;

        // Parented under the in-game canvas and reset to unit scale and zero position so it sits
        // centred in the UI.
        windowGO.transform.parent = inGameCanvas.transform;
        windowGO.transform.localScale = Vector2.one;
        windowGO.transform.localPosition = Vector3.zero;
        windowGO.name = "InterfaceSuccess";

        PostSuccess postSuccess = windowGO.GetComponent<PostSuccess>();
        

        // Kept in GlobalVar so other scripts can reach the open success window.
        GlobalVar.postGameSuccess = windowGO;
        
        // Star count from the two targets: below target2 gives 1, from target2 up to target3 gives
        // 2, and target3 or more gives 3.
        int populatingGridState = (currentScore < GlobalVar.target2) ? 1 : (currentScore < GlobalVar.target3) ? 2 : 3;
        postSuccess.Succeeded(populatingGridState, currentScore.ToString(), GlobalVar.level, LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_Level.ToString()) + " " + GlobalVar.level.ToString());
    }

    void OpenClashModeSuccessWindow()
    {
        GameObject windowGO = Instantiate(ClashModeSuccessWindowPrefab) as GameObject;
        // The regular success window opens only after the clash-mode window is closed.
        windowGO.GetComponent<ClashModeWindow>().WindowClosed += OpenPostSuccessWindow;
    }

    void OpenClashModeFailedWindow()
    {
        ClashModeWindow window = (Instantiate(ClashModeFailedWindowPrefab) as GameObject).GetComponent<ClashModeWindow>();
        window.WindowClosed += ClashModeFailedWindowClosed;
        // The menu's no-more-gold handler is attached so a gold shortage in this window goes to
        // the in-game menu.
        window.OnNoMoreGold += inGameMenuScript.OnNoMoreGoldHandler;
    }

    /// <summary>
    /// Ends a failed bombed level. Without a bailout, or without enough clover gold to pay for one,
    /// the bomb explodes. The last stored level score is then removed, MapLevel steps back one, and
    /// GlobalVar is reinitialised with level - 2. Otherwise the bailout price is deducted. Both
    /// paths reset the bailout flag and load the TransferToMap scene.
    /// </summary>
    void ClashModeFailedWindowClosed()
    {
        if (!GlobalVar.isBailedout || GameStateSaver.current.savedProperties.cloverGold < GlobalPrices.ClashModeBailout)
        {
            TakingActions.Instance.BombExplodedEvent();
            Debug.Log("Bomb exploded!");

            // The count check keeps RemoveAt from running on an empty list, which would throw.
            if (GameStateSaver.current.savedProperties.scoresByLevel.Count > 0)
            {
                GameStateSaver.current.savedProperties.scoresByLevel.RemoveAt(GameStateSaver.current.savedProperties.scoresByLevel.Count - 1);
                MapScript.MapLevel--;
                GlobalVar.levelInit(GlobalVar.level - 2);
            }

            SaveLoad.Save();
        }
        else
        {
            // The bailout price is deducted from clover gold and logged as a sink; nothing is
            // saved in this branch.
            GameStateSaver.current.savedProperties.cloverGold -= GlobalPrices.ClashModeBailout;
            TakingActions.Instance.BombDidNotExplodeEvent();

            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "cloverGold", GlobalPrices.ClashModeBailout, "cloverGold", "ClashBailout_Buy");
        }

        GlobalVar.isBailedout = false;
        LoadingScreenManager.Activate();
        Application.LoadLevel("TransferToMap");
    }
}

/// <summary>
/// An amount of an item paired with its price.
/// </summary>
public struct PackagePrice
{
    public byte Count;
    public int Price;

    public PackagePrice(byte count, int price) 
    { 
        Count = count;
        Price = price;
    }
}

/// <summary>
/// Static shop configuration. Field initialisers run once, before the class is first used, so the
/// localisation lookups there need LocalisationController ready by then.
/// </summary>
public static class GlobalPrices
{
    /// <summary>
    /// The lives package refills the full MAX_NUMBER_OF_LIVES.
    /// </summary>
    public static PackagePrice Lives = new PackagePrice(GlobalVar.MAX_NUMBER_OF_LIVES, 25);
    public static int ClashModeBomb = 32;
    public static int ClashModeDefuseKit = 36;
    public static int ClashModeBailout = 40;

    public static PackagePrice ClashModeDefuseKitPackage = new PackagePrice(1, ClashModeDefuseKit);
    

    /// <summary>
    /// Booster prices keyed by the booster's name key; in-game boosters come in threes and
    /// pre-start boosters singly.
    /// </summary>
    public static Dictionary<BoosterKeys, PackagePrice> BoosterPrices = new Dictionary<BoosterKeys, PackagePrice>()
    {
        { BoosterKeys.Booster_InGame_Swap_Name, new PackagePrice(3, 75)},
        { BoosterKeys.Booster_InGame_RemoveRow_Name, new PackagePrice(3, 250)},
        { BoosterKeys.Booster_InGame_RemoveOne_Name, new PackagePrice(3, 50)},
        { BoosterKeys.Booster_PreStart_Clowney_Name, new PackagePrice(1, 30)},
        { BoosterKeys.Booster_PreStart_FivePower_Name, new PackagePrice(1, 20)},
        { BoosterKeys.Booster_PreStart_FiveMore_Name, new PackagePrice(1, 12)},
        { BoosterKeys.Booster_InGame_Shuffle_Name, new PackagePrice(3, 25)},
        { BoosterKeys.Booster_InGame_RemoveObstacles_Name, new PackagePrice(3, 100)}
    };
    public static int keepPlayingPrice = 25;
    public static int rampKeyPrice = 35;

    /// <summary>
    /// Every *_price string gets the same localised buy label at initialisation, not a numeric
    /// price.
    /// </summary>
    public static string smallPackagePrice = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_Buy.ToString());
    public static int smallPackageGoldCount = 40;

    public static string mediumPackagePrice = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_Buy.ToString());
    public static int mediumPackageGoldCount = 215;

    public static string largePackagePrice = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_Buy.ToString());
    public static int largePackageGoldCount = 920;

    public static string goldPackageLevel_1_price = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_Buy.ToString());
    public static int goldPackageLevel_1_count = 25;

    public static string goldPackageLevel_2_price = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_Buy.ToString());
    public static int goldPackageLevel_2_count = 135;

    public static string goldPackageLevel_3_price = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_Buy.ToString());
    public static int goldPackageLevel_3_count = 275;

    public static string goldPackageLevel_4_price = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_Buy.ToString());
    public static int goldPackageLevel_4_count = 575;

    public static string goldPackageLevel_5_price = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_Buy.ToString());
    public static int goldPackageLevel_5_count = 1475;

    public static string goldPackageLevel_6_price = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_Buy.ToString());
    public static int goldPackageLevel_6_count = 3125;

    public static string starterPackLevel_1_price = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_Buy.ToString());
    /// <summary>
    /// Pack contents map an item key to the amount granted, e.g. level 1 grants 60 clover gold and
    /// 2 unlimitedLives.
    /// </summary>
    public static Dictionary<string, int> starterPackLevel_1_count = new Dictionary<string, int>() { { "cloverGold", 60 } , { "unlimitedLives", 2 } };

    public static string starterPackLevel_2_price = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_Buy.ToString());
    public static Dictionary<string, int> starterPackLevel_2_count = new Dictionary<string, int>() { { "cloverGold", 70 }, { "superSpinCount", 3 }, { "unlimitedLives", 2 } };

    public static string starterPackLevel_3_price = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_Buy.ToString());
    public static Dictionary<string, int> starterPackLevel_3_count = new Dictionary<string, int>() { { "cloverGold", 70 }, { "changeCloversCount", 1 }, { "removeOneCloverCount", 1 }, { "clowneyCount", 1 }, { "unlimitedLives", 2 } };


    public static string specialPackLevel_1_price = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_Buy.ToString());
    public static Dictionary<string, int> specialPackLevel_1_count = new Dictionary<string, int>() { { "cloverGold", 21 }, { "unlimitedLives", 24 } };

    public static string specialPackLevel_2_price = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_Buy.ToString());
    /// <summary>
    /// Level 2 special pack starts with an empty contents map.
    /// </summary>
    public static Dictionary<string, int> specialPackLevel_2_count = new Dictionary<string, int>() {  };

    public static string superSpinsPackage_price = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_Buy.ToString());
    public static int superSpinsPackage_count = 5;
}
