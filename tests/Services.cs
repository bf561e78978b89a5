/*
 * Tests the settings book and the services reached from it: promo codes, the cross-promotion list
 * with its banners and interstitial, sharing, pause notifications, language, audio and pet name.
 * The OpenSettings and Redeem helpers drive the UI through scene paths under the Settings prefix.
 * Values saved to PlayerPrefs in beforeGame seed the cached promotion list and its timestamp.
 * Download failures are simulated by registering a WWW handler that answers 503.
 */
using System;
using System.Globalization;
using System.Linq;
using RensaVia.CrossPromotion;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using UnityStandIn;
using VoxelBusters.NativePlugins;
using Xunit;

public class Services
{
    /// <summary>
    /// Scene path prefix of the settings page inside the book menu; child names are appended to it.
    /// </summary>
    internal const string Settings = "Canvas/BookMenu/Settings/";
    /// <summary>
    /// Opens the book, switches to its settings tab and runs one frame so the page has updated
    /// before callers look up its children.
    /// </summary>
    internal static void OpenSettings()
    {
        Game.Click(Game.Go("Canvas/MainUI/LowerButtons/BookButton/RealBookButton"));
        Game.Click(Game.Go("Canvas/BookMenu/UpperBookUI/SettingsBookmark"));
        Game.Frame();
    }

    /// <summary>
    /// Types the code, presses Redeem and waits 0.1 seconds. It returns the field because the
    /// redeem result is written back into the field's text.
    /// </summary>
    internal static TMPro.TMP_InputField Redeem(string code)
    {
        var field = Game.Go(Settings + "PromoCode").GetComponent<TMPro.TMP_InputField>();
        field.text = code;
        Game.Click(Game.Go(Settings + "Redeem"));
        Game.Seconds(0.1f);
        return field;
    }

    [Fact]
    public void AGoodPromoCodeIsSentCleanedAndPaysItsCoinsAndGems()
    {
        Game.Start(beforeGame: Game.BookTutorialDone);
        OpenSettings();
        // The code has a leading space and capital letters but still matches; it pays 1000 coins
        // and 10 gems and puts its message in the field.
        var field = Redeem(" Pond Party");
        Assert.Equal(1000, Inventory.GetCoinCount());
        Assert.Equal(10, Inventory.GetGemCount());
        Assert.Equal("Party pack: 1000 coins and 10 pearls!", field.text);
    }

    [Fact]
    public void AnUnknownAUsedAndAnEmptyPromoCodePayNothing()
    {
        Game.Start(beforeGame: Game.BookTutorialDone);
        OpenSettings();
        // A failed redeem writes "u.u" into the field.
        Assert.Equal("u.u", Redeem("nothing").text);
        // "welcome" pays the 500 coins checked at the end; the spaced upper-case spelling that
        // follows is refused as the already-used code.
        Redeem("welcome");
        Assert.Equal("u.u", Redeem("WEL COME").text);
        // An empty code leaves the field empty and pays nothing.
        Assert.Equal("", Redeem("").text);
        Assert.Equal(500, Inventory.GetCoinCount());
        Assert.Equal(0, Inventory.GetGemCount());
    }

