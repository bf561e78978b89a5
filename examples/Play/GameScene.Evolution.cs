// The GAME scene's end of growth: the BFD screens, the release and the serpent path's rewards, the
// decorations they unlock, the egg gacha and the colour change window.
using UnityEngine;
using UnityEngine.UI;
using static SerpentPath.eSerpentReward;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// Wires the BFD screen, the release screen and its net, the decorations, the serpent
        /// path's rewards and new-item screen, the egg gacha and the colour window. It reads
        /// evo.BFD, evo.axolotlPrefabs, cm.snakePath, cm.habitatUI and path.exitButton, so these
        /// must already be set.
        /// </summary>
        static void BuildRelease()
        {
            var cm = CanvasManager();
            var evo = pet.GetComponent<ExperienceBehaviour>();
            var path = cm.snakePath;

            // The BFD screen: its intro's event fades the main UI (Hid) once the new age shows; a tap
            // plays its exit, whose event brings the UI back and closes the screen (Show).
            var hid = evo.BFD.AddComponent<HidCanvas>();
            hid.canvas = canvas.GetComponent<CanvasGroup>();
            evo.BFD.AddComponent<Animator>().OnEnter(2.5f, "Hid").OnTrigger("Exit", 0.5f, "Show");
            evo.BFD.AddComponent<Image>();
            // A tap anywhere on the BFD screen calls hid.FinishBFD.
            evo.BFD.AddComponent<Button>().onClick.AddListener(hid.FinishBFD);
            // The parent of the first axolotl prefab gets ActivateEvolutionAnimation, so
            // axolotlPrefabs needs at least one entry.
            evo.axolotlPrefabs[0].transform.parent.gameObject.AddComponent<ActivateEvolutionAnimation>();
            var godhead = Add<BFD_Godhead>("BFD_Godhead", canvas.transform, false);
            Btn("Close", godhead.transform, godhead.Disable);

            var release = Add<ReleaseEvent>("Release", canvas.transform, false);
            evo.releaseObj = release.gameObject;
            release.expBehRef = evo;
            release.serpentPath = path;
            release.habitat = cm.habitatUI.GetComponent<HabitatUI>();
            release.releaseNet = Obj("ReleaseNet", release.transform, false);
            release.releaseBFD = Obj("ReleaseBFD", release.transform);
            release.bfdBackground = Obj("Background", release.releaseBFD.transform).transform;
            release.bubbles = Add<ParticleSystem>("ReleaseBubbles", world.transform, false);
            release.bubblesTrans = release.bubbles.transform;
            // The net's tap opens the book, whose page the serpent path is, and lets the axolotl go.
            var net = Btn("ReleaseButton", release.releaseNet.transform, () => cm.bookMenu.SetActive(true));
            // Both listeners run on the same tap: the first opens the book, then PositionEvent
            // runs.
            net.onClick.AddListener(release.PositionEvent);

            var items = managers.GetComponentInChildren<HabitatItemController>(true);
            // Four inactive decorations, each keeping its SpriteRenderer. The path's Decoration
            // rewards carry the values 0 to 3, the same range as these four.
            items.items = Many(4, i =>
            {
                var item = Add<HabitatItem>("Decoration" + i, world.transform, false);
                (item.mRenderer = item.gameObject.AddComponent<SpriteRenderer>()).sprite = Art("Decoration" + i);
                return item;
            });

            // The first value becomes normalValue, and the whole array becomes randomValues only
            // when there are two or more values. Reward(Gold, 150, 200) gives 150 and {150, 200};
            // Reward(Gem, 5) gives 5 and an empty array. Passing no values throws.
            SerpentRewardPair Reward(SerpentPath.eSerpentReward type, params int[] values)
                => new SerpentRewardPair { type = type, normalValue = values[0], randomValues = values.Length > 1 ? values : new int[0] };
            path.releaser = release;
            path.rewards = new[] { Reward(Gold, 100), Reward(Decoration, 0), Reward(Gem, 5), Reward(Decoration, 1), Reward(Gold, 150, 200),
                Reward(Decoration, 2), Reward(Gem, 10), Reward(None, 0), Reward(Decoration, 3), Reward(Gem, 15) };
            path.backTextures = Many(4, i => (Texture)new Texture2D(4, 4));
            path.backgroundSrpites = Many(4, i => Art("PathBackground" + i));
            path.exitButton.onClick.AddListener(path.CloseCodex);
            var newItem = Add<BFDNewSticker>("NewItemScreen", path.transform, false);
            newItem.itemDisplay = Add<Image>("Display", newItem.transform);
            // Ok hides the new-item screen first and then calls TutorialStep, in the order the
            // listeners were added.
            Btn("Ok", newItem.transform, () => newItem.gameObject.SetActive(false)).onClick.AddListener(newItem.TutorialStep);
            path.NewItemScreen = newItem;

            var gacha = Add<GashaponManager>("EggGacha", canvas.transform, false);
            release.eggGacha = gacha.gameObject;
            gacha.retryTimes = 3;
            // The retry clip counts each egg it shuffles (AddToCount); Keep's exit clip ends by closing.
            gacha.gashaAnim = gacha.gameObject.AddComponent<Animator>().OnTrigger("Exit", 0.5f, "DeactivateGasha");
            // With retryTimes 3 this adds AddToCount events at 0.5, 1.0 and 1.5 on the Retry
            // trigger, so the number of events follows retryTimes.
            for (int i = 1; i <= gacha.retryTimes; i++) gacha.gashaAnim.OnTrigger("Retry", 0.5f * i, "AddToCount");
            gacha.retryCost = 50;
            gacha.egg = Add<Image>("Egg", gacha.transform);
            gacha.eggsShuffling = Many(9, i => Add<Image>("ShuffledEgg" + i, gacha.transform));
            gacha.button = Btn("OpenEgg", gacha.transform, gacha.TriggerGasha).gameObject;
            gacha.eggDiscoverred = Obj("EggDiscovered", gacha.transform, false);
            Btn("Retry", gacha.transform, gacha.Retry);
            Btn("Keep", gacha.transform, gacha.ExitGasha);

            var window = Add<ChangeColorWindow>("ChangeColorWindow", canvas.transform, false);
            var slots = Obj("Slots", window.transform);
            window.slots = Many(3, i =>
            {
                // Btn with null adds no listener but does add the Image that becomes
                // brushRenderer; OnBrushTap is added once the slot exists.
                var button = Btn("Brush" + i, slots.transform, null);
                var slot = button.gameObject.AddComponent<BrushSlot>();
                slot.brushRenderer = button.GetComponent<Image>();
                slot.priceLabel = Label("Price", slot.transform);
                slot.Lock = Obj("Lock", slot.transform, false);
                button.onClick.AddListener(slot.OnBrushTap);
                return slot;
            });
            Btn("Close", window.transform, window.Disable);
            // The colour window opens from a button in the upper buttons row.
            Btn("ColorButton", cm.uppperButtons.transform, window.Trigger);
        }
    }
}
