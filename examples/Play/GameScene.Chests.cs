// The GAME scene's chests and trips, minigames and money, and the snake scene.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using ZenmeNo;

namespace Play
{
    public static partial class Scenes
    {

        /// <summary>
        /// Builds the chest slots and their popups, the trip and treasure hunt behaviours, the
        /// pet's chest, the world items and the BFD chest screen, and links them by direct field
        /// assignment. It reads pet, world, canvas, mainUI and managers, so those must already be
        /// set. BuildMinigames later finds the TravelBehaviour and TreasureHuntBehaviour added here
        /// under managers, so this must run before it.
        /// </summary>
        static void BuildChests()
        {
            var cm = CanvasManager();
            cm.chestArea = Obj("ChestArea", mainUI.transform);
            // Both popups are made with the false flag, so they start inactive; the treasure hunt
            // gets the full-chest one further down.
            cm.gemChestSlotPopup = Obj("GemChestSlotPopup", canvas.transform, false);
            cm.fullchestPoup = Obj("FullChestPopup", canvas.transform, false);

            // A single ChestPurchaser lives on the gem slot popup and is handed to all three
            // slots, so they share it and its Confirm and Close buttons.
            var purchaser = cm.gemChestSlotPopup.AddComponent<ChestPurchaser>();
            Btn("Confirm", purchaser.transform, purchaser.ConfirmPurchase);
            Btn("Close", purchaser.transform, purchaser.Close);
            // Three slots, each with an id equal to its index (0, 1, 2); the same array is given
            // to the chest popup, so both refer to the same slot objects.
            var slots = Many(3, i =>
            {
                var s = Add<ChestSlot>("ChestSlot" + i, cm.chestArea.transform);
                s.id = i;
                s.LockedSprite = Art("ChestLocked"); s.ChestSprite = Art("Chest"); s.emptySlot = Art("ChestEmpty");
                s.ChestRenderer = s.gameObject.AddComponent<Image>();
                s.gameObject.AddComponent<Button>().onClick.AddListener(s.OnTap);
                s.chestAnim = s.gameObject.AddComponent<Animator>();
                s.TimerLabel = Label("Timer", s.transform);
                s.PopUp = Obj("PopUp", s.transform, false);
                s.priceLabel = Label("Price", s.PopUp.transform);
                s.priceLabel.text = "100";
                // Inside each slot's popup the ad group starts shown, while the gold and ready
                // groups start hidden.
                s.AdGroup = Obj("AdGroup", s.PopUp.transform);
                s.GoldGroup = Obj("GoldGroup", s.PopUp.transform, false);
                s.ReadyGroup = Obj("ReadyGroup", s.PopUp.transform, false);
                s.purchaser = purchaser;
                return s;
            });
            // The chest popup starts inactive; the ChestsButton at the end of this block turns it
            // on, and its Close button calls Disable.
            var popUp = Add<PopUpChest>("ChestPopUp", canvas.transform, false);
            popUp.slots = slots;
            // Open, Trigger and Unlock are both wired to the popup's methods and kept in its
            // fields.
            popUp.OpenButton = Btn("Open", popUp.transform, popUp.TryOpenSlot);
            popUp.TriggerButton = Btn("Trigger", popUp.transform, popUp.TryTriggerSlot);
            popUp.UnlockButton = Btn("Unlock", popUp.transform, popUp.TryUnlockSlot);
            Btn("Close", popUp.transform, popUp.Disable);
            Btn("ChestsButton", cm.chestArea.transform, () => popUp.gameObject.SetActive(true));

            // TravelBehaviour sits under managers, where BuildMinigames finds it again to hook its
            // sticker spawn to the care events.
            var travel = Add<TravelBehaviour>("TravelBehaviour", managers.transform);
            travel.pet = pet.GetComponent<PetBehaviour>();
            travel.fill = Add<Image>("TravelFill", mainUI.transform);
            travel.buttons = new[] { Btn("TravelButton", mainUI.transform, travel.Trigger) };
            travel.travelTarget = Obj("TravelTarget", world.transform).transform;
            // A tap on the pet that carries a trip's chest sends it to the free slot.
            pet.AddComponent<Button>().onClick.AddListener(travel.RedeemChest);

            var hunt = Add<TreasureHuntBehaviour>("TreasureHuntBehaviour", managers.transform);
            hunt.treasureHuntButton = Btn("TreasureHuntButton", mainUI.transform, hunt.Trigger);
            hunt.buttonAnimator = hunt.treasureHuntButton.gameObject.AddComponent<Animator>();
            // The Travel button is a child of the hunt button, so it is shown and hidden along
            // with it.
            Btn("Travel", hunt.treasureHuntButton.transform, hunt.Travel);
            // Passing true makes the lookup include inactive objects; if no LoveBehaviour or
            // HungerBehaviour is under managers yet, the field is left null.
            hunt.lovBehRef = managers.GetComponentInChildren<LoveBehaviour>(true);
            hunt.hungBehRef = managers.GetComponentInChildren<HungerBehaviour>(true);
            hunt.fullChestPopUp = cm.fullchestPoup;
            // The treasure cove starts inactive. Its marker is placed at y = -40, outside
            // MainCamera's view, which spans y from -16 to 16 around the origin. The world items
            // list it in toHide further down.
            hunt.treasureCove = Obj("TreasureCove", world.transform, false);
            hunt.treasureCovePos = Obj("TreasureCovePos", hunt.treasureCove.transform).transform;
            hunt.treasureCovePos.position = new Vector3(0, -40, 0);
            hunt.bubblesTrans = Obj("HuntBubbles", world.transform).transform;
            // CanvasManager keeps the GameObject of the same hunt button, so both objects point at
            // one button.
            cm.treasureHuntButton = hunt.treasureHuntButton.gameObject;

            // PetChest is an inactive child of the pet with the chest sprite, and
            // PetBehaviour.Chest points at it.
            var chest = Add<AxolotlChest>("PetChest", pet.transform, false);
            chest.chestRenderer = chest.gameObject.AddComponent<SpriteRenderer>();
            chest.chestRenderer.sprite = Art("Chest");
            pet.GetComponent<PetBehaviour>().Chest = chest;

            var items = Add<WorldItemsManager>("WorldItems", world.transform);
            // The number of world items comes from ItemController.ItemLimits[0]; each item is an
            // inactive object with a SpriteRenderer under WorldItems.
            items.items = Many(ItemController.ItemLimits[0], i => Add<SpriteRenderer>("Item" + i, items.transform, false).gameObject);
            // Items are spaced one unit apart starting at x = -12 and stepped over three rows by i
            // % 3: item 0 at (-12, -10), item 4 at (-8, -9), item 5 at (-7, -8).
            for (int i = 0; i < items.items.Length; i++) items.items[i].transform.position = new Vector3(-12 + i, -10 + i % 3, 0);
            // The GoBack button starts hidden and ends the hunt through hunt.Finish.
            items.goBackUI = Btn("GoBack", canvas.transform, hunt.Finish, false).gameObject;
            items.tanksAbeEdit = Obj("TankEdit", canvas.transform);
            items.toHide = new[] { hunt.treasureCove };

            var bfd = Add<BFD_Chest>("BfdChest", canvas.transform, false);
            // itemImage and itemDescription are assigned through Set by name, unlike the other BFD
            // chest fields, which are assigned directly.
            Set(bfd, "itemImage", Add<Image>("Item", bfd.transform));
            Set(bfd, "itemDescription", Label("Description", bfd.transform));
            bfd.itemsWorldManagerRef = items;
            Btn("Collect", bfd.transform, bfd.GiveReward);
            Btn("Exit", bfd.transform, bfd.ExitBFD);
            cm.BfdChest = bfd;
        }

