// The GAME scene's pet and its care: the pet with its skin, input and movement, the stat timers,
// petting, feeding, cleaning, sleep, stickers and particles, and evolution.
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityStandIn;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// The pet object shared across these builders. BuildPet sets it; the care, evolution,
        /// service and tutorial builders read it, so BuildPet must run first.
        /// </summary>
        public static GameObject pet;

        static void BuildPet()
        {
            var center = Obj("PetCenter", world.transform).transform;
            var nodes = Many(4, i => Add<SpriteRenderer>("PositionNode" + i, world.transform).transform);
            // Four position nodes at x = -6, -2, 2 and 6, with y alternating -2, 2, -2, 2.
            for (int i = 0; i < nodes.Length; i++) nodes[i].position = new Vector3(-6 + 4 * i, i % 2 == 0 ? -2 : 2, 0);

            var holder = Obj("PetHolder", world.transform);
            pet = Obj("Pet", holder.transform);
            pet.layer = PetLayer;
            // The pet uses PetLayer and a 3 × 2 box collider. The collider is also used as the
            // shower drops' trigger.
            pet.AddComponent<BoxCollider2D>().size = new Vector2(3, 2);
            var sprites = pet.AddComponent<SpriteController>();
            sprites.petAnim = pet.AddComponent<Animator>();
            pet.AddComponent<PetInput>();
            var behaviour = pet.AddComponent<PetBehaviour>();
            behaviour.positionNodes = nodes;
            behaviour.CenterPosition = center;
            // The pet's movement range is x from -10 to 10, with the four nodes and a centre
            // point.
            behaviour.MinX = -10; behaviour.MaxX = 10;

            var skin = Add<PetSkinController>("Skin", Obj("Body", pet.transform).transform);
            skin.body = Many(7, i => Add<SpriteRenderer>("Body" + i, skin.transform));
            skin.gills = Many(2, i => Add<SpriteRenderer>("Gills" + i, skin.transform));
            // Seven body, two gill and three pattern renderers, and no marks.
            skin.pattern = Many(3, i => Add<SpriteRenderer>("Pattern" + i, skin.transform));
            skin.marks = new SpriteRenderer[0];
            skin.egg = Add<SpriteRenderer>("Egg", skin.transform);
            skin.defaultMaterial = new Material((Shader)null);

            var skinner = Add<Skinner>("Skinner", managers.transform);
            // One skin per eAxolType value: a new egg's random pick can be any of them, the last too.
            int colours = System.Enum.GetValues(typeof(eAxolType)).Length;
            // One AxolotlType per value i, named "Axolotl_" plus the enum name. Its id, identifier
            // and main colour all come from i.
            skinner.axolotls = Many(colours, i =>
            {
                var type = ScriptableObject.CreateInstance<AxolotlType>();
                type.name = "Axolotl_" + (eAxolType)i;
                type.iD = i;
                type.identifier = (eAxolType)i;
                type.mainColor = (eColor)i;
                type.colorMaterial = new Material((Shader)null);
                // Eight sprite fields set by name, each loading art "<type name>_<part>", such as
                // "Axolotl_<type>_head".
                foreach (var part in new[] { "egg", "emoji", "emojiBack", "head", "body", "limbs", "tail", "mainGills" })
                    Set(type, part, Art(type.name + "_" + part));
                return type;
            });
            skinner.eggs = Many(colours, i => Art("Egg" + i));
            skinner.eggEmoji = Many(colours, i => Art("EggEmoji" + i));
            // Makes a new material pair each call, with gill and pattern ids {0}, so no two
            // entries share a material.
            AxolMaterialPair Pair() => new AxolMaterialPair { main = new Material((Shader)null), gillId = new[] { 0 }, patternId = new[] { 0 } };
            // The baby and child pair arrays are private, so they are set by name. Both have one
            // pair per colour.
            Set(skinner, "babyPairs", Many(colours, i => Pair()));
            Set(skinner, "childPairs", Many(colours, i => Pair()));
            skinner.adultPairs = Many(colours, i => new AxolAdultType { materials = new[] { Pair() } });
            // Two adult patterns, each with three parts named "Pattern<i>_<j>". For example, i=1
            // and j=2 gives "Pattern1_2".
            skinner.adultPattern = Many(2, i => new AxolPattern { bodyParts = Many(3, j => Art("Pattern" + i + "_" + j)) });
            skinner.adultGills = Many(2, i => new AxolGills { gillID = i, gillsSprites = Art("Gills" + i), gillsMaterials = new Material((Shader)null) });
            skinner.axolotlSimplifiedColors = Many(colours, i => Color.white);

            var camDrag = camera.gameObject.AddComponent<CameraDrag>();
            camera.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(60, 40);
            camDrag.mCamera = camera;
            camDrag.TargetFocus = pet.transform;
            camDrag.MainCanvasGroup = canvas.GetComponent<CanvasGroup>();
            camDrag.limitMinX = -12; camDrag.limitMaxX = 12; camDrag.limitMinY = -17; camDrag.limitMaxY = 17;
            camDrag.mCollider = camera.GetComponent<BoxCollider2D>();
        }

        /// <summary>
        /// Creates the four stat timers and the behaviours that act on them, then wires the care
        /// buttons, particles and stickers.
        /// </summary>
        static void BuildCare()
        {
            // Named "Stats" so BuildServices can find it by that name.
            var stats = Obj("Stats", managers.transform);
            var love = stats.AddComponent<LoveTimer>();
            var hunger = stats.AddComponent<HungerTimer>();
            hunger.hungerParticles = Many(3, i => Obj("HungerParticles" + i, pet.transform, false));
            var clean = stats.AddComponent<CleanTimer>();
            var sleep = stats.AddComponent<SleepTimer>();

            var shower = Add<ShowerheadBehaviour>("Showerhead", world.transform);
            shower.showerhead = Obj("Head", shower.transform).transform;
            // Two dirt overlays for each age (baby, child, adult), all children of the pet.
            shower.babyDirt = Many(2, i => Add<SpriteRenderer>("BabyDirt" + i, pet.transform, false));
            shower.childDirt = Many(2, i => Add<SpriteRenderer>("ChildDirt" + i, pet.transform, false));
            shower.adultDirt = Many(2, i => Add<SpriteRenderer>("AdultDirt" + i, pet.transform, false));
            shower.water = Art("water");
            clean.showerhead = shower;

            var loveB = Add<LoveBehaviour>("LoveBehaviour", managers.transform);
            loveB.loveTimer = love;
            loveB.pettingHand = Add<SpriteRenderer>("PettingHand", world.transform, false).gameObject;
            loveB.pet = pet.transform;
            loveB.drag = camera.GetComponent<CameraDrag>();
            loveB.mascara = PetMask;

            var hungerB = Add<HungerBehaviour>("HungerBehaviour", managers.transform);
            hungerB.menu = Obj("FoodMenu", mainUI.transform, false);
            // Three foods; the first is also the default food.
            hungerB.foods = Many(3, i => Obj("Food" + i, hungerB.menu.transform));
            hungerB.food = hungerB.foods[0];
            // Foods 0 to 2. Food 0 is free at price 0, food 1 costs 5 and food 2 costs 10. Each
            // starts at x = -4, 0 or 4, at y = -12.
            foreach (var (food, i) in new[] { (hungerB.foods[0], 0), (hungerB.foods[1], 1), (hungerB.foods[2], 2) })
            {
                var drag = food.AddComponent<DragFood>();
                drag.isFree = i == 0;
                drag.price = i * 5;
                drag.mask = PetMask;
                drag.hungBehavRef = hungerB;
                drag.startTrans = Obj("FoodStart" + i, hungerB.menu.transform).transform;
                drag.startTrans.position = new Vector3(-4 + 4 * i, -12, 0);
                food.transform.position = drag.startTrans.position;
                drag.priceText = Label("Price", food.transform);
            }

            var cleanB = Add<CleanBehaviour>("CleanBehaviour", managers.transform);
            cleanB.showerhead = shower;
            cleanB.cleanTimer = clean;
            var drops = Add<ManageDropParticles>("Drops", world.transform);
            drops.showerheadBehaviour = shower;
            drops.ps = drops.gameObject.AddComponent<ParticleSystem>();
            drops.transform.rotation = Quaternion.Euler(90, 0, 0);
            // The drops' trigger uses the pet's collider in slot 0, which exists only after
            // BuildPet.
            drops.ps.trigger.SetCollider(0, pet.GetComponent<Collider2D>());
            drops.offset = 3;
            cleanB.dropManager = drops;

            var sleepB = Add<SleepBehaviour>("SleepBehaviour", managers.transform);
            sleepB.pet = pet.GetComponent<PetBehaviour>();
            sleepB.sleepTimer = sleep;
            sleepB.floorPos = Obj("FloorPos", world.transform).transform;
            sleepB.nightLight = Obj("NightLight", world.transform, false);
            sleepB.target = Obj("SleepTarget", world.transform).transform;
            // On the sleep event, SleepTimer stops its own coroutines; other components'
            // coroutines keep running.
            sleepB.onTriggerSleepEvent.AddListener(sleep.StopAllCoroutines);

            var cm = CanvasManager();
            cm.foodMenu = hungerB.menu;
            cm.loveButton = Btn("LoveButton", mainUI.transform, loveB.Trigger);
            cm.foodButton = Btn("FoodButton", mainUI.transform, hungerB.Trigger);
            // The food button runs Trigger and then opens the food menu with EnableUI.
            cm.foodButton.onClick.AddListener(() => hungerB.EnableUI(hungerB.menu));
            Btn("ShowerButton", mainUI.transform, cleanB.Trigger);
            cm.sleepButton = Btn("SleepButton", mainUI.transform, sleepB.Trigger);
            cm.playButton = Btn("PlayButton", mainUI.transform, null);

            var particles = Add<ParticleManager>("ParticleManager", world.transform);
            // Five particle targets named by eParticleTarget, and six sprites with six matching
            // colours.
            particles.ParticleTargets = Many(5, i => Obj("ParticleTarget" + (eParticleTarget)i, world.transform).transform);
            particles.ParticleSprites = Many(6, i => Art("ParticleSprite" + i));
            particles.particleColors = Many(6, i => Color.white);
            var curved = Add<CurvedAnimation>("CurvedParticle", world.transform, false);
            curved._renderer = curved.gameObject.AddComponent<SpriteRenderer>();
            curved.particles = new GameObject[0];
            particles.prefab = Engine.MakePrefab(curved);

            var stickers = Add<StickerController>("StickerController", world.transform);
            stickers.goldSprite = Art("gold"); stickers.coinSprite = Art("coin"); stickers.mapSprite = Art("map");
            stickers.stickerColors = Many(3, i => Color.white);
            // Stickers fly to the first particle target.
            stickers.stickerTarget = particles.ParticleTargets[0];
            var sticker = Add<StickerParticle>("StickerParticle", world.transform, false);
            sticker.mRenderer = sticker.gameObject.AddComponent<SpriteRenderer>();
            sticker.gameObject.AddComponent<CircleCollider2D>();
            // Stickers are tapped through a Button on the sticker itself.
            sticker.gameObject.AddComponent<Button>().onClick.AddListener(sticker.Tap);
            sticker.tween = Tweener(sticker.gameObject);
            sticker.translationCurve = AnimationCurve.Linear(0, 0, 1, 1);
            stickers.ParticlePrefab = Engine.MakePrefab(sticker);
            stickers.barTween = Tweener(Obj("StickerBar", mainUI.transform));

            var emitters = Add<ParticleEmitterController>("ParticleEmitterController", world.transform);
            // Two particle systems, each named after its eParticleType value.
            emitters.systems = Many(2, i => Add<ParticleSystem>(((ParticleEmitterController.eParticleType)i).ToString(), emitters.transform));
        }

        // A scale tween with its pop curve (the curve is a private serialized field of the tweener).
        static ScaleTweener Tweener(GameObject go)
        {
            var tween = go.AddComponent<ScaleTweener>();
            // The curve rises to 0.2 at 0.1 and returns to 0 at 0.2, a quicker pop than the book
            // alert's 0.5.
            Set(Get<CurveTweener>(tween, "tweener"), "mCurve", new AnimationCurve(new Keyframe { time = 0 }, new Keyframe { time = 0.1f, value = 0.2f }, new Keyframe { time = 0.2f }));
            tween.OriginalScale = Vector3.one;
            return tween;
        }

        /// <summary>
        /// Searches the canvas again on every call, including inactive objects. It is null if no
        /// CanvasManager exists.
        /// </summary>
        static CanvasManager CanvasManager() => canvas.GetComponentInChildren<CanvasManager>(true);

        /// <summary>
        /// Adds evolution to the pet, with its bar, four stage objects and result popup. It reads
        /// the hunger and love behaviours, so BuildCare must run first.
        /// </summary>
        static void BuildEvolution()
        {
            var cm = CanvasManager();
            var evo = pet.AddComponent<ExperienceBehaviour>();
            pet.AddComponent<AudioSource>().clip = Clip("evolve");
            var bar = Obj("EvoBar", mainUI.transform);
            evo.evoBarFill = Add<Image>("Fill", bar.transform);
            evo.evoBarSlider = Add<Slider>("Slider", bar.transform);
            evo.evoStrongestAnimator = bar.AddComponent<Animator>();
            evo.evoStrongestImage = Add<Image>("Emoji", bar.transform);
            evo.evoStrongestBackImage = Add<Image>("EmojiBack", bar.transform);
            evo.progressBar = Add<Image>("Progress", bar.transform);
            evo.axolotlfaceProgressBar = Many(3, i => Add<Image>("Face" + i, bar.transform));
            var stages = Obj("Stages", pet.transform);
            // Stage objects named by eAxolotlAge 0 to 3; the egg renderer goes on stage 0.
            evo.axolotlPrefabs = Many(4, i => Obj(((eAxolotlAge)i).ToString(), stages.transform, false));
            evo.EggRenderer = evo.axolotlPrefabs[0].AddComponent<SpriteRenderer>();
            evo.statBubbles = new Button[0];
            evo.BFD = Obj("BFD", canvas.transform, false);
            evo.bfdBackground = Obj("BfdBackground", evo.BFD.transform).transform;
            evo.bfdParticle = Obj("BfdParticle", evo.BFD.transform);
            evo.bfdPetPos = Obj("BfdPetPos", world.transform).transform;
            evo.evoBacklight = Obj("EvoBacklight", world.transform, false);
            evo.hungBehRef = managers.GetComponentInChildren<HungerBehaviour>(true);
            evo.lovBehRef = managers.GetComponentInChildren<LoveBehaviour>(true);
            // Ten step markers, each in a light and a dark version.
            evo.evolutionSteps = Many(10, i => Obj("Step" + i, bar.transform, false));
            evo.evolutionStepsDark = Many(10, i => Obj("StepDark" + i, bar.transform, false));
            evo.evolutionButton = Btn("EvolveButton", mainUI.transform, evo.SetEvolutionState);
            // The evolve button starts non-interactable.
            evo.evolutionButton.interactable = false;
            evo.evolutionButtonParticles = Obj("EvolveButtonParticles", evo.evolutionButton.transform, false);
            evo.evolveArrow = Obj("EvolveArrow", evo.evolutionButton.transform, false);
            // A mixer snapshot named "Evolution"; the closed-book snapshot comes from the canvas
            // manager.
            evo.evolutionSnap = new AudioMixerSnapshot(mixer, "Evolution");
            evo.closedBookSnap = cm.closeBook;
            evo.bfdCenterTransform = Obj("BfdCenter", world.transform).transform;
            cm.evoButton = evo.evolutionButton;
        }
    }
}
