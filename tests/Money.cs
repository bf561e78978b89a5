/*
 * Tests the currency flows from start to finish: shop exchanges, the daily reward slot and its
 * streak, store purchases and ad rewards. Each test starts a fresh game with Game.Start and drives
 * it by clicking named objects. It advances time with Game.Seconds or Engine.RunFrames, then reads
 * balances from Inventory and saved values from PlayerPrefs and DateEvents. Game.Restart between
 * steps checks that balances survive into a new session.
 */
using System;
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityStandIn;
using Xunit;

public class Money
{
    [Fact]
    public void ExchangesMoveCoinsAndGemsAndBalancesSurviveARestart()
    {
        Game.Start();
        // Traced rates: one gem becomes 300 coins (800 to 1100), 500 coins buy one gem (1100 to
        // 600), and TransformGems turns that gem back into 300 coins (600 to 900).
        Inventory.AddCoins(800);
        Inventory.AddGem(1);
        CanvasManager.instance.OpenShop();
        Game.Click(Game.Named("GemsToCoins"));
        Assert.Equal((1100, 0), (Inventory.GetCoinCount(), Inventory.GetGemCount()));
        Game.Click(Game.Named("CoinsToGems"));
        Assert.Equal((600, 1), (Inventory.GetCoinCount(), Inventory.GetGemCount()));
        Game.Click(Game.Named("TransformGems"));
        Assert.Equal((900, 0), (Inventory.GetCoinCount(), Inventory.GetGemCount()));

        // The restarts before and after the purchase show that both the exchanged balance and the
        // 500-coin spend (900 to 400) were saved.
        Game.Restart();
        Assert.True(Inventory.PurchaseWithCoins(500));
        Game.Restart();
        Assert.Equal((400, 0), (Inventory.GetCoinCount(), Inventory.GetGemCount()));
    }

    [Fact]
    public void ExchangesWithoutTheCurrencyChangeNothing()
    {
        Game.Start();
        // 499 is one coin short of the 500 a gem costs, and with no gems none of the three buttons
        // has anything to act on.
        Inventory.AddCoins(499);
        CanvasManager.instance.OpenShop();
        foreach (var b in new[] { "GemsToCoins", "CoinsToGems", "TransformGems" }) Game.Click(Game.Named(b));
        Assert.Equal((499, 0), (Inventory.GetCoinCount(), Inventory.GetGemCount()));
    }

    [Fact]
    public void DailyRewardComesBackAtTenAndItsSlotPaysTheStreakThenSells()
    {
        Game.Start();
        var badge = GemDogManager.instance.dailyNotification;
        Game.Seconds(3.1f);
        Assert.Equal(1, GemDogManager.GemDogCount);
        Assert.True(badge.activeSelf);
        // The next reward is due at 10:00 on the following day, whatever the current time is.
        Assert.Equal(DateTime.Today.AddDays(1).AddHours(10), GemDogManager.TriggerTime);
        Assert.Matches(@"^Daily Reward in: +\d+h \d+m$", GemDogManager.instance.TimeLeftLabel.text);

        // Opening the reward screen clears the badge, and the first claim of the streak costs
        // nothing and pays one gem.
        Game.Click(Game.Named("Pearltle"));
        Game.Seconds(0.1f);
        Assert.False(badge.activeSelf);
        var slot = Game.Find<GemDogUI>().slot;
        Assert.Equal(eCurrencyType.free, slot.costType);
        Game.Click(slot);
        Assert.Equal(1, Inventory.GetGemCount());
        // After that claim, day one shows the check mark and day two shows the two-gem sprite.
        Assert.Equal(slot.checkMark, slot.allDailyRewards[0].mainSprite.sprite);
        Assert.Equal(slot.twoGems, slot.allDailyRewards[1].mainSprite.sprite);

        // Once the free claim is used, the same slot becomes a 300-coin sale; clicking it with no
        // coins opens the shop and pays nothing.
        Assert.Equal((eCurrencyType.coin, 300), (slot.costType, slot.costValue));
        Game.Click(slot);
        Assert.True(Game.ShopOpen);
        Assert.Equal(1, Inventory.GetGemCount());
        var items = Game.Find<GemDogUI>().storeItems;
        for (int i = 0; i < 4; i++) // the fifth sale of the day opens a store item
        {
            Assert.False(items[0].activeSelf);
            // Each pass adds exactly the price, so coins return to zero each time and each paid
            // sale adds one gem: 1 + 4 = 5.
            Inventory.AddCoins(slot.costValue);
            Game.Click(slot);
        }
        Assert.Equal((0, 5), (Inventory.GetCoinCount(), Inventory.GetGemCount()));
        Assert.True(items[0].activeSelf);
    }