    [Fact]
    public void TheGamesListFillsTheListTheBannersAndLaterTheInterstitial()
    {
        Game.Start(beforeGame: () => { Game.BookTutorialDone(); PlayerPrefs.SetInt("Tutorial_Coins", 1); });
        var games = CrossPromotionState.games;
        OpenSettings();
        Game.Seconds(0.1f);
        var items = Game.Go(Settings + "MoreGamesList").GetComponent<HyperCrossList>().items;
        // The list shows the first three games of the loaded list in order, and each icon is a
        // texture 64 pixels wide.
        Assert.Equal(games.Take(3).Select(g => g.name), items.Select(i => i.gameName.text.text));
        Assert.Equal(64, items[2].storeIcon.image.sprite.texture.width);
        // The install button in the second row opens that game's Android link.
        Game.Click(items[1].installButton);
        Assert.Equal(games[1].androidLink, Application.OpenedUrls.Last());

        Game.Click(Game.Go(Settings + "MoreGames"));
        Game.Seconds(0.1f);
        var banners = Game.Go(Settings + "CrossPromoBanners").GetComponent<HyperCrossPromo>().banners;
        // The first banner points at the first game; the other two are distinct picks from the
        // rest of the list.
        Assert.Equal(games[0].iOSLink, banners[0].GetComponent<GoToWeb>().webpage);
        var others = banners.Skip(1).Select(b => b.GetComponent<GoToWeb>().webpage).ToArray();
        Assert.NotEqual(others[0], others[1]);
        Assert.All(others, l => Assert.Contains(l, games.Skip(1).Select(g => g.iOSLink)));
        Assert.All(banners, b => Assert.True(b.GetComponent<Image>().enabled));
        Game.Click(banners[0]);
        Assert.Equal(games[0].iOSLink, Application.OpenedUrls.Last());
        // The click is also logged as a "Banner Promo Click" event naming the first game, Reef
        // Runner.
        Assert.Equal("Reef Runner", Analytics.Events.Last(e => e.Key == "Banner Promo Click").Value["Game Name"]);
        // The interstitial stays hidden in the first session and appears only after the restart.
        Assert.False(Game.Go("Canvas/CrossInterstitial/Panel").activeSelf);

        Game.Restart();
        var panel = Game.Go("Canvas/CrossInterstitial/Panel");
        // RunUntil returns false if the panel is not active within its limit of 4.
        Assert.True(Engine.RunUntil(() => panel.activeSelf, 4));
        Assert.Equal(64, panel.transform.Find("Background").GetComponent<Image>().sprite.texture.width);
        var shown = (string)Analytics.Events.Last(e => e.Key == "Cross Promo Show").Value["Game Name"];
        // The interstitial shows one of these two games; its Open button opens that game's iOS
        // link and logs a "Cross Promo Click" for it.
        Assert.Contains(shown, new[] { "Reef Runner", "Lantern Fish" });
        Game.Click(panel.transform.Find("Open"));
        Assert.Equal(games.First(g => g.name == shown).iOSLink, Application.OpenedUrls.Last());
        Assert.Equal(shown, Analytics.Events.Last(e => e.Key == "Cross Promo Click").Value["Game Name"]);

        Engine.Quit();
        // In this third session the server answers 503 to every request, yet the interstitial
        // still appears with its 64-pixel background.
        Play.Host.StartGame(false, () => WWW.RegisterServer("promo.example", (m, u, f) => (503, null)));
        panel = Game.Go("Canvas/CrossInterstitial/Panel");
        Assert.True(Engine.RunUntil(() => panel.activeSelf, 4));
        Assert.Equal(64, panel.transform.Find("Background").GetComponent<Image>().sprite.texture.width);
    }

    [Fact]
    public void AnInterstitialWhoseOnlyPriorityGameIsThisGameShowsAnotherOne()
    {
        // Two cached games, Axolotl and Tide Pool Tales, with cross_promotion values 2 and 1.
        const string json = "{\"games\":[{\"cross_promotion\":2,\"name\":\"Axolotl\"},{\"cross_promotion\":1,\"name\":\"Tide Pool Tales\"}]}";
        Game.Start(beforeGame: () =>
        {
            // A timestamp of now keeps the cached list from counting as over a day old, and
            // seeding Random with 1 makes the pick repeatable.
            PlayerPrefs.SetString(CrossPromotionState.LAST_UPDATED_KEY, DateTime.Now.ToString(CrossPromotionState.DATE_FORMAT, CultureInfo.InvariantCulture));
            PlayerPrefs.SetString(CrossPromotionState.JSON_STRING_KEY, json);
            UnityEngine.Random.InitState(1);
        });
        Game.Seconds(1.1f);
        // After 1.1 seconds the interstitial holds Tide Pool Tales, not Axolotl.
        Assert.Equal("Tide Pool Tales", Game.Find<HyperCrossInterstatial>().game.name);
    }

