/*
 * Tests of the pet's four care stats (love, hunger, clean and sleep) and of the pointer
 * interactions that raise them. A stat is seeded by saving its timer start date some seconds in
 * the past with StatFrom, and Game.Seconds advances simulated time so the game can work out the
 * value from the elapsed time. The pointer helpers set Input's mouse state and send EventSystem
 * events straight to objects through ExecuteEvents. Drag runs a frame between dragging and
 * dropping so that per-frame code sees the dragged position.
 */
using System;
using System.Globalization;
using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandIn;
using Xunit;

public class Care
{
    /// <summary>
    /// Read again on each access, so it follows the current game's SpriteController.
    /// </summary>
    static Animator Anim => SpriteController.instance.petAnim;

    [Fact]
    public void StatsFollowTheirStartDatesAndSurviveARestart()
    {
        // The Thai culture uses the Buddhist calendar, so the saved dates must survive a change of
        // culture between save and load; the original culture is put back at the end.
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("th-TH");
        Game.Start(beforeGame: () =>
        {
            AxolotlEvolution.SetAge(eAxolotlAge.BABY);
            // Start dates of 4000, 1950 and 200 seconds ago; after them the test expects love at
            // 0, hunger at 50 and clean still at 100.
            Game.StatFrom(LoveTimer.timerString, 4000);
            Game.StatFrom(HungerTimer.timerString, 1950);
            Game.StatFrom(CleanTimer.timerString, 200);
            SleepBehaviour.sleepValue = 50;
        });
        Game.Seconds(1);
        Assert.Equal(0, LoveBehaviour.loveValue);
        Assert.True(Anim.GetBool("Sad"));
        Assert.Equal(50, HungerBehaviour.hungerValue, 0);
        Assert.Equal(100, CleanBehaviour.cleanValue);
        // Sleep has no start date, so it only drains while the game runs.
        Assert.InRange(SleepBehaviour.sleepValue, 48.4f, 49.2f);

        // EmptyTime sets hunger and clean to zero, and SetValuePerPercentage(50) sets love to 50.
        // A short tick then shows the hunger particles and the baby dirt.
        HungerTimer.instance.EmptyTime();
        CleanTimer.instance.EmptyTime();
        LoveTimer.instance.SetValuePerPercentage(50);
        Game.Seconds(0.1f);
        Assert.Equal(0, HungerBehaviour.hungerValue);
        Assert.True(HungerTimer.instance.hungerParticles[0].activeSelf);
        Assert.True(Game.Find<ShowerheadBehaviour>().babyDirt[0].gameObject.activeSelf);
        Assert.Equal(50, LoveBehaviour.loveValue, 0);
        // AddValue adds to the current value: 0 + 17 = 17.
        CleanTimer.instance.AddValue(17);
        Assert.Equal(17, CleanBehaviour.cleanValue, 0);

        // The restart reloads every stat from saved dates, now read under another culture, and
        // each value must match what it was before.
        Game.Restart(() => CultureInfo.CurrentCulture = new CultureInfo("en-GB")); // the device's region changed while away
        Game.Seconds(0.1f);
        Assert.Equal(50, LoveBehaviour.loveValue, 0);
        Assert.Equal(0, HungerBehaviour.hungerValue);
        Assert.Equal(17, CleanBehaviour.cleanValue, 0);
        Assert.InRange(SleepBehaviour.sleepValue, 47f, 49.2f);
        CultureInfo.CurrentCulture = culture;
    }

    [Fact]
    public void PausingKeepsTheDateAndResumingCatchesUp()
    {
        Game.Start(beforeGame: () => { Game.StatFrom(HungerTimer.timerString, 1950); SleepBehaviour.sleepValue = 50; });
        Engine.Pause(true);
        // Pausing stores the current time as the pause date.
        Assert.InRange((DateTime.Now - SongOfTime.pauseDate).TotalSeconds, 0, 2);
        // An hour passes while the app is away.
        DateEvents.UpdateDatePair(HungerTimer.timerString, DateEvents.GetDate(HungerTimer.timerString).AddHours(-1));
        float sleep = SleepBehaviour.sleepValue;
        Game.Seconds(1);
        // While paused, hunger does not move, even with the earlier date and a second of frames.
        Assert.Equal(50, HungerBehaviour.hungerValue, 0);
        Engine.Pause(false);
        // Resuming takes exactly 0.1 off sleep.
        Assert.Equal(sleep - 0.1f, SleepBehaviour.sleepValue, 3);
        Game.Seconds(0.1f);
        // The next tick catches up the extra hour, and hunger reaches 0.
        Assert.Equal(0, HungerBehaviour.hungerValue);
    }