        /// <summary>
        /// Builds the minigame menu with its three world games (ball, bubble pop and memory dance),
        /// the snake entry, the party, and the listeners that run after each care activity.
        /// </summary>
        static void BuildMinigames()
        {
            var cm = CanvasManager();
            cm.minigameCanvas = Obj("MinigameCanvas", canvas.transform, false);
            cm.funMenu = Obj("FunMenu", mainUI.transform, false);
            cm.minigameButton = Obj("MinigameButton", mainUI.transform);
            var menu = Add<MiniGameMenu>("MiniGameMenu", mainUI.transform);
            menu.gameObject.AddComponent<Animator>();
            // cm.playButton is not set in this method; if it is null, this line throws.
            cm.playButton.onClick.AddListener(menu.AddOpenMenu);
            // Bubble adds a menu entry that knows its game. It also puts an Exit button inside
            // that game which calls the same bubble's FinishGame, so every game built through it
            // gets its own exit.
            MinigameBubble Bubble(string name, GameObject game)
            {
                var b = Add<MinigameBubble>(name + "Bubble", menu.transform);
                b.gameObject.AddComponent<Button>().onClick.AddListener(b.OnPointerClick);
                b.miniGameMenu = menu;
                b.miniGame = game;
                Btn("Exit", game.transform, b.FinishGame);
                return b;
            }
            // Bar makes a Bar object holding a Fill image inside the game and returns the fill
            // with fillAmount 0, so each game's progress starts empty.
            Image Bar(GameObject game)
            {
                var fill = Add<Image>("Fill", Obj("Bar", game.transform).transform);
                fill.fillAmount = 0;
                return fill;
            }

            var ball = Add<BallMinigame>("BallGame", world.transform, false);
            ball.moveCurve = AnimationCurve.Linear(0, 0, 1, 1);
            // The ball game starts inactive; minItemTime and maxItemTime bound a range from 1.5 to
            // 2.
            ball.minItemTime = 1.5f; ball.maxItemTime = 2f;
            ball.shootingPivot = Obj("ShootingPivot", ball.transform).transform;
            ball.shootingPivot.localPosition = new Vector3(0, 10, 0);
            ball.finalPositions = Many(3, i => Obj("Lane" + i, ball.transform).transform);
            // The three lanes sit at local x -4, 0 and 4, all at y -8, below the shooting pivot at
            // y 10.
            for (int i = 0; i < 3; i++) ball.finalPositions[i].localPosition = new Vector3(-4 + 4 * i, -8, 0);
            ball.catcher = Obj("Catcher", ball.transform).transform;
            ball.basket = Obj("Basket", ball.catcher, false);
            // One fill bar and one set of four basket balls are made before the items, and all
            // four balls share them.
            var ballFill = Bar(ball.gameObject);
            var basketBalls = Many(4, i => Obj("BasketBall" + i, ball.basket.transform, false));
            ball.items = Many(4, i =>
            {
                var item = Add<BallMinigame_CatchItem>("Ball" + i, ball.transform, false);
                item.gameObject.AddComponent<SpriteRenderer>().sprite = Art("Ball");
                item.xCurve = AnimationCurve.Linear(0, 0, 1, 1); item.yCurve = AnimationCurve.Linear(0, 0, 1, 1);
                item.speed = 1.5f;
                item.fill = ballFill;
                item.basketBalls = basketBalls;
                return item;
            });
            Bubble("Ball", ball.gameObject);

            var pop = Obj("BubbleGame", world.transform, false);
            var popFill = Bar(pop);
            // Six bubbles: indices 0 to 4 are named Bubble0 to Bubble4, and index 5 is named Bomb
            // and is the only one with isBomb set. All six share one fill bar.
            foreach (var i in new[] { 0, 1, 2, 3, 4, 5 })
            {
                var b = Add<Bubble>(i < 5 ? "Bubble" + i : "Bomb", pop.transform);
                b.gameObject.AddComponent<SpriteRenderer>();
                // On the Pop trigger the animator calls ChangePopSprite at time 0 and
                // ResetPositionAndColor at 0.5.
                b.gameObject.AddComponent<Animator>().OnTrigger("Pop", 0, "ChangePopSprite").OnTrigger("Pop", 0.5f, "ResetPositionAndColor");
                // The collider is a trigger, so it reports overlaps without blocking movement.
                b.gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
                b.isBomb = i == 5;
                b.bubbles = Many(3, j => Art("Bubble" + j));
                b.popSprite = Art("BubblePop"); b.bombSprite = Art("Bomb");
                b.fill = popFill;
            }
            Bubble("Pop", pop);

            var dance = Add<MemoryDanceGame>("DanceGame", world.transform, false);
            // Five arrows with an Image each. arrowFillImages[i] sits on the same object as
            // arrowImages[i], so the arrows must be made first, and stepNumber matches their count
            // of five.
            dance.arrowImages = Many(5, i => Add<RectTransform>("Arrow" + i, dance.transform, false));
            dance.arrowFillImages = Many(5, i => dance.arrowImages[i].gameObject.AddComponent<Image>());
            dance.stepNumber = 5;
            dance.swipeText = Label("SwipeText", dance.transform);
            dance.swipeText.gameObject.AddComponent<Animator>();
            // The dance uses the InputManager that BuildManagers put under managers; true lets the
            // lookup include inactive objects.
            dance.inpManagerRef = managers.GetComponentInChildren<InputManager>(true);
            dance.rightColor = Color.green; dance.wrongColor = Color.red;
            dance.rightSprite = Art("ArrowRight"); dance.wrongSprite = Art("ArrowWrong");
            dance.fill = Bar(dance.gameObject);
            Bubble("Dance", dance.gameObject);

            var fun = cm.funMenu.AddComponent<FunBehaviour>();
            fun.fillImage = Add<Image>("FunFill", fun.transform);
            // The snake entry is a plain Button on the menu rather than a MinigameBubble, and it
            // calls FunBehaviour.StartGame with "Snake".
            Add<Button>("SnakeBubble", menu.transform).onClick.AddListener(() => fun.StartGame("Snake"));

            var party = Add<PartyEnable>("PartyEnable", managers.transform);
            // The party button starts hidden; a party costs 100 and gives 1 exp.
            party.partyButton = Btn("PartyButton", mainUI.transform, party.StartParty, false).gameObject;
            party.partyAnim = party.partyButton.AddComponent<Animator>();
            party.partyCost = 100;
            party.exp = 1;
            party.partyMus = party.gameObject.AddComponent<PartyMusic>();
            party.partyMus.partyMusicAudioS = party.gameObject.AddComponent<AudioSource>();
            // The party music is an 8-second clip, with a "Party" snapshot on the shared mixer and
            // the book-closing snapshot from BuildCanvasManager.
            party.partyMus.partyMusicAudioS.clip = Clip("party", 8f);
            party.partyMus.partyMusic = new UnityEngine.Audio.AudioMixerSnapshot(mixer, "Party");
            party.partyMus.closeBook = cm.closeBook;
            cm.partyButton = party.partyButton;

            // After each care activity the party and the treasure hunt check whether every stat is full.
            var hunt = managers.GetComponentInChildren<TreasureHuntBehaviour>(true);
            var travel = managers.GetComponentInChildren<TravelBehaviour>(true);
            // Each of the love, hunger and clean finish events gets the same three listeners, the
            // third being the trip's sticker spawn. If any of these behaviours is missing, its
            // lookup returns null and this line throws.
            foreach (var e in new[] { managers.GetComponentInChildren<LoveBehaviour>(true).onFinishLoveEvent,
                managers.GetComponentInChildren<HungerBehaviour>(true).onFinishHungerEvent, managers.GetComponentInChildren<CleanBehaviour>(true).onFinishCleanEvent })
            {
                e.AddListener(party.EnableParty);
                e.AddListener(hunt.EnableButton);
                e.AddListener(travel.SpawnRandomUnlockedSticker);
            }
        }

