/*
 * Runs the pre-level window: it shows the pre-start boosters unlocked at the current level, lets
 * the player buy them with cloverGold or reserve owned ones, and then either starts the level or
 * goes back to the map. Reserving a booster sets a GlobalVar flag and takes one unit from the
 * saved count, saving after each change. OnDestroy hands reserved units back unless Play was
 * pressed. Most buttons first play an AnimationGroup animation, and the Spine End callback, which
 * unsubscribes itself, does the real work. Saved-property and Facebook login events are subscribed
 * in Awake and removed in OnDestroy.
 */
using System;
using System.Collections.Generic;
using GameAnalyticsSDK;
using Spine;
using UnityEngine;
using UnityEngine.UI;

public class PreStartButtonsController : MonoBehaviour
{
    /// <summary>
    /// A buy button's activeInHierarchy decides whether writeCharmPrices fills in its price text.
    /// </summary>
    public GameObject luckyFiveBuyButton;
    public GameObject powerFiveBuyButton;
    public GameObject clowneyBuyButton;
    public TextMesh luckyFivePrice;
    public TextMesh powerFivePrice;
    public TextMesh clowneyPrice;

    /// <summary>
    /// The parent of each use button is the booster slot: it holds the Spine skeleton, the label
    /// TextMesh and a "CheckMark" child, and its grandparent's first child carries the booster icon
    /// sprite.
    /// </summary>
    public GameObject luckyFiveUseButton;
    public GameObject powerFiveUseButton;
    public GameObject clowneyUseButton;

    /// <summary>
    /// Count badges are only refreshed by setBoosterCount(..., true) once they are active, so they
    /// stay hidden until setBoosterUI shows them for an owned booster.
    /// </summary>
    public GameObject boosterFiveMoreCount;
    public GameObject boosterFivePowerCount;
    public GameObject boosterExtraSuperCount;

    public GameObject Banner;
    /// <summary>
    /// The instance made from Banner after the Play outro; BannerAnimationEnd destroys it.
    /// </summary>
    private GameObject banner;
    public Transform InviteFriendsPrefab;
    public Transform DisconnectedFromFBPrefab;

    public Sprite luckyFive;
    public Sprite powerFive;
    public Sprite clowney;

    /// <summary>
    /// setBoosterUI applies this skin and these text settings only to slots where the player owns
    /// at least one booster.
    /// </summary>
    public string HAVE_BOOSTERS_BUTTON_SKIN = "bttn_Accept-Send";
    public Vector2 HAVE_BOOSTERS_BUTTON_TEXT_POSITION = Vector2.zero;
    public float HAVE_BOOSTERS_BUTTON_TEXT_SIZE = .07f;

    public HorizontalVerticalHighScores Leaderboard;

    /// <summary>
    /// exiting makes setBoosterCount return during OnDestroy; play keeps reserved boosters when the
    /// window is destroyed for level start; doButtonOutro marks a login started from this window so
    /// the login handler plays the centred outro.
    /// </summary>
    private bool exiting = false, play = false, doButtonOutro = false;

    void Awake()
    {
        // Both subscriptions are removed in OnDestroy, so this object must not outlive
        // GameStateSaver.current or SocialActivities.Instance.
        GameStateSaver.current.savedProperties.PropertyChanged += SavedPropertiesChanged;
        SocialActivities.Instance.OnFacebookLogInOut += OnFacebookLogInOutHandler;
    }

