/*
 * Grants currency of the chosen type for a store button: one unit per AddStepReward call, and the
 * remainder in AddFinalReward.
 */
using UnityEngine;

public class StoreButtonUI : MonoBehaviour
{
    public eCurrencyType type;

    int steps=5;
    public int PurchaseValue=10;

    public void CalLReward()
    {
    }
    
    public void AddStepReward()
    {
        switch (type)
        {
            case eCurrencyType.coin:
                Inventory.AddCoins(1);
                break;
            case eCurrencyType.gem:
                Inventory.AddGem(1);
                break;
            default:
                break;
        }
    }

    public void AddFinalReward()
    {
        // Pays PurchaseValue minus steps; with the defaults 10 and 5 that is 5, and any
        // PurchaseValue of 5 or less pays nothing.
        if (PurchaseValue - steps <= 0)
        {
            return;
        }
        switch (type)
        {
            case eCurrencyType.coin:
                Inventory.AddCoins(PurchaseValue - steps);
                break;
            case eCurrencyType.gem:
                Inventory.AddGem(PurchaseValue - steps);
                break;
            default:
                break;
        }
    }
}
