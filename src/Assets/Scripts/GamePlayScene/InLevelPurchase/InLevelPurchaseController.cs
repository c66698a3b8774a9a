/*
 * Runs the in-level window for buying one booster package with gold. A static opener stores the
 * chosen booster key and opens the window; Start then builds BoosterData from that key and fills
 * in the labels. buyBooster either spends gold, adds the boosters and saves, or sends the player
 * to the Store. While in the Store, the window's closed handlers are stashed in a static field.
 * Closing the Store reopens this window with the same key and the first stashed handler.
 */
using SmartLocalization;
using System;
using System.Linq;
using UnityEngine;

public class InLevelPurchaseController : MonoBehaviour
{
	/// <summary>
	/// Static so it carries the chosen booster from the static opener into the new instance's
	/// Start, and keeps it across the Store detour for the reopen.
	/// </summary>
	private static BoosterKeys boosterToBuy;

	/// <summary>
	/// Closed-window handlers that NoMoreGold saves before clearing them; only the first element is
	/// handed back when the window reopens.
	/// </summary>
	private static Delegate[] registeredEventHandlers;

	public SpriteRenderer spriteRenderer;

	public TextMesh boosterName;

	public TextMesh boosterDescription;

	public TextMesh boosterPrice;

	public TextMesh accountGold;

	public BoosterImageReferences imageReferences;

	private BoosterData current;

	private string defaultImagesPath = "Sprites/InLevelBoostersImages/";

	[Serializable]
	public class BoosterImageReferences
	{
		public Sprite shuffler;

		public Sprite swapper;

		public Sprite magicShowel;

		public Sprite turboTrimmer;

		public Sprite barrowBash;
	}

	public class BoosterData
	{
		public BoosterKeys nameKey;

		public BoosterKeys descriptionKey;

		public PackagePrice packagePrice;

		public Sprite img;

		/// <summary>
		/// Picks the description key and sprite for the five in-game booster names; any other key
		/// leaves descriptionKey at its default and img null, but the price is still looked up by
		/// nameKey.
		/// </summary>
		public BoosterData(BoosterKeys nameKey, BoosterImageReferences imageReferences)
		{
			this.nameKey = nameKey;
			switch (nameKey)
			{
			case BoosterKeys.Booster_InGame_Shuffle_Name:
				descriptionKey = BoosterKeys.Booster_InGame_Shuffle_Description;
				img = imageReferences.shuffler;
				break;
			case BoosterKeys.Booster_InGame_Swap_Name:
				descriptionKey = BoosterKeys.Booster_InGame_Swap_Description;
				img = imageReferences.swapper;
				break;
			case BoosterKeys.Booster_InGame_RemoveOne_Name:
				descriptionKey = BoosterKeys.Booster_InGame_RemoveOne_Description;
				img = imageReferences.magicShowel;
				break;
			case BoosterKeys.Booster_InGame_RemoveRow_Name:
				descriptionKey = BoosterKeys.Booster_InGame_RemoveRow_Description;
				img = imageReferences.turboTrimmer;
				break;
			case BoosterKeys.Booster_InGame_RemoveObstacles_Name:
				descriptionKey = BoosterKeys.Booster_InGame_RemoveObstacles_Description;
				img = imageReferences.barrowBash;
				break;
			}
			packagePrice = GlobalPrices.BoosterPrices[nameKey];
		}
	}

	/// <summary>
	/// Maps single-bit codes to boosters: 1 shuffle, 2 swap, 4 remove one, 8 remove row, 16 remove
	/// obstacles. Any other value, such as 3, opens nothing and never attaches onEnd.
	/// </summary>
	public static void OpenBuyBoosterWindow(int boosterToBuy, Action onEnd)
	{
		switch (boosterToBuy)
		{
		case 1:
			OpenBuyBoosterWindow(BoosterKeys.Booster_InGame_Shuffle_Name, onEnd);
			break;
		case 2:
			OpenBuyBoosterWindow(BoosterKeys.Booster_InGame_Swap_Name, onEnd);
			break;
		case 4:
			OpenBuyBoosterWindow(BoosterKeys.Booster_InGame_RemoveOne_Name, onEnd);
			break;
		case 8:
			OpenBuyBoosterWindow(BoosterKeys.Booster_InGame_RemoveRow_Name, onEnd);
			break;
		case 16:
			OpenBuyBoosterWindow(BoosterKeys.Booster_InGame_RemoveObstacles_Name, onEnd);
			break;
		}
	}

	public static void OpenBuyBoosterWindow(BoosterKeys boosterToBuy, Action onEnd)
	{
		// The key is stored before OpenWindow because the window's Start reads it; onEnd is
		// attached only after the purchase window has been opened.
		InGameMenu.Instance.SetMainContentEnabled(false);
		InLevelPurchaseController.boosterToBuy = boosterToBuy;
		WindowsManager.OpenWindow(WindowType.InLevelPurchaseCharms, true, true);
		WindowsManager.AttachOnWindowClosedEvent(onEnd);
	}

