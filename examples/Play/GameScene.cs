// The GAME scene (build index 1) as code: its managers, the pet, the world and the UI, with blank
// placeholder art, wired as the scene wires them. Each area of the game has its own file; this
// one holds the roots and the managers every area uses.
using System.Linq;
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
        /// The pet uses layer 8, so PetMask is 1 &lt;&lt; 8 = 256.
        /// </summary>
        public const int PetLayer = 8;
        public static int PetMask => 1 << PetLayer;

        // The scene's shared objects, for the areas' builders (and the tests) to reach.
        public static Camera camera;
        public static GameObject world, canvas, mainUI, managers;
        /// <summary>
        /// One mixer is shared by the builders: the SFX group, the book snapshots and the party
        /// snapshot are all made from it.
        /// </summary>
        public static AudioMixer mixer;

        /// <summary>
        /// Every button gets an Image. A null onClick adds no listener, so a caller that needs the
        /// button itself can add its listener afterwards.
        /// </summary>
        public static Button Btn(string name, Transform parent, UnityEngine.Events.UnityAction onClick, bool active = true)
        {
            var b = Add<Button>(name, parent, active);
            b.gameObject.AddComponent<Image>();
            if (onClick != null) b.onClick.AddListener(onClick);
            return b;
        }
        public static TextMeshProUGUI Label(string name, Transform parent, bool active = true) => Add<TextMeshProUGUI>(name, parent, active);
        /// <summary>
        /// Makes a mono 44100 Hz clip of seconds × 44100 samples, with the fraction truncated: 0.5
        /// seconds gives 22050 samples and 60 seconds gives 2,646,000.
        /// </summary>
        public static AudioClip Clip(string name, float seconds = 1f) => AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
        /// <summary>
        /// Calls make with 0 up to count - 1 in order and returns the results as an array; a count
        /// of 0 gives an empty array and a negative count throws.
        /// </summary>
        public static T[] Many<T>(int count, System.Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToArray();

        /// <summary>
        /// The roots are made first because every builder parents under them. BuildCanvasManager
        /// runs before the areas that read its fields, and BuildChests runs before BuildMinigames,
        /// which looks up its behaviours.
        /// </summary>
        static void BuildGame()
        {
            // The mixer is created before any builder, because BuildManagers and
            // BuildCanvasManager make a group and snapshots from it.
            mixer = new AudioMixer();
            camera = MainCamera();
            world = Obj("World");
            managers = Obj("Managers");
            canvas = Obj("Canvas");
            canvas.AddComponent<Canvas>();
            // BuildRelease's HidCanvas takes this CanvasGroup to fade the whole UI.
            canvas.AddComponent<CanvasGroup>();
            mainUI = Obj("MainUI", canvas.transform);

            BuildManagers();
            BuildPet();
            BuildCanvasManager();
            BuildCare();
            BuildEvolution();
            BuildChests();
            BuildMinigames();
            BuildMoney();
            BuildBook();
            BuildRelease();
            BuildServices();
            BuildTutorials();
        }

        /// <summary>
        /// Creates an orthographic camera tagged MainCamera at z = -10 with a half-height of 16, so
        /// with the camera at the origin it shows y from -16 to 16. Both the game and snake scenes
        /// use it.
        /// </summary>
        static Camera MainCamera()
        {
            var cam = Add<Camera>("Main Camera");
            cam.tag = "MainCamera";
            cam.orthographic = true;
            cam.orthographicSize = 16f;
            cam.transform.position = new Vector3(0, 0, -10);
            return cam;
        }

        static void BuildManagers()
        {
            var audio = Add<AudioManager>("AudioManager", managers.transform);
            audio.MusicSource = audio.gameObject.AddComponent<AudioSource>();
            audio.MusicSource.clip = Clip("music", 60f);
            audio.MusicSource.loop = true;
            // The AudioListener goes on the camera, and AudioManager keeps it as its output.
            audio.output = camera.gameObject.AddComponent<AudioListener>();
            audio.sfxGroup = new AudioMixerGroup(mixer, "SFX");
            // Adds one half-second clip per eSoundClips value, named after it, in Enum.GetValues
            // order, which is sorted by value.
            foreach (eSoundClips c in System.Enum.GetValues(typeof(eSoundClips))) audio.Clips.Add(Clip(c.ToString(), 0.5f));

            var tutorials = Add<TutorialManager>("TutorialManager", managers.transform);
            tutorials.mainUI = mainUI;
            Add<SongOfTime>("SongOfTime", managers.transform);
            Add<InputManager>("InputManager", managers.transform);
            Add<NotificationController>("NotificationController", managers.transform);
        }

        static void BuildCanvasManager()
        {
            var cm = Add<CanvasManager>("CanvasManager", canvas.transform);
            cm.mainUI = mainUI;
            cm.uppperButtons = Obj("UpperButtons", mainUI.transform);
            cm.LowerButtons = Obj("LowerButtons", mainUI.transform);
            cm.moneysUI = Obj("MoneysUI", canvas.transform);
            cm.bookMenu = Obj("BookMenu", canvas.transform, false);
            cm.bookAnimator = cm.bookMenu.AddComponent<Animator>();
            cm.header = Label("Header", cm.bookMenu.transform);
            cm.index = Obj("Index", cm.bookMenu.transform, false);
            cm.bookButton = Obj("BookButton", cm.LowerButtons.transform);
            // The RealBookButton inside BookButton calls OpenBook(true); the book menu itself
            // starts hidden.
            cm.realBookButton = Btn("RealBookButton", cm.bookButton.transform, () => cm.OpenBook(true));
            cm.openBook = new AudioMixerSnapshot(mixer, "OpenBook");
            cm.closeBook = new AudioMixerSnapshot(mixer, "CloseBook");
        }
    }
}