    void Start()
    {
        // The tutorial object is created first but is only initialised at the end of Start, after
        // the booster slots and prices are set up.
        GameObject tutorial = PreStartBoostersTutorial.isTimeForTutorial() ? Instantiate(Resources.Load<GameObject>("Prefabs/Tutorial/PreStartBoostersTutorial")) : null;

        // Each threshold is checked on its own; for example, a level at or above entries 0 and 1
        // but below entry 2 shows the lucky-five and power-five slots only.
        if (GlobalVar.level >= GlobalVar.PRESTART_BOOSTER_UNLOCK_LEVELS[0])
        {
            activateLuckyFive();
            // activateLuckyFive leaves the badge hidden, and setBoosterUI then either writes the
            // price (count 0) or switches to the "use" look and forces the badge visible (count
            // above 0).
            setBoosterUI(ref luckyFiveUseButton, ref boosterFiveMoreCount, ref GameStateSaver.current.savedProperties.fiveMoreCount, GlobalPrices.BoosterPrices[BoosterKeys.Booster_PreStart_FiveMore_Name].Price);
        }

        if (GlobalVar.level >= GlobalVar.PRESTART_BOOSTER_UNLOCK_LEVELS[1])
        {
            activatePowerFive();
            setBoosterUI(ref powerFiveUseButton, ref boosterFivePowerCount, ref GameStateSaver.current.savedProperties.fivePowerCount, GlobalPrices.BoosterPrices[BoosterKeys.Booster_PreStart_FivePower_Name].Price);
        }

        if (GlobalVar.level >= GlobalVar.PRESTART_BOOSTER_UNLOCK_LEVELS[2])
        {
            activateClowney();
            setBoosterUI(ref clowneyUseButton, ref boosterExtraSuperCount, ref GameStateSaver.current.savedProperties.clowneyCount, GlobalPrices.BoosterPrices[BoosterKeys.Booster_PreStart_Clowney_Name].Price);
        }

        // Runs after the slots are activated, because only buy buttons active in the hierarchy get
        // a price.
        writeCharmPrices();

        if (tutorial != null)
        {
            tutorial.SendMessage("init", "InGameCanvas/PreStart");
            tutorial.GetComponent<PreStartBoostersTutorial>().setUpTutorial();
        }
    }

    void OnDestroy()
    {
        GameStateSaver.current.savedProperties.PropertyChanged -= SavedPropertiesChanged;
        SocialActivities.Instance.OnFacebookLogInOut -= OnFacebookLogInOutHandler;

        // After Play the reserved boosters stay flagged in GlobalVar for the level that is
        // starting.
        if (play) return;

        // Set before the refunds so the count badges on objects being torn down are not touched.
        exiting = true;

        if (GlobalVar.preStartBoosterFiveMoreMoves)
        {
            // Passing false returns one unit to the saved count and saves; the flag is cleared
            // inside and again here.
            fiveMoreMoves(false);
            GlobalVar.preStartBoosterFiveMoreMoves = false;
        }

        if (GlobalVar.preStartBoosterFivePowerMoves)
        {
            fivePowerMoves(false);
            GlobalVar.preStartBoosterFivePowerMoves = false;
        }

        if(GlobalVar.preStartBoosterExtraSuperClover)
        {
            // Undoing the clowney also drops the last entry of GlobalVar.orderedClovers, which
            // findPositionForClowney added.
            extraClowney(false);
            GlobalVar.preStartBoosterExtraSuperClover = false;
        }
    }

    public void useLuckyFiveButtonPressed()
    {
        //Stop booster tutorial, if one is active
        PreStartBoostersTutorial.invokeKillEvent();
        // Toggles: with the flag off it tries to reserve one owned unit, with it on it hands the
        // unit back.
        fiveMoreMoves(!GlobalVar.preStartBoosterFiveMoreMoves);
    }

    public void buyLuckyFiveButtonPressed()
    {
        // The purchase itself happens in buyLuckyFiveButtonPressedAnimationEnd when this animation
        // ends.
        GetComponent<AnimationGroup>().PlayAnimation("FiveMoreButtonPressed", false, true, true, buyLuckyFiveButtonPressedAnimationEnd);
    }

    public void usePowerFiveButtonPressed()
    {
        //Stop booster tutorial, if one is active
        PreStartBoostersTutorial.invokeKillEvent();
        fivePowerMoves(!GlobalVar.preStartBoosterFivePowerMoves);
    }

    public void buyPowerFiveButtonPressed()
    {
        GetComponent<AnimationGroup>().PlayAnimation("FivePowerButtonPressed", false, true, true, buyPowerFiveButtonPressedAnimationEnd);
    }

    public void useClowneyButtonPressed()
    {
        //Stop booster tutorial, if one is active
        PreStartBoostersTutorial.invokeKillEvent();
        extraClowney(!GlobalVar.preStartBoosterExtraSuperClover);
    }

    public void buyClowneyButtonPressed()
    {
        GetComponent<AnimationGroup>().PlayAnimation("ExtraSuperButtonPressed", false, true, true, buyClowneyButtonPressedAnimationEnd);
    }


