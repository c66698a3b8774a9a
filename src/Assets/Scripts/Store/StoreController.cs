using UnityEngine;

// Content of the store window (WindowType.Store): the gold packs with their prices; calledFrom tells which screen opened it.
public class StoreController : MonoBehaviour
{
    public enum CalledFromLocations
    {
        none,
        purchaseCharmWindow
    }

    public class SpecialOffer
    {
        // Values are the special pack IDs kept on the server (0 is no pack).
        public enum Type
        {
            None,
            StarterPack1,
            StarterPack2,
            StarterPack3
        }
    }

    public static StoreController instance;

    public CalledFromLocations calledFrom;

    public TextMesh smallPackagePrice;
    public TextMesh mediumPackagePrice;
    public TextMesh largePackagePrice;
    public TextMesh smallPackageGold;
    public TextMesh mediumPackageGold;
    public TextMesh largePackageGold;

    void Awake()
    {
        instance = this;
    }

    // The gold packs with their prices: the defaults, then the server's when online.
    void Start()
    {
        ShowPrices();
        ConnectionChecker.instance.InvokeCheckInternetConnection(() =>
        {
            ParseBridge.Instance.GetPrices(pricesSet =>
            {
                if (pricesSet)
                    DoOnMainThread.ExecuteOnMainThread.Enqueue(ShowPrices);
            });
        }, () => { });
    }

    void ShowPrices()
    {
        smallPackagePrice.text = GlobalPrices.smallPackagePrice;
        mediumPackagePrice.text = GlobalPrices.mediumPackagePrice;
        largePackagePrice.text = GlobalPrices.largePackagePrice;
        smallPackageGold.text = GlobalPrices.smallPackageGoldCount.ToString();
        mediumPackageGold.text = GlobalPrices.mediumPackageGoldCount.ToString();
        largePackageGold.text = GlobalPrices.largePackageGoldCount.ToString();
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }
}
