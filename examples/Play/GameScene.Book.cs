// The GAME scene's book (index and bookmarks, album, item log, habitat, settings, serpent path,
// end screen), services (cross-promotion, promo codes, sharing, back key, debug keys, circle
// menus, visual helpers) and tutorials.
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

namespace Play
{
    public static partial class Scenes
    {
        public const string GameName = "Axolotl";

        /// <summary>
        /// Sets a field by name through reflection, whether public or private, on the object's
        /// runtime type. Private fields declared only in a base class are not found that way. A
        /// name that matches no field makes GetField return null, so SetValue throws a
        /// NullReferenceException.
        /// </summary>
        static void Set(object o, string field, object value)
            => o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);

        /// <summary>
        /// Builds a typed-text dialog: a label for the text, an arrow object, and a DelayTime of
        /// 0.03. The axolog, first and chest tutorials each reuse it for their animText.
        /// </summary>
        static AnimatedGameText Dialog(string name, Transform parent)
        {
            var text = Add<AnimatedGameText>(name, parent);
            text.label = Label("Label", text.transform);
            text.Arrow = Obj("Arrow", text.transform, false);
            text.DelayTime = 0.03f;
            return text;
        }

        /// <summary>
        /// Page-indicator dots named Dot0 to Dot(n-1). The axolog index takes 2 of them and the
        /// item log takes 3, and each is written into that component's private "dots" field.
        /// </summary>
        static Image[] Dots(int n, Transform parent) => Many(n, i => Add<Image>("Dot" + i, parent));

        /// <summary>
        /// Wraps a button as an inventory slot. The button's own Image becomes the slot's display,
        /// and each click goes to that slot's OnTap.
        /// </summary>
        static ItemSlot Slot(int i, Transform parent)
        {
            var b = Btn("Slot" + i, parent, null);
            var slot = b.gameObject.AddComponent<ItemSlot>();
            slot.button = b;
            slot.display = b.GetComponent<Image>();
            b.onClick.AddListener(slot.OnTap);
            return slot;
        }

