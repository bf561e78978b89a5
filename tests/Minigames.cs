/*
 * Plays the party and the minigames through clicks, swipes and simulated time. The party and each
 * bubble game lock the camera and hide parts of the UI, then restore them on exit. Ball catch,
 * bubble pop and memory dance share one progress rule in these checks: five successes step the bar
 * through 0.16, 0.368, 0.577 and 0.784, then reset it to 0 and release one coin sticker, counted
 * by Game.CoinStickers. The snake game runs in its own scene, and its tests also check that the
 * game scene works after returning with Back.
 */
using System.Linq;
using Play;
using RensaVia.CrossPromotion;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class Minigames
{
    [Fact]
    public void PartyDropsStickersForSevenSecondsThenRestoresTheUi()
    {
        // After the Axolog tutorial the care activities' ends drop maps, not coins.
        Game.Start(beforeGame: () => { Game.FullStats(); PlayerPrefs.SetString(TutorialManager.axologTutorialKey, "DONE"); });
        // The party costs 100 of the 120 coins, leaving 20.
        Inventory.AddCoins(120);
        var party = PartyEnable.instance;
        Assert.False(party.partyButton.activeSelf);
        // Finishing love is what makes the party button appear.
        LoveBehaviour.instance.Finish();
        Assert.True(party.partyButton.activeSelf);
        Game.Click(party.partyButton);
        Assert.Equal(20, Inventory.GetCoinCount());
        Assert.True(CameraDrag.Locked);
        Assert.False(CanvasManager.instance.mainUI.activeSelf);
        // During the party Pearltle does not open the daily reward; after the party the same click
        // does.
        Game.Click(Game.Named("Pearltle"));
        Assert.False(CanvasManager.instance.dailyReward.activeSelf);
        Game.Seconds(0.1f);
        // Coin stickers pile up, 2 to 6 after 0.1 s and 6 to 18 after 2.6 s, while love sits near
        // 50.
        Assert.InRange(Game.CoinStickers(), 2, 6);
        Game.Seconds(2.5f);
        Assert.InRange(AxolotlStats.GetStat(eAxolotlStat.LOVE), 49, 51);
        Assert.InRange(Game.CoinStickers(), 6, 18);
        // By 7.6 s the party has ended: the UI is back, the camera is free and the Exit trigger
        // has fired.
        Game.Seconds(5f);
        Assert.True(CanvasManager.instance.mainUI.activeSelf);
        Assert.False(CameraDrag.Locked);
        Assert.Contains("Exit", party.partyAnim.Triggered);
        Game.Click(Game.Named("Pearltle"));
        Assert.True(CanvasManager.instance.dailyReward.activeSelf);
    }

    [Fact]
    public void MenuOpensClosesAfterThreeSecondsOrOnTheNextTapAndABubbleStartsItsGame()
    {
        Game.Start();
        var menu = MiniGameMenu.instance;
        var anim = menu.GetComponent<Animator>();
        Game.Click(CanvasManager.instance.playButton);
        // The first click triggers Enter, and Exit stays false until 3.1 s have passed, so the
        // menu closes on its own after about three seconds.
        Assert.Contains("Enter", anim.Triggered);
        Assert.False(anim.GetBool("Exit"));
        Game.Seconds(3.1f);
        Assert.True(anim.GetBool("Exit"));
        // A click on the closed menu reopens it, and the next click closes it.
        Game.Click(CanvasManager.instance.playButton);
        Assert.False(anim.GetBool("Exit"));
        Game.Click(CanvasManager.instance.playButton);
        Assert.True(anim.GetBool("Exit"));

        var game = Game.Named("BubbleGame");
        Game.Click(Game.Named("PopBubble"));
        // PopBubble starts the bubble game half a unit right of the pet, with the minigame canvas
        // up and the lower buttons and menu hidden; its Exit reverses all of this.
        Assert.True(game.activeSelf && MinigameBubble.onPlay && CameraDrag.Locked);
        Assert.Equal(PetBehaviour.instance.transform.position.x + 0.5f, game.transform.position.x, 3);
        Assert.False(CanvasManager.instance.LowerButtons.activeSelf || menu.gameObject.activeSelf);
        Assert.True(CanvasManager.instance.minigameCanvas.activeSelf);
        Game.Click(game.transform.Find("Exit"));
        Assert.False(game.activeSelf || MinigameBubble.onPlay || CameraDrag.Locked);
        Assert.True(CanvasManager.instance.LowerButtons.activeSelf && menu.gameObject.activeSelf);
    }
}

