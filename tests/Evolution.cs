/*
 * Checks the pet's growth cycle through taps, buttons and simulated time. Taps add experience
 * until the tenth tap of a stage evolves the pet. An adult is released onto the serpent path for a
 * reward and a new egg, and the egg gacha and colour brush spend coins. Stage, experience and
 * colours live in static state (ExperienceBehaviour, AxolotlEvolution, ColorDataController), which
 * beforeGame can set before the scene loads. The partial Game class adds Adult, ReleaseAdult and
 * TapPet, and tests pair them with Game.Seconds so animations and coroutines finish before
 * asserting.
 */
using System.Linq;
using Play;
using UnityEngine;
using UnityStandIn;
using Xunit;

public class Evolution
{
    /// <summary>
    /// Shortcuts to the live experience component and the static current age, read fresh on each
    /// access.
    /// </summary>
    static ExperienceBehaviour Evo => ExperienceBehaviour.instance;
    static eAxolotlAge Age => ExperienceBehaviour.currentAge;

    [Fact]
    public void TenTapsOnTheEggHatchIt()
    {
        Game.Start();
        Game.TapPet(9);
        // Each tap adds 0.5 experience: nine taps give 4.5 and light the ninth step, index 8,
        // while its dark copy stays hidden.
        Assert.Equal(4.5f, ExperienceBehaviour.experienceValue);
        Assert.True(Evo.evolutionSteps[8].activeSelf);
        Assert.False(Evo.evolutionStepsDark[8].activeSelf);
        Game.Seconds(3);
        // Three seconds of waiting do not hatch the egg; only the tenth tap changes the stage.
        Assert.Equal(eAxolotlAge.EGG, Age);
        Game.TapPet(1);
        Game.Seconds(0.2f);
        // The tenth tap shows the BFD within 0.2 s. About 2.5 s later the age is BABY, prefab 1 is
        // shown and the love button is usable.
        Assert.True(Evo.BFD.activeSelf);
        Game.Seconds(2.5f);
        Assert.Equal(eAxolotlAge.BABY, Age);
        Assert.True(Evo.axolotlPrefabs[1].activeSelf);
        Assert.True(CanvasManager.instance.loveButton.interactable);

        // The BFD screen's intro fades the UI out; a tap then plays its exit, which brings the UI
        // back and closes the screen.
        var hid = Evo.BFD.GetComponent<HidCanvas>();
        // After 3.5 s of the intro the canvas alpha is 0 to three decimals; the click plus 2 s of
        // exit bring it back to 1.
        Game.Seconds(3.5f);
        Assert.Equal(0, hid.canvas.alpha, 3);
        Game.Click(Evo.BFD);
        Game.Seconds(2);
        Assert.Equal(1, hid.canvas.alpha, 3);
        Assert.False(Evo.BFD.activeSelf);
    }

    [Fact]
    public void TheEvolveButtonGrowsAChildIntoAnAdultOnTheTenthTapOnly()
    {
        // Starting as a child with 40 experience fills the bar to 1 and enables the evolve button.
        Game.Start(beforeGame: () => { AxolotlEvolution.SetAge(eAxolotlAge.CHILD); AxolotlEvolution.SetExp(40); });
        var cm = CanvasManager.instance;
        Assert.True(Evo.evolutionButton.interactable);
        Assert.Equal(1, Evo.evoBarFill.fillAmount);
        var pet = PetBehaviour.instance;
        // The pet is moved away to check that the evolve button walks it back to CenterPosition
        // within a second.
        pet.transform.position = new Vector3(5, 2, 0);
        Game.Click(Evo.evolutionButton);
        Game.Seconds(1);
        Assert.Equal(pet.CenterPosition.position, pet.transform.position);
        // Nine taps in this stage still leave a child; the next three include the tenth, which
        // makes it an adult.
        Game.TapPet(9);
        Game.Seconds(3);
        Assert.Equal(eAxolotlAge.CHILD, Age);
        Game.TapPet(3);
        Game.Seconds(3);
        Assert.Equal(eAxolotlAge.ADULT, Age);
        // Adulthood unlocks the adult colour for the current identifier, opens the book at the
        // Axolog and empties the bar.
        Assert.True(ColorDataController.IsAdultColorUnlocked(AxolotlEvolution.GetAxolotlIdentifier()));
        Assert.True(cm.bookMenu.activeSelf);
        Assert.True(cm.axolog.activeSelf);
        Assert.Equal(0, Evo.evoBarFill.fillAmount);
    }

