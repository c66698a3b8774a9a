/*
 * Plays the like button's press animation, then registers a close handler that calls FB_Like with
 * the prize initializer and deletes LikeUs requests. The handler is attached before CloseWindow is
 * called.
 */
using Spine;
using UnityEngine;
using UnityEngine.UI;

public class LikeUsWindowController : MonoBehaviour
{
    public AnimationGroupItem likeButtonAnimationGroupItem;
    public Transform likeUsPrizeInitializer;

    public void likeButtonPressed()
    {
        likeButtonAnimationGroupItem.PlayAnimation("LikePressed", false, true, true, likeButtonPressAnimationEnd);
    }

    private void likeButtonPressAnimationEnd(Spine.AnimationState state, int trackIndex)
    {
        WindowsManager.AttachOnWindowClosedEvent(() =>
        {
            SocialActivities.Instance.FB_Like(likeUsPrizeInitializer);
            MainMenu.deleteFacebookRequests(GlobalVar.GetFacebookRequests(FacebookRequestType.LikeUs));
        });

        WindowsManager.CloseWindow(true, true);
    }
}
