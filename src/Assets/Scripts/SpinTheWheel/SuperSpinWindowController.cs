/*
 * Fills the super spin prize window with the award that the wheel controller reports as won, and
 * lets the player collect it. Awake hooks the sibling "Window" skeleton's Complete event and
 * disables the collect button. Start then finds the wheel controller and fills the headline, share
 * text, prize description and sprites. When the intro animation completes, the button is enabled.
 * A click plays "Press", and when that ends the window is closed and destroyed. If the share
 * checkbox was shown and is ticked, the prize name is shared on Facebook.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using DarkTonic.MasterAudio;
using UnityEngine.UI;


/// <summary>
/// Manage the control flow of super spin window.
/// </summary>
public class SuperSpinWindowController : MonoBehaviour {

    /// <summary>
    /// Found by scene path in Start, so it is null during Awake.
    /// </summary>
    private SpinTheWheelController spinTheWheelController;
    private Button button;
    /// <summary>
    /// Category label sent with the Facebook share: "GOLD", "LIFE", "LIVES", "BOOSTER" or
    /// "JACKPOT".
    /// </summary>
    private string prizeName;
    /// <summary>
    /// Stays null unless the connection check succeeds and the player is logged in to Facebook;
    /// pressButtonAnimationFinished uses null to skip sharing.
    /// </summary>
    private Transform shareObjects;

    void Awake()
    {
        // Searches siblings under the parent, so this component must sit next to a child named
        // "Window".
        GameObject window = transform.parent.FindChild("Window").gameObject;
        SkeletonAnimation skeletonAnim = window.GetComponent<SkeletonAnimation>();
        if (skeletonAnim != null)
        {
            // Subscribed in Awake so the handler is attached before the intro can complete.
            skeletonAnim.state.Complete += windowAnimationComplete;
        }

        GameObject buttonObj = transform.parent.FindChild("Outline/CollectButton/SkeletonUtility-Root/root/window_bn/Button/Button").gameObject;
        button = buttonObj.GetComponent<Button>();
        // Kept off until the intro animation finishes, so the prize cannot be collected mid-intro.
        button.enabled = false;
    }

    /// <summary> 
    /// Find the wheel controller and initialize the window.
    /// </summary>
    void Start () {
        spinTheWheelController = GameObject.Find("AspectDependableObjects/WheelAndNonRotatingSTuff/SpiningStuff").GetComponent<SpinTheWheelController>();
        initializeWindow();
    }

    private void windowAnimationComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        // The state's string form is compared against the intro animation's name below.
        string animationName = state.ToString();

        // unsubscribe event
        state.Complete -= windowAnimationComplete;

        if (animationName == "Up-Mid_intro")
        {
            button.enabled = true;
            button.onClick.AddListener(() =>
            {
                // Disabled on click so repeated taps cannot start "Press" again or add more
                // closing callbacks.
                button.enabled = false;
                WindowsManager.PlayAnimation("Press", pressButtonAnimationFinished);
            });
        } 
    }

    /// <summary>
    /// Initialize the window based on the prize won.
    /// </summary>
    private void initializeWindow()
    {
        SpinTheWheelAwardType awardTypeWon = spinTheWheelController.getAwardTypeWon();

        GlobalVar.GetChild(transform.parent, "HeadlineText").GetComponent<TextMesh>().text = LocalisationController.getStringForCurrentLanguage(BonusGameCongratulationsKeys.BonusGameCongratulationsScreen_SpinTheWheel_Title.ToString());

        // Both callbacks come from the connection check. Offline or logged-out players never get
        // the share objects activated.
        ConnectionChecker.instance.InvokeCheckInternetConnection(()=> {
            // if player has successfully logged in
            if (Facebook.Unity.FB.IsLoggedIn)
            {
                shareObjects = GlobalVar.GetChild(transform.parent, "ShareObjects");
                shareObjects.gameObject.SetActive(true);
            }
        }, () => {
            // no internet and checkbox will be off -> no sharing
        });
         
        // double check if this is the checkbox value set by us
        if (System.DateTime.Equals(GameStateSaver.current.savedProperties.sharedSpinsDate, new System.DateTime(2008, 1, 1, 6, 32, 0)))
        {
            // The share-and-win text is used only when sharedSpinsDate exactly equals the fixed
            // marker date in the condition. Any other stored date gets the just-share text.
            GlobalVar.GetChild(transform.parent, "shareText").GetComponent<TextMesh>().text = LocalisationController.getStringForCurrentLanguage(BonusGameCongratulationsKeys.SebastianCongrats_ShareAndWin.ToString());
        }
        else
        {
            GlobalVar.GetChild(transform.parent, "shareText").GetComponent<TextMesh>().text = LocalisationController.getStringForCurrentLanguage(BonusGameCongratulationsKeys.SebastianCongrats_JustShare.ToString());
        }
        

        TextMesh prizeDescription = GlobalVar.GetChild(transform.parent, "prizeDescription").GetComponent<TextMesh>();
        Sprite sprite;

        // Each award type chooses a sprite, a localised description and a share label. Life and
        // LifeHP share one branch. Any unlisted type falls back to the jackpot visuals and label.
        switch (awardTypeWon)
        {
            case SpinTheWheelAwardType.CoinsX10:
                sprite = spinTheWheelController.coinsX10sprite;
                prizeDescription.text = LocalisationController.getStringForCurrentLanguage(BonusGameCongratulationsKeys.BonusGameCongratulationsScreenPrizeDescription_10coins.ToString());
                prizeName = "GOLD";
                break;

            case SpinTheWheelAwardType.CoinsX15:
                sprite = spinTheWheelController.coinsX15sprite;
                prizeDescription.text = LocalisationController.getStringForCurrentLanguage(BonusGameCongratulationsKeys.BonusGameCongratulationsScreenPrizeDescription_15coins.ToString());
                prizeName = "GOLD";
                break;

            case SpinTheWheelAwardType.CoinsX25:
                sprite = spinTheWheelController.coinsX25sprite;
                prizeDescription.text = LocalisationController.getStringForCurrentLanguage(BonusGameCongratulationsKeys.BonusGameCongratulationsScreenPrizeDescription_25coins.ToString());
                prizeName = "GOLD";
                break;

            case SpinTheWheelAwardType.Life:
            case SpinTheWheelAwardType.LifeHP:
                sprite = spinTheWheelController.LifeSprite;
                prizeDescription.text = LocalisationController.getStringForCurrentLanguage(BonusGameCongratulationsKeys.BonusGameCongratulationsScreenPrizeDescription_Life.ToString());
                prizeName = "LIFE";
                break;

            case SpinTheWheelAwardType.LivesX5:
                sprite = spinTheWheelController.LivesSprite;
                prizeDescription.text = LocalisationController.getStringForCurrentLanguage(BonusGameCongratulationsKeys.BonusGameCongratulationsScreenPrizeDescription_5lives.ToString());
                prizeName = "LIVES";
                break;

            case SpinTheWheelAwardType.BoosterShuffler:
                sprite = spinTheWheelController.ShufflerSprite;
                prizeDescription.text = LocalisationController.getStringForCurrentLanguage(BonusGameCongratulationsKeys.BonusGameCongratulationsScreenPrizeDescription_Shuffler.ToString());
                prizeName = "BOOSTER";
                break;

            case SpinTheWheelAwardType.BoosterSwaper:
                sprite = spinTheWheelController.SwapperSprite;
                prizeDescription.text = LocalisationController.getStringForCurrentLanguage(BonusGameCongratulationsKeys.BonusGameCongratulationsScreenPrizeDescription_Swapper.ToString());
                prizeName = "BOOSTER";
                break;

            case SpinTheWheelAwardType.JackPot:
                sprite = spinTheWheelController.JackpotSprite;
                prizeDescription.text = LocalisationController.getStringForCurrentLanguage(BonusGameCongratulationsKeys.BonusGameCongratulationsScreenPrizeDescription_Jackpot.ToString());
                prizeName = "JACKPOT";
                break;

            default:
                sprite = spinTheWheelController.JackpotSprite;
                prizeDescription.text = LocalisationController.getStringForCurrentLanguage(BonusGameCongratulationsKeys.BonusGameCongratulationsScreenPrizeDescription_Jackpot.ToString());
                prizeName = "JACKPOT";
                break;
        }

        // The chosen prize sprite is applied next to the character sprite, which does not depend
        // on the award.
        GlobalVar.GetChild(transform.parent, "PrizeImage").GetComponent<SpriteRenderer>().sprite = sprite;
        GlobalVar.GetChild(transform.parent, "Character").GetComponent<SpriteRenderer>().sprite = spinTheWheelController.SebastianSprite;
    }

     /// <summary>
     /// Perform closing action after button press animation ended.
     /// </summary>
     /// <param name="state"></param>
     /// <param name="track"></param>
    private void pressButtonAnimationFinished(Spine.AnimationState state, int track)
    {
        // This flag on the wheel controller is cleared before the window closes.
        spinTheWheelController.goToMap = false;
        WindowsManager.CloseWindow(skipAnimations: true, destroyWindow: true);

        // The checkbox is read only when the share objects were activated earlier. Without them,
        // the null check skips the lookup and the share.
        if (shareObjects != null && GlobalVar.GetChild(shareObjects, "Checkbox").GetComponent<Checkbox>().IsChecked)
        {
            SocialActivities.Instance.FB_SharePrizeFromSebastian(prizeName);
        }
    }
}
