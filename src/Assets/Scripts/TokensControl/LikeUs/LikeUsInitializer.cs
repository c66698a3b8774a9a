/*
 * Delivers the reward for liking, in a way that depends on the scene loaded when this object
 * wakes. In scene index 1, and in the Map scene when MapUI.AquireWindowOpening returns true, it
 * opens the congratulations window driven by LikeUsPrizeWindowController, which reads this
 * object's sprites. In other scenes it first plays the pre-start Outro animation and opens the
 * window when that ends. Closing the window destroys this object and hands control back to the
 * scene's UI.
 */
using System.Collections.Generic;
using UnityEngine;

public class LikeUsInitializer : MonoBehaviour
{
    public Sprite headlineFrameSprite;
    public Sprite characterSprite;
    public Sprite rewardSprite;
    private PreStartButtonsController preStartBC;

    /// <summary>
    /// Only the direct Map grant uses this amount; the window paths award
    /// LikeUsPrizeWindowController's own goldAmount.
    /// </summary>
    byte goldAmount = 15;
	
	private void Awake()
	{
        if (Application.loadedLevel == 1)
        {
            MainMenu mm = FindObjectOfType(typeof(MainMenu)) as MainMenu;
            // The main menu buttons and the cheat panel are hidden while the window shows, and
            // SettingsClosedHandler is called when it closes.
            mm.mainMenuButtons.SetActive(false);

            if (mm.cheatPanel != null)
            {
                mm.cheatPanel.SetActive(false);
            }

            WindowsManager.OpenWindow(WindowType.BonusGameCongratulationsWindow, true, false);

            WindowsManager.AttachOnWindowClosedEvent(() => 
            {
                Destroy(this.gameObject);
                mm.SettingsClosedHandler();
            });

            WindowsManager.SetControllerScript<LikeUsPrizeWindowController>();
        }
        else if (Application.loadedLevelName.Equals("Map"))
        {
            if (MapUI.instance != null)
            {
                // When AquireWindowOpening returns false, no window is shown. The reward is
                // granted here directly, LikeUs requests are moved to the deleted list, and the
                // game is saved.
                if (!MapUI.instance.AquireWindowOpening())
                {
                    List<FacebookRequest> likeUsFacebookRequests = GlobalVar.GetFacebookRequests(FacebookRequestType.LikeUs);
                    foreach (FacebookRequest facebookRequest in likeUsFacebookRequests)
                    {
                        // Saved data may lack the deleted-ID list, so it is created on first use.
                        if (GameStateSaver.current.savedProperties.deletedFacebookRequestIDs == null)
                        {
                            GameStateSaver.current.savedProperties.deletedFacebookRequestIDs = new List<string>();
                        }
                        GameStateSaver.current.savedProperties.deletedFacebookRequestIDs.Add(facebookRequest.RequestID);
                        GameStateSaver.current.savedProperties.facebookRequests.Remove(facebookRequest.RequestID);
                    }

                    GameStateSaver.current.savedProperties.likedUs = true;
                    GameStateSaver.current.savedProperties.cloverGold += goldAmount;
                    GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "cloverGold", goldAmount, "cloverGold", "LikedUs_Prize");
                    SaveLoad.Save();
                }
                else
                {
                    WindowsManager.OpenWindow(WindowType.BonusGameCongratulationsWindow, true, false);

                    WindowsManager.AttachOnWindowClosedEvent(() =>
                    {
                        Destroy(this.gameObject);
                        MapUI.instance.WindowClosed();
                    });

                    WindowsManager.SetControllerScript<LikeUsPrizeWindowController>();
                }
            }

        }
        else
        {
            PreStart[] PreStart = FindObjectsOfType(typeof(PreStart)) as PreStart[];
            if (PreStart != null)
            {
                preStartBC = PreStart[0].gameObject.GetComponent<PreStartButtonsController>();
                preStartBC.enablePreStartTopUIButtons(false);
                // The congratulations window waits until the Outro animation ends, through the
                // instantiateCongratsForLike callback.
                preStartBC.GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, false,instantiateCongratsForLike, new List<string>() { "Window_Small" });
                preStartBC.discardIntroAnimationForRewards();
            }
        }
	}

    private void instantiateCongratsForLike(Spine.AnimationState state, int trackIndex)
    {
        // Unsubscribes first so that a later End on the same state does not open a second window.
        state.End -= instantiateCongratsForLike;
        WindowsManager.OpenWindow(WindowType.BonusGameCongratulationsWindow, true, false);

        WindowsManager.AttachOnWindowClosedEvent(() =>
        {
            preStartBC.showBackBuyBoost();
            Destroy(this.gameObject);
        });

        WindowsManager.SetControllerScript<LikeUsPrizeWindowController>();
    }
}
