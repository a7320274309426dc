/*
 * Labels a Text with the coins a pack grants, which is the pack size from CoinShopController times
 * Player.coin_multiplier, refreshed on each enable.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class CoinsToBuyValueScript : MonoBehaviour {
    public enum CoinsVal {lite = 0, large = 1, extralarge = 2};
    public CoinsVal val;
    private Text label;

    private void Awake()
    {
        label = GetComponent<Text>();
    }

    private void OnEnable()
    {
        // Awake runs before the first OnEnable, so label is already set here, and re-enabling
        // picks up a changed multiplier.
        label.text = GetVal();
    }

    private string GetVal()
    {
        int res = 0;
        switch (val)
        {
            case CoinsVal.lite:
                // For example, lite with a multiplier of 3 shows 300.
                res = CoinShopController.coins_lite * Player.coin_multiplier;
                break;
            case CoinsVal.large:
                res = CoinShopController.coins_large * Player.coin_multiplier;
                break;
            case CoinsVal.extralarge:
                res = CoinShopController.coins_extralarge * Player.coin_multiplier;
                break;
        }
        return res.ToString();
    }
}