    [Fact]
    public void AnAdultIsReleasedOntoTheSerpentPathAndANewEggFollows()
    {
        // Adult sets age ADULT, 55 experience and the colour, so the evolve button leads straight
        // to release.
        Game.Start(beforeGame: () => Game.Adult(eAxolType.Pink));
        Game.ReleaseAdult();
        var cm = CanvasManager.instance;
        var path = cm.snakePath;
        // Release records one path entry and stores the colour's int under slot 0's key. It pays
        // the scene's first reward of 100 coins and restarts as an egg with zero experience and
        // hunger.
        Assert.Equal(1, SerpentPath.GetTotalPath());
        Assert.Equal((int)eAxolType.Pink, PlayerPrefs.GetInt("SERPENTPATH_COLORA_0"));
        Assert.Equal(100, Inventory.GetCoinCount());
        Assert.True(path.NewItemScreen.gameObject.activeInHierarchy);
        Assert.Equal(eAxolotlAge.EGG, Age);
        Assert.Equal(0, ExperienceBehaviour.experienceValue);
        Assert.Equal(0, HungerBehaviour.hungerValue);
        Assert.True(Evo.axolotlPrefabs[0].activeSelf);
        Assert.Contains(AxolotlEvolution.GetAxolotlIdentifier(), ColorDataController.UnlockedColors);

        // Leaving the path opens the gacha with the main UI and lower buttons hidden; keeping the
        // egg and waiting 0.6 s restore them and the book button.
        Game.Click(path.exitButton);
        Assert.False(Evo.releaseObj.activeSelf);
        var gacha = Game.Find<GashaponManager>();
        Assert.False(cm.mainUI.activeSelf || cm.LowerButtons.activeSelf);
        Game.Click(gacha.button);
        Game.Click(gacha.transform.Find("Keep"));
        Game.Seconds(0.6f);
        Assert.False(gacha.gameObject.activeSelf);
        Assert.True(cm.LowerButtons.activeSelf && cm.bookButton.activeSelf && cm.mainUI.activeSelf);
    }

    [Theory]
    [InlineData(SerpentPath.eSerpentReward.Decoration)]
    [InlineData(SerpentPath.eSerpentReward.Gem)]
    public void EachSerpentRewardIsPaid(SerpentPath.eSerpentReward type)
    {
        Game.Start(beforeGame: () => Game.Adult(eAxolType.Blue));
        // Reward 0 is replaced so that its normalValue of 2 is what gets paid: decoration 2 is
        // unlocked and shown, or 2 gems are added. No coins are paid in either case.
        CanvasManager.instance.snakePath.rewards[0] = new SerpentRewardPair { type = type, normalValue = 2, randomValues = new int[0] };
        Game.ReleaseAdult();
        Assert.Equal(1, SerpentPath.GetTotalPath());
        Assert.Equal(type == SerpentPath.eSerpentReward.Decoration, HabitatItemController.instance.IsUnlocked(2));
        Assert.Equal(type == SerpentPath.eSerpentReward.Decoration, HabitatItemController.instance.items[2].gameObject.activeSelf);
        Assert.Equal(0, Inventory.GetCoinCount());
        Assert.Equal(type == SerpentPath.eSerpentReward.Gem ? 2 : 0, Inventory.GetGemCount());
    }

