// The GAME scene's book (album, item log, habitat, serpent path), services and tutorials.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

namespace Play
{
    public static partial class Scenes
    {
        static AnimatedGameText Dialog(string name, Transform parent)
        {
            var text = Add<AnimatedGameText>(name, parent);
            text.label = Label("Label", text.transform);
            text.Arrow = Obj("Arrow", text.transform, false);
            return text;
        }

        static void BuildBook()
        {
            var cm = CanvasManager();
            var book = cm.bookMenu.transform;
            cm.habitatUI = Obj("HabitatUI", book, false);
            cm.hats = Obj("Hats", book, false);
            cm.shop ??= Obj("Shop", book, false);
            cm.Shop = cm.shop;
            cm.axolog = Obj("Axolog", book, false);
            cm.axologIndex = Obj("AxologIndex", cm.axolog.transform);
            cm.axologPage = Obj("AxologPage", cm.axolog.transform, false);
            cm.settings = Obj("Settings", book, false);
            cm.itemsLog = Obj("ItemsLog", book, false);
            cm.hats = Obj("Hats", book, false);
            cm.stickerTutorialPopup = Obj("StickerTutorialPopup", canvas.transform, false);

            var path = Add<SerpentPath>("SerpentPath", book, false);
            path.CoinSprite = Art("coin"); path.GemSprite = Art("gem"); path.UsedSprite = Art("used");
            path.Nodes = Many(10, i => Add<Image>("Node" + i, path.transform));
            path.rewards = Many(10, i => new SerpentRewardPair());
            path.NewPieceShine = Obj("NewPieceShine", path.transform, false);
            path.bfdTitle = Label("BfdTitle", path.transform);
            path.exitButton = Btn("Exit", path.transform, null);
            path.backTextures = new Texture[] { new Texture2D(4, 4) };
            path.backgroundSrpites = new[] { Art("background") };
            path.backRawImage = Add<RawImage>("BackRaw", path.transform);
            path.background = Add<Image>("Background", path.transform);
            cm.snakePath = path;

            var items = Add<HabitatItemController>("HabitatItemController", managers.transform);
            items.items = new HabitatItem[0];
        }

        static void BuildServices()
        {
            var gemDog = Add<GemDogManager>("GemDogManager", managers.transform);
            gemDog.TimeLeftLabel = Label("DailyRewardTime", mainUI.transform);
            gemDog.dailyNotification = canvas.GetComponentInChildren<GemDogUI>(true).dailyNotification;
            gemDog.gemdogUI = canvas.GetComponentInChildren<GemDogUI>(true);
            Add<HyperNetActions>("HyperNetActions", managers.transform);
        }

        static void BuildTutorials()
        {
            var tm = managers.GetComponent<TutorialManager>() ?? managers.GetComponentInChildren<TutorialManager>(true);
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
            foreach (var f in new[] { "tutorialHand", "evoTap", "dirtPassing", "screenBlock", "signalArrow", "showerArrow", "gachaHand", "foodHand", "retryButtonGacha", "activities" })
                typeof(FirstTutorial).GetField(f).SetValue(first, Obj(f, tutorialUI.transform, false));
            first.showerhead = world.GetComponentInChildren<ShowerheadBehaviour>(true);
            first.hBehavRef = managers.GetComponentInChildren<HungerBehaviour>(true);
            first.minigameMenu = Object.FindObjectsOfType<MiniGameMenu>().Length > 0 ? null : mainUI.GetComponentInChildren<MiniGameMenu>(true);
            pet.GetComponent<ExperienceBehaviour>().firstTutRef = first;

            var chest = Add<ChestTutorial>("ChestTutorial", tutorialUI.transform);
            chest.popUp = Obj("PopUp", chest.transform, false);
            chest.dialog = Obj("Dialog", chest.popUp.transform).transform;
            chest.tutorialTextPop = Label("Text", chest.dialog);
            chest.animText = Dialog("AnimText", chest.dialog);
            chest.dialogArrow = Obj("DialogArrow", chest.dialog);
            chest.nextButton = Obj("NextButton", chest.dialog);
            chest.tapHand = Obj("TapHand", chest.transform, false);

            var axolog = Add<AxologTutorial>("AxologTutorial", tutorialUI.transform);
            axolog.popUp = Obj("PopUp", axolog.transform, false);
            axolog.tutorialTextPop = Label("Text", axolog.popUp.transform);
            axolog.animText = Dialog("AnimText", axolog.popUp.transform);
        }
    }
}
