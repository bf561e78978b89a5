/*
 * Drives the chest and treasure-hunt features end to end through the game's own UI. A trip or hunt
 * brings a chest that the pet carries, and tapping the pet either stores it in a slot or shows the
 * BFD reveal. Slots move between Empty, Locked, Brewing and Ready as their stored open date passes
 * or as gems or coins are paid. Each test starts a fresh game with Game.Start and reads state from
 * static controllers and PlayerPrefs, so ChestController.SetChest moves a slot's open date instead
 * of waiting for it.
 */
using System;
using Play;
using UnityEngine;
using UnityStandIn;
using Xunit;

public class Chests
{
    [Fact]
    public void TripBringsAChestThatBrewsThenOpensIntoTheBfd()
    {
        Game.Start();
        var slot = Game.Slot(0);
        Assert.Equal(eChestSlotState.Empty, slot.state);
        // A fresh game has slot 0 open and slot 1 locked, so the chest from the trip can only go
        // to slot 0.
        Assert.Equal(eChestSlotState.Locked, Game.Slot(1).state);
        Game.Click(Game.Named("TravelButton"));
        Assert.True(TravelBehaviour.instance.isTraveling);
        // The trip is given up to ten simulated seconds before the pet carries a chest.
        Assert.True(Engine.RunUntil(() => TravelBehaviour.instance.CarriesChest, 10));
        Assert.True(Scenes.pet.GetComponent<PetBehaviour>().Chest.gameObject.activeSelf);

        Game.Click(Scenes.pet);
        Assert.True(Engine.RunUntil(() => slot.state == eChestSlotState.Brewing, 3));
        Assert.False(TravelBehaviour.instance.isTraveling);
        Assert.False(Scenes.pet.GetComponent<PetBehaviour>().Chest.gameObject.activeSelf);
        // The open date lands 55 to 60 seconds ahead, so a normal chest brews for about a minute;
        // 1.1 s later the label reads 59s or 60s.
        Assert.InRange((ChestController.GetChestOpenDate(0) - DateTime.Now).TotalSeconds, 55, 60);
        Game.Seconds(1.1f);
        Assert.Matches(@"^(59|60)s$", slot.TimerLabel.text);

        // The minute passes (the slot is drawn again with the chest's time gone by).
        int item = ChestController.GetChestItem(0);
        // Rewriting the same item with an open date one second in the past makes the slot Ready at
        // once, with no minute of waiting.
        ChestController.SetChest(0, eChestTypes.Normal, item, DateTime.Now.AddSeconds(-1));
        Assert.Equal(eChestSlotState.Ready, slot.state);
        Assert.False(slot.TimerLabel.gameObject.activeSelf);
        // Opening a ready slot shows the BFD reveal, unlocks the item for index 0 and empties the
        // slot.
        Game.Click(slot);
        Assert.True(CanvasManager.instance.BfdChest.gameObject.activeSelf);
        Assert.True(ItemController.isItemUnlocked(item, 0));
        Assert.Equal(eChestSlotState.Empty, slot.state);

        // A chest that turns ready while shown, opened, then the next one brews with the ad offered.
        ChestController.SetChest(0, eChestTypes.Normal, item, DateTime.Now.AddSeconds(0.2));
        // An open date 0.2 s ahead must switch the shown slot to its ready group within the 60 s
        // allowed.
        Assert.True(Engine.RunUntil(() => slot.ReadyGroup.activeSelf, 60));
        Game.Click(slot);
        // Seeding Unity's random generator makes any random draw made while the next chest is set
        // repeatable, so the ad group is expected on every run.
        UnityEngine.Random.InitState(1);
        ChestController.SetChest(0, eChestTypes.Normal, item, DateTime.Now.AddMinutes(1));
        Assert.True(slot.AdGroup.activeSelf);
        Assert.False(slot.ReadyGroup.activeSelf);
    }