public class BallCatch
{
    /// <summary>
    /// Classifies a ball by its x offset from the shooting pivot with a 0.01 tolerance: dx = -0.4
    /// gives lane 0, dx = 0.005 gives 1 and dx = 0.4 gives 2.
    /// </summary>
    static int Lane(BallMinigame game, Component ball)
    {
        float dx = ball.transform.position.x - game.shootingPivot.position.x;
        return dx < -0.01f ? 0 : dx > 0.01f ? 2 : 1;
    }

    [Fact]
    public void TapsMoveTheCatcherAndFiveCatchesFillTheBarThenPayACoin()
    {
        Game.Start();
        Game.Click(Game.Named("BallBubble"));
        var game = Game.Find<BallMinigame>();
        var fill = game.items[0].fill;
        var fills = new System.Collections.Generic.List<float>();
        float last = fill.fillAmount;
        int coins = Game.CoinStickers();
        // Plays for up to 15 s and stops as soon as a new coin sticker appears.
        Assert.True(Engine.RunUntil(() =>
        {
            // The target is the lowest active ball that sits between y -5 and 0.5 below the pivot.
            // When the catcher is not in its lane, a tap at x 100 moves the catcher left and a tap
            // at x 1000 moves it right.
            var next = game.items.Where(b => b.gameObject.activeSelf && b.transform.position.y > -5 && b.transform.position.y < game.shootingPivot.position.y - 0.5f)
                .OrderBy(b => b.transform.position.y).FirstOrDefault();
            if (next != null && Lane(game, next) != BallMinigame.lineID) Game.Tap(Lane(game, next) < BallMinigame.lineID ? 100 : 1000);
            // Only changes of fill are recorded, so the list holds one entry per catch.
            if (fill.fillAmount != last) fills.Add(last = fill.fillAmount);
            return Game.CoinStickers() > coins;
        }, 15));
        Assert.Equal(new[] { 0.16f, 0.368f, 0.577f, 0.784f, 0f }, fills);
    }

    [Fact]
    public void NoBallIsLaunchedIntoTheCatchersLane()
    {
        Game.Start();
        Game.Click(Game.Named("BallBubble"));
        var game = Game.Find<BallMinigame>();
        // Equal minimum and maximum item times launch balls at a fixed short interval.
        game.minItemTime = game.maxItemTime = 0.55f; // a ball every few frames
        Game.Seconds(1.05f);
        // After 1.05 s a left tap puts the catcher in lane 0; 15 frames pass before lanes are
        // sampled.
        Game.Tap(100);
        Assert.Equal(0, BallMinigame.lineID);
        Engine.RunFrames(15);
        var lanes = new System.Collections.Generic.HashSet<int>();
        for (int i = 0; i < 60; i++)
        {
            Engine.Frame();
            foreach (var b in game.items.Where(b => b.gameObject.activeSelf)) lanes.Add(Lane(game, b));
        }
        // Over 60 frames only lanes 1 and 2 appear, so launches avoid the catcher's lane and use
        // both other lanes.
        Assert.Equal(new[] { 1, 2 }, lanes.OrderBy(l => l));
    }
}

public class BubblePop
{
    /// <summary>
    /// Presses the bubble, waits up to 2 s for its Pop trigger and returns the bar fill at that
    /// moment.
    /// </summary>
    static float Pop(Bubble b)
    {
        var fill = b.fill;
        Game.Send(b, ExecuteEvents.pointerDownHandler);
        Assert.True(Engine.RunUntil(() => b.GetComponent<Animator>().Triggered.Contains("Pop"), 2));
        return fill.fillAmount;
    }

    [Fact]
    public void PoppedBubblesFillTheBarAndTheFifthPaysACoin()
    {
        Game.Start();
        Game.Click(Game.Named("PopBubble"));
        var bubbles = Object.FindObjectsOfType<Bubble>().Where(b => !b.isBomb).ToArray();
        Game.Seconds(0.2f);
        // After 0.2 s every non-bomb bubble is between y -20 and 10.
        Assert.True(bubbles.All(b => b.transform.position.y > -20 && b.transform.position.y < 10));
        int coins = Game.CoinStickers();
        Assert.Equal(new[] { 0.16f, 0.368f, 0.577f, 0.784f, 0f }, bubbles.Select(Pop).ToArray());
        // The fifth pop also moves the pet to that bubble's x and releases exactly one coin
        // sticker.
        Assert.Equal(bubbles[4].transform.position.x, PetBehaviour.instance.transform.position.x, 3);
        Assert.Equal(coins + 1, Game.CoinStickers());

        // The pop's clip shows the popped sprite, then sends the bubble down to rise again.
        var popped = bubbles[4];
        Assert.Equal(popped.popSprite, popped.GetComponent<SpriteRenderer>().sprite);
        // 0.6 s after the pop the bubble rises frame by frame, and its sprite is again one of its
        // normal bubble sprites.
        Game.Seconds(0.6f);
        var y = popped.transform.position.y;
        Game.Frame();
        Assert.True(popped.transform.position.y > y);
        Assert.Contains(popped.GetComponent<SpriteRenderer>().sprite, popped.bubbles);
    }

