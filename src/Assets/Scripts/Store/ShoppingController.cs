using System;
using System.Collections.Generic;
using UnityEngine;

// In-app purchases (the "ShoppingController" object, kept over scenes). A purchase asked for here is granted
// when the billing service reports it paid (PurchaseSucceeded) and dropped when it reports a failure.
public class ShoppingController : MonoBehaviour
{
    public static ShoppingController Instance;

    public const string BeginnersBountyPackSKU = "starter_pack_1";
    public const string SwineysSecretStashSKU = "starter_pack_2";
    public const string TwitcheysSpecialPackSKU = "starter_pack_3";
    public const string SuperSpinsPackSKU = "super_spins_pack";

    private Dictionary<string, Dictionary<string, int>> pendingPurchases = new Dictionary<string, Dictionary<string, int>>();

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void BuyBeginnersBountyPack()
    {
        Buy(BeginnersBountyPackSKU, GlobalPrices.starterPackLevel_1_count);
    }

    public void BuySwineysSecretStash()
    {
        Buy(SwineysSecretStashSKU, GlobalPrices.starterPackLevel_2_count);
    }

    public void BuyTwitcheysSpecialPack()
    {
        Buy(TwitcheysSpecialPackSKU, GlobalPrices.starterPackLevel_3_count);
    }

    public void BuySuperSpinsPack()
    {
        Buy(SuperSpinsPackSKU, new Dictionary<string, int> { { "superSpinCount", GlobalPrices.superSpinsPackage_count } });
    }

    private void Buy(string sku, Dictionary<string, int> contents)
    {
        Dbg.Log("Purchase asked for: " + sku);
        pendingPurchases[sku] = contents;
    }

    public void PurchaseSucceeded(string sku)
    {
        Dictionary<string, int> contents;
        if (!pendingPurchases.TryGetValue(sku, out contents))
            return;
        pendingPurchases.Remove(sku);

        SavedGamesProperties properties = GameStateSaver.current.savedProperties;
        foreach (var item in contents)
        {
            switch (item.Key)
            {
                case "cloverGold": properties.cloverGold += item.Value; break;
                case "superSpinCount": properties.superSpinCount += item.Value; break;
                case "changeCloversCount": properties.changeCloversCount += item.Value; break;
                case "removeOneCloverCount": properties.removeOneCloverCount += item.Value; break;
                case "clowneyCount": properties.clowneyCount += item.Value; break;
                case "unlimitedLives":
                    properties.unlimitedLivesStart = DateTime.Now;
                    properties.unlimitedLivesDuration = item.Value;
                    break;
            }
            GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, item.Key, item.Value, item.Key, sku);
        }
        properties.OnPropertyChanged("superSpinCount");
        SaveLoad.Save();
        Dbg.Log("Purchase done: " + sku);
    }

    public void PurchaseFailed(string sku, string error)
    {
        pendingPurchases.Remove(sku);
        Dbg.Log("Purchase failed: " + sku + " " + error);
    }
}
