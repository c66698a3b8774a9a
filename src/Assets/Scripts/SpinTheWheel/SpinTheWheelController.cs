/*
 * Runs a prize-wheel minigame on top of the map. Start hides the map camera, shuffles the
 * available awards onto the wheel's prize slots and waits for a drag or the spin button. A spin
 * picks an award by cumulative probability, then sets the rigidbody's angular drag from a fixed
 * table so that, under a fixed torque, the wheel stops with that award's slot on top. Update
 * watches angular velocity to detect the stop, then spends a spin, opens the congratulations
 * window and reshuffles. Closing that window applies the saved award, then either re-enables
 * spinning or returns to the map. The allowSpin flag blocks new spins and the back button from the
 * start of a spin until the award is applied.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Spine;
using Spine.Unity;
using GameAnalyticsSDK;
using DarkTonic.MasterAudio;

public class SpinTheWheelController : MonoBehaviour
{

    public GameObject wheel;
    public Animator curtainAnimator;
    public TextMesh count;
    public GameObject spinButton;

    /// <summary>
    /// World-space drag points. A zero startCoordinates means no valid press is pending: OnMouseUp
    /// checks for it, and startTheSpin resets to it.
    /// </summary>
    private Vector3 startCoordinates;
    private Vector3 endCoordinates;
    /// <summary>
    /// Set once the wheel turns faster than 3 units per second, and cleared when it slows below
    /// that, so each spin opens the result window exactly once.
    /// </summary>
    private bool wheelSpinned = false;
    private Rigidbody2D rb;

    public List<string> PrizesGameObjects;
    public List<WheelAward> AllWheelAwards;
    public List<GameObject> AllGameObjectsInScene;
    public bool goToMap;
    private bool allowSpin;
    /// <summary>
    /// The awards left after level filtering, in shuffled order. Index i is shown on the slot named
    /// PrizesGameObjects[i], and its drag value lands that slot on top.
    /// </summary>
    private List<WheelAward> awards;
    /// <summary>
    /// A copy of the award won, taken before the wheel is reshuffled, so applyAward still sees the
    /// right prize after the awards list has changed.
    /// </summary>
    private WheelAward previousAward;

    private Camera spinCamera;
    private GameObject mapCamera;

    private bool spinInitiatedByButton = false;

    [Header("Public Sprites")]
    public Sprite coinsX10sprite;
    public Sprite coinsX15sprite;
    public Sprite coinsX25sprite;
    public Sprite LifeSprite;
    public Sprite LivesSprite;
    public Sprite ShufflerSprite;
    public Sprite SwapperSprite;
    public Sprite JackpotSprite;
    public Sprite SebastianSprite;

    /// <summary>
    /// If spin camera isn't set, it assigns the proper one.
    /// </summary>
    public Camera mainCamera
    {
        get
        {
            // Looks up the camera lazily from the first scene object, which must carry a Camera
            // component.
            if(spinCamera == null)
            {
                spinCamera = AllGameObjectsInScene[0].GetComponent<Camera>();
            }

            return spinCamera;
        }
        
    }

	void Start()
    {
        allowSpin = true;

        //hide map camera
        mapCamera = Camera.main.gameObject;
        // The map camera is kept so returnToMap can reactivate it. Until then the wheel's own
        // camera drives the window manager.
        mapCamera.SetActive(false);
        WindowsManager.UpdateCamera(mainCamera);


        initializePrizesPositions();

        rb = GetComponent<Rigidbody2D>();
        // The counter shows the saved spin count at open. Later changes arrive through
        // SuperSpinUIcountersChanged, which is subscribed next and unsubscribed in returnToMap.
        count.text = GameStateSaver.current.savedProperties.superSpinCount.ToString();

        // curtain component is disabled in inspector so everything else (including this controller) can setup on start
        curtainAnimator.enabled = true;

        GameStateSaver.current.savedProperties.PropertyChanged += SuperSpinUIcountersChanged;

        GlobalVar.backKeyPressHandler.PushListener(xButton, BackKeyPressHandler.State.MiniGame);

        // The spin button appears only after a 0.6-second delay.
        Invoke("activateSpinButton", 0.6f);
    }

    void OnDestroy()
    {
        GlobalVar.backKeyPressHandler.RemoveListener();

        // When the wheel was opened in the locked state, the lock is cleared and saved on
        // teardown. If any lives remain, the game scene loads for the level numbered by how many
        // level scores are saved.
        if (GameStateSaver.current.savedProperties.spinTheWheelLocked)
        {
            GameStateSaver.current.savedProperties.spinTheWheelLocked = false;
            SaveLoad.Save();
            if (GameStateSaver.current.savedProperties.lives != 0)
            {
                GlobalVar.levelInit(GameStateSaver.current.savedProperties.scoresByLevel.Count);
                LoadingScreenManager.Activate();
                Application.LoadLevel("TransferToGame");
            }
        }
    }

	void Update()
    {
        // The 3-unit threshold works as hysteresis. The wheel must first exceed it to arm the stop
        // check, so a wheel at rest never triggers a result.
        if (Mathf.Abs(rb.angularVelocity) > 3)
        {
            wheelSpinned = true;
        }

        if (wheelSpinned && Mathf.Abs(rb.angularVelocity)<3)
        {
            wheelSpinned = false;

            //start a timer to prevent the window from popping up immediately
            Invoke("activateResultWindow", 1f);
        }
    }

    public void spinPressed()
    {
        if(!wheelSpinned)
        {
            // Ignored while a spin is in progress. The actual spin starts only when the press
            // animation ends.
            GetComponentInParent<AnimationGroup>().PlayAnimation("SpinPress", false, true, true, spinPressedAnimationEnd);
        }
    }

    /// <summary>
    /// After Spin button push-down animation start the spinning.
    /// </summary>
    private void spinPressedAnimationEnd(Spine.AnimationState state, int trackIndex)
    {
        startTheSpin();
    }

    void OnMouseDown()
    {
        // A press that begins over UI leaves startCoordinates at zero, so the matching OnMouseUp
        // does nothing.
        if (!GlobalVar.isPointerOverUI())
        {
            startCoordinates = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        
    }


    void OnMouseUp()
    {
        if (startCoordinates != Vector3.zero)
        {
            startTheSpin();
        }

    }

    private void startTheSpin()
    {
        if(!allowSpin)
        {
            return;
        }

        allowSpinEndFollowingEffects(false);

        // The end point is read from the current pointer position. When a spin comes from the
        // button, startCoordinates is usually still zero, so the direction is measured from the
        // world origin.
        endCoordinates = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        bool clockWiseSpin = false;


        // Unit direction of the drag. If the start and end points coincide, distance is zero and
        // sinus and cosinus become NaN. Every comparison below is then false, so the spin defaults
        // to counterclockwise.
        float distance = (float)Mathf.Pow((Mathf.Pow(endCoordinates.y - startCoordinates.y, 2) + Mathf.Pow(endCoordinates.x - startCoordinates.x, 2)),0.5f);

        float sinus = (endCoordinates.y - startCoordinates.y) / distance;
        float cosinus = (endCoordinates.x - startCoordinates.x) / distance;
        // The quadrant where the drag began decides which drag directions count as clockwise. For
        // example, a drag starting at (2, 3), upper right, that moves left (cosinus < 0) and no
        // more than 45 degrees downward (sinus > -0.707) is clockwise.
        if(startCoordinates.x>0)
        {
            if(startCoordinates.y>0)
            {
                if(cosinus<0 && sinus >- 0.707f)
                {
                    clockWiseSpin = true;
                }
            }
            else
            {
                if(sinus>0 && cosinus>-0.707f)
                {
                    clockWiseSpin = true;
                }
            }
        }
        else
        {
            if (startCoordinates.y > 0)
            {
                if (cosinus < 0.707f && sinus < 0 )
                {
                    clockWiseSpin = true;
                }
            }
            else
            {
                if (cosinus > 0 && sinus < 0.707f)
                {
                    clockWiseSpin = true;
                }
            }
        }


        // get result (award number)
        int awardNumber;
        // Probabilities are summed as running totals, so each award owns a band of this roughly
        // 0–100 range. With probabilities 30 and 20 first, a roll of 42 fails the < 30 test and
        // passes < 50, giving award 1. Any roll past the first seven totals falls to award 7.
        float random = UnityEngine.Random.Range(0f, 99.9999f);
        if (random < summarizeFirstNprobabilities(awards, 1))
        {
            awardNumber = 0;
        }
        else if (random < summarizeFirstNprobabilities(awards, 2))
        {
            awardNumber = 1;
        }
        else if (random < summarizeFirstNprobabilities(awards, 3))
        {
            awardNumber = 2;
        }
        else if (random < summarizeFirstNprobabilities(awards, 4))
        {
            awardNumber = 3;
        }
        else if (random < summarizeFirstNprobabilities(awards, 5))
        {
            awardNumber = 4;
        }
        else if (random < summarizeFirstNprobabilities(awards, 6))
        {
            awardNumber = 5;
        }
        else if (random < summarizeFirstNprobabilities(awards, 7))
        {
            awardNumber = 6;
        }
        else
        {
            awardNumber = 7;
        }


        //spin the wheel so the result will be on top
        float[] dragValues = new float[8];

        // value configuration has been changed for new design, numbers 1-8 represent final placement of awards
        dragValues[0] = 1.9255f;
        // Each value is the drag that, with the fixed torque, stops the wheel with the matching
        // slot on top. The order of this table must match the slot order in PrizesGameObjects.
        dragValues[1] = 1.912f;
        dragValues[2] = 1.90598f;
        dragValues[3] = 1.89598f;
        dragValues[4] = 1.88598f;
        dragValues[5] = 1.87598f;
        dragValues[6] = 1.87098f;
        dragValues[7] = 1.85798f;


        if (clockWiseSpin)
        {
            GetComponent<Rigidbody2D>().angularDrag = dragValues[awardNumber];
            GetComponent<Rigidbody2D>().AddTorque(50000000);
        }
        else
        {
            // A reverse spin mirrors the slot index around zero. For example, award 3 uses drag 5,
            // and award 0 stays 0, so the same award still ends on top.
            int reversedAwardNumber = (dragValues.Length - awardNumber) % dragValues.Length;
            GetComponent<Rigidbody2D>().angularDrag = dragValues[reversedAwardNumber];
            GetComponent<Rigidbody2D>().AddTorque(-50000000);
        }
        
        // Taken as a copy, because the reshuffle in reinitializeSpin swaps the list entries before
        // applyAward reads this value.
        previousAward = new WheelAward(awards[awardNumber]);

        //reset start coords
        startCoordinates = Vector3.zero;
    }




    /// <summary>
    /// Changes awards so not every time the same prize is close to the top.
    /// </summary>
    private void initializePrizesPositions()
    {
        // Every reshuffle sets goToMap, and applyAward checks it.
        goToMap = true;

        awards = GetAvailableAwards();

        //mix awards
        System.Random randomizer = new System.Random();
        // Fisher–Yates shuffle over the first eight entries. Each position n swaps with a random k
        // in 0..n. This needs at least eight awards after filtering, or the indexing fails.
        int n = 8;
        while (n > 1)
        {
            n--;
            int k = randomizer.Next(n + 1);
            changeAwards(n, k);
        }

        int i = 0;
        // Slot i gets the sprite of awards[i]. The loop assumes there are no more slot names than
        // awards.
        foreach (string s in PrizesGameObjects)
        {
            Sprite sprite;
            switch (awards[i].AwardType)
            {
                case SpinTheWheelAwardType.CoinsX10:
                    sprite = coinsX10sprite;
                    break;
                case SpinTheWheelAwardType.CoinsX15:
                    sprite = coinsX15sprite;
                    break;
                case SpinTheWheelAwardType.CoinsX25:
                    sprite = coinsX25sprite;
                    break;
                case SpinTheWheelAwardType.Life:
                // LifeHP shares the single-life sprite, and any unlisted type falls back to the
                // jackpot sprite.
                case SpinTheWheelAwardType.LifeHP:
                    sprite = LifeSprite;
                    break;
                case SpinTheWheelAwardType.LivesX5:
                    sprite = LivesSprite;
                    break;
                case SpinTheWheelAwardType.BoosterShuffler:
                    sprite = ShufflerSprite;
                    break;
                case SpinTheWheelAwardType.BoosterSwaper:
                    sprite = SwapperSprite;
                    break;
                case SpinTheWheelAwardType.JackPot:
                    sprite = JackpotSprite;
                    break;
                default:
                    sprite = JackpotSprite;
                    break;
            }
            transform.FindChild(s).gameObject.GetComponentInChildren<SpriteRenderer>().sprite = sprite;
            i++;
        }
    }

    private void changeAwards(int positionN, int positionK)
    {
        // Swaps by copying one entry first. The swap is a no-op in effect when n equals k.
        WheelAward temp = new WheelAward(awards[positionN]);
        awards[positionN] = awards[positionK];
        awards[positionK] = temp;
    }

    /// <summary>
    /// Returns the running total of the first N probabilities. Indexes past the list's end are
    /// skipped, so a short list caps the total instead of throwing.
    /// </summary>
    float summarizeFirstNprobabilities(List<WheelAward> array, int N)
    {
        float probability = 0;
        for (int i = 0; i < N; i++)
        {
            if (i < array.Count)
            {
                probability += array[i].Probability;
            }
        }

        return probability;
    }



    /// <summary>
    /// Activates the result window after a prize has been received.
    /// </summary>
    private void activateResultWindow()
    {
        // The spin is spent only once the wheel stops. The count is saved first, and then the
        // change is raised so the on-screen counter refreshes.
        GameStateSaver.current.savedProperties.superSpinCount--;
        SaveLoad.Save();
        GameStateSaver.current.savedProperties.OnPropertyChanged("superSpinCount");

        // disable trigger sounds
        activateTriggerSounds(false);
        

        WindowsManager.OpenWindow(WindowType.SpinTheWheelCongratulationsWindow, true, false);
        WindowsManager.SetControllerScript<SuperSpinWindowController>();
        
        // add listener to on close to update prizes
        WindowsManager.AttachOnWindowClosedEvent(applyAward);
        reinitializeSpin();
    }

    /// <summary>
    /// Enable or disable trigger sounds component.
    /// </summary>
    /// <param name="enable"></param>
    private void activateTriggerSounds(bool enable)
    {
        // The stopper's collider makes the trigger-sound ticks. Turning it off stops the sound
        // while the wheel is reset.
        transform.parent.FindChild("Stopper").GetComponent<PolygonCollider2D>().enabled = enable;
    }

    public SpinTheWheelAwardType getAwardTypeWon()
    {
        return previousAward.AwardType;
    }


    /// <summary>
    /// Applies all awards to the save
    /// </summary>
    private void applyAward()
    {
        // Coin and booster prizes change the save and log a resource event. Life prizes are
        // granted through a request sent to the player's own account.
        switch(previousAward.AwardType)
        {
            case SpinTheWheelAwardType.CoinsX10:
                Debug.Log("You won " + SpinTheWheelAwardType.CoinsX10.ToString(), null);
                GameStateSaver.current.savedProperties.cloverGold += 10;
                GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "cloverGold", 10, "cloverGold", "SuperSpin_Prize");
                break;

            case SpinTheWheelAwardType.CoinsX15:
                Debug.Log("You won " + SpinTheWheelAwardType.CoinsX15.ToString(), null);
                GameStateSaver.current.savedProperties.cloverGold += 15;
                GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "cloverGold", 15, "cloverGold", "SuperSpin_Prize");
                break;

            case SpinTheWheelAwardType.CoinsX25:
                Debug.Log("You won " + SpinTheWheelAwardType.CoinsX25.ToString(), null);
                GameStateSaver.current.savedProperties.cloverGold += 25;
                GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "cloverGold", 25, "cloverGold", "SuperSpin_Prize");
                break;

            case SpinTheWheelAwardType.Life:
            case SpinTheWheelAwardType.LifeHP:
                Debug.Log("You won " + SpinTheWheelAwardType.Life.ToString(), null);
                GlobalVar.SendFBrequestToMyself(FacebookRequestType.LifeGift, "Sebastian");
                break;

            case SpinTheWheelAwardType.LivesX5:
                Debug.Log("You won " + SpinTheWheelAwardType.LivesX5.ToString(), null);
                GlobalVar.SendFBrequestToMyself(FacebookRequestType.SetOfLivesGift, "Sebastian");
                break;

            case SpinTheWheelAwardType.BoosterShuffler:
                Debug.Log("You won " + SpinTheWheelAwardType.BoosterShuffler.ToString(), null);
                GameStateSaver.current.savedProperties.shuffleCount++;
                GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "itemCount", 1, "shuffleCount", "SuperSpin_Prize");
                break;

            case SpinTheWheelAwardType.BoosterSwaper:
                Debug.Log("You won " + SpinTheWheelAwardType.BoosterSwaper.ToString(), null);
                GameStateSaver.current.savedProperties.changeCloversCount++;
                GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "itemCount", 1, "changeCloversCount", "SuperSpin_Prize");
                break;

            case SpinTheWheelAwardType.JackPot:
                Debug.Log("You won " + SpinTheWheelAwardType.JackPot.ToString(), null);
                GameStateSaver.current.savedProperties.cloverGold += 1000;
                GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "cloverGold", 1000, "cloverGold", "SuperSpin_Prize");
                break;
        }

        // The save happens once, after whichever branch ran. A type not covered by any case is
        // saved unchanged.
        SaveLoad.Save();

        //return to map if it's the last spin
        if (GameStateSaver.current.savedProperties.superSpinCount == 0 || goToMap)
        {
            returnToMap();
        }
        else // automatic re-enable spinning (we can't do it on WindowCloseEvent because it may be slow at 'live' mode on emulator
        {
            // enables spinning
            allowSpinEndFollowingEffects(true);
        }
    }

    private void reinitializeSpin()
    {
        initializePrizesPositions();
        // Resets the wheel to zero rotation, so the fixed drag table stops on the intended slot
        // again for the next spin.
        wheel.transform.rotation = Quaternion.identity;
    }


    public void xButton()
    {
        // The back key and X button are ignored mid-spin, while allowSpin is false.
        if(allowSpin)
        {
            returnToMap();
        }
    }

    private void allowSpinEndFollowingEffects(bool allow)
    {
        allowSpin = allow;
        // One switch for the drag collider, the spin button's raycasts and the stopper's tick
        // sounds. The sounds run exactly while spinning is blocked.
        GetComponent<CircleCollider2D>().enabled = allow;
        spinButton.GetComponentInChildren<CanvasGroup>().blocksRaycasts = allow;

        activateTriggerSounds(!allow);
    }

    private void returnToMap()
    {
        // Unsubscribes before the scene objects are destroyed, so later spin-count changes no
        // longer reach this counter.
        GameStateSaver.current.savedProperties.PropertyChanged -= SuperSpinUIcountersChanged;

        mainCamera.gameObject.SetActive(false);
        mapCamera.SetActive(true);
        WindowsManager.UpdateCamera(mapCamera.GetComponent<Camera>());

        MapUI mapUI = GameObject.Find("UI").GetComponent<MapUI>();
        mapUI.enableSpinButton(true);
        MasterAudio.StopAllOfSound("Spin");

        if(GameStateSaver.current.savedProperties.isMusicOn)
        {
            MasterAudio.UnmutePlaylist("PlaylistControllerMusic");
        }

        // The wheel's objects, its camera included, are destroyed through the map UI after the map
        // camera has been restored.
        mapUI.destroyGameObjects(AllGameObjectsInScene);
        mapUI.WindowClosed();


        // With no spins left, the map UI holds its window-opening state, disables its spin button
        // and shows the no-more-spins notice.
        if (GameStateSaver.current.savedProperties.superSpinCount == 0)
        {
            
            mapUI.AquireWindowOpening();
            mapUI.enableSpinButton(false);
            mapUI.noMoreSpinsInfo();
        }
    }

    private void activateSpinButton()
    {
        spinButton.SetActive(true);
    }

    // --------SuperSpinUIcounterController code--------
    void SuperSpinUIcountersChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "superSpinCount")
        {
            // The text update is queued to run on the main thread, whatever thread raised the
            // property change.
            DoOnMainThread.ExecuteOnMainThread.Enqueue(() =>
            {
                count.text = GameStateSaver.current.savedProperties.superSpinCount.ToString();
            });
        }
    }

    List<WheelAward> GetAvailableAwards()
    {
        // A copy, so removing entries never changes the inspector list AllWheelAwards.
        List<WheelAward> newAwards = new List<WheelAward>(AllWheelAwards);

        HashSet<SpinTheWheelAwardType> awardTypesToBeRemoved = new HashSet<SpinTheWheelAwardType>();

        int currentLevel = GameStateSaver.current.savedProperties.levelReached;
        // Up to the second booster unlock level, the swapper award is withheld. Beyond it, LifeHP
        // is withheld instead. RemoveAll drops every entry of the chosen type.
        if (currentLevel <= GlobalVar.BOOSTER_UNLOCK_LEVELS[1])
        {
            awardTypesToBeRemoved.Add(SpinTheWheelAwardType.BoosterSwaper);
        }
        else
        {
            awardTypesToBeRemoved.Add(SpinTheWheelAwardType.LifeHP);
        }

        newAwards.RemoveAll((x) => awardTypesToBeRemoved.Contains(x.AwardType));

        return newAwards;
    }

}
