/*
 * Starts store purchases for deal buttons through ZenmeNoManager. On success, it maps the
 * purchased product's index to a card index and redraws the cards.
 */
using System.Collections.Generic;
using UnityEngine;
using ZenmeNo;
using UnityEngine.Purchasing;


public class GemDogSpecialDeals : MonoBehaviour
{
    public StoreProduct[] DogDeals;
    /// <summary>
    /// The keys are ZenmeNoManager product indexes 8 to 10, mapped to card indexes 0 to 2. Any
    /// other index throws KeyNotFoundException in SpecialDealSuccess.
    /// </summary>
    Dictionary<int, int> FixedIndexes = new Dictionary<int, int>() { { 8, 0 }, { 9, 1 }, { 10, 2 } };

    void OnEnable()
    {
        DrawCards();
    }

    public void UnlockCard(int ID)
    {
        DrawCards();
    }

    void DrawCards()
    {
        for (int i = 0; i < DogDeals.Length; i++)
        {

        }
    }

    public void TryPurchaseDeal(StoreProduct IapButton)
    {
        // Handlers are added per purchase, once however often it is tapped, and both are removed on
        // success or failure.
        ZenmeNoManager.successCall -= SpecialDealSuccess;
        ZenmeNoManager.failCall -= SpecialDealFailed;
        ZenmeNoManager.successCall += SpecialDealSuccess;
        ZenmeNoManager.failCall += SpecialDealFailed;

        IapButton.BuyProductID();
    }

    void SpecialDealSuccess(Product product)
    {
        ZenmeNoManager.successCall -= SpecialDealSuccess;
        ZenmeNoManager.failCall -= SpecialDealFailed;

        // The success path depends on both handlers being removed first, so a later purchase
        // started elsewhere does not reach this component.
        int iapID = ZenmeNoManager.GetIndexWithID(product);
        UnlockCard(FixedIndexes[iapID]);
    }

    void TriggerGemsReward(int value)
    {
        Inventory.AddGem(value);
    }

    void TriggerCoinsReward(int value)
    {
        Inventory.AddCoins(value);
    }

    void SpecialDealFailed(Product product)
    {
        ZenmeNoManager.successCall -= SpecialDealSuccess;
        ZenmeNoManager.failCall -= SpecialDealFailed;
    }
}
