/*
 * Runs the results window shown after a level is won. It fills in clovers, score, best score and
 * level text, then drives every button through a press animation, an "Outro" animation and an end
 * callback. Retry, Next and close go through assignAfterUnlockBooster. On a first win that may
 * open a booster-unlocked window, otherwise it may open a randomly chosen ad window, and the
 * navigation action runs after that window. Facebook login state decides whether a friends
 * leaderboard is fetched, which share message is posted, or whether a disconnected window opens.
 * Ad pacing uses two static counters that every instance shares for the whole session.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine;
using Facebook.Unity;
using SmartLocalization;
using UnityEngine.UI;
using System;
using System.Linq;

public class PostSuccess : MonoBehaviour {

    private const float FRIEND_PICTURE_WIDTH = 3.25f;

    /// <summary>
    /// shouldShowTheAd stops choosing ads once adsShownInThisSession reaches this count.
    /// </summary>
    private const int MAX_ADS_PER_SESSION = 3;

    private const int AD_SHOWING_INTERVAL = 2;

    /// <summary>
    /// Starts at the interval, so the first eligible level end raises it to 3, which passes the
    /// check and shows an ad at once. It then resets to 0, so the next ad needs two more eligible
    /// level ends (1 does not pass, 2 does).
    /// </summary>
    public static int levelsFinishedFromLastAd = AD_SHOWING_INTERVAL;

    public GameObject TutorialChooseReward;

    public GameObject game;

    public Transform DisconnectedFromFBPrefab;

    public Transform NoInternetConnectionText;

    public HorizontalVerticalHighScores Leaderboard;

    private bool iAmTheBest = false;

    /// <summary>
    /// Kept from Succeeded; a value of 3 selects the prize share message.
    /// </summary>
    private int cloversCountPrivate = 0;

    /// <summary>
    /// Job ID returned by FB_GetTopFriendsPictures and passed to FB_TerminateJob in OnDestroy; it
    /// stays null if no picture request was started.
    /// </summary>
    private string obtainTopFriendsJobID;

    /// <summary>
    /// Static, so the count carries across every results window in the session.
    /// </summary>
    public static int adsShownInThisSession;

    /// <summary>
    /// Navigation action held while the booster-unlocked window is open;
    /// InvokeActionAfterUnlockBooster runs it and clears it.
    /// </summary>
    private System.Action afterUnlockBooster;

    void Start() {
        // From level 120 on, the Next button is hidden.
        if (GlobalVar.level >= 120) {
            transform.FindChild("EndWindow01_Next").gameObject.SetActive(false);
        }
        // The back key acts like the X button: it disables the buttons and leaves to the map.
        GlobalVar.backKeyPressHandler.PushListener(() => xButton(), BackKeyPressHandler.State.Window);
    }

    void OnDestroy() {
        SocialActivities.Instance.FB_TerminateJob(this.obtainTopFriendsJobID);
        // Removes the back-key listener that Start pushed.
        GlobalVar.backKeyPressHandler.RemoveListener();
    }

    /// <summary>
    /// Levels are 1-based here: level 5 reads scoresByLevel[4], so level must lie between 1 and the
    /// list's count or the indexer throws.
    /// </summary>
    public void Succeeded(int cloversCount, string currentScore, int level, string levelStr) {
        ScoreClovers scoreClovers = GlobalVar.GetChild(transform, "BonusClovers").GetComponent<ScoreClovers>();
        TextMesh scoreText = GlobalVar.GetChild(transform, "ScoreText").GetComponent<TextMesh>();
        TextMesh scoreBest = GlobalVar.GetChild(transform, "ScoreBest").GetComponent<TextMesh>();
        TextMesh levelText = GlobalVar.GetChild(transform, "LevelText").GetComponent<TextMesh>();

        cloversCountPrivate = cloversCount;

        scoreClovers.InitializeClovers(cloversCount);
        scoreText.text = LocalisationController.getStringForCurrentLanguage(ResultScreenKeys.ResultsScreen_YourScore.ToString()) + " "+ currentScore.ToString();
        scoreBest.text = LocalisationController.getStringForCurrentLanguage(ResultScreenKeys.ResultsScreen_YourBestScore.ToString()) + " " + GameStateSaver.current.savedProperties.scoresByLevel[level - 1].ToString();
        levelText.text = levelStr;

        // Only logged-in players get the friends leaderboard fetch.
        if (FBControl.Instance.IsLoggedIn()) {
            this.ObtainHighScoreImages();
        }

        GetComponent<AnimationGroup>().PlayAnimation("Intro");

        // The reward tutorial appears from level 21 on, only with all 3 clovers and only if
        // tutorials were not skipped. It is made the first sibling so the canvas draws it before,
        // and so behind, its other children.
        if (GlobalVar.level >= 21 && cloversCount == 3 && !GameStateSaver.current.savedProperties.isTutorialSkipped) {
            GameObject tutorialChooseReward = Instantiate(TutorialChooseReward, UnityEngine.Vector2.zero, Quaternion.identity) as GameObject;
            tutorialChooseReward.transform.parent = GameObject.Find("InGameCanvas").transform;
            tutorialChooseReward.transform.SetAsFirstSibling();
        }
    }

    #region Button Click Handler

    /// <summary>
    /// Retry button.
    /// </summary>
    public void retryButton() {
        // Every child button is disabled first, so a second tap cannot start another transition
        // while this animation plays.
        Button[] buttons = this.transform.GetComponentsInChildren<Button>();
        foreach (Button button in buttons) {
            button.enabled = false;
        }
        this.GetComponent<AnimationGroup>().PlayAnimation("RetryButtonPressed", false, true, true,
                                                    this.RetryButtonPressedAnimationEnd);
    }

    /// <summary>
    /// Next button.
    /// </summary>
    public void nextButton() {
        Button[] buttons = this.transform.GetComponentsInChildren<Button>();
        foreach (Button button in buttons) {
            button.enabled = false;
        }
        this.GetComponent<AnimationGroup>().PlayAnimation("NextButtonPressed", false, true, true,
                                                    this.NextButtonPressedAnimationEnd);
    }

    /// <summary>
    /// X button.
    /// </summary>
    public void xButton() {
        // Parameterless form for the UI button and the back key: it disables the buttons and does
        // not auto-load a level.
        this.xButton(true, false);
    }

    public void xButton(bool disableButtons = true, bool autoLoadLevel = false) {
        // Stored on MapScript before the outro, so the map scene sees it after loading.
        MapScript.AutoLoadLevel = autoLoadLevel;
        if (disableButtons) {
            Button[] buttons = this.transform.GetComponentsInChildren<Button>();
            foreach (Button button in buttons) {
                button.enabled = false;
            }
        }
        this.GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, true,
                                                    this.XButtonWindowOutroAnimationEnd, new List<string> { "Window_Small"});
    }

    /// <summary>
    /// Share button.
    /// </summary>
    public void shareButton() {
        // Unlike the other handlers, sharing leaves the buttons enabled.
        this.GetComponent<AnimationGroup>().PlayAnimation("ShareButtonPressed", false, true, true,
                                                    this.ShareButtonPressedAnimationEnd);
    }

    /// <summary>
    /// Home button.
    /// </summary>
    public void homeButton() {
        Button[] buttons = this.transform.GetComponentsInChildren<Button>();
        foreach (Button button in buttons) {
            button.enabled = false;
        }
        this.GetComponent<AnimationGroup>().PlayAnimation("HomeButtonPressed", false, true, true,
                                                    this.HomeButtonPressedAnimationEnd);
    }

    /// <summary>
    /// Log In button.
    /// </summary>
    public void LogInButton() {
        this.GetComponent<AnimationGroup>().PlayAnimation("LogInPressed", false, false, false, this.LogInButtonPressedAnimationEnd);
    }

    #endregion

    #region Private

    private void ShareButtonPressedAnimationEnd(Spine.AnimationState state, int trackIndex) {
        // Each end handler removes itself from state.End first. The same AnimationState keeps
        // playing later animations, and the handler would otherwise fire again when those end.
        state.End -= this.ShareButtonPressedAnimationEnd;

        // Priority is best score, then 3 clovers, then plain progress.
        if (Facebook.Unity.FB.IsLoggedIn) {
            if (this.iAmTheBest) {
                SocialActivities.Instance.FB_ShareIamTheBestOnWall(GlobalVar.level);
            } else if (this.cloversCountPrivate == 3) {
                SocialActivities.Instance.FB_ShareIwonAPrizeOnWall(GlobalVar.level);
            } else {
                SocialActivities.Instance.FB_ShareProgressOnWall(GlobalVar.level);
            }
        } else {
            //open disconnected window and play reverse animation to clean up the window

            GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, true,
                                                        OpenDisconnectedFromFBWindow, new List<string> { "Window_Small"});

            return;
        }
    }

    private void HomeButtonPressedAnimationEnd(Spine.AnimationState state, int trackIndex) {
        // Passes false because homeButton already disabled the buttons.
        this.xButton(false, false);
    }

    private void LogInButtonPressedAnimationEnd(Spine.AnimationState state, int trackIndex) {
        state.End -= this.LogInButtonPressedAnimationEnd;

        // With a connection, this starts the Facebook login and listens for its result. Without
        // one, the window hides and the no-internet window opens.
        ConnectionChecker.instance.InvokeCheckInternetConnection(() => {
            var SoWrapper = SocialActivities.Instance;
            if (SoWrapper != null) {
                SoWrapper.FB_Login();
                SoWrapper.OnFacebookLogInOut += OnFacebookLogInOutHandler;
            }
        },
        () => {
            this.GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, true,
                                                    this.NoInternetHandler, new List<string> { "Window_Small"});
            // Keeps the clover intro from replaying when the window's Intro is played again.
            this.discardIntroAnimationForRewards();
        }
        );
    }

    private void OpenDisconnectedFromFBWindow(Spine.AnimationState state, int trackIndex) {
        DisconnectedFromFBinstantiator();
    }

    private void DisconnectedFromFBinstantiator() {
        Transform disconnectedFromFBWindow = Instantiate(DisconnectedFromFBPrefab);
        InfoWindow infoWindow = disconnectedFromFBWindow.GetComponent<InfoWindow>();
        // Closing the info window replays this window's Intro.
        infoWindow.WindowClosed += this.WindowClosed;
    }

    private void WindowClosed() {
        GetComponent<AnimationGroup>().PlayAnimation("Intro", false, true, true, (s, t) => { }, new List<string> { "Window_Small" });
    }

/// <summary>
/// Create new Level
/// </summary>
/// <param name="i">The number of the new level.</param>
	public void createLevel(int i) {
        // i is 1-based and may be at most one past the levels with scores. With 10 scores, i = 11
        // gives 10 <= 10, so levelInit(10) runs and the window is destroyed; i = 12 does nothing.
        if (i - 1 <= GameStateSaver.current.savedProperties.scoresByLevel.Count)
        {
            GlobalVar.levelInit(i - 1);
            Destroy(this.gameObject);
        }
    }

    private void RetryButtonPressedAnimationEnd(Spine.AnimationState state, int trackIndex) {
        state.End -= this.RetryButtonPressedAnimationEnd;

        this.GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, true,
                                                    this.RetryButtonWindowOutroAnimationEnd, new List<string> { "Window_Small"});
    }

    private void RetryButtonWindowOutroAnimationEnd(Spine.AnimationState state, int trackIndex) {
        state.End -= this.RetryButtonWindowOutroAnimationEnd;

        // Both result windows are destroyed before the scene change, which
        // assignAfterUnlockBooster may delay behind another window.
        Destroy(GlobalVar.postGameSuccess);
        Destroy(GlobalVar.postGameFailed);

        this.assignAfterUnlockBooster(() => {
            LoadingScreenManager.Activate();
            Application.LoadLevel("TransferToGame");
        });
    }

    private void NextButtonPressedAnimationEnd(Spine.AnimationState state, int trackIndex) {
        state.End -= this.NextButtonPressedAnimationEnd;

        this.GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, true,
                                                    this.NextButtonWindowOutroAnimationEnd, new List<string> { "Window_Small"});
    }

    /// <summary>
    /// Runs the stored action at most once; because the field is cleared afterwards, a second call
    /// does nothing.
    /// </summary>
    public void InvokeActionAfterUnlockBooster() {
        if (this.afterUnlockBooster != null) {
            this.afterUnlockBooster.Invoke();
        }
        this.afterUnlockBooster = null;
    }

    /// <summary>
    /// On a first win, the checks run in order: booster unlock levels, then pre-start booster
    /// unlock levels, then the super spin level. The first match opens the BoosterUnlocked window,
    /// stores the action and returns, so no ad is shown. Repeat wins skip straight to the ad check.
    /// </summary>
    private void assignAfterUnlockBooster(System.Action a) {
        if (GlobalVar.firstTimeCurrentLevel) {
            // The level looked up is scoresByLevel.Count + 1; with 20 scores it searches for 21.
            // IndexOf returns -1 when the level is absent, otherwise its position, which goes to
            // setInfo.
            int index = Array.IndexOf(GlobalVar.BOOSTER_UNLOCK_LEVELS, GameStateSaver.current.savedProperties.scoresByLevel.Count + 1);
            if (index > -1) {
                BoosterUnlockedInterface.BoosterUnlockInfo.setInfo(true, index);
                this.afterUnlockBooster = a;
                WindowsManager.OpenWindow(WindowType.BoosterUnlocked, true, enableBackKeyListener:false);
                return;
            } else {
                index = Array.IndexOf(GlobalVar.PRESTART_BOOSTER_UNLOCK_LEVELS, GameStateSaver.current.savedProperties.scoresByLevel.Count + 1);
                if (index > -1) {
                    BoosterUnlockedInterface.BoosterUnlockInfo.setInfo(false, index);
                    this.afterUnlockBooster = a;
                    WindowsManager.OpenWindow(WindowType.BoosterUnlocked, true, enableBackKeyListener: false);
                    return;
                }

                // Unlike the lookups above, this compares the count itself with the super spin
                // level.
                if (GameStateSaver.current.savedProperties.scoresByLevel.Count == GlobalVar.SUPER_SPIN_UNLOCK_LEVEL) {
                    BoosterUnlockedInterface.BoosterUnlockInfo.setSpinUnlocked(true);
                    this.afterUnlockBooster = a;
                    WindowsManager.OpenWindow(WindowType.BoosterUnlocked, true, enableBackKeyListener: false);
                    return;
                }

                // Offline, the action runs immediately and no ad is considered.
                ConnectionChecker.instance.InvokeCheckInternetConnection(() => {
                    if (shouldShowTheAd()) {
                        showRandomAd(a);
                    } else {
                        a.Invoke();
                    }
                },
                () => {
                    a.Invoke();
                }
                );                
            }
        } else {
            ConnectionChecker.instance.InvokeCheckInternetConnection(() => {
                if (shouldShowTheAd()) {
                    showRandomAd(a);
                } else {
                    a.Invoke();
                }
            },
            () => {
                a.Invoke();
            }
            );
            
        }
    }

    /// <summary>
    /// The check has side effects: it advances the counters, so each level end must call it only
    /// once. It also never counts a level end once the session cap is reached.
    /// </summary>
    private bool shouldShowTheAd() {
        if (adsShownInThisSession >= MAX_ADS_PER_SESSION) {
            return false;
        }

        levelsFinishedFromLastAd++;
        if (levelsFinishedFromLastAd >= AD_SHOWING_INTERVAL) {
            adsShownInThisSession++;
            levelsFinishedFromLastAd = 0;
            return true;
            
        } else {
            return false;
        }
    }

    private void showRandomAd(System.Action a) {
        // A logged-in player can get the like window, unless already liked or the wheel is locked.
        // A logged-out player gets the free coins window. The subscribe ad joins under similar
        // conditions, and AdsWindow is always present, so the list has one to three entries.
        List<WindowType> possibleAds = new List<WindowType>();
        if (SocialActivities.Instance.FB_IsLoggedIn()) {
            if (!GameStateSaver.current.savedProperties.likedUs && !GameStateSaver.current.savedProperties.spinTheWheelLocked) {
                possibleAds.Add(WindowType.LikeUsWindow);
            }
        } else {
            possibleAds.Add(WindowType.FreeCoinsAwait);
        }        

        if (!GameStateSaver.current.savedProperties.subscribedToCP && !GameStateSaver.current.savedProperties.spinTheWheelLocked) {
            possibleAds.Add(WindowType.AdSubscribeToCPWindow);
        }

        possibleAds.Add(WindowType.AdsWindow);

        // The int overload excludes the upper bound, so every index in the list is valid and
        // equally likely. If the player is logged in, has liked, and is subscribed, AdsWindow is
        // the only choice.
        int rand = UnityEngine.Random.Range(0, possibleAds.Count);

        WindowsManager.OpenWindow(possibleAds[rand], true, true);
        // Navigation waits until the player closes the ad window.
        WindowsManager.AttachOnWindowClosedEvent(a);
    }

    private void NextButtonWindowOutroAnimationEnd(Spine.AnimationState state, int trackIndex) {
        state.End -= this.NextButtonWindowOutroAnimationEnd;
        this.assignAfterUnlockBooster(() => {
            GlobalVar.clearAllVectors();
            LoadingScreenManager.Activate();

            // Either the next level is prepared and the game scene loads, or the map scene loads
            // instead.
            if (this.transferToGame()) {
                createLevel(GlobalVar.level + 1);
                Application.LoadLevel("TransferToGame");
            } else {
                Application.LoadLevel("TransferToMap");
            }
        });
    }

    private bool transferToGame() {
        // Play goes on in the game only if the current level is not a pre-ramp level, or its ramp
        // is unlocked, and it is not the super spin level. For example, a pre-ramp level without
        // its ramp unlocked returns false and goes to the map.
        return (!GlobalVar.LEVELS_BEFORE_RAMP.Contains(GlobalVar.level) || GameStateSaver.current.savedProperties.UnlockedRamps.Contains(GlobalVar.level))
              && GlobalVar.level != GlobalVar.SUPER_SPIN_UNLOCK_LEVEL;
    }

    private void XButtonWindowOutroAnimationEnd(Spine.AnimationState state, int trackIndex) {
        state.End -= this.XButtonWindowOutroAnimationEnd;

        this.assignAfterUnlockBooster(() => {
            GlobalVar.clearAllVectors();
            LoadingScreenManager.Activate();
            Application.LoadLevel("TransferToMap");
        });        
    }

    private void OnFacebookLogInOutHandler(bool loggedIn) {
        // Only a successful login plays the centered outro and then fetches the leaderboard. The
        // handler unsubscribes on any login or logout event, so it reacts only once.
        if (loggedIn) {
            GetComponent<AnimationGroup>().PlayAnimation("LogInCenteredOutro", false, false, false, LogInButtonCenteredOutroAnimationEnd);
        }
        var FB_Wrapper = SocialActivities.Instance;
        FB_Wrapper.OnFacebookLogInOut -= OnFacebookLogInOutHandler;
    }

    private void LogInButtonCenteredOutroAnimationEnd(Spine.AnimationState state, int trackIndex) {
        state.End -= this.LogInButtonCenteredOutroAnimationEnd;
        this.ObtainHighScoreImages();
    }
    #endregion
    /// <summary>
    /// Hides the login panel, shows the leaderboard and raises InGameCanvas into the WindowsUI
    /// layer at order 12. It then asks for up to 50 friend pictures at 165 by 161, with
    /// SetHighScoreImages as the callback. Exceptions are logged and dropped, since the connection
    /// callbacks may run after the window's objects are gone.
    /// </summary>
    private void ObtainHighScoreImages() {
        if(FBControl.Instance.IsLoggedIn()) {
            this.transform.FindChild("PostSuccessWindow_LogIn").gameObject.SetActive(false);
            ConnectionChecker.instance.InvokeCheckInternetConnection(
            () => {
                try {
                    Leaderboard.setActiveSelf(true);
                    var canvas = GameObject.Find("InGameCanvas").GetComponent<Canvas>();
                    canvas.sortingLayerName = "WindowsUI";
                    canvas.sortingOrder = 12;

                    this.obtainTopFriendsJobID = SocialActivities.Instance.FB_GetTopFriendsPictures(
                        GlobalVar.level,
                        numberOfFriends: 50,
                        width: 165,
                        height: 161,
                        callback: this.SetHighScoreImages);
                } catch (Exception) {
                    Debug.Log("Results screen probably disabled already");
                }


            },
            () => {
                try {
                    // Offline, a message replaces the leaderboard.
                    this.NoInternetConnectionText.gameObject.SetActive(true);
                    Leaderboard.setActiveSelf(false);
                } catch (Exception) {
                    Debug.Log("Results screen probably disabled already");
                }


            }
            );
        }
    }
        
    private void SetHighScoreImages(
    string requestID,
    TopFriendsPicturesResult topFriendsPictures,
    JobTerminationCode jobTerminationCode
    ) {
        try {
            // Passes the current orientation from WindowAutoSet so the leaderboard can lay out the
            // pictures for it.
            base.GetComponentInChildren<HorizontalVerticalHighScores>().SetHighScoreImages(base.GetComponentInChildren<WindowAutoSet>().isLandscapeNow, requestID, topFriendsPictures, jobTerminationCode);
        } catch (Exception) {
            Debug.Log("Results screen probably disabled already");
        }
    }

    public void FriendsButtonClicked() {
        // Either way the window plays its outro and discards the clover intro. Online leads to the
        // invite flow and offline to the no-internet window.
        ConnectionChecker.instance.InvokeCheckInternetConnection(() => {
            this.GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, false,
                                                        this.InviteFriendsHandler, new List<string> { "Window_Small"});
            this.discardIntroAnimationForRewards();
        },
        () => {
            this.GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, false,
                                                        this.NoInternetHandler, new List<string> { "Window_Small"});
            discardIntroAnimationForRewards();
        }
        );
    }

    private void InviteFriendsHandler(Spine.AnimationState state, int trackIndex) {
        state.End -= InviteFriendsHandler;
        // If logged in, the invite or gift window opens and closing it replays Intro. Otherwise
        // the disconnected window opens.
        if(SocialActivities.Instance.FB_IsLoggedIn()) {
            WindowsManager.OpenWindow(WindowType.InviteOrGiftFriends, true, true);
            WindowsManager.AttachOnWindowClosedEvent(this.WindowClosed);
        } else {
            DisconnectedFromFBinstantiator();
        }
    }

    public void NoInternetHandler(Spine.AnimationState state, int trackIndex) {
        state.End -= this.NoInternetHandler;
        WindowsManager.OpenWindow(WindowType.DisconnectedFromInternet, false, true);
        // Closing the no-internet window replays this window's Intro.
        WindowsManager.AttachOnWindowClosedEvent(this.DisconnectedFromInternetClosed);
    }

    public void DisconnectedFromInternetClosed() {
        this.WindowClosed();
    }

    public void discardIntroAnimationForRewards() {

        //need to discard intro animation for new clovers in case when add reward button are shown, because new clover group must be placed lower
        GameObject bonusClovers = GameObject.Find("Window_Small/SkeletonUtility-Root/root/window_bn/BonusClovers");

        if (bonusClovers == null) {
            return; //in restart window there are no clovers.
        }

        Transform parentClovers = bonusClovers.transform;
        AnimationGroupItem[] animateCollectedClovers = parentClovers.GetComponentsInChildren<AnimationGroupItem>();

        foreach (var cloverGroup in animateCollectedClovers) {
            // Clearing the first animation's name stops that clover intro from playing again. Each
            // item needs at least one animation, or the index throws.
            cloverGroup.Animations[0].Name = string.Empty;
        }
    }
}
