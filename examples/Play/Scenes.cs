// The build's scenes (splash, game and the snake's) as the host registers them: code that creates each scene's objects with
// blank placeholder art, wired as the scene would wire them.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// Each build index is tied to a name and the method that builds that scene's objects, so a
        /// later SceneManager.LoadScene with that index (as Host.Boot does with SPLASH) runs the
        /// matching builder.
        /// </summary>
        public static void Register()
        {
            SceneManager.Register((int)eSceneIndex.SPLASH, "Splash", BuildSplash);
            SceneManager.Register((int)eSceneIndex.GAME, "Game", BuildGame);
            // The snake scene has no eSceneIndex member, so its build index 2 is written out here.
            SceneManager.Register(2, "Snake", BuildSnake);
        }

        // ---- helpers the scenes share ----
        public static GameObject Obj(string name, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.SetActive(active);
            return go;
        }
        public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
            => Obj(name, parent, active).AddComponent<T>();
        public static Sprite Art(string name) => Sprite.Blank(name);

        static void BuildSplash()
        {
            var canvas = Obj("Canvas");
            canvas.AddComponent<Canvas>();
            var colorScreen = Add<Image>("ColorScreen", canvas.transform);
            colorScreen.color = Color.white;
            // The game splash group starts inactive; the loader gets it through gameSplashImage.
            var group = Add<CanvasGroup>("GameSplash", canvas.transform, false);
            var progressBG = Add<Image>("ProgressBG", canvas.transform).gameObject;
            var bar = Add<Image>("ProgressBar", progressBG.transform);
            var loader = Obj("SplashLoader", canvas.transform);
            loader.AddComponent<AudioSource>();
            var splash = loader.AddComponent<RensaVia.SplashSceneLoader>();
            loader.GetComponent<Image>().sprite = Art("logo");
            splash.colorScreen = colorScreen;
            splash.gameSplashImage = group;
            splash.progressBar = bar;
            splash.progressBG = progressBG;
            var button = loader.AddComponent<Button>();
            // Host.TapSplashAndWait sends a pointer click to this object, which the Button turns
            // into onClick and so into LoadGame, starting the hand-over to the game scene.
            button.onClick.AddListener(splash.LoadGame);
        }
    }
}
