/*
 * Builds the coin shop. Each coin pack gets a button that calls BuyCoins with the pack's SKU and a
 * value label tagged with its CoinsVal. A TV button asks a RewardedAdsManager for a rewarded video
 * and carries the reward text.
 */
using FenveFen;
using UnityEngine;
using UnityEngine.UI;

public static partial class World
{
    [Scene(Scenes.CoinShop)]
    static void CoinShop()
    {
        GameObject canvas = Canvas();
        var shop = Add<CoinShopController>(Go("CoinShopController"), "m_Coins", Label("Coins", canvas, "", 800, 480));
        string[] skus = { BillingManager.Products.SKU_COINS_LITE, BillingManager.Products.SKU_COINS_LARGE, BillingManager.Products.SKU_COINS_EXTRALARGE };
        for (int i = 0; i < skus.Length; i++)
        {
            // Index i pairs the i-th SKU with CoinsVal value i, which gives both the button's name
            // and its label's value.
            Button pack = Button(((CoinsToBuyValueScript.CoinsVal)i).ToString(), canvas, shop, "BuyCoins", skus[i], -500 + 500 * i, 100);
            Add<CoinsToBuyValueScript>(Label("Value", pack.gameObject).gameObject, "val", (CoinsToBuyValueScript.CoinsVal)i);
        }
        var ads = Go("RewardedAdsManager").AddComponent<RewardedAdsManager>();
        GameObject reward = Go("Reward", Button("TV", canvas, ads, "ShowRewardedVideo", null, 0, -300).gameObject);
        reward.AddComponent<TextMesh>();
        reward.AddComponent<TvAdsRewardText>();
    }
}