    [Fact]
    public void LockedSlotHoldingAnItemStaysLockedUntilBoughtWithGems()
    {
        Game.Start();
        // Slot 1 gets a past open date but stays Locked and non-empty, so GetFreeChestSlot must
        // pass over it and return slot 0.
        ChestController.SetChest(1, eChestTypes.Normal, 3, DateTime.Now.AddSeconds(-1));
        var slot = Game.Slot(1);
        Assert.Equal(eChestSlotState.Locked, slot.state);
        Assert.False(slot.isEmpty);
        Assert.Same(Game.Slot(0), ChestController.GetFreeChestSlot());

        var purchaser = CanvasManager.instance.gemChestSlotPopup;
        // With no gems the confirm leads to the shop, closes the purchase pop-up and leaves the
        // slot locked.
        Game.Click(slot);
        Assert.True(purchaser.activeSelf);
        Assert.False(CanvasManager.instance.BfdChest.gameObject.activeSelf);
        Game.Click(Game.Named("Confirm"));
        Assert.True(Game.ShopOpen);
        Assert.False(purchaser.activeSelf);
        Assert.Equal(eChestSlotState.Locked, slot.state);

        // After six gems are added, the same confirm takes the slot straight to Ready because its
        // date is past, and the gem count ends at one.
        Inventory.AddGem(6);
        Game.Click(slot);
        Game.Click(Game.Named("Confirm"));
        Assert.Equal(eChestSlotState.Ready, slot.state);
        Assert.Equal(1, Inventory.GetGemCount());
    }

    [Fact]
    public void BrewingChestOpensForAHundredCoinsElseTheShopOpens()
    {
        Game.Start();
        ChestController.SetChest(0, eChestTypes.Normal, 5, DateTime.Now.AddMinutes(3));
        var slot = Game.Slot(0);
        Game.Seconds(0.1f);
        slot.AdGroup.SetActive(false); // the slot offers the coins
        Inventory.AddCoins(99);
        // With AdGroup hidden, the click pays in coins; 99 is one short of the hundred, so the
        // shop opens and nothing is charged.
        Game.Click(slot);
        Assert.True(Game.ShopOpen);
        Assert.Equal(eChestSlotState.Brewing, slot.state);
        Assert.Equal(99, Inventory.GetCoinCount());

        // The hundredth coin makes the same click spend all 100, open the chest at once and unlock
        // item 5.
        Inventory.AddCoins(1);
        Game.Click(slot);
        Assert.Equal(0, Inventory.GetCoinCount());
        Assert.Equal(eChestSlotState.Empty, slot.state);
        Assert.True(ItemController.isItemUnlocked(5, 0));
    }

    [Fact]
    public void TripWithEverySlotFullDoesNotStartAndThePopUpOpensTheFirstReadySlot()
    {
        Game.Start();
        // Slots 1 and 2 are unlocked and all three are filled, two ready and one brewing, so no
        // slot is free and the travel button does nothing.
        ChestController.UnlockChest(1);
        ChestController.UnlockChest(2);
        ChestController.SetChest(0, eChestTypes.Normal, 1, DateTime.Now.AddSeconds(-1));
        ChestController.SetChest(1, eChestTypes.Normal, 2, DateTime.Now.AddSeconds(-1));
        ChestController.SetChest(2, eChestTypes.Normal, 4, DateTime.Now.AddMinutes(5));
        Game.Click(Game.Named("TravelButton"));
        Assert.False(TravelBehaviour.instance.isTraveling);

        Game.Click(Game.Named("ChestsButton"));
        var popUp = Game.Find<PopUpChest>();
        Assert.True(popUp.OpenButton.gameObject.activeSelf);
        Assert.False(popUp.TriggerButton.gameObject.activeSelf);
        Assert.False(popUp.UnlockButton.interactable);
        // Open takes the first ready slot only: slot 0 empties and unlocks item 1, while slot 1
        // stays Ready with item 2 locked. Slot 0 being free again lets the trip start.
        Game.Click(popUp.OpenButton);
        Assert.False(popUp.gameObject.activeSelf);
        Assert.Equal(eChestSlotState.Empty, Game.Slot(0).state);
        Assert.Equal(eChestSlotState.Ready, Game.Slot(1).state);
        Assert.True(ItemController.isItemUnlocked(1, 0) && !ItemController.isItemUnlocked(2, 0));
        Game.Click(Game.Named("TravelButton"));
        Assert.True(TravelBehaviour.instance.isTraveling);
    }
}

