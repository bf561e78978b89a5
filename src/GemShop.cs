using UnityEngine;

/// <summary>
/// Swaps currencies at fixed rates: 1 gem buys 300 coins and 500 coins buy 1 gem. The credit
/// happens only when the purchase call returns true.
/// </summary>
public class GemShop : MonoBehaviour {

    public void ChangeGemsToCoins()
    {
        if (Inventory.PurchaseWithGems(1))
        {
            Inventory.AddCoins(300);
        }
    }
    public void ChangeCoinsToGems()
    {
        if (Inventory.PurchaseWithCoins(500))
        {
            Inventory.AddGem(1);
        }
    }
}