    [Fact]
    public void ADecorationDrawnAtRandomIsTheOneShownAndUnlocked()
    {
        Game.Start(beforeGame: () => Game.Adult(eAxolType.Blue));
        var path = CanvasManager.instance.snakePath;
        // With four candidate decorations and seed 1 the test does not fix which one is drawn; it
        // checks that the only active items are those whose sprite matches the new-item screen.
        path.rewards[0] = new SerpentRewardPair { type = SerpentPath.eSerpentReward.Decoration, randomValues = new[] { 0, 1, 2, 3 } };
        Random.InitState(1);
        Game.ReleaseAdult();
        var items = HabitatItemController.instance.items;
        Assert.Equal(items.Where(i => i.mRenderer.sprite == path.NewItemScreen.itemDisplay.sprite), items.Where(i => i.gameObject.activeSelf));
    }

    [Fact]
    public void TheEggGachaShufflesShowsTheEggAndRetriesOnlyForCoins()
    {
        // goodtears starts at 60 and experience at 3. One retry leaves 10 coins and zero
        // experience, so it costs 50; a second retry with 10 coins changes neither value and fires
        // no second Retry trigger.
        Game.Start(beforeGame: () => { PlayerPrefs.SetInt("goodtears", 60); AxolotlEvolution.SetExp(3); });
        var cm = CanvasManager.instance;
        var gacha = Scenes.canvas.GetComponentInChildren<GashaponManager>(true);
        // The gacha is activated by hand; its shuffling eggs must be exactly Skinner's egg
        // sprites, compared sorted by name so their order does not matter.
        gacha.gameObject.SetActive(true);
        Assert.Equal(Skinner.instance.eggs.OrderBy(s => s.name), gacha.eggsShuffling.Select(e => e.sprite).OrderBy(s => s.name));
        Assert.False(cm.LowerButtons.activeSelf);
        // The button reveals the egg of the current axolotl.
        Game.Click(gacha.button);
        Assert.Equal(Skinner.instance.GetCurrentAxolotl().egg, gacha.egg.sprite);

        var retry = gacha.transform.Find("Retry");
        Game.Click(retry);
        Assert.Equal(10, Inventory.GetCoinCount());
        Assert.Equal(0, ExperienceBehaviour.experienceValue);
        Game.Seconds(1.4f);
        // The first retry's reshuffle fires one Shuffle trigger by 1.4 s and a second by 1.6 s,
        // then ends on the current egg again.
        Assert.Single(gacha.gashaAnim.Triggered, "Shuffle");
        Game.Seconds(0.2f);
        Assert.Equal(2, gacha.gashaAnim.Triggered.Count(t => t == "Shuffle"));
        Assert.Equal(Skinner.instance.GetCurrentAxolotl().egg, gacha.egg.sprite);

        AxolotlEvolution.SetExp(3);
        Game.Click(retry);
        Assert.Equal(10, Inventory.GetCoinCount());
        Assert.Equal(3, ExperienceBehaviour.experienceValue);
        Assert.Single(gacha.gashaAnim.Triggered, "Retry");
    }

    [Fact]
    public void ABrushChangesTheColourForItsPriceAndTheColoursSurviveARestart()
    {
        Game.Start(beforeGame: () =>
        {
            // Brown and Green are unlocked beside Blue, and 100 coins are set through goodtears,
            // so the window offers two slots and leaves Blue out.
            ColorDataController.UnlockColor(eAxolType.Brown);
            ColorDataController.UnlockColor(eAxolType.Green);
            PlayerPrefs.SetInt("goodtears", 100);
        });
        var window = Scenes.canvas.GetComponentInChildren<ChangeColorWindow>(true);
        Game.Click(GameObject.Find("ColorButton"));
        var shown = window.slots.Where(s => s.gameObject.activeSelf).ToArray();
        Assert.Equal(2, shown.Length);
        Assert.DoesNotContain(shown, s => s.color == eAxolType.Blue);
        var colour = shown[0].color;
        // The first brush spends all 100 coins. A second later the identifier and the
        // strongest-evolution image use the new colour, and the window is closed.
        Game.Click(shown[0]);
        Assert.Equal(0, Inventory.GetCoinCount());
        Game.Seconds(1);
        Assert.Equal(colour, AxolotlEvolution.GetAxolotlIdentifier());
        Assert.Equal(Skinner.instance.GetSpecificAxolotl(colour).emoji, Evo.evoStrongestImage.sprite);
        Assert.False(window.gameObject.activeSelf);

        // A second brush with no coins left opens the shop instead.
        Game.Click(GameObject.Find("ColorButton"));
        Game.Click(window.slots.First(s => s.gameObject.activeSelf));
        Assert.True(CanvasManager.instance.shop.activeSelf);

        // After a restart, which keeps prefs, the chosen colour and all three unlocked colours
        // remain.
        Game.Restart();
        Assert.Equal(colour, AxolotlEvolution.GetAxolotlIdentifier());
        Assert.Equal(new[] { eAxolType.Blue, eAxolType.Brown, eAxolType.Green }, ColorDataController.UnlockedColors.OrderBy(c => c));
    }