        /// <summary>
        /// Builds the shop with its exchange and products, the daily reward window with the gem
        /// dog's sales and special deals, the Pearltle that opens it, and the ad rewards. The shop
        /// is parented under cm.bookMenu, so BuildCanvasManager must run first.
        /// </summary>
        static void BuildMoney()
        {
            var hyper = Add<HyperAds>("HyperAds", managers.transform);
            hyper.offerwallSucces = Obj("OfferwallSuccess", canvas.transform, false).transform;
            Btn("Claim", hyper.offerwallSucces, hyper.GiveGemsReward);
            Add<ZenmeNoManager>("ZenmeNoManager", managers.transform).IAPLoading = Obj("IAPLoading", canvas.transform, false);
            var cm = CanvasManager();

            // cm.shop and cm.Shop are given the same object, which starts hidden under the book
            // menu.
            cm.shop = cm.Shop = Obj("Shop", cm.bookMenu.transform, false);
            var gemShop = cm.shop.AddComponent<GemShop>();
            Btn("GemsToCoins", cm.shop.transform, gemShop.ChangeGemsToCoins);
            Btn("CoinsToGems", cm.shop.transform, gemShop.ChangeCoinsToGems);
            var store = cm.shop.AddComponent<StoreUI>();
            // Passing null makes Btn add no listener. The lambda is added afterwards because it
            // needs the button's own transform, which exists only once Btn has returned.
            var exchange = Btn("TransformGems", cm.shop.transform, null);
            exchange.onClick.AddListener(() => store.TransformGemsToCoins(exchange.transform));
            // deals is declared before Product so the local function can read it.
            GemDogSpecialDeals deals = null;
            StoreProduct Product(int index, Transform parent)
            {
                var p = Add<StoreProduct>("Product" + index, parent);
                p.index = index;
                p.text = Label("Price", p.transform);
                // The deals check runs when Product is called, not when the button is tapped.
                // Products 0 to 2 are made while deals is null and call BuyProductID; products 3
                // to 6 are made after it is set and call TryPurchaseDeal.
                p.gameObject.AddComponent<Button>().onClick.AddListener(deals == null ? p.BuyProductID : () => deals.TryPurchaseDeal(p));
                return p;
            }
            for (int i = 0; i < 3; i++) Product(i, cm.shop.transform);
            Btn("OfferwallButton", cm.shop.transform, hyper.OnClickOfferWall);

            cm.dailyReward = Obj("DailyReward", canvas.transform, false);
            // Slot builds an inactive SellSlot, fills its fields and seven DailyRewardDay
            // children, and only then activates it.
            SellSlot Slot(string name, Transform parent)
            {
                var slot = Add<SellSlot>(name, parent, false);
                slot.CostLabel = Label("Cost", slot.transform);
                slot.button = Add<Image>("Button", slot.transform);
                slot.gameObject.AddComponent<Button>().onClick.AddListener(slot.OnTap);
                slot.productImage = Add<Image>("Product", slot.transform);
                slot.bgColors = Many(4, i => Color.white);
                slot.freeTextMaterial = new Material((Shader)null); slot.costTextMaterial = new Material((Shader)null);
                slot.singleGem = Art("singleGem"); slot.twoGems = Art("twoGems"); slot.thirdGems = Art("thirdGems"); slot.checkMark = Art("checkMark");
                slot.allDailyRewards = Many(7, i =>
                {
                    var day = Add<DailyRewardDay>("Day" + i, slot.transform);
                    day.backTop = Add<Image>("BackTop", day.transform);
                    day.mainSprite = Add<Image>("Main", day.transform);
                    day.greenColors = Many(2, j => Color.green); day.purpleColors = Many(2, j => Color.blue);
                    return day;
                });
                slot.gameObject.SetActive(true);
                return slot;
            }
            // The gem dog starts inactive and is turned on at the end, once its slots, products
            // and deals are set. It has one daily slot and no fillers.
            var dog = Add<GemDogUI>("GemDogUI", cm.dailyReward.transform, false);
            dog.slot = Slot("SaleSlot", dog.transform);
            dog.dailySlots = new[] { Slot("DailySlot", dog.transform) };
            dog.fillers = new SellSlot[0];
            dog.storeItems = Many(3, i => Obj("StoreItem" + i, dog.transform, false));
            dog.cashProgressLine = Add<Image>("CashProgress", dog.transform);
            // Each day starts with the free reward, then the sales.
            dog.SaleProducts = new[] {
                new GemDogSaleProducts { CostType = eCurrencyType.free, ProductValue = 1, ProductType = eCurrencyType.gem },
                new GemDogSaleProducts { CostValue = 300, CostType = eCurrencyType.coin, ProductValue = 1, ProductType = eCurrencyType.gem },
                new GemDogSaleProducts { CostValue = 500, CostType = eCurrencyType.coin, ProductValue = 1, ProductType = eCurrencyType.gem } };
            dog.SpecialDealsWindow = Obj("SpecialDeals", dog.transform, false);
            deals = dog.SpecialDealsWindow.AddComponent<GemDogSpecialDeals>();
            // The four deal products get indices 3 to 6, after the three shop products, and sit
            // under the deals window.
            deals.DogDeals = Many(4, i => Product(3 + i, deals.transform));
            dog.gemdogSubscribeBTN = Obj("Subscribe", dog.transform, false);
            dog.dailyNotification = Obj("DailyBadge", mainUI.transform, false);
            dog.gameObject.SetActive(true);
            // Close hides the daily reward window, and a tap on the Pearltle, which holds the same
            // window, calls OpenPearltle.
            Btn("Close", cm.dailyReward.transform, () => cm.dailyReward.SetActive(false));
            var pearltle = Add<Pearltle>("Pearltle", world.transform);
            pearltle.dailyReward = cm.dailyReward;
            pearltle.gameObject.AddComponent<Button>().onClick.AddListener(pearltle.OpenPearltle);
            cm.adPopUp = Obj("AdPopUp", canvas.transform, false);

            var ad = Add<RewardedAd>("RewardedAd", mainUI.transform);
            // The ad button and the golden cat both start hidden, and each pays out through its
            // own method.
            ad.rewardedAdObject = Btn("AdButton", ad.transform, ad.RedeemAd, false).gameObject;
            var fly = Add<FlyingAd>("FlyingAd", world.transform);
            fly.SceneCatObject = Btn("GoldenCat", fly.transform, fly.GiveReward, false).gameObject;
        }