    [Fact]
    public void AListOverADayOldIsDownloadedAgainAndAFailedDownloadKeepsNothingNew()
    {
        // The cache is a two-day-old timestamp with an empty list. Start replaces it with a
        // downloaded list of four games and sets lastUpdated to the current time.
        var stale = DateTime.Now.AddDays(-2).ToString(CrossPromotionState.DATE_FORMAT, CultureInfo.InvariantCulture);
        void Cache() { PlayerPrefs.SetString(CrossPromotionState.LAST_UPDATED_KEY, stale); PlayerPrefs.SetString(CrossPromotionState.JSON_STRING_KEY, "{\"games\":[]}"); }
        Game.Start(beforeGame: Cache);
        Assert.Equal(4, CrossPromotionState.games.Length);
        Assert.True((DateTime.Now - CrossPromotionState.lastUpdated.Value).TotalMinutes < 2);

        // When the download fails, games stays null and the stale timestamp is kept, so the failed
        // attempt does not count as an update.
        Game.Start(beforeGame: () => { Cache(); WWW.RegisterServer("promo.example", (m, u, f) => (503, null)); });
        Assert.Null(CrossPromotionState.games);
        Assert.Equal(stale, PlayerPrefs.GetString(CrossPromotionState.LAST_UPDATED_KEY));
    }

    [Fact]
    public void EachShareOpensTheShareSheetAndPaysFiftyCoinsOnce()
    {
        Game.Start();
        var share = AxolScreenShare.instance;
        var button = Game.Go("Canvas/MainUI/UpperButtons/ShareButton");
        // Each share adds 50 coins, whether it starts from the button or from a direct
        // TakeScreenshot call: 50, 100, then 150.
        Game.Click(button);
        Assert.True(share.logo.activeInHierarchy);
        Game.Seconds(0.1f);
        Assert.Equal(50, Inventory.GetCoinCount());
        // The shared text is one of the five consecutive ShareMessage rows, and toDisableAtEnd
        // sits at alpha 0.
        Assert.Contains(share.toShare, Enumerable.Range(0, 5).Select(i => LanguageWizard.GetGameText(Google2u.Game.rowIds.ShareMessage_0 + i)));
        Assert.Equal(0f, share.toDisableAtEnd.alpha);
        Game.Click(button);
        Game.Seconds(0.1f);
        Assert.Equal(100, Inventory.GetCoinCount());
        share.TakeScreenshot();
        Game.Seconds(0.1f);
        Assert.Equal(150, Inventory.GetCoinCount());
    }

    /// <summary>
    /// Pauses the engine and returns each scheduled notification's time from now in whole minutes,
    /// rounded. It does not resume, so callers call Engine.Pause(false) themselves.
    /// </summary>
    static double[] Pause()
    {
        Engine.Pause(true);
        return NPBinding.NotificationService.Scheduled.Select(n => Math.Round((n.FireDate - DateTime.Now).TotalSeconds / 60)).ToArray();
    }

    [Fact]
    public void PausingSchedulesACareReminderAtTheLatestTimerAndFourComebacksAndResumingCancelsThem()
    {
        Game.Start();
        // With these three timers the first notification, the care reminder, comes at 50 minutes,
        // and four comebacks follow at 23, 48, 120 and 168 hours.
        Game.StatFrom(LoveTimer.timerString, 600);
        Game.StatFrom(HungerTimer.timerString, 1200);
        Game.StatFrom(CleanTimer.timerString, 900);
        Assert.Equal(new double[] { 50, 23 * 60, 48 * 60, 120 * 60, 168 * 60 }, Pause());
        Engine.Pause(false);
        Assert.Empty(NPBinding.NotificationService.Scheduled);
    }

    [Fact]
    public void ARunOutStatAsksForCareInFiveMinutesAndNotiflockSuppressesEverything()
    {
        Game.Start();
        Game.StatFrom(LoveTimer.timerString, 600);
        // Seeding hunger at 4000 is the run-out case: the first notification comes in 5 minutes
        // with the Notification_Forgot text.
        Game.StatFrom(HungerTimer.timerString, 4000);
        Game.StatFrom(CleanTimer.timerString, 900);
        Assert.Equal(5, Pause()[0]);
        Assert.Equal(LanguageWizard.GetGameText(Google2u.Game.rowIds.Notification_Forgot), NPBinding.NotificationService.Scheduled[0].AlertBody);
        Engine.Pause(false);
        // Once NOTIFLOCK is 1, the next pause schedules nothing at all.
        PlayerPrefs.SetInt("NOTIFLOCK", 1);
        Assert.Empty(Pause());
    }

