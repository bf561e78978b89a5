using System.Linq;
using UnityEngine;
using UnityStandIn;

static partial class Game
{
    public static ChestSlot Slot(int id) => UnityEngine.Object.FindObjectsOfType<ChestSlot>().First(s => s.id == id);
    /// <summary>The scene's object of that name, active or not.</summary>
    public static GameObject Named(string name) => Engine.AllObjects().First(g => g.name == name);
    /// <summary>Before the game: love, food and cleanliness were all just filled.</summary>
    public static void FullStats()
    {
        foreach (var key in new[] { LoveTimer.timerString, HungerTimer.timerString, CleanTimer.timerString }) StatFrom(key, 0);
    }
    public static bool ShopOpen => CanvasManager.instance.Shop.activeInHierarchy;
    public static int CoinStickers() => UnityEngine.Object.FindObjectsOfType<StickerParticle>().Count(s => s.gameObject.activeInHierarchy && s.type == eSticker.Coin);

    /// <summary>A finger down at one screen point and up at another, a few frames apart.</summary>
    public static void SwipeScreen(Vector2 from, Vector2 to)
    {
        Input.mousePosition = from;
        Input.SetMouseButton(0, true);
        Engine.RunFrames(2);
        Input.mousePosition = to;
        Engine.RunFrames(2);
        Input.SetMouseButton(0, false);
        Engine.RunFrames(2);
    }
}