    [Fact]
    public void ABombEmptiesTheBarAndCountingStartsAgain()
    {
        Game.Start();
        Game.Click(Game.Named("PopBubble"));
        var all = Object.FindObjectsOfType<Bubble>();
        var bubbles = all.Where(b => !b.isBomb).ToArray();
        Pop(bubbles[0]);
        Assert.Equal(0.368f, Pop(bubbles[1]));
        // After two pops the bomb empties the bar to 0, and the next pop counts as the first
        // again, giving 0.16.
        Assert.Equal(0f, Pop(all.Single(b => b.isBomb)));
        Assert.Equal(0.16f, Pop(bubbles[2]));
    }
}

public class MemoryDance
{
    /// <summary>
    /// Swipes start at screen point (540, 960) and run 300 pixels.
    /// </summary>
    static readonly Vector2 center = new Vector2(540, 960);
    /// <summary>
    /// Direction values index up, right, down and left, in that order.
    /// </summary>
    static void Swipe(MemoryDanceGame.eDirections d) => Game.SwipeScreen(center, center + 300 * new[] { Vector2.up, Vector2.right, Vector2.down, Vector2.left }[(int)d]);
    /// <summary>
    /// Moves to the next direction modulo 4, so 3 becomes 0 and the result never equals d.
    /// </summary>
    static MemoryDanceGame.eDirections Wrong(MemoryDanceGame.eDirections d) => (MemoryDanceGame.eDirections)(((int)d + 1) % 4);

    [Fact]
    public void ShownSequenceSwipedBackFillsTheBarPaysACoinAndStartsANewRound()
    {
        Game.Start();
        Game.Click(Game.Named("DanceBubble"));
        var dance = Game.Find<MemoryDanceGame>();
        // While dancing, the book button is hidden and the minigame menu cannot open.
        Assert.False(CanvasManager.instance.bookButton.activeSelf || MiniGameMenu.canOpen);
        Game.Seconds(2.6f);
        // By 2.6 s the first arrow shows, and the pet animator has a Dance parameter named after
        // the first move.
        Assert.True(dance.arrowImages[0].gameObject.activeSelf);
        Assert.Contains("Dance" + dance.currentRound[0], SpriteController.instance.petAnim.Parameters.Keys);
        Game.Seconds(7f);
        // Playback has ended by 9.6 s, and the prompt reads SWIPE!.
        Assert.Equal("SWIPE!", dance.swipeText.text);
        int coins = Game.CoinStickers();
        // The round is copied before swiping because completing it with the fifth correct swipe
        // can change the list, which then holds a new round of five moves.
        var fills = dance.currentRound.ToArray().Select(d => { Swipe(d); return dance.fill.fillAmount; }).ToArray();
        Assert.Equal(new[] { 0.16f, 0.368f, 0.577f, 0.784f, 0f }, fills);
        Assert.Equal(coins + 1, Game.CoinStickers());
        Assert.Equal(5, dance.currentRound.Count);
        Game.Seconds(0.6f);
        // 0.6 s later the next playback starts with REMEMBER!.
        Assert.Equal("REMEMBER!", dance.swipeText.text);

        // Exit brings back the book button and the menu and frees the camera.
        Game.Click(Game.Named("DanceGame").transform.Find("Exit"));
        Assert.True(CanvasManager.instance.bookButton.activeSelf && MiniGameMenu.canOpen);
        Assert.False(CameraDrag.Locked);
    }