        /// <summary>
        /// Builds the book's pages, serpent path, bookmarks, alert badge and end screen, then hands
        /// off to the axolog, item log, habitat and settings builders. The page objects must be
        /// assigned to cm first, because the bookmark lambdas capture them and the later builders
        /// add components onto them.
        /// </summary>
        static void BuildBook()
        {
            var cm = CanvasManager();
            var book = cm.bookMenu.transform;
            cm.habitatUI = Obj("HabitatUI", book, false);
            cm.hats = Obj("Hats", book, false);
            cm.axolog = Obj("Axolog", book, false);
            cm.axologIndex = Obj("AxologIndex", cm.axolog.transform);
            cm.axologPage = Obj("AxologPage", cm.axolog.transform, false);
            cm.settings = Obj("Settings", book, false);
            cm.itemsLog = Obj("ItemsLog", book, false);
            cm.stickerTutorialPopup = Obj("StickerTutorialPopup", canvas.transform, false);

            var path = Add<SerpentPath>("SerpentPath", book, false);
            path.CoinSprite = Art("coin"); path.GemSprite = Art("gem"); path.UsedSprite = Art("used");
            // Ten nodes and ten reward pairs, so node i and reward i line up.
            path.Nodes = Many(10, i => Add<Image>("Node" + i, path.transform));
            path.rewards = Many(10, i => new SerpentRewardPair());
            path.NewPieceShine = Obj("NewPieceShine", path.transform, false);
            path.bfdTitle = Label("BfdTitle", path.transform);
            path.exitButton = Btn("Exit", path.transform, null);
            // One placeholder 4×4 texture as the only back texture.
            path.backTextures = new Texture[] { new Texture2D(4, 4) };
            path.backgroundSrpites = new[] { Art("background") };
            path.backRawImage = Add<RawImage>("BackRaw", path.transform);
            path.background = Add<Image>("Background", path.transform);
            cm.snakePath = path;

            // The habitat item controller starts with an empty item array.
            var items = Add<HabitatItemController>("HabitatItemController", managers.transform);
            items.items = new HabitatItem[0];

            // The bookmarks: each opens its page on a cleared book.
            var upper = Obj("UpperBookUI", book);
            // Local helper that makes a "<name>Bookmark" button. It closes every book page, shows
            // the given page, then sets the header to the same name. For example, Page("Items",
            // cm.itemsLog) makes "ItemsBookmark" and sets the header to "Items".
            void Page(string name, GameObject page) => Btn(name + "Bookmark", upper.transform, () => { cm.CloseAllBookPages(); page.SetActive(true); cm.ChangeHeadetText(name); });
            // The axolog bookmark goes through cm.OpenAxolog instead of Page. Its GameObject is
            // kept so the book tutorial can point at it.
            var axologMark = Btn("AxologBookmark", upper.transform, cm.OpenAxolog).gameObject;
            Page("Habitat", cm.habitatUI); Page("Items", cm.itemsLog); Page("Settings", cm.settings); Page("Hats", cm.hats); Page("Path", path.gameObject);
            Btn("ShopBookmark", upper.transform, cm.OpenShop);
            Btn("IndexBookmark", upper.transform, () => cm.OpenBook(true));
            Btn("CloseBook", book, () => cm.CloseBook(false));
            // The index title is localized under id "Index_0" with the material-less localizer.
            // The settings title instead uses LanguageLocalize with a MaterialId.
            var indexTitle = Label("Title", cm.index.transform).gameObject.AddComponent<LanguageLocalizeNoMaterial>();
            indexTitle.label = indexTitle.GetComponent<TextMeshProUGUI>(); indexTitle.id = "Index_0";

            // An alert badge on the book button. Its image pulses through a ScaleTweener that
            // starts when the image is enabled.
            var alert = Add<AlertEnabler>("Alert", cm.bookButton.transform);
            alert.AlertImage = Obj("AlertImage", alert.transform);
            var pulse = alert.AlertImage.AddComponent<ScaleTweener>();
            pulse.OriginalScale = Vector3.one; pulse.RunOnEnable = true;
            // The pulse curve sits in the tweener's private "tweener" object, so it is read with
            // Get and written with Set. The curve goes 0 → 0.2 at 0.25 → 0 at 0.5.
            Set(Get<CurveTweener>(pulse, "tweener"), "mCurve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.25f, 0.2f), new Keyframe(0.5f, 0)));
            // Tapping the real book button also notifies the alert badge.
            cm.realBookButton.onClick.AddListener(alert.OnTap);

            // These builders must run after the pages above exist, and BuildAxolog needs the
            // axolog bookmark and the upper bookmark bar made here.
            BuildAxolog(cm, axologMark, upper);
            BuildItemLog(cm);
            BuildHabitat(cm);
            BuildSettings(cm);

            var end = Add<LoadEndGame>("EndGame", canvas.transform, false);
            // One end-screen axolotl per type index 0 to 7, named after the eAxolType value cast
            // from i.
            end.axolotlsObjs = Many(8, i => Obj("Axolotl" + (eAxolType)i, end.transform, false));
            end.stonesMold = Many(2, i => Obj("Mold" + i, end.transform, false));
            end.dirtWater = Obj("DirtWater", end.transform, false);
            end.algae = Obj("Algae", end.transform, false);
            end.backlight = Obj("Backlight", end.transform, false);
            // The end screen is opened only from the serpent path's EndGameButton and closed by
            // its own Close button; both just toggle its GameObject.
            Btn("Close", end.transform, () => end.gameObject.SetActive(false));
            Btn("EndGameButton", path.transform, () => end.gameObject.SetActive(true));
        }

        /// <summary>
        /// Reads a field by name through reflection and casts the value to T. A missing field
        /// throws a NullReferenceException, and a value of another type throws an
        /// InvalidCastException.
        /// </summary>
        static T Get<T>(object o, string field) => (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

        static void BuildAxolog(CanvasManager cm, GameObject axologMark, GameObject upper)
        {
            var index = cm.axologIndex.transform;
            var page = cm.axologPage.transform;
            var loader = cm.axologIndex.AddComponent<AxologLoader>();
            // Six colour buttons. iconHeads takes their Images in the same order, so index i
            // refers to the same colour in both arrays.
            loader.colorButtons = Many(6, i => Btn("Colour" + i, index, null));
            loader.iconHeads = loader.colorButtons.Select(b => b.GetComponent<Image>()).ToArray();
            for (int i = 0; i < 6; i++)
            {
                // Copies the loop index: a lambda capturing i itself would see its final value 6
                // when clicked. With the copy, each button loads its own body index.
                int k = i;
                // Picking a colour loads that body, then swaps the index for the detail page. The
                // page's Back button returns through cm.OpenAxolog.
                loader.colorButtons[i].onClick.AddListener(() => { loader.LoadAxolotlBody(k); cm.axologIndex.SetActive(false); cm.axologPage.SetActive(true); });
            }
            Set(loader, "dots", Dots(2, index));
            loader.SelectedSprite = Art("dotOn"); loader.UnselectedSprite = Art("dotOff");
            Btn("Next", index, loader.MovePagesForward);
            Btn("Previous", index, loader.MovePagesBackward);
            // Seven body and two gill renderers, the same counts as the pet's PetSkinController.
            loader.body = Many(7, i => Add<SpriteRenderer>("Body" + i, page));
            loader.gills = Many(2, i => Add<SpriteRenderer>("Gills" + i, page));
            loader.emoji = Add<Image>("Emoji", page);
            Btn("Back", page, cm.OpenAxolog);

            var tutorial = Add<AxologTutorial>("AxologTutorial", cm.axolog.transform);
            tutorial.popUp = Obj("PopUp", tutorial.transform, false);
            tutorial.tutorialTextPop = Label("Text", tutorial.popUp.transform);
            tutorial.animText = Dialog("AnimText", tutorial.popUp.transform);
            // The Help button on the index steps the axolog tutorial forward.
            Btn("Help", index, tutorial.NextTutorial);

            var alt = Add<AltTutorial>("BookTutorial", cm.bookMenu.transform);
            // upperBookUI and bookmarks both receive the same upper bookmark bar object.
            alt.upperBookUI = upper;
            alt.axolog = axologMark;
            alt.bookmarks = upper;
            alt.bookTutorial = Obj("Panel", alt.transform, false);
            alt.iconography = Add<Image>("Icon", alt.bookTutorial.transform);
            alt.tutorialText = Label("Text", alt.bookTutorial.transform);
            // Four book tutorial images, advanced by the panel's Next button through NextStep.
            alt.tutorialImages = Many(4, i => Art("BookTutorial" + i));
            Btn("Next", alt.bookTutorial.transform, alt.NextStep);
        }

        static void BuildItemLog(CanvasManager cm)
        {
            var log = cm.itemsLog.AddComponent<ItemLog>();
            log.mainPage = Add<ItemPage>("Page", log.transform);
            // One item page with nine slots, paged with Next and Previous and marked by three
            // dots.
            log.mainPage._slots = Many(9, i => Slot(i, log.mainPage.transform));
            Set(log, "dots", Dots(3, log.transform));
            log.SelectedSprite = Art("dotOn"); log.UnselectedSprite = Art("dotOff");
            log.selectedRenderer = Add<Image>("Selected", log.transform);
            log.selectedDescription = Label("Description", log.transform);
            Btn("Next", log.transform, log.MovePagesForward);
            Btn("Previous", log.transform, log.MovePagesBackward);
        }

        static void BuildHabitat(CanvasManager cm)
        {
            // Builds one prefab template per habitat 0 to 2 and registers each, then builds the
            // habitat UI that browses them.
            for (int h = 0; h < 3; h++)
            {
                // n, the habitat's length, sets the sizes below: n+1 level objects and n axolotls.
                int n = HabitatController.GetHabitatLength(h);
                // The template is created with no parent and is only used as the source of the
                // registered prefab.
                var hab = Add<HabitatObject>("HabitatObject_" + h);
                hab.HabitatId = h;
                hab.BGParent = Obj("BG", hab.transform).transform;
                var swap = hab.BGParent.gameObject.AddComponent<HabitatSpriteSwap>();
                swap.render = hab.BGParent.gameObject.AddComponent<SpriteRenderer>();
                swap.a = Art("HabitatBG" + h + "a"); swap.b = Art("HabitatBG" + h + "b");
                // The background's Animator switches the sprite swap between its a and b art.
                swap.gameObject.AddComponent<Animator>().OnEnter(0, "SwapA", 2).OnEnter(1, "SwapB", 2);
                var levels = Many(n + 1, i => Obj("Level" + i, hab.BGParent, false));
                // n+1 level lists, each holding n+1 pairs where pair i holds level object i. Every
                // list therefore has the same mapping. With n = 3, there are 4 level objects and 4
                // lists of 4 pairs.
                hab.LevelPairs = Many(n + 1, l => new HabitatLevelList { pairs = Many(n + 1, i => new HabitatLevelPairs { LevelObjects = new[] { levels[i] } }) });
                hab.axolots = Many(n, i =>
                {
                    var img = Add<Image>("Axolotl" + i, hab.transform);
                    // Axolotls are spaced 2 units apart on x, so axolotl 2 sits at x = 4.
                    img.transform.localPosition = new Vector3(2 * i, 0, 0);
                    var a = img.gameObject.AddComponent<HabitatAxolotl>();
                    a.group = a.gameObject.AddComponent<CanvasGroup>();
                    a.LockedSprite = Art("LockedAxolotl");
                    a.face = Add<Image>("Face", a.transform);
                    a.swaper = a.gameObject.AddComponent<SpriteSwaper>();
                    // The face image goes into the swapper's private imageRenderer field, and the
                    // swapper switches it between two face sprites.
                    Set(a.swaper, "imageRenderer", a.face);
                    a.swaper.sprites = Many(2, j => Art("Face" + j));
                    return a;
                });
                // Registered under "Habitats/HabitatObject_" plus the habitat number, such as
                // "Habitats/HabitatObject_1".
                Resources.Register("Habitats/HabitatObject_" + h, Engine.MakePrefab(hab).gameObject);
            }

            var ui = cm.habitatUI.AddComponent<HabitatUI>();
            ui.habitatNode = Obj("HabitatNode", ui.transform).transform;
            ui.HabitatBFD = Add<Animator>("HabitatBFD", ui.transform, false);
            ui.LockedSprite = Art("CircleLocked"); ui.CurrentSprite = Art("CircleCurrent"); ui.UnusedSprite = Art("CircleUnused");
            ui.lockedIcon = Obj("LockedIcon", ui.transform, false);
            // One index circle per habitat the UI reports. Here i is the lambda's own parameter,
            // so each click closure keeps its own index without a copy.
            ui.IndexCircles = Many(ui.TotalHabitats, i =>
            {
                var b = Btn("Circle" + i, ui.transform, null);
                var hb = b.gameObject.AddComponent<HabitatButton>();
                hb.habitat = ui;
                b.onClick.AddListener(() => hb.OnTap(i));
                return b.GetComponent<Image>();
            });
            Btn("Next", ui.transform, ui.LoadNextHabitat);
            Btn("Previous", ui.transform, ui.PreviousHabitat);
        }

        static void BuildSettings(CanvasManager cm)
        {
            var st = cm.settings.transform;
            // One font material pack for the default folder ("") and for each of five language
            // folders.
            foreach (var dir in new[] { "", "TmProFonts/Japan/", "TmProFonts/Thai/", "TmProFonts/Korean/", "TmProFonts/Chinesse/", "TmProFonts/Russian/" })
            {
                var pack = ScriptableObject.CreateInstance<FontMaterialPack>();
                pack.name = dir + "MaterialPack";
                pack.materials = Many(3, i => new Material((Shader)null) { name = dir + "FontMaterial" + i });
                // Each pack is registered under its folder plus "MaterialPack", for example
                // "TmProFonts/Thai/MaterialPack", or just "MaterialPack" for the default.
                Resources.Register(dir + "MaterialPack", pack);
            }
            var title = Label("Title", st).gameObject.AddComponent<LanguageLocalize>();
            // MaterialId 1 lies within the three materials each pack holds (0 to 2).
            title.label = title.GetComponent<TextMeshProUGUI>(); title.id = "Settings_0"; title.MaterialId = 1;
            var langs = Obj("Languages", st).transform;
            // One button per supported language, named by the enum's string. It is white when
            // active and gray when not.
            foreach (var lang in LanguageWizard.supportedLanguages)
            {
                var b = Btn(lang.ToString(), langs, null);
                var lb = b.gameObject.AddComponent<LanguageButton>();
                lb.language = lang; lb.button = b; lb.isActive = Color.white; lb.notActive = Color.gray;
            }

            // The AudioManager must already exist under managers, even inactive, before its
            // methods are bound to the mute buttons and slider below.
            var audio = managers.GetComponentInChildren<AudioManager>(true);
            Btn("Mute", st, audio.MuteSound);
            // Unmute also plays the tapburbuja clip through an extra click listener.
            var unmute = Btn("Unmute", st, audio.UnMuteSound).gameObject.AddComponent<PlaySound>();
            unmute.clip = eSoundClips.tapburbuja;
            unmute.GetComponent<Button>().onClick.AddListener(unmute.Play);
            // The music slider starts at full value 1 and sends every change to the audio manager.
            var music = Add<Slider>("MusicVolume", st);
            music.value = 1;
            music.onValueChanged.AddListener(audio.SetNewMusicVolume);
            var petName = Add<InputField>("PetName", st);
            // The pet name stays read-only until EditName calls EditText; SaveName ends editing.
            petName.readOnly = true;
            var edit = petName.gameObject.AddComponent<EditInputField>();
            edit.petName = petName;
            Btn("EditName", st, edit.EditText);
            Btn("SaveName", st, edit.StopEditText);

            var promo = Add<HyperNetInputField>("PromoCode", st);
            promo.inputField.textComponent = Label("Text", promo.transform);
            Btn("Redeem", st, promo.CallPromoCode);

            // The cross-promo actions object is created with no parent and downloads when enabled.
            // Its banner group sits under settings and starts hidden.
            var actions = Add<HyperCrossActions>("HyperCrossActions");
            actions.downloadOnEnable = true;
            var banners = actions.crossPromoBanners = Obj("CrossPromoBanners", st, false);
            var promoBanners = banners.AddComponent<HyperCrossPromo>();
            promoBanners.gameName = GameName;
            // Three banners. A click opens the web page, then reports banner index i to the promo.
            // Each banner's image starts disabled.
            promoBanners.banners = Many(3, i =>
            {
                var b = Btn("Banner" + i, banners.transform, null);
                var web = b.gameObject.AddComponent<GoToWeb>();
                b.onClick.AddListener(web.OpenWebPage);
                b.onClick.AddListener(() => promoBanners.ClickBannerPromo(i));
                b.GetComponent<Image>().enabled = false;
                return b.gameObject;
            });
            var hide = banners.AddComponent<HideShowGO>();
            // The same banners object is hidden by Escape and by the Close button; MoreGames shows
            // it again.
            hide.goToHideOnEscape = banners;
            Btn("Close", banners.transform, () => hide.HideGameObject(banners));
            Btn("MoreGames", st, hide.ShowCrossPromo);
            var list = Add<HyperCrossList>("MoreGamesList", st);
            // A "more games" list of three entries, each with an icon, a name and an install
            // button.
            list.items = Many(3, i =>
            {
                var item = Add<HyperCrossGameObject>("Game" + i, list.transform);
                item.storeIcon = Add<HyperCrossGameIcon>("Icon", item.transform);
                item.gameName = Add<Text>("Name", item.transform).gameObject.AddComponent<HyperCrossGameName>();
                item.installButton = Add<HyperCrossInstallButton>("Install", item.transform);
                return item;
            });
        }

        /// <summary>
        /// Wires the service managers onto objects built earlier. GemDogUI, the share targets and
        /// "Stats" are looked up rather than created, so the UI and care builders must run first.
        /// </summary>
        static void BuildServices()
        {
            var gemDog = Add<GemDogManager>("GemDogManager", managers.transform);
            gemDog.TimeLeftLabel = Label("DailyRewardTime", mainUI.transform);
            // GemDogUI is searched for in the canvas twice, including inactive objects; both
            // results come from the same lookup.
            gemDog.dailyNotification = canvas.GetComponentInChildren<GemDogUI>(true).dailyNotification;
            gemDog.gemdogUI = canvas.GetComponentInChildren<GemDogUI>(true);
            Add<HyperNetActions>("HyperNetActions", managers.transform);
            Add<CloseApp>("CloseApp", managers.transform);
            var cm = CanvasManager();

            var inter = Add<HyperCrossInterstatial>("CrossInterstitial", canvas.transform);
            inter.gameName = GameName;
            // The interstitial is given the PlayerPrefs key "Tutorial_Coins".
            inter.tutorialFinishedPlayerPrefsKey = "Tutorial_Coins";
            inter.uiGO = Obj("Panel", inter.transform, false);
            inter.background = Add<Image>("Background", inter.uiGO.transform).gameObject;
            var open = Btn("Open", inter.uiGO.transform, null);
            inter.webPageBtn = open.gameObject.AddComponent<GoToWeb>();
            open.onClick.AddListener(inter.webPageBtn.OpenWebPage);
            // The interstitial's Open button opens the web page, then records the promo click;
            // Close only hides the panel.
            open.onClick.AddListener(inter.ClickPromo);
            Btn("Close", inter.uiGO.transform, () => inter.uiGO.SetActive(false));

            // An orthographic screenshot camera at (5, 0, -10) in the world that follows the pet.
            var shotCamera = Add<Camera>("ScreenshotCamera", world.transform);
            shotCamera.orthographic = true;
            shotCamera.transform.position = new Vector3(5, 0, -10);
            shotCamera.gameObject.AddComponent<CameraBehaviour>().target = pet.transform;
            var share = Add<AxolScreenShare>("AxolScreenShare", managers.transform);
            share.screenshotCamera = shotCamera;
            var frame = Obj("ShareFrame", canvas.transform, false);
            share.toDisableAtEnd = frame.AddComponent<CanvasGroup>();
            share.logo = Obj("Logo", frame.transform, false);
            var area = Obj("ShotArea", frame.transform).AddComponent<RectTransform>();
            // The shot area is 1080 × 1080. Sharing shows the share frame and hides no extra
            // objects or canvases.
            area.sizeDelta = new Vector2(1080, 1080);
            share.screeenShotArea = area;
            Btn("ShareButton", cm.uppperButtons.transform, share.TakeRectScreenshot);
            share.goToHide = new GameObject[0];
            share.goToShow = new[] { frame };
            share.canvasToHide = new CanvasGroup[0];
            // A Share button is added to every chest, new-sticker and hidden-canvas panel found in
            // the canvas, inactive ones included. Panels created later get none.
            foreach (var bfd in canvas.GetComponentsInChildren<BFD_Chest>(true)) Btn("Share", bfd.transform, bfd.ShareScreen);
            foreach (var bfd in canvas.GetComponentsInChildren<BFDNewSticker>(true)) Btn("Share", bfd.transform, bfd.ShareScreen);
            foreach (var bfd in canvas.GetComponentsInChildren<HidCanvas>(true)) Btn("Share", bfd.transform, bfd.ShareScreen);

            // "Stats" is the object BuildCare creates under managers. Without it this is null and
            // the next lines throw.
            var stats = managers.transform.Find("Stats");
            var debug = Add<RestartTimers>("RestartTimers", managers.transform);
            debug.love = stats.GetComponent<LoveTimer>(); debug.hunger = stats.GetComponent<HungerTimer>(); debug.sleep = stats.GetComponent<SleepTimer>();
            // The upper buttons get a single offset of -90.
            cm.uppperButtons.AddComponent<MoveBtnsIphoneX>().offsetVale = new[] { -90f };
            var bubble = Add<NEwAbeBubble>("NewBubble", mainUI.transform);
            bubble.liquid = Obj("Liquid", bubble.transform).AddComponent<RectTransform>();

            // Local helper for a circle menu in the world with a circle collider. It follows the
            // pet, is turned by the given angle, and has three circle buttons.
            CircleMenu Circle(string name, float angle)
            {
                var menu = Add<CircleMenu>(name, world.transform);
                menu.gameObject.AddComponent<CircleCollider2D>();
                menu.player = pet.transform;
                menu.angleOffset = angle;
                menu.circles = Many(3, i => Btn("Circle" + i, menu.transform, null, false).gameObject);
                return menu;
            }
            // The care menu at 90 and the play menu at 270 sit 180 apart. Only the care menu's
            // third circle (index 2) closes it.
            var care = Circle("CareCircle", 90);
            var close = care.gameObject.AddComponent<DeactivateCircleMenu>();
            care.circles[2].GetComponent<Button>().onClick.AddListener(close.Deactivate);
            Circle("PlayCircle", 270);

            BuildDebugTools();
        }

        /// <summary>The developers' tools and test pieces, kept in an inactive group.</summary>
        static void BuildDebugTools()
        {
            var tools = Obj("DebugTools", null, false).transform;
            var changer = Add<AxolotlChanger>("AxolotlPreview", tools);
            var head = Add<SpriteRenderer>("Head", changer.transform).transform;
            // One gill renderer under each of "Gills R" and "Gills L", both children of the head.
            foreach (var side in new[] { "Gills R", "Gills L" }) Add<SpriteRenderer>("Gill", Obj(side, head).transform);
            var body = Add<SpriteRenderer>("Body", changer.transform).transform;
            var limbs = Obj("Limbs", body).transform;
            // Four limb renderers under Limbs, then the tail, both under the body.
            Many(4, i => Add<SpriteRenderer>("Limb" + i, limbs));
            Add<SpriteRenderer>("Tail", body);
            changer.patternHead = Add<SpriteRenderer>("PatternHead", head);
            changer.patternBody = Add<SpriteRenderer>("PatternBody", body);
            changer.patternTail = Add<SpriteRenderer>("PatternTail", body);
            changer.mgills = new Material((Shader)null) { name = "Gills" }; changer.mbody = new Material((Shader)null) { name = "Body" };
            changer.sgills = Art("gills"); changer.patHead = Art("patHead"); changer.patBody = Art("patBody"); changer.patTail = Art("patTail");

            var tank = Add<DirtyTank>("DirtyTank", tools);
            tank.gameObject.AddComponent<SpriteRenderer>();
            // The dirty tank is scaled to 64 × 64.
            tank.transform.localScale = new Vector3(64, 64, 1);
            Add<SpriteRenderer>("SetPixelTest", tools).gameObject.AddComponent<SetPixelTest>();
            var swipe = Add<SpriteRenderer>("SwipeRemovePixels", tools).gameObject.AddComponent<SwipeRemovePixels>();
            // The swipe eraser moves its own pointer with offset 10 and erases to fully clear.
            swipe.pointer = Obj("Pointer", tools).transform; swipe.offset = 10; swipe.eraseColor = Color.clear;
            var move = Add<MovePointer>("MovePointer", tools);
            move.pointer = Obj("Pointer", move.transform).transform; move.offset = 1;
            var trail = Add<SwipeTrail>("SwipeTrail", tools);
            trail.trail = trail.gameObject.AddComponent<TrailRenderer>();
            // The swipe trail works on an 8 × 8 texture, with white as its clean colour.
            trail.texture = new Texture2D(8, 8); trail.cleanColor = Color.white;
            var wheel = Add<ExampleWheelController>("Wheel", tools);
            wheel.gameObject.AddComponent<Rigidbody>();
            // The example wheel needs the Rigidbody added above; its acceleration is 50.
            wheel.acceleration = 50;
            wheel.motionVectorRenderer = wheel.gameObject.AddComponent<SpriteRenderer>();
            wheel.motionVectorRenderer.material = new Material((Shader)null);
            var taker = Add<ScreenTakerExample>("ScreenTakerExample", tools);
            taker.exampleMaterial = new Material((Shader)null);
            taker.rect = Obj("Rect", taker.transform).AddComponent<RectTransform>();
            // The example capture rectangle is 200 × 100.
            taker.rect.sizeDelta = new Vector2(200, 100);
        }

        static void BuildTutorials()
        {
            // Attaches the tutorial bubbles and panels to the existing TutorialManager. It reads
            // the showerhead, hunger behaviour and ExperienceBehaviour, so BuildCare and
            // BuildEvolution must have run.
            var tm = managers.GetComponentInChildren<TutorialManager>(true);
            tm.exploreBubble = Obj("ExploreBubble", mainUI.transform, false);
            tm.chests = Obj("ChestsBubble", mainUI.transform, false);
            tm.loveBubble = Obj("LoveBubble", mainUI.transform, false);
            tm.feedBubble = Obj("FeedBubble", mainUI.transform, false);
            tm.showerBubble = Obj("ShowerBubble", mainUI.transform, false);

            var tutorialUI = Obj("Tutorial", canvas.transform);
            var first = tutorialUI.AddComponent<FirstTutorial>();
            first.popUp = Obj("PopUp", tutorialUI.transform, false);
            first.dialog = Obj("Dialog", first.popUp.transform);
            first.tutorialTextPop = Label("Text", first.dialog.transform);
            first.animText = Dialog("AnimText", first.dialog.transform);
            first.dialogArrow = Obj("DialogArrow", first.dialog.transform);
            first.nextButtonPanel = Obj("NextButtonPanel", first.dialog.transform);
            // Each name is both the private field set on FirstTutorial and the name of its object.
            // A spelling that differs from the field makes Set throw.
            foreach (var f in new[] { "tutorialHand", "evoTap", "dirtPassing", "screenBlock", "signalArrow", "showerArrow", "gachaHand", "activities" })
                Set(first, f, Obj(f, tutorialUI.transform, false));
            // Uses the path "EggGacha/Retry" under the canvas, which must already exist.
            first.retryButtonGacha = canvas.transform.Find("EggGacha/Retry").gameObject;
            // The screen block gets a NonDrawingGraphic, so it can block taps without drawing.
            first.screenBlock.AddComponent<NonDrawingGraphic>();
            first.showerhead = world.GetComponentInChildren<ShowerheadBehaviour>(true);
            first.hBehavRef = managers.GetComponentInChildren<HungerBehaviour>(true);
            // A free DragFood hand for the tutorial, inside the food menu, starting from the same
            // place as the first food.
            var foodHand = Add<DragFood>("FoodHand", first.hBehavRef.menu.transform, false);
            foodHand.isFree = true; foodHand.mask = PetMask; foodHand.hungBehavRef = first.hBehavRef;
            foodHand.startTrans = first.hBehavRef.foods[0].GetComponent<DragFood>().startTrans;
            first.foodHand = foodHand.gameObject;
            first.minigameMenu = mainUI.GetComponentInChildren<MiniGameMenu>(true);
            // Gives the pet's ExperienceBehaviour its link back to this tutorial.
            pet.GetComponent<ExperienceBehaviour>().firstTutRef = first;

            // The chest tutorial uses the same popup, dialog, text, arrow and next-button layout,
            // plus a tap hand.
            var chest = Add<ChestTutorial>("ChestTutorial", tutorialUI.transform);
            chest.popUp = Obj("PopUp", chest.transform, false);
            chest.dialog = Obj("Dialog", chest.popUp.transform).transform;
            chest.tutorialTextPop = Label("Text", chest.dialog);
            chest.animText = Dialog("AnimText", chest.dialog);
            chest.dialogArrow = Obj("DialogArrow", chest.dialog);
            chest.nextButton = Obj("NextButton", chest.dialog);
            chest.tapHand = Obj("TapHand", chest.transform, false);
        }
    }
}
