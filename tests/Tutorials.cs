/*
 * Drives each tutorial through simulated clicks, taps, drags and elapsed time. Progress is checked
 * three ways: the analytics events recorded as steps play, the UI objects each step switches on or
 * off, and the "DONE" value stored under each tutorial's PlayerPrefs key. Game.Start sets up a
 * game for every test, and its tutorialDone and beforeGame arguments decide which tutorials are
 * still pending. Engine.RunUntil keeps the game running until a condition holds or its bound
 * passes, and the tests assert on its result.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using UnityStandIn;
using Xunit;

public class Tutorials
{
    /// <summary>
    /// True once any recorded analytics event has the step's name as its key, whatever the order or
    /// count.
    /// </summary>
    static bool Played(string step) => Analytics.Events.Any(e => e.Key == step);

    [Fact]
    public void TheFirstTutorialLeadsThroughPettingFeedingCleaningAndHatchingToItsEnd()
    {
        // With tutorialDone false the first tutorial starts on load, so camera dragging and pet
        // input stay disabled until it ends.
        Game.Start(tutorialDone: false);
        var first = FirstTutorial.instance;
        var cm = CanvasManager.instance;
        Assert.True(TutorialManager.OnMainTutorial && first.popUp.activeSelf);
        Assert.False(CameraDrag.instance.enabled || PetBehaviour.instance.enabled);
        // Each Continue completes the current text, waits, then taps past it, so two calls step
        // through two dialog lines.
        Game.Continue(); Game.Continue();
        Assert.True(first.tutorialHand.activeSelf && TutorialManager.instance.loveBubble.activeSelf && cm.loveButton.interactable);

        var pet = PetBehaviour.instance.transform;
        Game.Click(cm.loveButton);
        // Point with true leaves the button held on the pet, and petting runs until FEED_TUTORIAL
        // is logged. The button is released only after that.
        Game.Point(pet.position, true);
        Assert.True(Engine.RunUntil(() => Played("FEED_TUTORIAL"), 8));
        Input.SetMouseButton(0, false);
        // Love is full at 100 by the time the feeding step has started.
        Assert.Equal(100f, LoveBehaviour.loveValue);
        Assert.True(Played("PET_COMPLIMENT") && Played("PET_FINISH") && first.dialog.activeSelf && CameraDrag.Locked);

        Game.Click(cm.foodButton);
        Assert.True(first.foodHand.activeInHierarchy);
        Assert.False(HungerBehaviour.instance.foods[0].activeSelf);
        // Three drags of the food hand onto the pet are what the test uses to reach FEED_WAIT_FILL
        // and the bar step, after which the menu and hand are hidden.
        for (int i = 0; i < 3; i++) Game.Drag(first.foodHand, pet.position);
        Assert.True(Played("FEED_WAIT_FILL") && Played("BAR_TUTORIAL") && first.signalArrow.activeSelf);
        Assert.False(cm.foodMenu.activeSelf || first.foodHand.activeSelf);
        Game.Continue(); Game.Continue();
        Assert.True(first.dirtPassing.activeSelf);
        // 3.6 seconds lets the dirt pass before the shower bubble and the sleep button become
        // available.
        Game.Seconds(3.6f);
        Assert.True(TutorialManager.instance.showerBubble.activeSelf && cm.sleepButton.interactable);

        CleanBehaviour.instance.Trigger();
        Assert.True(first.showerArrow.activeSelf);
        var water = Game.Find<ManageDropParticles>().gameObject;
        // Sends a pointer-down straight to the water object's handlers, so no raycast or real
        // input is involved.
        ExecuteEvents.Execute(water, new PointerEventData(null), ExecuteEvents.pointerDownHandler);
        Assert.True(Engine.RunUntil(() => Played("TURN_OFF_SHOWER"), 8));
        Assert.False(first.showerArrow.activeSelf);

        // Clicking the pet leads to hatching. While the child is shown, the age is BABY and the
        // main, money and activity UI stay hidden until the last Continue.
        Game.Click(pet.gameObject);
        Assert.True(Engine.RunUntil(() => Played("SHOW_CHILD"), 10));
        Assert.Equal(eAxolotlAge.BABY, ExperienceBehaviour.currentAge);
        Assert.False(cm.mainUI.activeSelf || cm.moneysUI.activeSelf || first.activities.activeSelf);
        Game.Continue();
        Assert.Equal("DONE", PlayerPrefs.GetString(TutorialManager.firstTutorialKey));
        // Ending the tutorial leaves 100 coins, while the test that starts with the key set sees
        // 0.
        Assert.Equal(100, Inventory.GetCoinCount());
        Assert.False(TutorialManager.OnMainTutorial);
        Assert.True(cm.mainUI.activeSelf && cm.moneysUI.activeSelf && first.activities.activeSelf && CameraDrag.instance.enabled && PetBehaviour.instance.enabled);
    }

    [Fact]
    public void WithItsKeySetTheFirstTutorialDoesNothing()
    {
        // Without arguments the first tutorial's key is already set, so even direct PlayStep calls
        // must open nothing and log no events.
        Game.Start();
        var first = FirstTutorial.instance;
        Assert.False(TutorialManager.OnMainTutorial || first.popUp.activeSelf);
        first.PlayStep(eTutorialStep.INTRODUCTION);
        first.PlayStep(eTutorialStep.ENDTUTORIAL);
        Assert.False(first.popUp.activeSelf || Played("INTRODUCTION") || Played("ENDTUTORIAL"));
        Assert.Equal(0, Inventory.GetCoinCount());
        Assert.True(CameraDrag.instance.enabled);
    }

    [Fact]
    public void TheChestTutorialRunsThroughAPaidHuntSavesItsKeyAndIsNotPlayedAgain()
    {
        // beforeGame runs before the game loads. It puts a normal chest in slot 0 and stores 50
        // under goodtears for the paid hunt.
        Game.Start(beforeGame: () => { ChestController.SetChest(0, eChestTypes.Normal, 3, System.DateTime.Now); PlayerPrefs.SetInt("goodtears", 50); });
        var chest = ChestTutorial.instance;
        var hunt = TreasureHuntBehaviour.instance;
        Game.Click(hunt.treasureHuntButton);
        Assert.True(chest.popUp.activeSelf && chest.tapHand.activeSelf && TutorialManager.instance.exploreBubble.activeSelf && TutorialManager.instance.chests.activeSelf);
        Assert.False(chest.nextButton.activeSelf);
        // During the tutorial, opening the hunt leaves slot 0 empty even though a chest was set
        // there.
        Assert.False(ChestController.isSlotFilled(0));
        Game.Click(Game.Named("Travel"));
        Assert.False(chest.tapHand.activeSelf);
        Assert.True(Engine.RunUntil(() => hunt.CarriesChest, 10));
        Game.Click(Play.Scenes.pet);
        Assert.True(chest.nextButton.activeSelf && chest.dialogArrow.activeSelf);
        // The key is written only on the final Continue, not when the last dialog appears.
        Assert.False(PlayerPrefs.HasKey(TutorialManager.chestTutorialKey));
        Game.Continue();
        Assert.Equal("DONE", PlayerPrefs.GetString(TutorialManager.chestTutorialKey));
        Assert.False(chest.popUp.activeSelf);
        Assert.True(CanvasManager.instance.loveButton.interactable);

        // The same setup repeated after the tutorial keeps slot 0 filled, so the tutorial's
        // handling no longer runs.
        ChestController.SetChest(0, eChestTypes.Normal, 3, System.DateTime.Now);
        Game.Click(hunt.treasureHuntButton);
        Assert.True(ChestController.isSlotFilled(0));
    }

    [Fact]
    public void TheBookTutorialRunsOnceAfterTheFirstTutorial()
    {
        Game.Start();
        // If Game.Find returns null, the component is taken from the object at the book tutorial
        // path.
        var alt = Game.Find<AltTutorial>() ?? Game.Go("Canvas/BookMenu/BookTutorial").GetComponent<AltTutorial>();
        var upper = Game.Go("Canvas/BookMenu/UpperBookUI");
        Game.Click(Game.Go("Canvas/MainUI/LowerButtons/BookButton/RealBookButton"));
        Assert.True(alt.bookTutorial.activeSelf);
        Assert.False(upper.activeSelf || alt.axolog.activeSelf);
        // Page n shows the English text of row tutorial_book_1 + n and sprite tutorialImages[n].
        // The fourth Next ends the tutorial and saves its key.
        for (int step = 0; step < 4; step++)
        {
            Assert.Equal(Google2u.Game.Instance.Rows[(int)Google2u.Game.rowIds.tutorial_book_1 + step]._EN, alt.tutorialText.text);
            Assert.Equal(alt.tutorialImages[step], alt.iconography.sprite);
            Game.Click(alt.bookTutorial.transform.Find("Next"));
        }
        Assert.Equal("DONE", PlayerPrefs.GetString("ALT_BOOK_TUTORIAL_"));
        Assert.True(upper.activeSelf && alt.axolog.activeSelf);
        Assert.False(alt.bookTutorial.activeSelf);
        // Closing and reopening the book shows that the saved key keeps the tutorial hidden.
        Game.Click(Game.Go("Canvas/BookMenu/CloseBook"));
        Game.Click(Game.Go("Canvas/MainUI/LowerButtons/BookButton/RealBookButton"));
        Assert.False(alt.bookTutorial.activeSelf);
    }

    [Fact]
    public void TheAxologTutorialRevealsItsTextLetterByLetterAndSavesItsKeyInTwoSteps()
    {
        Game.Start(beforeGame: Game.BookTutorialDone);
        Game.Click(Game.Go("Canvas/MainUI/LowerButtons/BookButton/RealBookButton"));
        Game.Click(Game.Go("Canvas/BookMenu/UpperBookUI/AxologBookmark"));
        // One frame passes after opening the axolog before its tutorial instance is read.
        Game.Frame();
        var tutorial = AxologTutorial.instance;
        Game.Click(Game.Go("Canvas/BookMenu/Axolog/AxologIndex/Help"));
        var text = tutorial.animText;
        var full = LanguageWizard.GetGameText(Google2u.Game.rowIds.tutorial_gills);
        Assert.True(tutorial.popUp.activeSelf && text.Arrow.activeSelf);
        // The label holds the whole text from the start. Only maxVisibleCharacters grows as
        // letters appear.
        Assert.Equal(full, text.label.text);
        Game.Seconds(0.1f);
        // After 0.1 s at least one letter but no more than half are visible. For a 40-character
        // text that means 1 to 20.
        Assert.InRange(text.label.maxVisibleCharacters, 1, full.Length / 2);
        Game.Tap();
        Assert.Equal(full.Length, text.label.maxVisibleCharacters);
        // A tap straight after the reveal completes neither closes the popup nor saves the key.
        // Only after a further 0.5 s does a tap do both.
        Game.Tap();
        Assert.True(tutorial.popUp.activeSelf);
        Assert.False(PlayerPrefs.HasKey(TutorialManager.axologTutorialKey));
        Game.Seconds(0.5f);
        Game.Tap();
        Assert.False(tutorial.popUp.activeSelf);
        Assert.Equal("DONE", PlayerPrefs.GetString(TutorialManager.axologTutorialKey));
    }
}

static partial class Game
{
    /// <summary>Taps the tutorial text complete and, half a second later, taps to continue.</summary>
    public static void Continue() { Tap(); Seconds(0.6f); Tap(); }
}