	private void Start()
	{
		current = new BoosterData(boosterToBuy, imageReferences);
		// The package count goes before the localized name, so a count of 3 reads "3X " plus the
		// name text; the enum's name serves as the localization key.
		boosterName.text = current.packagePrice.Count + "X " + LocalisationController.getStringForCurrentLanguage(current.nameKey.ToString());
		boosterDescription.text = LocalisationController.getStringForCurrentLanguage(current.descriptionKey.ToString());
		boosterPrice.text = current.packagePrice.Price.ToString();
		// Gold is read once here and is not refreshed while the window stays open.
		accountGold.text = GameStateSaver.current.savedProperties.cloverGold.ToString();
		spriteRenderer.sprite = current.img;
	}

	public void buyBooster()
	{
		// Equal gold is enough: with 40 gold and a price of 40 the purchase succeeds and leaves 0,
		// while 39 takes the Store path.
		if (GameStateSaver.current.savedProperties.cloverGold >= current.packagePrice.Price)
		{
			GameStateSaver.current.savedProperties.cloverGold -= current.packagePrice.Price;
			// Each booster adds the package count to its own saved counter and logs two analytics
			// events: a gold sink for the price and an item source for the count.
			switch (current.nameKey)
			{
			case BoosterKeys.Booster_InGame_Shuffle_Name:
                    GameStateSaver.current.savedProperties.shuffleCount += current.packagePrice.Count;
				GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "cloverGold", current.packagePrice.Price, "cloverGold", "Shuffler_Buy");
				GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", current.packagePrice.Count, "shuffleCount", "Shuffler_Buy");
				break;
			case BoosterKeys.Booster_InGame_Swap_Name:
                    GameStateSaver.current.savedProperties.changeCloversCount += current.packagePrice.Count;
				GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "cloverGold", current.packagePrice.Price, "cloverGold", "Swapper_Buy");
				GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", current.packagePrice.Count, "changeCloversCount", "Swapper_Buy");
				break;
			case BoosterKeys.Booster_InGame_RemoveOne_Name:
                GameStateSaver.current.savedProperties.removeOneCloverCount += current.packagePrice.Count;
				GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "cloverGold", current.packagePrice.Price, "cloverGold", "Shovel_Buy");
				GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", current.packagePrice.Count, "removeOneCloverCount", "Shovel_Buy");
				break;
			case BoosterKeys.Booster_InGame_RemoveRow_Name:
                GameStateSaver.current.savedProperties.removeColorCount += current.packagePrice.Count;
				GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "cloverGold", current.packagePrice.Price, "cloverGold", "Trimmer_Buy");
				GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", current.packagePrice.Count, "removeColorCount", "Trimmer_Buy");
				break;
			case BoosterKeys.Booster_InGame_RemoveObstacles_Name:
                GameStateSaver.current.savedProperties.removeObstaclesCount += current.packagePrice.Count;
				GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Sink, "cloverGold", current.packagePrice.Price, "cloverGold", "Barrow_Buy");
				GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", current.packagePrice.Count, "removeObstaclesCount", "Barrow_Buy");
				break;
			}
			// The new gold and booster counts are saved before the window is closed.
			SaveLoad.Save();
			WindowsManager.CloseWindow(true, true);
		}
		else
		{
			NoMoreGold();
		}
	}

	private void NoMoreGold()
	{
		// Takes the current closed handlers, including onEnd, out of the manager before this
		// window gives way to the Store; the saved copy lets the reopen restore one of them.
		registeredEventHandlers = WindowsManager.GetOnWindowClosedEvents();
		WindowsManager.ClearOnWindowClosedEvents();
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Store initiated:Level:PurchaseCharms");
		// When the Store opens, it is marked as called from this purchase window.
		WindowsManager.AttachOnWindowOpenedEvent(delegate
		{
			StoreController.instance.calledFrom = StoreController.CalledFromLocations.purchaseCharmWindow;
		});
		WindowsManager.CloseThanOpenWindow(WindowType.Store, true, true, true);
		// Attached after the Store has opened, so closing the Store reopens the purchase window
		// for the same booster.
		WindowsManager.AttachOnWindowClosedEvent(reopenWindowOnBuyMoreGoldClosed);
	}

	public static void reopenWindowOnBuyMoreGoldClosed()
	{
		// The first saved handler is cast to Action, so a delegate of another type becomes null
		// here; any later saved handlers are not restored.
		OpenBuyBoosterWindow(boosterToBuy, registeredEventHandlers[0] as Action);
	}
}
