/*
 * Drives the gem dog store panel. One SellSlot shows the entry of SaleProducts at CurrentSaleID,
 * which is saved in PlayerPrefs and clamped to the last entry. When the slot's exchange succeeds,
 * SlotUsed advances the sale index, pushes the sale date a year ahead and adds to a fill amount
 * that opens further store items. When GemDogManager's daily timer fires, it calls ResetSales and
 * then DrawStore, which rewinds the sale index to 0 and picks a random daily slot. Enabling the
 * panel runs that timer check, redraws the slot, may open the special deals window, and clears the
 * notification flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZenmeNo;
using TMPro;

// GemDog Feature

public class GemDogUI : MonoBehaviour
{
    // private constants ----------
    const string currentsaleidKey = "GEMDOG_CURRENTSALEID";
    const string specialdealKey = "DEALNOTIF";
    const string notifiedKey = "GemDogNotified";
    const string lastSaleKey = "GEMDOGSALES_0";
    const string dailySlotIDKey = "GEMDOG_DAILYSLOTID";
    const string secondslotKey = "GEMDOG_SECONDSLOT";
    const string thirdslotKey = "GEMDOG_THIRDSLOT";
    const string dogstoreitemsKey = "GemDogStoreItems";
    const string gemstorefillamountKey = "GemStoreFillAmount";

    public SellSlot slot;
    public SellSlot[] dailySlots;
    public SellSlot[] fillers;
    public GameObject[] storeItems;
    public Image cashProgressLine;

    public GemDogSaleProducts[] SaleProducts;

    public GameObject SpecialDealsWindow;

    public GameObject gemdogSubscribeBTN;
    public GameObject dailyNotification;

    int CurrentSaleID
    {
        get
        {
            return PlayerPrefs.GetInt(currentsaleidKey);
        }
        set
        {
            // Values past the end are clamped. With 4 products, setting 5 stores 3, so DrawStore
            // keeps showing the last product. Values below the end are stored as given.
            if (value >= SaleProducts.Length)
            {
                PlayerPrefs.SetInt(currentsaleidKey, SaleProducts.Length - 1);
            }
            else
            {
                PlayerPrefs.SetInt(currentsaleidKey, value);
            }
        }
    }

    void Awake()
    {
        // These subscriptions are made in Awake, which runs once, so each handler is added once.
        slot.OnExchanged += SlotUsed; //Set Gem Dog saleInfo + action
        slot.OnNoMoney += OpenGamaStore; // Open Shop

        SetStoreItems();
        DrawStore();
    }

    void CheckSpecialDeals()
    {
        // The deals window opens only when a date has been stored, meaning it is not MinValue, and
        // that date has already passed.
        if (DateEvents.GetDate(specialdealKey) != System.DateTime.MinValue && DateEvents.GetDate(specialdealKey) < UnbiasedTime.Instance.Now())
        {
            SpecialDealsWindow.SetActive(true);
        }
    }

    public void OnEnable()
    {
        // This relies on GemDogManager.instance having been set by that component's Awake.
        GemDogManager.instance.CheckGemDogTimes();
        slot.DrawData();
        CheckSpecialDeals();

        //Safety measure
        dailyNotification.SetActive(false);
        // Storing 0 makes GemDogManager.FixedUpdate hide the notification object on its next step.
        PlayerPrefs.SetInt(notifiedKey, 0);
    }


    public void OpenGamaStore(SellSlot slot)
    {
        CanvasManager.instance.OpenShop();
    }

    public void DrawStore()
    {
        slot.SetData(SaleProducts[CurrentSaleID]);
    }

    void TriggerGemDogStamp(SellSlot slot)
    {
    }

    void SlotUsed(SellSlot slot)
    {
        System.DateTime yearAhead = UnbiasedTime.Instance.Now().AddDays(365);
        DateEvents.UpdateDatePair(lastSaleKey, new System.DateTime(yearAhead.Year, yearAhead.Month, yearAhead.Day, 10, 0, 0));

        TriggerGemDogStamp(slot);

        CurrentSaleID++;

        StoreItemsPlusOne();
        DrawStore();
    }

    public void ResetSales() //From Hours spent not in game
    {
        slot.ResetCostValue();
        DateEvents.UpdateDatePair(lastSaleKey, UnbiasedTime.Instance.Now());

        // Random.Range with ints excludes the upper bound, so the stored ID is between 0 and
        // dailySlots.Length minus 1.
        PlayerPrefs.SetInt(dailySlotIDKey, UnityEngine.Random.Range(0, dailySlots.Length));

        List<int> IDs = new List<int>();
        for (int i = 0; i < fillers.Length; i++)
        {
            IDs.Add(i);
        }


        CurrentSaleID = 0;
    }

    /// <summary>
    /// Positions 0, 2 and 3 read their stored IDs. Any other position, including 1, returns 3.
    /// </summary>
    int GetSaleAtPosition(int Position)
    {
        //0 = Timer Slot
        if (Position == 0)
        {
            return PlayerPrefs.GetInt(dailySlotIDKey);
        }
        else if (Position == 2)
        {
            return PlayerPrefs.GetInt(secondslotKey);
        }
        else if (Position == 3)
        {
            return PlayerPrefs.GetInt(thirdslotKey);
        }

        return 3;
    }

    void SetStoreItems()
    {
        int StoreOpenedItems = PlayerPrefs.GetInt(dogstoreitemsKey);
        for (int i = 0; i < storeItems.Length; i++)
        {
            // The first StoreOpenedItems entries are shown. With no saved count this is 0, so all
            // entries are hidden.
            storeItems[i].SetActive(i < StoreOpenedItems);
        }
    }

    void StoreItemsPlusOne()
    {
        // Each use adds 0.2. Once the total reaches 1 and a hidden item remains, the next item is
        // shown, a coin sound plays, and the fill restarts at 0. When every item is already open,
        // the fill keeps growing past 1 and is saved that way.
        float gemstorefill = PlayerPrefs.GetFloat(gemstorefillamountKey) + 0.2f;
        if (gemstorefill >= 1)
        {
            int storeItemsOpen = PlayerPrefs.GetInt(dogstoreitemsKey);
            if (storeItemsOpen < storeItems.Length)
            {
                gemstorefill = 0;
                storeItems[storeItemsOpen].SetActive(true);
                AudioManager.instance.PlaySound(eSoundClips.monedas);
                storeItemsOpen++;
                PlayerPrefs.SetInt(dogstoreitemsKey, storeItemsOpen);
            }
        }
        PlayerPrefs.SetFloat(gemstorefillamountKey, gemstorefill);
    }
}

[Serializable]
public class GemDogSaleProducts
{
    public int CostValue;
    public eCurrencyType CostType;
    public int ProductValue;
    public eCurrencyType ProductType;
}
