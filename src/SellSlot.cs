/*
 * A store slot that shows a product and its cost and handles taps. SetData copies a
 * GemDogSaleProducts entry, then replaces the product amount with the daily-streak reward.
 * DrawData chooses the sprite, amount and label based on the cost type. A tap on a free slot
 * advances the saved "TotalDailyRewards" streak, grants gems and raises OnExchanged. A tap on a
 * paid slot that is not fiat spends through Inventory, then raises OnExchanged or OnNoMoney. When
 * the streak reaches 7 it resets to 0 and marks the first week done, so later weeks use the
 * smaller reward table.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using TMPro;
using ZenmeNo;

public class SellSlot : MonoBehaviour {

    public int LocalID;

    public Image button, productImage;

    public TextMeshProUGUI CostLabel;

    public Action<SellSlot> OnExchanged;
    public Action<SellSlot> OnNoMoney;

    public string SellKey;

    //----- Data
    [Space(10)]
    public eCurrencyType productType;
    public int productValue;

    public Color DisabledBgColor;
    public Color[] bgColors;

    public Material freeTextMaterial;
    public Material costTextMaterial;

    public eCurrencyType costType;
    public int costValue = 100;

    public Sprite singleGem;
    public Sprite twoGems;
    public Sprite thirdGems;
    public Sprite checkMark;

    public string fiatID = string.Empty;
    public DailyRewardDay[] allDailyRewards;

    private bool isDailyStreakCompleted
    {
        get
        {
            return PlayerPrefs.GetInt("TotalDailyRewards") >= 7;
        }
    }

    public int DailyDay
    {
        get
        {
            return PlayerPrefs.GetInt("TotalDailyRewards");
        }
    }

    private bool FirstWeek
    {
        get
        {
            return !PlayerPrefs.HasKey("FirstWeekReward");
        }
    }

    private int steps = 5;

    /// <summary>
    /// Both tables are indexed by streak day 0 to 6. The first week, before "FirstWeekReward"
    /// exists, pays 2 on day 1 and 3 on day 6 instead of 1 and 2.
    /// </summary>
    private int[] FirstWeekRewards = new int[7] { 1, 2, 1, 1, 1, 1, 3 };
    private int[] WeekRewards = new int[7] { 1, 1, 1, 1, 1, 1, 2 };

    private eSoundClips[] allCoins = new eSoundClips[] { eSoundClips.monedas };

    void Awake()
    {
        DrawData();
    }

    private void OnEnable()
    {
        if (isDailyStreakCompleted)
        {
            // The streak is reset before drawing, so DailyDay stays between 0 and 6 when the
            // reward tables are indexed.
            ResetDailyRewardStreak();
        }
        SetDailyReward(DailyDay);
    }

    private void ResetDailyRewardStreak()
    {
        PlayerPrefs.SetInt("TotalDailyRewards", 0);
        PlayerPrefs.SetInt("FirstWeekReward", 1);
    }

    public void SetData(GemDogSaleProducts SaleProduct)
    {
        costValue = SaleProduct.CostValue;
        costType = SaleProduct.CostType;

        productValue = SaleProduct.ProductValue;
        productType = SaleProduct.ProductType;

        productValue = GetRewardQuantity(DailyDay);

        DrawData();
    }

    /// <summary>
    /// Day must be 0 to 6. For example, day 6 in the first week gives 3, and in later weeks gives
    /// 2.
    /// </summary>
    public int GetRewardQuantity(int Day)
    {
        if (FirstWeek)
            return FirstWeekRewards[Day];

        return WeekRewards[Day];
    }

    public Sprite GetRewardSprite(int Day)
    {
        // Amounts 3 and 4 share the three-gem sprite. Any amount not listed falls back to the
        // single gem.
        switch (GetRewardQuantity(Day))
        {
            case 1: return singleGem;
            case 2: return twoGems;
            case 3: return thirdGems;
            case 4: return thirdGems;
            default: return singleGem;
        }
    }

    /// <summary>
    /// Here value is the number of days already claimed. With value 3, entries 0 to 2 get the check
    /// mark and entries 3 to 6 get their reward sprites.
    /// </summary>
    public void SetDailyReward(int value)
    {
        if (isDailyStreakCompleted)
        {
            ResetDailyRewardStreak();
        }

        for (int i = 0; i < allDailyRewards.Length; i++)
        {
            if (value > i)
            {
                allDailyRewards[i].SetUsed(false, checkMark);
            }
            else
            {
                allDailyRewards[i].SetUsed( true,GetRewardSprite(i));
            }
        }
    }

    public void DrawData()
    {
        // For a free slot, the amount comes from the streak table, the cost becomes 0, and the
        // label shows the localized free text.
        if (costType == eCurrencyType.free)
        {
            productValue = GetRewardQuantity(DailyDay);
            productImage.sprite = GetRewardSprite(DailyDay);

            costValue = 0;
            CostLabel.text = LanguageWizard.GetGameText(Google2u.Game.rowIds.General_Free);
        }
        else if (costType != eCurrencyType.fiat)
        {
            productImage.sprite = singleGem;
            productValue = 1;
            CostLabel.text = Inventory.GetEmojiCode(eCurrencyType.coin) + costValue.ToString("###,###");
            CostLabel.fontSharedMaterial = costTextMaterial;
        }

        // The productType value is used as an index into bgColors, so bgColors needs an entry for
        // each value used.
        button.color = bgColors[(int)productType];
    }

    public void OnTap()
    {
        if(costType != eCurrencyType.fiat)
        {
            if (costType == eCurrencyType.free)
            {
                // The claim is counted before redrawing. On the seventh claim, SetDailyReward
                // resets the streak to 0 and ends the first week.
                int rewardStreak = PlayerPrefs.GetInt("TotalDailyRewards") + 1;
                PlayerPrefs.SetInt("TotalDailyRewards", rewardStreak);
                SetDailyReward(rewardStreak);

                steps = productValue;
                // The full productValue is granted as gems, whatever productType is.
                Inventory.AddGem(steps);

                if (OnExchanged != null)
                    OnExchanged(this);
            }
            else if (Inventory.Spend(costType, costValue))
            {
                CalLReward();

                if (OnExchanged != null)
                    OnExchanged(this);
            }
            else
            {
                if (OnNoMoney != null)
                    OnNoMoney(this);
            }
        }
    }

    public void SetInteractable(bool isInteractable)
    {
        // This only greys the button out. Passing true does not restore its color.
        if (!isInteractable)
        {
            button.color = DisabledBgColor;
        }
    }

    public void CalLReward()
    {
        // The function records productValue in steps, which AddFinalReward uses later, and grants
        // only 1 gem now.
        steps = productValue;
        Inventory.AddGem(1);
    }

    public void AddStepReward()
    {
        switch (productType)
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

        AudioManager.instance.PlaySound(allCoins[UnityEngine.Random.Range(0, allCoins.Length)]);
    }

    /// <summary>
    /// The function pays 1 plus whatever steps has not covered. With productValue 5 and steps 2, it
    /// grants 1 and then 3. When steps equals productValue, the second grant is 0.
    /// </summary>
    public void AddFinalReward()
    {
        switch (productType)
        {
            case eCurrencyType.coin:
                Inventory.AddCoins(1);
                Inventory.AddCoins(productValue - steps);
                break;
            case eCurrencyType.gem:
                Inventory.AddGem(1);
                Inventory.AddGem(productValue - steps);
                break;
            default:
                break;
        }
    }

    public void ResetCostValue()
    {
    }
}
