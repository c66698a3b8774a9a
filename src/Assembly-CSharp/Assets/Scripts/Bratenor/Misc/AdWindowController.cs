/*
 * Shows a special-offer ad window for one starter pack. It asks ParseBridge for a pack id without
 * waiting, and the callback queues the rest of the setup on the main thread. If the received id is
 * 0, -1 or not below the SpecialOffer.Type count, the window uses a pack chosen from saved
 * progress instead. It then fills in the sprite, the localised description and the price. Pressing
 * buy plays an animation, and when that ends the window checks the connection, then buys the
 * matching pack or shows the disconnected window. The id field links setup and purchase, and it
 * stays at its default 0 until the callback runs.
 */
using UnityEngine;
using System;

public class AdWindowController : MonoBehaviour {

	public Sprite starterPack1Image;
	public Sprite starterPack2Image;
	public Sprite starterPack3Image;
	public SpriteRenderer adImage;
	public TextMesh adDescription;
	public TextMesh specialOfferPrice;

	int id;

	private void Start () {
		initializeWindow ();
	}

	private void initializeWindow() {
		ParseBridge.Instance.GetSpecialPackID( 
			(int idReceived) => {
				// This runs inside the callback before the main-thread queue, so id is set even
				// before the UI is updated.
				id = idReceived;
				// Execute on main thread
				DoOnMainThread.ExecuteOnMainThread.Enqueue (() => { 
					Debug.Log("Special pack ID received : "+id);
					if(id == 0 || id == -1 || id >= Enum.GetValues(typeof(StoreController.SpecialOffer.Type)).Length) {
						id = getLocalSpecialOfferID();
					}
					// The sprite and text are changed only inside the queued action, because Unity
					// objects have to be changed on the main thread.
					initializeComponents();
				});
			}
		);
	}

	private void initializeComponents() {
		// An id that matches no case leaves whatever the inspector set.
		switch (id) {
		case (int)StoreController.SpecialOffer.Type.StarterPack1:
			adImage.sprite = starterPack1Image;
			adDescription.text = LocalisationController.getStringForCurrentLanguage(SpecialOfferKeys.SpecialOffer_Starter1_Contains.ToString());
			specialOfferPrice.text = GlobalPrices.starterPackLevel_1_price;
			break;
		case (int)StoreController.SpecialOffer.Type.StarterPack2:
			adImage.sprite = starterPack2Image;
			adDescription.text = LocalisationController.getStringForCurrentLanguage(SpecialOfferKeys.SpecialOffer_Starter2_Contains.ToString());
			specialOfferPrice.text = GlobalPrices.starterPackLevel_2_price;
			break;
		case (int)StoreController.SpecialOffer.Type.StarterPack3:
			adImage.sprite = starterPack3Image;
			adDescription.text = LocalisationController.getStringForCurrentLanguage(SpecialOfferKeys.SpecialOffer_Starter3_Contains.ToString());
			specialOfferPrice.text = GlobalPrices.starterPackLevel_3_price;
			break;
		}
	}

	// Get an id according to player's current progress
	private int getLocalSpecialOfferID() {
		// Spin the wheel not unlocked
		if (GameStateSaver.current.savedProperties.spinTheWheelLocked) {
			return (int)StoreController.SpecialOffer.Type.StarterPack1;
		}
		// Level reached under the boundary to touch 2 stach 3 star coins
		if (GameStateSaver.current.savedProperties.levelReached <= 23) {
			// This is reached only once the wheel is unlocked, so levelReached 23 gives
			// StarterPack2 and 24 falls through to StarterPack3.
			return (int)StoreController.SpecialOffer.Type.StarterPack2;
		}
		// Default returned package
		return (int)StoreController.SpecialOffer.Type.StarterPack3;
	}

	public void buyButtonClicked () {
		GetComponentInParent<AnimationGroup> ().PlayAnimation ("buyButtonPressed", false, true, true, buyButtonPressedAnimationEndHandler);
	}

	void buyButtonPressedAnimationEndHandler(Spine.AnimationState state, int trackIndex) {

		// The handler removes itself from state.End so later animation ends on this state don't
		// start another purchase.
		state.End -= buyButtonPressedAnimationEndHandler;

		ConnectionChecker.instance.InvokeCheckInternetConnection( 
			() => {
				switch (id) {
				case (int)StoreController.SpecialOffer.Type.StarterPack1:
					ShoppingController.Instance.BuyBeginnersBountyPack();
					break;
				case (int)StoreController.SpecialOffer.Type.StarterPack2:
					ShoppingController.Instance.BuySwineysSecretStash();
					break;
				case (int)StoreController.SpecialOffer.Type.StarterPack3:
					ShoppingController.Instance.BuyTwitcheysSpecialPack();
					break;
				}
				//	END WINDOW
				WindowsManager.CloseWindow(true, true);
			},
			() => {
				WindowsManager.CloseThanOpenWindow(WindowType.DisconnectedFromInternet, true, true, true);
			}
		);
	}
}
