/*
 * Keeps the on-screen coin count in step with Player.instance.coins and grants purchased coin
 * packs. Awake registers the singleton and draws the starting balance. Each write through coins
 * stores the value on Player, then pulses and rewrites the label. BuyCoins hands the SKU to the
 * billing manager and, when the purchase succeeds, maps it to one of three pack sizes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CoinShopController : MonoBehaviour {
	#region Static
	public static CoinShopController instance;
	public const int coins_lite = 100;
	public const int coins_large = 200;
	public const int coins_extralarge = 600;
	#endregion

	#region Inspector
	[SerializeField] Text m_Coins;
	#endregion

	#region Envelope
	public int coins {
		set {
			Player.instance.coins = value;
			if(m_Coins != null) {
				// Scales the label up to 1.5 over 0.2 s and back to 1 over 0.1 s, a pulse on each
				// change.
				m_Coins.transform.DOScale(1.5F, 0.2F).OnComplete(()=>{m_Coins.transform.DOScale(1F, 0.1F);});
				m_Coins.text = value.ToString();
			}
		}

		get {
			return Player.instance.coins;
		}
	}
	#endregion

	#region Methods
	public void AddCoins(int val) {
		// Amounts are multiplied here: the 100-coin pack with a multiplier of 2 adds 200, the same
		// product CoinsToBuyValueScript displays.
		coins += val * Player.coin_multiplier;
	}
	#endregion

	#region Monobehaviour
	void Awake() {
		instance = this;
		m_Coins.text = Player.instance.coins.ToString();
	}
    #endregion

    public void BuyCoins(string SKU)
    {
        FenveFen.BillingManager.Instance.Purchase(SKU, bought =>
        {
            if (!bought)
                return;
            // An SKU that matches none of the three products adds nothing.
            if (SKU == FenveFen.BillingManager.Products.SKU_COINS_LITE)
                AddCoins(coins_lite);
            else if (SKU == FenveFen.BillingManager.Products.SKU_COINS_LARGE)
                AddCoins(coins_large);
            else if (SKU == FenveFen.BillingManager.Products.SKU_COINS_EXTRALARGE)
                AddCoins(coins_extralarge);
        });
    }


	void Test()
	{
		m_Coins.transform.DOScale(1F, 0.1F);
	}
}
