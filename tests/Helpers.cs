using System;
using Play;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandIn;

/// <summary>What the tests do as a player or a host would: start the game, tap, drag, wait.</summary>
static partial class Game
{
    /// <summary>Starts from the splash with fresh PlayerPrefs; tutorialDone saves the first
    /// tutorial's key first, as a player who finished it would have.</summary>
    public static void Start(bool tutorialDone = true, Action beforeGame = null)
    {
        Host.StartGame(true, () =>
        {
            if (tutorialDone) PlayerPrefs.SetString(TutorialManager.firstTutorialKey, "DONE");
            beforeGame?.Invoke();
        });
        Engine.RunFrames(3);
    }

    /// <summary>Quits (prefs saved to disk) and starts again from the splash; beforeGame runs
    /// before the game scene loads.</summary>
    public static void Restart(Action beforeGame = null)
    {
        Engine.Quit();
        Host.StartGame(false, beforeGame);
        Engine.RunFrames(3);
    }

    public static void Click(GameObject go) => ExecuteEvents.Execute(go, new PointerEventData(null), ExecuteEvents.pointerClickHandler);
    public static void Click(Component c) => Click(c.gameObject);
    public static void Seconds(float s) => Engine.RunSeconds(s);
    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
}