    private void buyLuckyFiveButtonPressedAnimationEnd(Spine.AnimationState state, int trackIndex)
    {
        // Unsubscribing first means one press runs the purchase once, even if the state fires End
        // again.
        state.End -= buyLuckyFiveButtonPressedAnimationEnd;

        int price = 0;
        PackagePrice value;

        // The price is read from GlobalPrices with TryGetValue and stays 0 when the key is absent.
        if (GlobalPrices.BoosterPrices.TryGetValue(BoosterKeys.Booster_PreStart_FiveMore_Name, out value))
        {
            price = value.Price;
        }

        if (purchaseSuccessful(price))
        {
            // Example: 100 gold and a price of 30 leave 70 gold and one more booster; the badge,
            // the analytics sink/source pair and the save follow.
            GameStateSaver.current.savedProperties.fiveMoreCount++;
            GameStateSaver.current.savedProperties.cloverGold -= price;

            setBoosterCount(boosterFiveMoreCount, GameStateSaver.current.savedProperties.fiveMoreCount, true);

            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "cloverGold", price, "cloverGold", "PlusFive_Buy");
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "itemCount", 1, "fiveMoreCount", "PlusFive_Buy");
    
            SaveLoad.Save();
        }
        else
        {
            // Not enough gold: the top UI is locked, Window_Small plays its outro and
            // instantiateNoMoreGold opens the store when it ends.
            enablePreStartTopUIButtons(false);
            GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, false, instantiateNoMoreGold, new List<string>() { "Window_Small" });

            discardIntroAnimationForRewards();
        }
    }

    private void buyPowerFiveButtonPressedAnimationEnd(Spine.AnimationState state, int trackIndex)
    {
        // Same flow as the lucky-five purchase, for the power-five booster and its count.
        state.End -= buyPowerFiveButtonPressedAnimationEnd;

        int price = 0;
        PackagePrice value;

        if (GlobalPrices.BoosterPrices.TryGetValue(BoosterKeys.Booster_PreStart_FivePower_Name, out value))
        {
            price = value.Price;
        }

        if (purchaseSuccessful(price))
        {
            GameStateSaver.current.savedProperties.fivePowerCount++;
            GameStateSaver.current.savedProperties.cloverGold -= price;

            setBoosterCount(boosterFivePowerCount, GameStateSaver.current.savedProperties.fivePowerCount, true);

            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "cloverGold", price, "cloverGold", "PowerFive_Buy");
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "itemCount", 1, "fivePowerCount", "PowerFive_Buy");

            SaveLoad.Save();
        }
        else
        {
            enablePreStartTopUIButtons(false);
            GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, false, instantiateNoMoreGold, new List<string>() { "Window_Small" });

            discardIntroAnimationForRewards();
        }
    }

    private void buyClowneyButtonPressedAnimationEnd(Spine.AnimationState state, int trackIndex)
    {
        // Same flow as the lucky-five purchase, for the clowney booster and its count.
        state.End -= buyClowneyButtonPressedAnimationEnd;

        int price = 0;
        PackagePrice value;

        if (GlobalPrices.BoosterPrices.TryGetValue(BoosterKeys.Booster_PreStart_Clowney_Name, out value))
        {
            price = value.Price;
        }

        if (purchaseSuccessful(price))
        {
            GameStateSaver.current.savedProperties.clowneyCount++;
            GameStateSaver.current.savedProperties.cloverGold -= price;

            setBoosterCount(boosterExtraSuperCount, GameStateSaver.current.savedProperties.clowneyCount, true);

            GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "cloverGold", price, "cloverGold", "Clowney_Buy");
            GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "itemCount", 1, "clowneyCount", "Clowney_Buy");

            SaveLoad.Save();
        }
        else
        {
            enablePreStartTopUIButtons(false);
            GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, false, instantiateNoMoreGold, new List<string>() { "Window_Small" });

            discardIntroAnimationForRewards();
        }
    }

    private bool purchaseSuccessful(int price)
    {
        // Equal amounts are affordable: 30 gold buys a booster priced 30 and leaves 0.
        return GameStateSaver.current.savedProperties.cloverGold >= price;
    }

    private void instantiateNoMoreGold(Spine.AnimationState state, int trackIndex)
    {
        // Runs once, after the Window_Small outro that follows a failed purchase.
        state.End -= instantiateNoMoreGold;

        GameAnalytics.NewDesignEvent("Store initiated" + ":" + "Objectives Screen" + ":" + "BuyCharms");
        WindowsManager.OpenWindow(WindowType.Store, false, true);
        // When the store closes, showBackBuyBoost replays the intro and unlocks the top UI again.
        WindowsManager.AttachOnWindowClosedEvent(showBackBuyBoost);
    }

    public void showBackBuyBoost()
    {
        gameObject.GetComponent<AnimationGroup>().PlayAnimation("Intro", false, false, false);
        enablePreStartTopUIButtons(true);
    }

    public void enablePreStartTopUIButtons(bool enable)
    {
        // Locking the top UI keeps its buttons inactive while another window covers this one.
        InGameMenu.Instance.topUI.GetComponent<PreStartTopUI>().enablePreStartTopUIButtons(enable);
    }

    public void discardIntroAnimationForRewards()
    {
        // Every path that plays the outro and leaves for another window calls this, so each
        // AnimationGroupItem under the BonusClovers child has its first animation name blanked
        // before the intro can play again.
        Transform animationsTransform = GlobalVar.GetChild(transform, "BonusClovers").transform;
        AnimationGroupItem[] usedBoostersAnimations = animationsTransform.GetComponentsInChildren<AnimationGroupItem>();
        foreach (AnimationGroupItem animation in usedBoostersAnimations)
        {
            animation.Animations[0].Name = string.Empty;
        }
    }

    public void writeCharmPrices()
    {
        if (luckyFiveBuyButton.activeInHierarchy)
        {
            // The price dictionary is indexed directly here, so each visible buy button needs its
            // booster key present.
            luckyFivePrice.text = GlobalPrices.BoosterPrices[BoosterKeys.Booster_PreStart_FiveMore_Name].Price.ToString();
        }

        if (powerFiveBuyButton.activeInHierarchy)
        {
            powerFivePrice.text = GlobalPrices.BoosterPrices[BoosterKeys.Booster_PreStart_FivePower_Name].Price.ToString();
        }

        if (clowneyBuyButton.activeInHierarchy)
        {
            clowneyPrice.text = GlobalPrices.BoosterPrices[BoosterKeys.Booster_PreStart_Clowney_Name].Price.ToString();
        }
    }

    public void activateLuckyFive()
    {
        // Showing the slot and setting the icon on the grandparent's first child; the badge is
        // only refreshed if it is already active.
        luckyFiveUseButton.transform.parent.gameObject.SetActive(true);
        luckyFiveUseButton.transform.parent.parent.GetChild(0).GetComponent<SpriteRenderer>().sprite = luckyFive;
        setBoosterCount(boosterFiveMoreCount, GameStateSaver.current.savedProperties.fiveMoreCount, true);
    }

    public void activatePowerFive()
    {
        powerFiveUseButton.transform.parent.gameObject.SetActive(true);
        powerFiveUseButton.transform.parent.parent.GetChild(0).GetComponent<SpriteRenderer>().sprite = powerFive;
        setBoosterCount(boosterFivePowerCount, GameStateSaver.current.savedProperties.fivePowerCount, true);
    }

    public void activateClowney()
    {
        clowneyUseButton.transform.parent.gameObject.SetActive(true);
        clowneyUseButton.transform.parent.parent.GetChild(0).GetComponent<SpriteRenderer>().sprite = clowney;
        setBoosterCount(boosterExtraSuperCount, GameStateSaver.current.savedProperties.clowneyCount, true);
    }

    /// <summary>
    /// The ref parameters are never reassigned; count decides the look: 0 shows the price, above 0
    /// shows the localised "use" label on the alternate skin plus the badge.
    /// </summary>
    private void setBoosterUI(ref GameObject button, ref GameObject countGO, ref int count, int price)
    {
        if (count == 0)
        {
            button.transform.parent.gameObject.GetComponentInChildren<TextMesh>().text = price.ToString();
        }
        else if (count > 0)
        {
            Spine.Skeleton skeleton = button.transform.parent.GetComponent<SkeletonAnimation>().skeleton;
            // SetToSetupPose after SetSkin resets the skeleton so the new skin's attachments are
            // shown.
            skeleton.SetSkin(HAVE_BOOSTERS_BUTTON_SKIN);
            skeleton.SetToSetupPose();

            TextMesh text = button.transform.parent.GetComponentInChildren<TextMesh>();
            text.text = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_Use.ToString());
            text.transform.localPosition = HAVE_BOOSTERS_BUTTON_TEXT_POSITION;
            text.transform.localScale = Vector2.one * HAVE_BOOSTERS_BUTTON_TEXT_SIZE;

            // Passing false makes the badge visible even though activateLuckyFive left it hidden.
            setBoosterCount(countGO, count, false);
        }
        else
        {
            // The message uses the button name with its first 17 characters removed, so the name
            // must be at least that long.
            Debug.LogError(string.Format("{0} count is < 0", button.name.Remove(0, 17)));
        }
    }

    private void setBoosterCount(GameObject countGO, int count, bool returnIfInactive = false)
    {
        // && binds tighter than ||, so this returns when the badge is inactive and
        // returnIfInactive is set, or whenever exiting is true; for example, a badge that is
        // active, with exiting false, is always updated.
        if (returnIfInactive && !countGO.activeSelf || exiting)
        {
            return;
        }

        countGO.SetActive(true);
        // The badge may have no TextMesh child; it is then only made visible.
        TextMesh countText = countGO.GetComponentInChildren<TextMesh>();
        if (countText != null)
            countText.text = count.ToString();
    }

    /*boosters being Pre-Start boosters*/

    //// +5 MOVES
    public void fiveMoreMoves(bool activate)
    {
        // The achievement post runs on every call, whether reserving or handing back.
        SocialActivities.Instance.GP_PostAchievements(Achievements._buy5MoreMoves, 100);
        if (activate)
        {
            // With no owned units the request is ignored: the flag, the check mark and the count
            // stay as they are.
            if (GameStateSaver.current.savedProperties.fiveMoreCount > 0)
            {
                GameStateSaver.current.savedProperties.fiveMoreCount--;
                GlobalVar.preStartBoosterFiveMoreMoves = activate;
                luckyFiveUseButton.transform.parent.FindChild("CheckMark").gameObject.SetActive(activate);
            }
        }
        else
        {
            // Hand-back increments without a check, so callers only pass false while the flag is
            // set (the use toggle and OnDestroy both ensure that).
            GameStateSaver.current.savedProperties.fiveMoreCount++;
            GlobalVar.preStartBoosterFiveMoreMoves = activate;
            luckyFiveUseButton.transform.parent.FindChild("CheckMark").gameObject.SetActive(activate);
        }

        // The badge and the save follow both branches, including an ignored request.
        setBoosterCount(boosterFiveMoreCount, GameStateSaver.current.savedProperties.fiveMoreCount, true);
        SaveLoad.Save();
    }

    //// 5 POWER MOVES
    public void fivePowerMoves(bool activate)
    {
        // Same reserve/hand-back rules as fiveMoreMoves, for the power-five booster.
        SocialActivities.Instance.GP_PostAchievements(Achievements._buyPowerMoves, 100);
        if (activate)
        {
            if (GameStateSaver.current.savedProperties.fivePowerCount > 0)
            {
                GameStateSaver.current.savedProperties.fivePowerCount--;
                GlobalVar.preStartBoosterFivePowerMoves = activate;
                powerFiveUseButton.transform.parent.FindChild("CheckMark").gameObject.SetActive(activate);
            }
        }
        else
        {
            GameStateSaver.current.savedProperties.fivePowerCount++;
            GlobalVar.preStartBoosterFivePowerMoves = activate;
            powerFiveUseButton.transform.parent.FindChild("CheckMark").gameObject.SetActive(activate);
        }

        setBoosterCount(boosterFivePowerCount, GameStateSaver.current.savedProperties.fivePowerCount, true);
        SaveLoad.Save();
    }

    //// EXTRA CLOWNEY
    public void extraClowney(bool activate)
    {
        // Same reserve/hand-back rules as fiveMoreMoves, but reserving also places a clover on the
        // grid.
        SocialActivities.Instance.GP_PostAchievements(Achievements._buySpecialClover, 100);
        if (activate)
        {
            if (GameStateSaver.current.savedProperties.clowneyCount > 0)
            {
                GameStateSaver.current.savedProperties.clowneyCount--;
                GlobalVar.preStartBoosterExtraSuperClover = activate;
                clowneyUseButton.transform.parent.FindChild("CheckMark").gameObject.SetActive(activate);
                findPositionForClowney();
            }
        }
        else
        {
            GameStateSaver.current.savedProperties.clowneyCount++;
            GlobalVar.preStartBoosterExtraSuperClover = activate;
            clowneyUseButton.transform.parent.FindChild("CheckMark").gameObject.SetActive(activate);
            // Relies on the clowney entry being the last one in orderedClovers, as
            // findPositionForClowney appends it.
            GlobalVar.orderedClovers.RemoveAt(GlobalVar.orderedClovers.Count - 1);
        }

        setBoosterCount(boosterExtraSuperCount, GameStateSaver.current.savedProperties.clowneyCount, true);
        SaveLoad.Save();
    }


    private void findPositionForClowney()
    {
        int w, h;
        // Levels 1 and 5 use cell (0,0) and drop the first ordered clover so the new entry takes
        // its place.
        if (GlobalVar.level == 1)
        {
            w = 0;
            h = 0;
            GlobalVar.orderedClovers.RemoveAt(0);
        }
        else if (GlobalVar.level == 5)
        {
            w = 0;
            h = 0;
            GlobalVar.orderedClovers.RemoveAt(0);
        }
        else if (GlobalVar.level == 26 && GameStateSaver.current.savedProperties.levelReached < 27)
        {
            w = 3;
            h = 5;
        }
        else
        {
            bool posIsValid;

            do
            {
                // Random.Range with int bounds excludes the maximum, so w runs from 0 to
                // gridWidth-1 and h from 0 to gridHeight-1.
                w = UnityEngine.Random.Range(0, GlobalVar.gridWidth);
                h = UnityEngine.Random.Range(0, GlobalVar.gridHeight);
                Vector2 position = new Vector2(w, h);
                posIsValid = true;

                foreach (Vector2 item in GlobalVar.frozenItems)
                {
                    if (item == position)
                        posIsValid = false;
                }
                foreach (Vector2 item in GlobalVar.stumps)
                {
                    if (item == position)
                        posIsValid = false;
                }
                // Pinecone positions are Vector3s, so only x and y are compared with the candidate
                // cell.
                foreach (Vector3 item in GlobalVar.initialPineconesPositions)
                {
                    if (new Vector2(item.x, item.y) == position)
                        posIsValid = false;
                }
                foreach (Vector2 item in GlobalVar.holes)
                {
                    if (item == position)
                        posIsValid = false;
                }
                foreach (Vector2 item in GlobalVar.stonedClovers)
                {
                    if (item == position)
                        posIsValid = false;
                }
                // The ordered clovers are Vector3s read as Vector2, so an earlier clover on the
                // same x,y also blocks the cell.
                foreach (Vector2 item in GlobalVar.orderedClovers)
                {
                    if (item == position)
                        posIsValid = false;
                }
            } while (!posIsValid);
        }
        // Stored as a Vector3 with z set to 64, alongside the other ordered clovers.
        GlobalVar.orderedClovers.Add(new Vector3(w, h, 64f));
    }

    /*play, login and other things...*/

    public void playButton()
    {
        GetComponent<AnimationGroup>().PlayAnimation("PlayButtonPressed", false, false, false, PlayButtonPressedAnimationEnd);
        // The Play button is disabled at once, so a second press cannot restart the sequence while
        // the animation runs.
        transform.FindChild("Window_Small/PreStartWindow_Play/Button").gameObject.GetComponent<Button>().interactable = false;
        // Tells OnDestroy to keep the reserved boosters for the level.
        play = true;
        PreStartBoostersTutorial.isPlayPressed = true;
        PreStartBoostersTutorial.invokeKillEvent();

        GlobalVar.backKeyPressHandler.RemoveListener();

        // The level is zero-padded to four digits; level 7 gives "level_0007".
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "level_" + GlobalVar.level.ToString("D4"));
        // The first-launch design event fires once, because the flag is cleared right after it is
        // sent.
        if (GlobalVar.firstTimeLaunchedLevel1 && GlobalVar.level == 1)
        {
            GameAnalytics.NewDesignEvent("FirstTimeLaunchedLevel1");
            GlobalVar.firstTimeLaunchedLevel1 = false;
        }
    }
    
    public void LogInButton()
    {
        GetComponent<AnimationGroup>().PlayAnimation("LogInPressed", false, false, false, LogInButtonPressedAnimationEnd);
    }

    public void closeButton()
    {
        // CloseButtonWindowOutroAnimationEnd leaves for the map when this outro ends.
        GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, false, CloseButtonWindowOutroAnimationEnd, new List<string>() { "Window_Small" });
    }

    private void PlayButtonPressedAnimationEnd(Spine.AnimationState state, int trackIndex)
    {
        state.End -= PlayButtonPressedAnimationEnd;
        GetComponent<AnimationGroup>().PlayAnimation("Outro", false, false, false, PlayButtonWindowOutroAnimationEnd, new List<string>() { "Window_Small" });

        // The map object beside this window is destroyed as soon as the press animation ends,
        // while the window outro is still playing.
        Destroy(transform.parent.FindChild("MapUI_Map&PreStart(Clone)").gameObject);
    }

    private void LogInButtonPressedAnimationEnd(Spine.AnimationState state, int trackIndex)
    {
        state.End -= LogInButtonPressedAnimationEnd;

        // Online, the Facebook login starts and doButtonOutro is set; offline, the window plays
        // its outro and shows the no-internet window.
        ConnectionChecker.instance.InvokeCheckInternetConnection(
            delegate()
            {
                SocialActivities activities = SocialActivities.Instance;
                if (activities != null)
                {
                    activities.FB_Login();
                    doButtonOutro = true;
                }
            },
            delegate()
            {
                GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, false, NoInternetHandler, new List<string>() { "Window_Small" });
                discardIntroAnimationForRewards();
            });
    }

    private void PlayButtonWindowOutroAnimationEnd(Spine.AnimationState state, int trackIndex)
    {
        // this canvas needs to be below the banner window when ticket number is greater than 1
        // but, before the canvas is removed, it needs to be on top of other windows.
        InGameMenu.Instance.gameObject.GetComponent<Canvas>().sortingLayerName = "UI";
        InGameMenu.Instance.gameObject.GetComponent<Canvas>().sortingOrder = -1;

        state.End -= PlayButtonWindowOutroAnimationEnd;
        // transform.parent keeps world scale when reparenting, so the prefab's local scale (held
        // in eulers) is saved and restored afterwards.
        banner = Instantiate(Banner) as GameObject;
        Vector3 eulers = banner.transform.localScale;
        banner.transform.parent = GetComponentInParent<Canvas>().transform;
        banner.transform.localScale = eulers;
        banner.transform.localPosition = Vector3.zero;
        
        SkeletonAnimation skeletonAnimation = banner.GetComponentInChildren<SkeletonAnimation>();
        // The game starts on the banner's first Complete event, in BannerAnimationEnd.
        skeletonAnimation.state.Complete += BannerAnimationEnd;
    }

    private void OnFacebookLogInOutHandler(bool loggedIn)
    {
        if (loggedIn)
        {
            if (doButtonOutro)
            {
                // A login started from this window first plays the centred outro and shows the
                // leaderboard afterwards.
                GetComponent<AnimationGroup>().PlayAnimation("LogInCenteredOutro", false, false, false, LogInButtonCenteredOutroAnimationEnd);
            }
            else
            {
                activateLeaderboard();
            }
        }

        // The handler removes itself, so only the first login/logout event is handled, whatever
        // its value.
        SocialActivities.Instance.OnFacebookLogInOut -= OnFacebookLogInOutHandler;
    }

    private void LogInButtonCenteredOutroAnimationEnd(Spine.AnimationState state, int trackIndex)
    {
        state.End -= LogInButtonCenteredOutroAnimationEnd;
        doButtonOutro = false;
        activateLeaderboard();
    }

    private void activateLeaderboard()
    {
        // Hides the login panel, shows the leaderboard and loads the high-score images for it.
        transform.FindChild("Window_Small/PreStartWindow_LogIn").gameObject.SetActive(false);
        Leaderboard.setActiveSelf(true);
        GetComponent<PreStart>().ObtainHighScoreImages();
    }

    private void BannerAnimationEnd(Spine.AnimationState state, int trackIndex, int loop)
    {
        // Destroying this object here runs OnDestroy with play already true, so the reserved
        // boosters go with the level.
        Destroy(banner);

        InGameMenu inGameMenu = GameObject.Find("InGameCanvas").GetComponent<InGameMenu>();
        inGameMenu.StartGame();

        Destroy(gameObject);
    }

    private void CloseButtonWindowOutroAnimationEnd(Spine.AnimationState state, int trackIndex)
    {
        state.End -= CloseButtonWindowOutroAnimationEnd;

        // GlobalVar vectors are cleared and the loading screen shown before the TransferToMap
        // scene is loaded.
        GlobalVar.clearAllVectors();
        LoadingScreenManager.Activate();
        Application.LoadLevel("TransferToMap");
    }

    public void FriendsButtonClicked()
    {
        // The top UI is locked before the connection check; both callbacks then play the outro.
        enablePreStartTopUIButtons(false);
        ConnectionChecker.instance.InvokeCheckInternetConnection(
            delegate()
            {
                GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, false, InviteFriendsHandler, new List<string>() { "Window_Small" });
                discardIntroAnimationForRewards();
            },
            delegate()
            {
                GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, false, NoInternetHandler, new List<string>() { "Window_Small" });
                discardIntroAnimationForRewards();
            });
    }

    private void InviteFriendsHandler(Spine.AnimationState state, int trackIndex)
    {
        state.End -= InviteFriendsHandler;
        // Logged in, the invite window opens and the intro replays when it closes; otherwise the
        // Facebook-disconnected info window opens.
        if (SocialActivities.Instance.FB_IsLoggedIn())
        {
            WindowsManager.OpenWindow(WindowType.InviteOrGiftFriends, true, true);
            WindowsManager.AttachOnWindowClosedEvent(
                delegate {
                    WindowClosed();
                    enablePreStartTopUIButtons(true);
                });
        }
        else
        {
            OpenDisconnectedFromFBWindow();
        }
    }

    public void NoInternetHandler(Spine.AnimationState state, int trackIndex)
    {
        state.End -= NoInternetHandler;
        // Locks the top UI while the no-internet window is open; DisconnectedFromInternetClosed
        // unlocks it.
        enablePreStartTopUIButtons(false);
        WindowsManager.OpenWindow(WindowType.DisconnectedFromInternet, true, true);
        WindowsManager.AttachOnWindowClosedEvent(DisconnectedFromInternetClosed);
    }

    public void DisconnectedFromInternetClosed()
    {
        enablePreStartTopUIButtons(true);
        WindowClosed();
    }

    public void WindowClosed()
    {
        // Marks WindowAutoSet dirty and replays the intro with an empty End callback, restoring
        // the window after another one closes.
        gameObject.GetComponentInChildren<WindowAutoSet>().setDirty();
        gameObject.GetComponent<AnimationGroup>().PlayAnimation("Intro", false, true, false, delegate(Spine.AnimationState s, int t) { return; }, new List<string>() { "Window_Small" });
    }

    private void OpenDisconnectedFromFBWindow()
    {
        Transform disconnectedWindow = Instantiate(DisconnectedFromFBPrefab) as Transform;
        InfoWindow windowScript = disconnectedWindow.GetComponent<InfoWindow>();
        // Closing the info window brings this window back through WindowClosed.
        windowScript.WindowClosed += WindowClosed;
    }

    public void SavedPropertiesChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "clowneyCount")
        {
            // The event may fire off Unity's main thread, so badge updates are queued to the main
            // thread; each update reads the count when it runs, not when the event fired.
            DoOnMainThread.ExecuteOnMainThread.Enqueue( () => 
                setBoosterCount(boosterExtraSuperCount, GameStateSaver.current.savedProperties.clowneyCount, true));
        }
        if (e.PropertyName == "fivePowerCount")
        {
            DoOnMainThread.ExecuteOnMainThread.Enqueue(() => 
                setBoosterCount(boosterFivePowerCount, GameStateSaver.current.savedProperties.fivePowerCount, true));
        }
        if (e.PropertyName == "fiveMoreCount")
        {
            DoOnMainThread.ExecuteOnMainThread.Enqueue(() => 
                setBoosterCount(boosterFiveMoreCount, GameStateSaver.current.savedProperties.fiveMoreCount, true));
        }
    }
}