    [Fact]
    public void PettingTheHeldPetGivesLoveOnceASecond()
    {
        // Love starts 1950 s ago, so petting has room to raise it.
        Game.Start(beforeGame: () => { AxolotlEvolution.SetAge(eAxolotlAge.BABY); Game.StatFrom(LoveTimer.timerString, 1950); });
        Game.Click(CanvasManager.instance.loveButton);
        var hand = LoveBehaviour.instance.pettingHand;
        Assert.True(hand.activeSelf);
        Game.Seconds(1);
        // The pointer is held over the pet while the petting hand is out.
        Game.Point(PetBehaviour.instance.transform.position, true);
        Game.Seconds(0.5f);
        // The first gain brings love to 69, and the next second adds 19 more, giving 88; each gain
        // also spawns an experience sticker.
        Assert.Equal(69, LoveBehaviour.loveValue, 0);
        Assert.True(Anim.GetBool("Love"));
        Assert.Contains(Game.Stickers(), s => s.type == eSticker.Experience);
        Game.Seconds(1);
        Assert.Equal(88, LoveBehaviour.loveValue, 0);

        // Releasing the pointer ends petting: the hand and the Love animation go off within 0.6 s,
        // and no more love is given.
        Game.Release(Scenes.pet);
        Game.Seconds(0.6f);
        Assert.False(hand.activeSelf);
        Assert.False(Anim.GetBool("Love"));
        Assert.Equal(88, LoveBehaviour.loveValue, 0);
    }

    [Fact]
    public void PettingAFullPetPlaysNoAndGivesNothing()
    {
        // A start date of zero seconds ago means love is full at 100, so the love button plays the
        // "No" trigger.
        Game.Start(beforeGame: () => { AxolotlEvolution.SetAge(eAxolotlAge.BABY); Game.StatFrom(LoveTimer.timerString, 0); });
        Game.Click(CanvasManager.instance.loveButton);
        Assert.Contains("No", Anim.Triggered);
        // Calling GiveLove directly on a full pet also leaves it at 100 and gives no experience.
        LoveBehaviour.instance.GiveLove();
        Assert.Equal(100, LoveBehaviour.loveValue);
        Assert.DoesNotContain(Game.Stickers(), s => s.type == eSticker.Experience);
    }

    [Fact]
    public void TheFirstTutorialGivesLargerGains()
    {
        // One love, one drag of food 0 and the first shower tick are expected to give 20, 34 and
        // 20.
        Game.Start(false, () => AxolotlEvolution.SetAge(eAxolotlAge.BABY));
        Game.Seconds(0.5f);
        var pet = PetBehaviour.instance.transform.position;
        LoveBehaviour.instance.GiveLove();
        HungerBehaviour.instance.EnableUI(CanvasManager.instance.foodMenu);
        Game.Drag(HungerBehaviour.instance.foods[0], pet);
        var drops = Game.Find<ManageDropParticles>();
        Game.Point(pet, true);
        // The shower needs a pointer down and then a drag on the drop particles before the clean
        // stat changes.
        Game.Send(drops, ExecuteEvents.pointerDownHandler);
        Game.Send(drops, ExecuteEvents.dragHandler);
        Engine.RunUntil(() => CleanBehaviour.cleanValue > 0, 1);
        Assert.Equal(20, LoveBehaviour.loveValue, 0);
        Assert.Equal(34, HungerBehaviour.hungerValue, 0);
        Assert.Equal(20, CleanBehaviour.cleanValue, 0);
    }