    [Theory]
    [InlineData(false, 3)]
    [InlineData(true, 2)]
    public void SeventhDayPaysItsWeeksRewardAndStartsALaterWeek(bool firstWeekDone, int gems)
    {
        // With six rewards already counted, the next claim is the seventh. It pays 3 gems in the
        // first week, or 2 once FirstWeekReward is set, and resets the counter to 0 so the new
        // week's first day pays 1.
        Game.Start(beforeGame: () =>
        {
            PlayerPrefs.SetInt("TotalDailyRewards", 6);
            if (firstWeekDone) PlayerPrefs.SetInt("FirstWeekReward", 1);
        });
        Game.Click(Game.Named("Pearltle"));
        Game.Click(Game.Find<GemDogUI>().slot);
        Assert.Equal(gems, Inventory.GetGemCount());
        Assert.Equal(0, PlayerPrefs.GetInt("TotalDailyRewards"));
        Assert.Equal(1, Game.Find<GemDogUI>().slot.GetRewardQuantity(1));
    }

    [Fact]
    public void StoreShowsPricesUnpaidPurchasesGrantNothingPaidOnesGrantGems()
    {
        Game.Start(beforeGame: () => DateEvents.UpdateDatePair("DEALNOTIF", DateTime.Now)); // a deal was announced
        CanvasManager.instance.OpenShop();
        Game.Click(Game.Named("Pearltle"));
        Engine.RunFrames(2);
        var product = Game.Named("Product1").GetComponent<ZenmeNo.StoreProduct>();
        Assert.Equal("$0.99", product.text.text);
        // Clearing the log first means the count below includes only failures from these two
        // clicks.
        UnityEngine.Debug.Lines.Clear();
        Game.Click(product);
        Engine.RunFrames(2);
        var deal = Game.Named("Product4").GetComponent<ZenmeNo.StoreProduct>();
        Game.Click(deal);
        Engine.RunFrames(2);
        Assert.Equal(2, UnityEngine.Debug.Lines.Count(l => l.StartsWith("ZenmeNo OnPurchaseFailed")));
        Assert.Equal(0, Inventory.GetGemCount());
        Assert.False(Game.Named("IAPLoading").activeSelf);

        // PaidForTests makes UnityPurchasing report purchases as paid; the finally resets the
        // static flag even if the click throws, so other tests are unaffected.
        UnityPurchasing.PaidForTests = true;
        try
        {
            Game.Click(product);
            Engine.RunFrames(2);
        }
        finally { UnityPurchasing.PaidForTests = false; }
        // Only the paid click grants gems: Product1 pays 50 and records FirstPurchase.
        Assert.Equal(50, Inventory.GetGemCount());
        Assert.True(PlayerPrefs.HasKey("FirstPurchase"));
    }

