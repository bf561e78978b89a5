// The start: does the host's part of the engine. It registers the build's scenes, loads the
// splash, taps it as a player would, runs the player loop until the game scene has taken over,
// runs a few seconds more, quits and prints what happened.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityStandIn;

namespace Play
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            float seconds = args.Length > 0 ? float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture) : 5f;
            Host.Boot(deletePrefs: false);
            Console.WriteLine("Scene loaded: " + SceneManager.GetActiveScene().name);
            bool handedOver = Host.TapSplashAndWait();
            Console.WriteLine(handedOver
                ? "Splash handed over: active scene " + SceneManager.GetActiveScene().name + ", scenes loaded " + SceneManager.sceneCount
                : "Splash did not hand over to the game scene");
            Engine.RunSeconds(seconds);
            Console.WriteLine("Ran " + Time.frameCount + " frames, " + Time.time.ToString("0.0") + " s of game time");
            Console.WriteLine("Coins " + Inventory.GetCoinCount() + ", gems " + Inventory.GetGemCount() + ", age " + ExperienceBehaviour.currentAge);
            Engine.Quit();
            Console.WriteLine("Quit; PlayerPrefs saved under " + Application.persistentDataPath);
            return handedOver ? 0 : 1;
        }
    }

    /// <summary>What the start does, for the tests to do the same.</summary>
    public static class Host
    {
        /// <summary>Resets the engine as entering play mode does, registers the scenes and the
        /// stand-in servers, and loads the splash scene (build index 0).</summary>
        public static void Boot(bool deletePrefs = true)
        {
            Engine.Reset(deletePrefs, typeof(Inventory).Assembly);
            Scenes.Register();
            UnityStandIn.Servers.PromoCodeServer.Register(RensaVia.NetPromo.NetState.URL);
            UnityStandIn.Servers.CrossPromotionServer.Register(RensaVia.CrossPromotion.CrossPromotionState.URL);
            SceneManager.LoadScene((int)eSceneIndex.SPLASH);
            Engine.RunFrames(2);
        }

        /// <summary>Taps the splash's button as a player would and runs the loop until the game scene is
        /// active and the splash unloaded.</summary>
        public static bool TapSplashAndWait()
        {
            ExecuteEvents.Execute(UnityEngine.Object.FindObjectOfType<RensaVia.SplashSceneLoader>().gameObject, new PointerEventData(null), ExecuteEvents.pointerClickHandler);
            return Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == (int)eSceneIndex.GAME
                && SceneManager.sceneCount == 1, 20f);
        }

        /// <summary>Boots and hands over to the game scene; beforeGame runs first (for instance to
        /// set saved PlayerPrefs as an earlier session would have left them).</summary>
        public static void StartGame(bool deletePrefs = true, Action beforeGame = null)
        {
            Boot(deletePrefs);
            beforeGame?.Invoke();
            if (!TapSplashAndWait()) throw new InvalidOperationException("the splash did not hand over to the game scene");
        }
    }
}