public class TreasureHunt
{
    [Fact]
    public void HuntBringsAChestWhoseItemTheWorldReveals()
    {
        Game.Start();
        // The hunt spends all 50 coins and hides the main UI while the pet travels to the treasure
        // cove.
        Inventory.AddCoins(50);
        var hunt = TreasureHuntBehaviour.instance;
        Game.Click(hunt.treasureHuntButton);
        Assert.True(hunt.buttonAnimator.GetBool("Enter"));
        Game.Click(Game.Named("Travel"));
        Assert.Equal(0, Inventory.GetCoinCount());
        Assert.False(CanvasManager.instance.mainUI.activeSelf);
        Assert.True(Engine.RunUntil(() => hunt.CarriesChest, 10));
        Assert.True(hunt.treasureCove.activeSelf);

        Game.Click(Scenes.pet);
        var bfd = CanvasManager.instance.BfdChest;
        Assert.True(bfd.gameObject.activeSelf);
        // The hunt's item index is kept in LastItemID, and the BFD text must match column 1 of
        // that row in the Treasures table.
        int item = PlayerPrefs.GetInt("LastItemID");
        Assert.True(ItemController.isItemUnlocked(item, 0));
        Assert.Equal(Google2u.Treasures.Instance.Rows[item].GetStringDataByIndex(1), bfd.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);

        Game.Click(Game.Named("Collect"));
        Game.Seconds(2f);
        Assert.Equal(112, Inventory.GetCoinCount()); // 100 the first time, and 12 single coins
        // The world item is hidden while the BFD is up and appears 1.2 s after it closes; by then
        // LastItemID is back to -1 and the go-back button shows.
        Game.Click(bfd.transform.Find("Exit"));
        Assert.False(bfd.gameObject.activeSelf);
        var items = Game.Find<WorldItemsManager>();
        Assert.False(items.items[item].activeSelf);
        Game.Seconds(1.2f);
        Assert.True(items.items[item].activeSelf);
        Assert.Equal(-1, PlayerPrefs.GetInt("LastItemID"));
        Assert.True(items.goBackUI.activeSelf);
        Game.Click(items.goBackUI);
        Assert.True(CanvasManager.instance.mainUI.activeSelf);
    }

    [Fact]
    public void AfterTheFirstChestRewardALaterOnePaysTenToFourteen()
    {
        // Setting Tutorial_Coins skips the first-time 100-coin payout, so collecting from
        // TriggerBFD(2) lands between 22 and 26 coins.
        Game.Start(beforeGame: () => PlayerPrefs.SetInt("Tutorial_Coins", 1));
        CanvasManager.instance.BfdChest.TriggerBFD(2);
        Game.Click(Game.Named("Collect"));
        Game.Seconds(2f);
        Assert.InRange(Inventory.GetCoinCount(), 22, 26);
    }

    [Fact]
    public void HuntAndPartyWithoutTheCoinsOpenTheShop()
    {
        Game.Start();
        // 49 coins are one short of the hunt's 50 and of the party's 100, so both open the shop,
        // neither starts, and nothing is charged.
        Inventory.AddCoins(49);
        TreasureHuntBehaviour.instance.Travel();
        Assert.True(Game.ShopOpen);
        Assert.False(TreasureHuntBehaviour.instance.isTraveling);
        CanvasManager.instance.CloseBook(false);
        PartyEnable.instance.StartParty();
        Assert.True(Game.ShopOpen);
        Assert.True(CanvasManager.instance.mainUI.activeSelf);
        Assert.Equal(49, Inventory.GetCoinCount());
    }
}