    [Fact]
    public void FoodDroppedOnThePetFeedsItAndAPaidFoodTakesItsPrice()
    {
        // Hunger starts at 50, after 1950 s, and the player has 5 coins.
        Game.Start(beforeGame: () => { AxolotlEvolution.SetAge(eAxolotlAge.BABY); Game.StatFrom(HungerTimer.timerString, 1950); PlayerPrefs.SetInt("goodtears", 5); });
        var cm = CanvasManager.instance;
        Game.Click(cm.foodButton);
        Assert.True(cm.foodMenu.activeSelf);
        Game.Seconds(1);
        var paid = HungerBehaviour.instance.foods[1];
        var start = paid.transform.position;
        Game.Drag(paid, PetBehaviour.instance.transform.position);
        // Food 1 costs all 5 coins and raises hunger by 18, from 50 to 68; the food goes back to
        // where it started.
        Assert.Equal(0, Inventory.GetCoinCount());
        Assert.Equal(68, HungerBehaviour.hungerValue, 0);
        Assert.Contains("Eat", Anim.Triggered);
        Assert.Contains(Game.Stickers(), s => s.type == eSticker.Experience);
        Assert.Equal(start, paid.transform.position);

        // With no coins left, dropping the paid food feeds nothing.
        Game.Drag(paid, PetBehaviour.instance.transform.position); // no coins left
        Assert.Equal(68, HungerBehaviour.hungerValue, 0);
        var free = HungerBehaviour.instance.foods[0];
        // Dropped 8 units away from the pet, the food misses and feeds nothing.
        Game.Drag(free, PetBehaviour.instance.transform.position + new Vector3(8, 0));
        Assert.Equal(68, HungerBehaviour.hungerValue, 0);
        // Two free feeds take hunger from 68 to 100.
        Game.Drag(free, PetBehaviour.instance.transform.position);
        Game.Drag(free, PetBehaviour.instance.transform.position);
        Assert.Equal(100, HungerBehaviour.hungerValue, 0);
        // A feed attempt when hunger is full closes the food menu.
        Game.Drag(free, PetBehaviour.instance.transform.position);
        Assert.False(cm.foodMenu.activeSelf);
    }

    [Fact]
    public void TheShowerWashesTheDirtOffAndStops3sAfterRelease()
    {
        // Clean started 4000 s ago, so the baby's dirt is showing.
        Game.Start(beforeGame: () => { AxolotlEvolution.SetAge(eAxolotlAge.BABY); Game.StatFrom(CleanTimer.timerString, 4000); });
        var dirt = Game.Find<ShowerheadBehaviour>().babyDirt[0];
        Assert.True(dirt.gameObject.activeSelf);
        // The shower locks camera dragging while it is in use.
        Game.Click(GameObject.Find("ShowerButton"));
        Assert.True(CameraDrag.Locked);
        Game.Seconds(1);
        var drops = Game.Find<ManageDropParticles>();
        Game.Point(PetBehaviour.instance.transform.position, true);
        Game.Send(drops, ExecuteEvents.pointerDownHandler);
        Game.Send(drops, ExecuteEvents.dragHandler);
        Assert.True(Engine.RunUntil(() => CleanBehaviour.cleanValue > 0, 1));
        // The first tick adds 17 and starts fading the dirt.
        Assert.Equal(17, CleanBehaviour.cleanValue, 0);
        Assert.True(dirt.color.a < 1);
        Game.Seconds(2);
        // Over two more seconds clean passes the point where the dirt is hidden.
        Assert.InRange(CleanBehaviour.cleanValue, 33.5f, 51.5f);
        Assert.False(dirt.gameObject.activeSelf);

        // Pointer up stops the particles at once, but the camera stays locked for about 3 s: still
        // locked at 2.9 s, unlocked by 3.1 s.
        Game.Release(drops.gameObject, ExecuteEvents.pointerUpHandler);
        Assert.False(drops.ps.isPlaying);
        Game.Seconds(2.9f);
        Assert.True(CameraDrag.Locked);
        Game.Seconds(0.2f);
        Assert.False(CameraDrag.Locked);
    }

    [Fact]
    public void SleepGainsEachTickWithoutDrainingUntilWokenThenDrains()
    {
        Game.Start(beforeGame: () => { AxolotlEvolution.SetAge(eAxolotlAge.BABY); SleepBehaviour.sleepValue = 50; });
        var sleep = SleepBehaviour.instance;
        // A tick of 0.5 s fits two ticks into 1.2 s, and each tick adds 1, so sleep rises by 2 and
        // does not drain while asleep.
        sleep.sleepTick = 0.5f;
        Game.Click(CanvasManager.instance.sleepButton);
        Assert.True(sleep.nightLight.activeSelf);
        Assert.True(Anim.GetBool("Sleep"));
        float asleep = SleepBehaviour.sleepValue;
        Game.Seconds(1.2f);
        Assert.Equal(asleep + 2, SleepBehaviour.sleepValue, 3);
        Game.Seconds(1);
        // Sleeping is expected to give 0.6 experience by this point.
        Assert.Equal(0.6f, ExperienceBehaviour.experienceValue, 3);
        Game.Click(CanvasManager.instance.sleepButton);
        Assert.False(sleep.nightLight.activeSelf);
        float woke = SleepBehaviour.sleepValue;
        Game.Seconds(1);
        // Once woken, sleep drains about 1 over one second.
        Assert.Equal(woke - 1, SleepBehaviour.sleepValue, 1);
    }

