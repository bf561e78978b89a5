using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class Book
{
    /// <summary>
    /// Re-reads the singleton on each access, so after a test's Game.Start it refers to the current
    /// game's CanvasManager, not one captured earlier.
    /// </summary>
    static CanvasManager cm => CanvasManager.instance;
    /// <summary>
    /// Opens the book from the main UI and then clicks the named bookmark under UpperBookUI, such
    /// as "AxologBookmark".
    /// </summary>
    static void OpenPage(string bookmark) { Game.Click(Game.Go("Canvas/MainUI/LowerButtons/BookButton/RealBookButton")); Game.Click(Game.Go("Canvas/BookMenu/UpperBookUI/" + bookmark)); }

    [Fact]
    public void BookmarksSwitchThePagesAndTheCanvasSwitchesShowAndHideTheirParts()
    {
        // The tutorial key must be written before the game loads, because the game reads it at
        // start.
        Game.Start(beforeGame: Game.BookTutorialDone);
        var alert = Game.Go("Canvas/MainUI/LowerButtons/BookButton/Alert/AlertImage");
        // The book button's alert shows before the book is first opened, and the assertion below
        // checks that opening the book hides it.
        Assert.True(alert.activeSelf);
        Game.Click(Game.Go("Canvas/MainUI/LowerButtons/BookButton/RealBookButton"));
        Assert.True(cm.bookMenu.activeSelf && cm.index.activeSelf);
        Assert.False(cm.mainUI.activeSelf || cm.moneysUI.activeSelf || alert.activeSelf);
        // The Axolog bookmark opens that section's index, not an entry page, and sets the shared
        // header text.
        Game.Click(Game.Go("Canvas/BookMenu/UpperBookUI/AxologBookmark"));
        Assert.True(cm.axolog.activeSelf && cm.axologIndex.activeSelf);
        Assert.False(cm.index.activeSelf || cm.axologPage.activeSelf);
        Assert.Equal("Axolog", cm.header.text);
        Game.Click(Game.Go("Canvas/BookMenu/UpperBookUI/HabitatBookmark"));
        Assert.True(cm.habitatUI.activeSelf);
        Assert.False(cm.axolog.activeSelf);
        Game.Click(Game.Go("Canvas/BookMenu/UpperBookUI/ShopBookmark"));
        Assert.True(cm.shop.activeSelf);
        Assert.False(cm.habitatUI.activeSelf);
        Assert.Equal("Shop", cm.header.text);
        Game.Click(Game.Go("Canvas/BookMenu/CloseBook"));
        Assert.False(cm.bookMenu.activeSelf);
        Assert.True(cm.mainUI.activeSelf && cm.moneysUI.activeSelf);

        // HideMenuEvo(false) hides the upper buttons and the love, party and treasure-hunt
        // buttons; true shows them again.
        cm.HideMenuEvo(false);
        Assert.False(cm.loveButton.gameObject.activeSelf || cm.uppperButtons.activeSelf || cm.partyButton.activeSelf || cm.treasureHuntButton.activeSelf);
        cm.HideMenuEvo(true);
        Assert.True(cm.loveButton.gameObject.activeSelf && cm.uppperButtons.activeSelf && cm.treasureHuntButton.activeSelf);
        // Passing false to MinigameUI switches to the minigame layout, and true switches back.
        cm.MinigameUI(false);
        Assert.True(cm.minigameCanvas.activeSelf);
        Assert.False(cm.LowerButtons.activeSelf || cm.bookButton.activeSelf);
        cm.MinigameUI(true);
        Assert.False(cm.minigameCanvas.activeSelf);
        // With the food menu open and every care button disabled, FeedButton closes the menu and
        // re-enables love and sleep, while the food button stays disabled.
        cm.foodMenu.SetActive(true);
        cm.InteractableButtons(false);
        cm.FeedButton();
        Assert.False(cm.foodMenu.activeSelf || cm.foodButton.interactable);
        Assert.True(cm.loveButton.interactable && cm.sleepButton.interactable);
    }

    [Fact]
    public void TheBackKeyClosesOnePanelAtATimeInItsOrderThenQuits()
    {
        Game.Start(beforeGame: Game.BookTutorialDone);
        // Builds a stack of open layers: the settings page with its cross-promo banners, and three
        // popups on top of the main UI.
        OpenPage("SettingsBookmark");
        Game.Click(Game.Go("Canvas/BookMenu/Settings/MoreGames"));
        var banners = Game.Go("Canvas/BookMenu/Settings/CrossPromoBanners");
        Assert.True(banners.activeSelf);
        cm.gemChestSlotPopup.SetActive(true);
        cm.stickerTutorialPopup.SetActive(true);
        cm.fullchestPoup.SetActive(true);

        // The first Escape closes the banners and settings together and returns to the book index.
        Game.Key(KeyCode.Escape);
        Assert.False(banners.activeSelf || cm.settings.activeSelf);
        Assert.True(cm.index.activeInHierarchy);
        // The second Escape closes the book but leaves the popups open.
        Game.Key(KeyCode.Escape);
        Assert.False(cm.bookMenu.activeSelf);
        Assert.True(cm.mainUI.activeSelf && cm.gemChestSlotPopup.activeSelf);
        // Each further Escape closes exactly one popup, in the order gemChestSlotPopup,
        // stickerTutorialPopup, fullchestPoup, and does not quit.
        foreach (var popup in new[] { cm.gemChestSlotPopup, cm.stickerTutorialPopup, cm.fullchestPoup })
        {
            Game.Key(KeyCode.Escape);
            Assert.False(popup.activeSelf);
            Assert.False(Engine.HasQuit);
        }
        // The app quits only when Escape is pressed with nothing left open.
        Game.Key(KeyCode.Escape);
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void TheAxologListsUnlockedAdultsPageByPageAndShowsTheChosenOne()
    {
        // Seven adult types, enum values 1 to 7, are unlocked before the game loads.
        var unlocked = new[] { 1, 2, 3, 4, 5, 6, 7 }.Select(i => (eAxolType)i).ToArray();
        Game.Start(beforeGame: () => { Game.BookTutorialDone(); foreach (var c in unlocked) ColorDataController.UnlockAdultColor(c); });
        OpenPage("AxologBookmark");
        var loader = cm.axologIndex.GetComponent<AxologLoader>();
        Assert.Equal(unlocked, loader.unlockedAxos.Select(a => a.identifier));
        // The locked list holds the types that were not unlocked, in this order.
        Assert.Equal(new[] { eAxolType.Blue, eAxolType.RANDOM }, loader.lockedAxos.Select(a => a.identifier));
        // The first page has six colour buttons, and all six are filled from the seven unlocked
        // types.
        Assert.All(loader.colorButtons, b => Assert.True(b.interactable));
        Assert.Equal(loader.unlockedAxos[5].head, loader.iconHeads[5].sprite);

        // Seven types at six per page leave one type on page 1, so only its first button is
        // interactable: 7 = 6 + 1.
        Game.Click(Game.Go("Canvas/BookMenu/Axolog/AxologIndex/Next"));
        Assert.Equal(1, loader.PageID);
        Assert.Equal(new[] { true, false, false, false, false, false }, loader.colorButtons.Select(b => b.interactable));
        Assert.Equal(loader.SelectedSprite, Game.Go("Canvas/BookMenu/Axolog/AxologIndex/Dot1").GetComponent<Image>().sprite);
        // Next on the last page wraps to page 0, and Previous on page 0 wraps to the last page.
        Game.Click(Game.Go("Canvas/BookMenu/Axolog/AxologIndex/Next"));
        Assert.Equal(0, loader.PageID);
        Game.Click(Game.Go("Canvas/BookMenu/Axolog/AxologIndex/Previous"));
        Assert.Equal(1, loader.PageID);

        // Button 0 on page 1 is the seventh unlocked entry, which the test expects to be Teal.
        Game.Click(loader.colorButtons[0]);
        var teal = Skinner.instance.GetSpecificAxolotl(eAxolType.Teal);
        Assert.True(cm.axologPage.activeSelf);
        Assert.False(cm.axologIndex.activeSelf);
        // The first four body renderers take head, tail, body and limbs in that order, and
        // gills[1] takes the main gills.
        Assert.Equal(new[] { teal.head, teal.tail, teal.body, teal.limbs }, loader.body.Take(4).Select(r => r.sprite));
        Assert.Equal(teal.mainGills, loader.gills[1].sprite);
        Assert.Equal(teal.emoji, loader.emoji.sprite);
        // Back returns to the index and resets it to page 0.
        Game.Click(Game.Go("Canvas/BookMenu/Axolog/AxologPage/Back"));
        Assert.True(cm.axologIndex.activeSelf);
        Assert.Equal(0, loader.PageID);
    }

    [Fact]
    public void TheItemLogShowsAPageOfItemsAndDescribesAnUnlockedOne()
    {
        // Unlocks items 2 and 20 so that each of two pages holds one unlocked item.
        Game.Start(beforeGame: () => { Game.BookTutorialDone(); ItemController.UnlockItem(2, 0); ItemController.UnlockItem(20, 0); });
        OpenPage("ItemsBookmark");
        var log = ItemLog.instance;
        var slots = log.mainPage.slots;
        // A page holds nine slots, so item IDs map to page * 9 + slot.
        Assert.Equal(9, slots.Length);
        Assert.True(slots[2].button.interactable);
        Assert.Equal(Color.white, slots[2].display.color);
        Assert.Equal("Item_2", slots[2].display.sprite.name);
        // A locked slot is not interactable and is tinted black; an unlocked slot is white and
        // shows its item sprite.
        Assert.False(slots[3].button.interactable);
        Assert.Equal(Color.black, slots[3].display.color);
        // Three page dots are shown, one for each page.
        Assert.Equal(new[] { true, true, true }, Enumerable.Range(0, 3).Select(i => Game.Go("Canvas/BookMenu/ItemsLog/Dot" + i).activeSelf));

        // Clicking a locked slot selects nothing; calling SelectItem on it directly gives an empty
        // description.
        Game.Click(slots[3]);
        Assert.Null(log.selectedRenderer.sprite);
        log.SelectItem(slots[3]);
        Assert.Equal("", log.selectedDescription.text);
        Game.Click(slots[2]);
        Assert.Equal(slots[2].display.sprite, log.selectedRenderer.sprite);
        Assert.Equal("Some colors are missing.", log.selectedDescription.text);

        // Previous from page 0 wraps to the last page, 2, where slot 2 holds item 2 * 9 + 2 = 20.
        Game.Click(Game.Go("Canvas/BookMenu/ItemsLog/Previous"));
        Assert.Equal(2, log.mainPage.PageID);
        Assert.Equal(log.SelectedSprite, Game.Go("Canvas/BookMenu/ItemsLog/Dot2").GetComponent<Image>().sprite);
        Assert.Equal(20, slots[2].itemID);
        Assert.True(slots[2].button.interactable);
        // On the last page slot 5 (item 23) is displayed and slots 6 to 8 are not, so the list
        // ends at item 23.
        Assert.Equal(new[] { true, false, false, false }, slots.Skip(5).Select(s => s.display.enabled));
        Game.Click(Game.Go("Canvas/BookMenu/ItemsLog/Next"));
        Assert.Equal(0, log.mainPage.PageID);
        Assert.Equal(2, slots[2].itemID);
    }

    [Fact]
    public void AReleasedAxolotlTakesTheFirstFreeHabitatSlotAndShowsWhenTheHabitatOpens()
    {
        Game.Start(beforeGame: () => { Game.BookTutorialDone(); Game.Adult(eAxolType.Orange); });
        var ui = cm.habitatUI.GetComponent<HabitatUI>();
        // The release is recorded as soon as it happens: habitat 0, slot 0 stores the orange type
        // as its branch.
        Game.ReleaseAdult();
        Assert.Equal((int)eAxolType.Orange, HabitatController.GetHabitatSlotBranch(0, 0));
        OpenPage("HabitatBookmark");
        var habitat = ui.currentHabitat;
        Assert.Equal(0, habitat.HabitatId);
        // A freshly opened habitat starts with its axolotls fully transparent and without the BFD
        // element; after 2.5 s both have appeared.
        Assert.Equal(0f, habitat.axolots[0].group.alpha);
        Assert.False(ui.HabitatBFD.gameObject.activeSelf);
        Game.Seconds(2.5f);
        Assert.True(ui.HabitatBFD.gameObject.activeSelf);
        Assert.Equal(1f, habitat.axolots[0].group.alpha);
        // One resident puts habitat 0 at level 1, which turns on its Level1 background.
        Assert.Equal(1, habitat.level);
        Assert.True(habitat.BGParent.Find("Level1").gameObject.activeSelf);
        Assert.Equal(Skinner.instance.GetRawAdultMaterial(3, 0).main, habitat.axolots[0].mainRenderer.material);

        // A second release unlocks habitat 1. Clicking the bookmark again reloads the page and
        // waits out the same fade.
        ui.TrySetReleasedAxolotl(5, 0);
        Assert.True(HabitatController.IsHabitatUnlocked(1));
        Game.Click(Game.Go("Canvas/BookMenu/UpperBookUI/HabitatBookmark"));
        Game.Seconds(2.5f);
        Assert.Equal(1, ui.CurrentHabitatID);
        Assert.Equal(1f, ui.currentHabitat.axolots[0].group.alpha);
        // The second slot of habitat 1 is empty and shows its locked sprite.
        Assert.Equal(ui.currentHabitat.axolots[1].LockedSprite, ui.currentHabitat.axolots[1].mainRenderer.sprite);
        // The index circles show each habitat's state: 0 visited but not current, 1 current, 2
        // locked.
        Assert.Equal(new[] { ui.UnusedSprite, ui.CurrentSprite, ui.LockedSprite }, ui.IndexCircles.Select(c => c.sprite));

        // A locked habitat can still be viewed, and it shows the locked icon.
        Game.Click(ui.IndexCircles[2]);
        Assert.Equal(2, ui.currentHabitat.HabitatId);
        Assert.True(ui.lockedIcon.activeSelf);
        // Next wraps from the last habitat to 0, and Previous wraps from 0 back to 2.
        Game.Click(Game.Go("Canvas/BookMenu/HabitatUI/Next"));
        Assert.Equal(0, ui.CurrentHabitatID);
        Assert.False(ui.lockedIcon.activeSelf);
        Game.Click(Game.Go("Canvas/BookMenu/HabitatUI/Previous"));
        Assert.Equal(2, ui.CurrentHabitatID);
        // After a frame only one HabitatObject is left under the node, so switching habitats
        // replaces the shown habitat instead of adding another.
        Game.Frame();
        Assert.Single(ui.habitatNode.GetComponentsInChildren<HabitatObject>());
    }

    [Fact]
    public void WithEveryHabitatSlotFullAReleaseIsNotRecorded()
    {
        Game.Start(beforeGame: () =>
        {
            Game.BookTutorialDone();
            // Fills every slot of habitats 0 to 2 with branch 1 and sub-type 0, leaving no free
            // slot.
            for (int h = 0; h < 3; h++)
                for (int s = 0; s < HabitatController.GetHabitatLength(h); s++) { HabitatController.SetHabitatSlotBranch(h, s, 1); HabitatController.SetHabitatSlotSubType(h, s, 0); }
        });
        var ui = cm.habitatUI.GetComponent<HabitatUI>();
        // With no free slot, the release changes nothing; the last slot of habitat 2 (index 11)
        // still holds branch 1.
        ui.TrySetReleasedAxolotl(4, 0);
        Assert.Equal(1, HabitatController.GetHabitatSlotBranch(2, 11));
        OpenPage("HabitatBookmark");
        Game.Seconds(2.5f);
        // No BFD is shown and the level stays at 0, but the existing residents still fade in.
        Assert.False(ui.HabitatBFD.gameObject.activeSelf);
        Assert.Equal(0, ui.currentHabitat.level);
        Assert.Equal(1f, ui.currentHabitat.axolots[0].group.alpha);
    }

    [Fact]
    public void TheEndScreenShowsTheUnlockedAxolotlsAndTheBackdropForTheirCountOnEveryOpening()
    {
        // With only Teal unlocked, the end screen is expected to show object 7 alone.
        Game.Start(beforeGame: () => { Game.BookTutorialDone(); AxolotlEvolution.SetUnlockedAxolotl(eAxolType.Teal); });
        var end = Game.Go("Canvas/EndGame").GetComponent<LoadEndGame>();
        OpenPage("PathBookmark");
        // Opens the end screen from the path page, checks which axolotl objects and backdrop parts
        // are active, then closes it.
        void Open(int[] shown, bool algae)
        {
            Game.Click(Game.Go("Canvas/BookMenu/SerpentPath/EndGameButton"));
            // Turns the active axolotl objects into their indices, in order.
            Assert.Equal(shown, end.axolotlsObjs.Select((o, k) => o.activeSelf ? k : -1).Where(k => k >= 0));
            Assert.Equal(algae, end.algae.activeSelf);
            Assert.False(end.dirtWater.activeSelf || end.backlight.activeSelf || end.stonesMold.Any(m => m.activeSelf));
            Game.Click(Game.Go("Canvas/EndGame/Close"));
            Assert.False(end.gameObject.activeSelf);
        }
        Open(new[] { 7 }, false);
        // Unlocking Pink adds object 4 and switches the algae backdrop on.
        AxolotlEvolution.SetUnlockedAxolotl(eAxolType.Pink);
        Open(new[] { 4, 7 }, true);
        // A second opening gives the same result, so the screen is rebuilt each time rather than
        // adding to what it showed before.
        Open(new[] { 4, 7 }, true);
    }
}

static partial class Game
{
    /// <summary>
    /// Writes the book tutorial key as done; it must run before the game loads.
    /// </summary>
    public static void BookTutorialDone() => PlayerPrefs.SetString("ALT_BOOK_TUTORIAL_", "DONE");

    /// <summary>The object at a path of names from a root object ("Canvas/BookMenu/Index").</summary>
    public static GameObject Go(string path)
    {
        // The part before the first slash names a root object; the rest is passed to
        // transform.Find as a relative path.
        var i = path.IndexOf('/');
        // First throws if no root object has that name; Find's result is used without a check.
        var root = Engine.AllObjects().First(g => g.transform.parent == null && g.name == (i < 0 ? path : path.Substring(0, i)));
        return i < 0 ? root : root.transform.Find(path.Substring(i + 1)).gameObject;
    }

    public static void Frame() => Engine.Frame();

    /// <summary>
    /// Holds the key for one frame and releases it on the next, so code that checks in either frame
    /// sees the change.
    /// </summary>
    public static void Key(KeyCode key)
    {
        Input.SetKey(key, true); Engine.Frame();
        Input.SetKey(key, false); Engine.Frame();
    }

    /// <summary>
    /// Defaults to a fixed screen point; the button is down for one frame and up on the next.
    /// </summary>
    public static void Tap(float x = 540, float y = 960)
    {
        Input.mousePosition = new Vector3(x, y);
        Input.SetMouseButton(0, true); Engine.Frame();
        Input.SetMouseButton(0, false); Engine.Frame();
    }
}