    [Fact]
    public void TheColourWindowClosesWithOnlyTheDefaultColour()
    {
        Game.Start();
        // With only the default colour there is nothing to offer, so the window is closed after
        // the click.
        Game.Click(GameObject.Find("ColorButton"));
        Assert.False(Scenes.canvas.GetComponentInChildren<ChangeColorWindow>(true).gameObject.activeSelf);
    }

    [Fact]
    public void ThePetMovesToTargetsWandersAndStopsWhenReadyToEvolve()
    {
        Game.Start(beforeGame: () => AxolotlEvolution.SetAge(eAxolotlAge.BABY));
        var pet = PetBehaviour.instance;
        var target = new Vector3(3, 2, 0);
        bool arrived = false;
        // The callback fires only on arrival: not by 0.3 s but by 0.5 s, with the pet exactly at
        // the target.
        pet.CallTargetMovement(target, 0.05f, () => arrived = true);
        Game.Seconds(0.3f);
        Assert.False(arrived);
        Game.Seconds(0.2f);
        Assert.True(arrived);
        Assert.Equal(target, pet.transform.position);

        // Resumed wandering leaves the target for one of positionNodes; StopMoving then holds the
        // position over the next 0.5 s.
        pet.ResumeMoving();
        Game.Seconds(0.5f);
        Assert.NotEqual(target, pet.transform.position);
        Assert.Contains(pet.Target, pet.positionNodes);
        pet.StopMoving();
        var stopped = pet.transform.position;
        Game.Seconds(0.5f);
        Assert.Equal(stopped, pet.transform.position);

        // Experience 20 for a baby counts as ready to evolve, so ResumeMoving leaves the pet where
        // it stopped.
        ExperienceBehaviour.experienceValue = 20;
        pet.ResumeMoving();
        Game.Seconds(0.5f);
        Assert.Equal(stopped, pet.transform.position);
    }
}

static partial class Game
{
    /// <summary>Before the game: the pet is an adult of that colour, ready to be released.</summary>
    public static void Adult(eAxolType colour) { AxolotlEvolution.SetAge(eAxolotlAge.ADULT); AxolotlEvolution.SetExp(55); AxolotlEvolution.SetAxolotlIdentifier(colour); }
    /// <summary>Releases the adult as the player does: the evolve button, ten taps, the net.</summary>
    public static void ReleaseAdult()
    {
        // Each step depends on the one before: the evolve button, ten taps to reach the release
        // screen, 0.5 s for it to show, then the release button and 3.5 s for the release to
        // finish.
        Click(ExperienceBehaviour.instance.evolutionButton);
        TapPet(10);
        Seconds(0.5f);
        Assert.True(ExperienceBehaviour.instance.releaseObj.activeSelf);
        Click(GameObject.Find("ReleaseButton"));
        Seconds(3.5f);
    }
    /// <summary>Taps the pet n times, a frame apart.</summary>
    public static void TapPet(int n)
    {
        // One frame between taps lets each click be handled before the next one.
        for (int i = 0; i < n; i++) { Click(Scenes.pet); Engine.RunFrames(1); }
    }
}