    [Fact]
    public void StickersTapThemselvesAndPayTheirReward()
    {
        Game.Start();
        Game.Seconds(1);
        // Seeds the random generator so the stickers spawn at the same places each run.
        UnityEngine.Random.InitState(1);
        ParticleManager.instance.SpawnExperience(1);
        Inventory.SpawnCoinSticker();
        var at = PetBehaviour.instance.transform.position;
        StickerController.instance.TrySpawnSticker(eSticker.Map, at + Vector3.right * 3, at, StickerController.instance.GetSprite(eSticker.Map), true);
        // The three stickers wait and pay nothing for 5 s, then within 3 more seconds they tap
        // themselves, giving 1 experience, 1 coin and 25 travel energy.
        Game.Seconds(5);
        Assert.Equal(3, Game.Stickers().Length);
        Assert.Equal(0, ExperienceBehaviour.experienceValue);
        Game.Seconds(3);
        Assert.Empty(Game.Stickers());
        Assert.Equal(1, ExperienceBehaviour.experienceValue);
        Assert.Equal(1, Inventory.GetCoinCount());
        Assert.Equal(25, TravelBehaviour.instance.value);
    }

    [Fact]
    public void WhenPettingEndsAMapStickerWaitsForItsTapAndFillsTravelEnergy()
    {
        // The axolog tutorial key is marked done before the game loads.
        Game.Start(beforeGame: () => { AxolotlEvolution.SetAge(eAxolotlAge.BABY); PlayerPrefs.SetString(TutorialManager.axologTutorialKey, "DONE"); });
        Game.Click(CanvasManager.instance.loveButton);
        Game.Release(Scenes.pet);
        // Once petting ends, a map sticker spawns within 7 s and waits for the player to tap it.
        Game.Seconds(7);
        var map = Game.Stickers().First(s => s.type == eSticker.Map);
        Game.Click(map);
        Game.Seconds(1);
        Assert.False(map.gameObject.activeSelf);
        Assert.Equal(25, TravelBehaviour.instance.value);
        // A travel value of 25 shows as a fill of 0.25.
        Assert.Equal(0.25f, TravelBehaviour.instance.fill.fillAmount);
    }
}

static partial class Game
{
    /// <summary>Saves a stat timer's start date that many seconds ago.</summary>
    public static void StatFrom(string key, double secondsAgo) => DateEvents.UpdateDatePair(key, DateTime.Now.AddSeconds(-secondsAgo));
    /// <summary>Puts the pointer over a world point, held or not.</summary>
    public static void Point(Vector3 world, bool held)
    {
        // Places the pointer at the point's screen position as seen by the main camera.
        Input.mousePosition = Camera.main.WorldToScreenPoint(world);
        Input.SetMouseButton(0, held);
    }
    /// <summary>
    /// Builds a pointer event at the current mouse position with no EventSystem and sends it to the
    /// component's object.
    /// </summary>
    public static void Send<T>(Component c, ExecuteEvents.EventFunction<T> f) where T : IEventSystemHandler
        => ExecuteEvents.Execute(c.gameObject, new PointerEventData(null) { position = Input.mousePosition }, f);
    /// <summary>Lets the pointer go over the object.</summary>
    public static void Release(GameObject go, ExecuteEvents.EventFunction<IPointerUpHandler> f = null)
    {
        // The button is released before pointer-up is sent, so the handler sees the button as up.
        Input.SetMouseButton(0, false);
        Send(go.transform, f ?? ExecuteEvents.pointerUpHandler);
    }
    /// <summary>Drags the object to a world point and drops it there.</summary>
    public static void Drag(GameObject go, Vector3 to)
    {
        // Sends begin-drag with the button down, moves the pointer to the target, and sends drag.
        Input.SetMouseButton(0, true);
        Send(go.transform, ExecuteEvents.beginDragHandler);
        Point(to, true);
        Send(go.transform, ExecuteEvents.dragHandler);
        // One frame runs at the target before end-drag, so per-frame code sees where the object
        // was dropped.
        Engine.RunFrames(1);
        Send(go.transform, ExecuteEvents.endDragHandler);
        Input.SetMouseButton(0, false);
        // One more frame runs after the button is released, so the drop's effects are applied
        // before the caller checks them.
        Engine.RunFrames(1);
    }
    public static StickerParticle[] Stickers() => UnityEngine.Object.FindObjectsOfType<StickerParticle>();
}