    [Fact]
    public void AdsPayCoinsOpenAChestCreditTheOfferwallAndTheGoldenCatComesBack()
    {
        Game.Start();
        Game.Seconds(0.1f);
        var adButton = Game.Named("AdButton");
        Assert.True(adButton.activeSelf);
        Game.Click(adButton);
        Game.Seconds(1.5f);
        // Watching the ad pays 100 coins and moves NEXTREWARDEDAD about an hour ahead, and the
        // button stays hidden until then.
        Assert.Equal(100, Inventory.GetCoinCount());
        Assert.False(adButton.activeSelf);
        Assert.InRange((DateEvents.GetDate("NEXTREWARDEDAD") - DateTime.Now).TotalMinutes, 59, 60);
        // Calling ButtonReward directly with give50Coins adds 50, taking 100 to 150.
        HyperAds.instance.ButtonReward((int)e_TypeOfReward.give50Coins);
        Game.Seconds(1.5f);
        Assert.Equal(150, Inventory.GetCoinCount());

        // Slot 0 holds a chest with item 7 that is still three minutes from opening; activating
        // its ad group and clicking it opens the chest early, which empties the slot and unlocks
        // the item.
        ChestController.SetChest(0, eChestTypes.Normal, 7, DateTime.Now.AddMinutes(3));
        Game.Slot(0).AdGroup.SetActive(true);
        Game.Click(Game.Slot(0));
        Engine.RunFrames(2);
        Assert.Equal(eChestSlotState.Empty, Game.Slot(0).state);
        Assert.True(ItemController.isItemUnlocked(7, 0));

        CanvasManager.instance.OpenShop();
        Game.Click(Game.Named("OfferwallButton"));
        Engine.RunFrames(2);
        Assert.Equal(1, PlayerPrefs.GetInt("offerwallView"));
        Assert.Equal(0, Inventory.GetGemCount());
        PlayerPrefs.SetInt("totalGemsRewarded", 7); // credited by the offerwall
        HyperAds.instance.offerwallSucces.gameObject.SetActive(true);
        // Claim moves the 7 gems recorded in totalGemsRewarded into the inventory and hides the
        // success panel.
        Game.Click(Game.Named("Claim"));
        Assert.Equal(7, Inventory.GetGemCount());
        Assert.False(HyperAds.instance.offerwallSucces.gameObject.activeSelf);

        var cat = Game.Named("GoldenCat");
        // Each pause and resume cycle checks NEXTFLYINGAD. The first leaves it about twelve hours
        // ahead with the cat hidden. The second, after the date is moved into the past, shows the
        // cat.
        Engine.Pause(true); Engine.Pause(false);
        Assert.InRange((DateEvents.GetDate("NEXTFLYINGAD") - DateTime.Now).TotalHours, 11.9, 12);
        Assert.False(cat.activeSelf);
        DateEvents.UpdateDatePair("NEXTFLYINGAD", DateTime.Now.AddMinutes(-1)); // twelve hours later
        Engine.Pause(true); Engine.Pause(false);
        Assert.True(cat.activeSelf);
        // Ten clicks bring the reward count to 140. The cat is still visible at 6.8 seconds and
        // gone by 7.1.
        for (int i = 0; i < 10; i++) Game.Click(cat);
        Assert.Equal(140, Game.Find<FlyingAd>().RewardCount);
        Game.Seconds(6.8f);
        Assert.True(cat.activeSelf);
        Game.Seconds(0.3f);
        Assert.False(cat.activeSelf);
    }

    [Fact]
    public void AdButtonWaitsForItsTimeAndNeverShowsInTheMainTutorial()
    {
        // With the next rewarded ad one minute away the button stays hidden; the second start
        // leaves the tutorial unfinished and checks that the button is also hidden during the main
        // tutorial.
        Game.Start(beforeGame: () => DateEvents.UpdateDatePair("NEXTREWARDEDAD", DateTime.Now.AddMinutes(1)));
        Game.Seconds(0.5f);
        Assert.False(Game.Named("AdButton").activeSelf);
        Game.Start(tutorialDone: false);
        Assert.True(TutorialManager.OnMainTutorial);
        Game.Seconds(0.5f);
        Assert.False(Game.Named("AdButton").activeSelf);
    }
}
