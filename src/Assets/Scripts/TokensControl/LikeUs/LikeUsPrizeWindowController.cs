/*
 * Drives the like-us congratulations window and keeps its collect button disabled until the
 * window's intro animation completes. It fills the headline, amount text and images from the
 * LikeUsInitializer it finds by name. On click it grants the reward: Collect removes LikeUs
 * requests, marks the like, adds gold, logs an analytics source event, saves and closes the
 * window.
 */
using Spine;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LikeUsPrizeWindowController : MonoBehaviour
{
    private Button button;
    private LikeUsInitializer likeUsInitializer;

    byte goldAmount = 15;

    private void Awake()
    {
        // Listens for completions on the sibling Window skeleton; the collect button stays
        // disabled until the intro has played.
        SkeletonAnimation windowAnimation = transform.parent.FindChild("Window").GetComponent<SkeletonAnimation>();
        if (windowAnimation != null)
        {
            windowAnimation.state.Complete += windowAnimationComplete;
        }

        button = transform.parent.FindChild("Outline/CollectButton/SkeletonUtility-Root/root/window_bn/Button/Button").gameObject.GetComponent<Button>();
        button.enabled = false;
    }

    private void Start()
    {
        // Needs a live object named LikeUsCongratulationInitializer, whose sprites fill the
        // window.
        likeUsInitializer = GameObject.Find("LikeUsCongratulationInitializer").GetComponent<LikeUsInitializer>();
        Transform inline = GlobalVar.GetChild(transform.parent, "Inline");
        initializeBaseContent(inline);
    }

    private void initializeBaseContent(Transform inline)
    {
        GlobalVar.GetChild(inline, "HeadlineText").GetComponent<TextMesh>().text = LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_Congrads.ToString());

        // Shows this class's goldAmount, the same value that Collect adds.
        GlobalVar.GetChild(inline, "prizeDescription").GetComponent<TextMesh>().text =  goldAmount + " " + LocalisationController.getStringForCurrentLanguage(GeneralKeys.General_CloverCash.ToString());

        GlobalVar.GetChild(transform.parent, "HeadlineImage").GetComponent<SpriteRenderer>().sprite = likeUsInitializer.headlineFrameSprite;
        GlobalVar.GetChild(transform.parent, "Character").GetComponent<SpriteRenderer>().sprite = likeUsInitializer.characterSprite;
        GlobalVar.GetChild(transform.parent, "PrizeImage").GetComponent<SpriteRenderer>().sprite = likeUsInitializer.rewardSprite;
    }

    private void windowAnimationComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        // Compares the state's string form with the intro animation name. On a match it adds the
        // listener and removes this handler, so the click is wired only once.
        string animationName = state.ToString();

        if (animationName == "Up-Mid_intro")
        {
            button.enabled = true;
            setButtonOnClickListener();
            state.Complete -= windowAnimationComplete;
        }
    }

    private void setButtonOnClickListener()
    {
        // GetComponentInChildren also searches the button's own object, so this normally returns
        // button itself.
        button.GetComponentInChildren<Button>().onClick.AddListener(() =>
        {
            Collect();
        });
    }

    public void Collect()
    {
        List<FacebookRequest> likeUsFacebookRequests = GlobalVar.GetFacebookRequests(FacebookRequestType.LikeUs);

        foreach (FacebookRequest facebookRequest in likeUsFacebookRequests)
        {
            if (GameStateSaver.current.savedProperties.deletedFacebookRequestIDs == null)
            {
                GameStateSaver.current.savedProperties.deletedFacebookRequestIDs = new List<string>();
            }
            // Each request ID is recorded as deleted before it is removed from the saved
            // facebookRequests; the deleted list is created if saved data lacks it.
            GameStateSaver.current.savedProperties.deletedFacebookRequestIDs.Add(facebookRequest.RequestID);
            GameStateSaver.current.savedProperties.facebookRequests.Remove(facebookRequest.RequestID);
        }

        GameStateSaver.current.savedProperties.likedUs = true;
        GameStateSaver.current.savedProperties.cloverGold += goldAmount;
        GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "cloverGold", goldAmount, "cloverGold", "LikedUs_Prize");

        SaveLoad.Save();

        WindowsManager.CloseWindow(true, true);
    }
}
