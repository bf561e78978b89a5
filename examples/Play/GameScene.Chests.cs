// The GAME scene's chests and trips, minigames and money.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

namespace Play
{
    public static partial class Scenes
    {
        static void BuildChests()
        {
            var cm = CanvasManager();
            cm.chestArea = Obj("ChestArea", mainUI.transform);
            cm.gemChestSlotPopup = Obj("GemChestSlotPopup", canvas.transform, false);
            cm.fullchestPoup = Obj("FullChestPopup", canvas.transform, false);

            var travel = Add<TravelBehaviour>("TravelBehaviour", managers.transform);
            travel.pet = pet.GetComponent<PetBehaviour>();
            travel.fill = Add<Image>("TravelFill", mainUI.transform);
            travel.buttons = new[] { Btn("TravelButton", mainUI.transform, travel.Trigger) };
            travel.travelTarget = Obj("TravelTarget", world.transform).transform;

            var hunt = Add<TreasureHuntBehaviour>("TreasureHuntBehaviour", managers.transform);
            hunt.treasureHuntButton = Btn("TreasureHuntButton", mainUI.transform, hunt.Trigger);
            hunt.buttonAnimator = hunt.treasureHuntButton.gameObject.AddComponent<Animator>();
            hunt.lovBehRef = managers.GetComponentInChildren<LoveBehaviour>(true);
            hunt.hungBehRef = managers.GetComponentInChildren<HungerBehaviour>(true);
            hunt.fullChestPopUp = cm.fullchestPoup;
            hunt.treasureCove = Obj("TreasureCove", world.transform, false);
            hunt.treasureCovePos = Obj("TreasureCovePos", hunt.treasureCove.transform).transform;
            hunt.bubblesTrans = Obj("HuntBubbles", world.transform).transform;
            cm.treasureHuntButton = hunt.treasureHuntButton.gameObject;

            var chest = Add<AxolotlChest>("PetChest", pet.transform, false);
            chest.chestRenderer = chest.gameObject.AddComponent<SpriteRenderer>();
            pet.GetComponent<PetBehaviour>().Chest = chest;
        }

        static void BuildMinigames()
        {
            var cm = CanvasManager();
            cm.minigameCanvas = Obj("MinigameCanvas", canvas.transform, false);
            cm.funMenu = Obj("FunMenu", mainUI.transform, false);
            cm.minigameButton = Obj("MinigameButton", mainUI.transform);
            var menu = Add<MiniGameMenu>("MiniGameMenu", mainUI.transform);
            var bubble = Add<MinigameBubble>("MinigameBubble", world.transform);
            bubble.miniGameMenu = menu;
            bubble.miniGame = Obj("MiniGame", cm.minigameCanvas.transform, false);

            var party = Add<PartyEnable>("PartyEnable", managers.transform);
            party.partyButton = Obj("PartyButton", mainUI.transform, false);
            party.partyAnim = party.partyButton.AddComponent<Animator>();
            cm.partyButton = party.partyButton;
        }

        static void BuildMoney()
        {
            Add<HyperAds>("HyperAds", managers.transform).offerwallSucces = Obj("OfferwallSuccess", canvas.transform, false).transform;
            Add<ZenmeNo.ZenmeNoManager>("ZenmeNoManager", managers.transform).IAPLoading = Obj("IAPLoading", canvas.transform, false);
            var cm = CanvasManager();
            cm.dailyReward = Obj("DailyReward", cm.bookMenu.transform, false);
            SellSlot Slot(string name, Transform parent)
            {
                var slot = Add<SellSlot>(name, parent, false);
                slot.CostLabel = Label("Cost", slot.transform);
                slot.button = Add<Image>("Button", slot.transform);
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
            var dog = Add<GemDogUI>("GemDogUI", cm.dailyReward.transform, false);
            dog.slot = Slot("SaleSlot", dog.transform);
            dog.dailySlots = new[] { Slot("DailySlot", dog.transform) };
            dog.fillers = new SellSlot[0];
            dog.storeItems = Many(3, i => Obj("StoreItem" + i, dog.transform, false));
            dog.cashProgressLine = Add<Image>("CashProgress", dog.transform);
            dog.SaleProducts = new[] { new GemDogSaleProducts { CostValue = 300, CostType = eCurrencyType.coin, ProductValue = 1, ProductType = eCurrencyType.gem } };
            dog.SpecialDealsWindow = Obj("SpecialDeals", dog.transform, false);
            dog.gemdogSubscribeBTN = Obj("Subscribe", dog.transform, false);
            dog.dailyNotification = Obj("DailyBadge", mainUI.transform, false);
            dog.gameObject.SetActive(true);
            cm.adPopUp = Obj("AdPopUp", canvas.transform, false);
        }
    }
}