    [Fact]
    public void ALanguageButtonSavesTheLanguageRecoloursTheButtonsAndRedrawsTheLabels()
    {
        Game.Start(beforeGame: Game.BookTutorialDone);
        OpenSettings();
        var title = Game.Go(Settings + "Title").GetComponent<LanguageLocalize>();
        int redraws = 0;
        // Counting TextChanged calls lets the test check that the language switch redraws the
        // title exactly once.
        title.TextChanged += _ => redraws++;
        Game.Click(Game.Go(Settings + "Languages/Russian"));
        Assert.Equal(SystemLanguage.Russian, LanguageWizard.currentLanguage);
        // The chosen language's button turns white and the other buttons turn gray.
        Assert.Equal(Color.white, Game.Go(Settings + "Languages/Russian").GetComponent<Image>().color);
        Assert.Equal(Color.gray, Game.Go(Settings + "Languages/English").GetComponent<Image>().color);
        Assert.Equal(1, redraws);
        Assert.Equal(LanguageWizard.GetGameText(Google2u.Game.rowIds.Settings_0), title.label.text);
        // Russian labels use the Bitter-Bold SDF font with the Russian material under TmProFonts.
        Assert.Equal("Bitter-Bold SDF", title.label.font.name);
        Assert.Equal("TmProFonts/Russian/FontMaterial1", title.label.fontSharedMaterial.name);

        // After the restart the saved language is loaded, and the font, material and button
        // colours are applied again when the settings page opens.
        Game.Restart();
        Assert.Equal(SystemLanguage.Russian, LanguageWizard.currentLanguage);
        OpenSettings();
        title = Game.Go(Settings + "Title").GetComponent<LanguageLocalize>();
        Assert.Equal("Bitter-Bold SDF", title.label.font.name);
        Assert.Equal("TmProFonts/Russian/FontMaterial1", title.label.fontSharedMaterial.name);
        Assert.Equal(Color.white, Game.Go(Settings + "Languages/Russian").GetComponent<Image>().color);
        var index = Game.Go("Canvas/BookMenu/Index/Title").GetComponent<TMPro.TextMeshProUGUI>();
        Game.Click(Game.Go("Canvas/BookMenu/UpperBookUI/IndexBookmark"));
        Assert.Equal(LanguageWizard.GetGameText(Google2u.Game.rowIds.Index_0), index.text);
        // Clicking the index bookmark gives the index title its Index_0 text, while its font stays
        // null.
        Assert.Null(index.font);
    }

    [Fact]
    public void EffectsPlayFromThePoolUnlessMutedAndMuteMusicVolumeAndPetNameAreSaved()
    {
        Game.Start(beforeGame: Game.BookTutorialDone);
        var audio = AudioManager.instance;
        // Counts playing effect sources; the music source is left out.
        int Playing() => audio.GetComponents<AudioSource>().Count(s => s != audio.MusicSource && s.isPlaying);
        OpenSettings();
        // While muted, PlaySound starts nothing. Clicking Unmute leaves one effect playing, and it
        // has stopped by 0.6 seconds.
        Game.Click(Game.Go(Settings + "Mute"));
        audio.PlaySound(eSoundClips.monedas);
        Assert.Equal(0, Playing());
        Game.Click(Game.Go(Settings + "Unmute"));
        Assert.Equal(1, Playing());
        Game.Seconds(0.6f);
        Assert.Equal(0, Playing());
        Game.Click(Game.Go(Settings + "Mute"));

        var music = Game.Go(Settings + "MusicVolume").GetComponent<Slider>();
        // A music volume of 0 stops the music source, and raising it to 0.4 starts it again; that
        // volume is checked after the restart.
        music.value = 0;
        Assert.False(audio.MusicSource.isPlaying);
        music.value = 0.4f;
        Assert.True(audio.MusicSource.isPlaying);

        var petName = Game.Go(Settings + "PetName").GetComponent<InputField>();
        Assert.Equal("Axolotito", petName.text);
        // The name field is read-only except between EditName and SaveName.
        Game.Click(Game.Go(Settings + "EditName"));
        Assert.False(petName.readOnly);
        petName.text = "Bubbles";
        Game.Click(Game.Go(Settings + "SaveName"));
        Assert.True(petName.readOnly);

        // The restart confirms that mute, music volume and the new pet name were all saved.
        Game.Restart();
        Assert.True(AudioManager.instance.Muted);
        Assert.Equal(0.4f, AudioManager.instance.MusicSource.volume);
        OpenSettings();
        Assert.Equal("Bubbles", Game.Go(Settings + "PetName").GetComponent<InputField>().text);
    }
}
