using UnityEngine;

// The special offer shown after levels (AdWindowController on "Controller"): the starter pack's picture, contents and price,
// and its "BuyButton"; the window frame plays "buyButtonPressed" before the pack is bought.
public static partial class WindowPrefabs
{
    public static GameObject AdsWindow(Window window)
    {
        window.Size = WindowSize.Tall;
        GameObject go = new GameObject("AdsWindow");
        Transform inline = Prefabs.Child("Inline", go.transform).transform;
        GameObject controller = Prefabs.Child("Controller", go.transform);
        AdWindowController offer = controller.AddComponent<AdWindowController>();
        offer.starterPack1Image = Resources.Load<Sprite>("SpecialOffer/StarterPack1");
        offer.starterPack2Image = Resources.Load<Sprite>("SpecialOffer/StarterPack2");
        offer.starterPack3Image = Resources.Load<Sprite>("SpecialOffer/StarterPack3");
        offer.adImage = Prefabs.Child("AdImage", inline, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        offer.adDescription = StoreText(inline, "AdDescription");
        offer.specialOfferPrice = StoreText(inline, "SpecialOfferPrice");
        GameObject buy = Prefabs.Child("BuyButton", controller.transform);
        Prefabs.Animated(buy, "buyButtonPressed");
        Prefabs.Button(buy, offer.buyButtonClicked);
        return go;
    }
}