        /// <summary>The snake's scene (loaded by name): its camera and input, the player and what it
        /// meets; SnakePlayer.LoadMainScene goes back by loading the game scene again.</summary>
        static void BuildSnake()
        {
            // MainCamera's result is not stored here, so the static camera field is left
            // unchanged.
            MainCamera();
            // This InputManager sits at the scene root rather than under managers, and the player
            // is given it directly.
            var input = Add<InputManager>("InputManager");
            var root = Obj("SnakeGame").transform;
            var ui = Obj("SnakeUI", root);
            ui.AddComponent<Canvas>();

            var player = Add<SnakePlayer>("Player", root);
            player.tag = "Player";
            player.gameObject.AddComponent<CapsuleCollider2D>().size = new Vector2(1, 1.5f);
            player.gameObject.AddComponent<SpriteRenderer>().sprite = Art("Snake");
            player.input = input;
            player.maxSpeed = 3f;
            player.mode = true;
            Btn("Back", ui.transform, player.LoadMainScene);

            // Thing uses its tag both as the object's tag and as the art name, and gives the
            // object a trigger circle collider of the given radius under the snake root.
            GameObject Thing(string name, string tag, float radius)
            {
                var go = Obj(name, root);
                go.tag = tag;
                go.AddComponent<SpriteRenderer>().sprite = Art(tag);
                var c = go.AddComponent<CircleCollider2D>();
                c.radius = radius; c.isTrigger = true;
                return go;
            }
            for (int i = 0; i < 3; i++) Thing("Collectible" + i, "Collectible", 0.5f).AddComponent<Collectible>();
            // The hazard's life runs from 5 to 8, and the spawner receives it as hazardObj through
            // Engine.MakePrefab.
            var hazard = Thing("Hazard", "Hazard", 0.6f).AddComponent<Hazard>();
            hazard.minLife = 5; hazard.maxLife = 8;
            Add<HazardsSpawner>("HazardsSpawner", root).hazardObj = Engine.MakePrefab(hazard);
            // The coin keeps the trigger collider from Thing and gets a second, solid collider
            // below.
            var coin = Thing("Coin", "Coin", 0.5f);
            coin.AddComponent<CircleCollider2D>().radius = 0.5f; // the solid one, for the collision with the player
            var timer = coin.AddComponent<Coin>();
            // The coin stays hidden for between 3 and 5 and is shown for 4.
            timer.minTimeHidden = 3; timer.maxTimeHidden = 5; timer.timeShown = 4;
        }
    }
}