    [Fact]
    public void SwipesDuringPlaybackOrAfterExitDoNotCountAndAWrongSwipeFillsNothing()
    {
        Game.Start();
        Game.Click(Game.Named("DanceBubble"));
        var dance = Game.Find<MemoryDanceGame>();
        Game.Seconds(3f);
        // At 3 s the sequence is still playing, so this swipe is ignored.
        Swipe(dance.currentRound[0]);
        Assert.Equal(0f, dance.fill.fillAmount);
        Game.Seconds(6.6f);
        Swipe(dance.currentRound[0]);
        // A wrong second swipe marks arrow 1 with the wrong sprite and fills nothing, and the
        // third move is still the one expected next.
        Swipe(Wrong(dance.currentRound[1]));
        Assert.Equal(dance.wrongSprite, dance.arrowFillImages[1].sprite);
        Assert.Equal(0.16f, dance.fill.fillAmount);
        Swipe(dance.currentRound[2]);
        Assert.Equal(0.368f, dance.fill.fillAmount);

        // After exit, swipes change nothing; reopening keeps the fill at 0.368, and after 10 s of
        // playback a correct first move reaches 0.577.
        Game.Click(dance.transform.Find("Exit"));
        Swipe(dance.currentRound[3]);
        Assert.Equal(0.368f, dance.fill.fillAmount);
        Game.Click(Game.Named("DanceBubble"));
        Game.Seconds(10f);
        Swipe(dance.currentRound[0]);
        Assert.Equal(0.577f, dance.fill.fillAmount);
    }
}

public class Snake
{
    /// <summary>
    /// Starts a game and opens the snake minigame, which loads the Snake scene within two frames.
    /// </summary>
    static SnakePlayer Open()
    {
        Game.Start();
        Game.Click(Game.Named("SnakeBubble"));
        Engine.RunFrames(2);
        Assert.Equal("Snake", SceneManager.GetActiveScene().name);
        return Game.Find<SnakePlayer>();
    }

    [Fact]
    public void BackLoadsTheGameSceneAgainAndTheGameGoesOn()
    {
        Open();
        Game.Click(Game.Named("Back"));
        Engine.RunFrames(2);
        // Back reloads the Game scene, and travel and chest brewing then work as in a fresh game.
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Game.Click(Game.Named("TravelButton"));
        Assert.True(Engine.RunUntil(() => TravelBehaviour.instance.CarriesChest, 10));
        Game.Click(Scenes.pet);
        Assert.True(Engine.RunUntil(() => Game.Slot(0).state == eChestSlotState.Brewing, 3));
        Game.Seconds(1.1f);
        Assert.Matches(@"^(59|60)s$", Game.Slot(0).TimerLabel.text);
    }

    [Fact]
    public void AfterBackTheNewSceneAloneAnswersEggTapsStickersTheStorePromoCodesLanguagesBannersAndResume()
    {
        // The book tutorial is marked done and sleep is set to 50 beforehand; more games is opened
        // once before the snake round trip.
        Game.Start(beforeGame: () => { Game.BookTutorialDone(); SleepBehaviour.sleepValue = 50; });
        Services.OpenSettings();
        Game.Click(Game.Go(Services.Settings + "MoreGames"));
        CanvasManager.instance.CloseBook(false);
        CrossPromotionState.lastUpdated = System.DateTime.Now.AddDays(-2); // the games list is downloaded again
        // Log lines are cleared so the final check covers only what happens from here on.
        Debug.Lines.Clear();
        Game.Click(Game.Named("SnakeBubble"));
        Engine.RunFrames(2);
        Game.Click(Game.Named("Back"));
        Engine.RunFrames(2);

        // After Back, one tap gives 0.5 experience, and a spawned coin sticker pays one coin
        // within 8 s.
        Game.TapPet(1);
        Assert.Equal(0.5f, ExperienceBehaviour.experienceValue);
        Inventory.SpawnCoinSticker();
        Game.Seconds(8);
        Assert.Equal(1, Inventory.GetCoinCount());

        CanvasManager.instance.OpenShop();
        Game.Click(Game.Named("Pearltle"));
        Engine.RunFrames(2);
        Game.Click(Game.Named("Product1"));
        Engine.RunFrames(2);
        // Buying a product from the shop opened by Pearltle must not leave the IAP loading screen
        // showing.
        Assert.False(Game.Named("IAPLoading").activeSelf);

        Services.OpenSettings();
        // A promo code with a leading space is still recognised.
        Assert.Equal("Party pack: 1000 coins and 10 pearls!", Services.Redeem(" Pond Party").text);
        Game.Click(Game.Go(Services.Settings + "Languages/Russian"));
        Assert.Equal(Color.white, Game.Go(Services.Settings + "Languages/Russian").GetComponent<Image>().color);
        Game.Click(Game.Go(Services.Settings + "MoreGames"));
        Game.Seconds(0.1f);
        var banners = Game.Go(Services.Settings + "CrossPromoBanners").GetComponent<HyperCrossPromo>().banners;
        // The first banner links to the first downloaded game's iOS link.
        Assert.Equal(CrossPromotionState.games[0].iOSLink, banners[0].GetComponent<GoToWeb>().webpage);

        float sleep = SleepBehaviour.sleepValue;
        // A second of pause lowers sleep by 0.1 on resume, checked to three decimals.
        Engine.Pause(true);
        Game.Seconds(1);
        Engine.Pause(false);
        Assert.Equal(sleep - 0.1f, SleepBehaviour.sleepValue, 3);
        // No log line after the round trip may start with Error or Exception.
        Assert.DoesNotContain(Debug.Lines, l => l.StartsWith("Error") || l.StartsWith("Exception"));
    }

