/*
 * Plays the subscribe button's press animation across the parent animation group. Once it ends,
 * the window is closed, and after the close the social subscribe call runs and the matching stored
 * requests are deleted.
 */
using UnityEngine;

public class SubscribeToCPWindowsController : MonoBehaviour {

	public void subscribeButtonClicked() {		
		GetComponentInParent<AnimationGroup> ().PlayAnimation ("subscribeButtonPressed", false, true, true, subscribeButtonPressedAnimationEndHandler);
	}

	void subscribeButtonPressedAnimationEndHandler(Spine.AnimationState state, int trackIndex) {

		state.End -= subscribeButtonPressedAnimationEndHandler;

		//	END WINDOWS
		WindowsManager.AttachOnWindowClosedEvent( () => {
					SocialActivities.Instance.FB_SubscribeToCP();
					MainMenu.deleteFacebookRequests(GlobalVar.GetFacebookRequests(FacebookRequestType.SubscribeToCP));
				});
		WindowsManager.CloseWindow(true, true);
	}
}