    [Fact]
    public void SnakeSteersCollectsIsHurtByHazardsAndCoinsPay()
    {
        var player = Open();
        var p = player.transform;
        Game.Seconds(1f);
        // After a second the snake is at y 2.5 to 3.5; holding the mouse at (1000, 900) for 0.5 s
        // then turns it to between 310 and 320 degrees.
        Assert.InRange(p.position.y, 2.5f, 3.5f);
        Input.mousePosition = new Vector3(1000, 900);
        Input.SetMouseButton(0, true);
        Game.Seconds(0.5f);
        Input.SetMouseButton(0, false);
        Assert.InRange(p.eulerAngles.z, 310, 320);

        float fun = FunBehaviour.funValue;
        var collectible = Object.FindObjectsOfType<Collectible>()[0];
        // A collectible placed on the player is moved elsewhere and adds 3 fun.
        collectible.transform.position = p.position;
        Engine.RunFrames(2);
        Assert.NotEqual(p.position, collectible.transform.position);
        Assert.Equal(fun + 3, FunBehaviour.funValue);

        var spawner = Game.Find<HazardsSpawner>();
        // A hazard appears within 5.1 s. Touching it returns it to the pool of five and holds the
        // snake in place for 1.5 s while it still turns; it moves again after 1.1 s more.
        Assert.True(Engine.RunUntil(() => spawner.hazardsOn.Count > 0, 5.1f));
        var hazard = spawner.hazardsOn[0];
        hazard.transform.position = p.position;
        Engine.RunFrames(2);
        Assert.Empty(spawner.hazardsOn);
        Assert.Equal(5, spawner.hazardsOff.Count);
        var at = p.position; var turned = p.eulerAngles.z;
        Game.Seconds(1.5f);
        Assert.Equal(at, p.position);
        Assert.NotEqual(turned, p.eulerAngles.z);
        Game.Seconds(1.1f);
        Assert.NotEqual(at, p.position);

        var coin = Game.Find<Coin>();
        // The test waits until the coin is on screen past x -20. Touching it pays 5 coins and
        // sends it beyond x -100.
        Assert.True(Engine.RunUntil(() => coin.transform.position.x > -20, 5.1f));
        int coins = Inventory.GetCoinCount(); // the coin may have met the player by chance before
        coin.transform.position = p.position;
        Engine.RunFrames(2);
        Assert.Equal(coins + 5, Inventory.GetCoinCount());
        Assert.True(coin.transform.position.x < -100);

        // A later hazard left alone is returned to hazardsOff within 8.1 s.
        Assert.True(Engine.RunUntil(() => spawner.hazardsOn.Count > 0, 5.1f));
        hazard = spawner.hazardsOn[0];
        Assert.True(Engine.RunUntil(() => spawner.hazardsOff.Contains(hazard), 8.1f));
    }

    [Fact]
    public void SnakeWrapsAtTheScreenEdges()
    {
        var p = Open().transform;
        Game.Seconds(0.1f);
        // Heading at z -90 from x 9.98, the snake crosses the edge and reappears near x -10 at the
        // same y; heading 180 from y -16.98, it reappears near y 17 at the same x.
        p.position = new Vector3(9.98f, 3, 0);
        p.rotation = Quaternion.Euler(0, 0, -90);
        Engine.RunFrames(2);
        Assert.InRange(p.position.x, -10.1f, -9.9f);
        Assert.Equal(3, p.position.y, 3);
        p.position = new Vector3(2, -16.98f, 0);
        p.rotation = Quaternion.Euler(0, 0, 180);
        Engine.RunFrames(2);
        Assert.InRange(p.position.y, 16.9f, 17.1f);
        Assert.Equal(2, p.position.x, 3);
    }
}
