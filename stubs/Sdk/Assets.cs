// Stand-ins for small assets and packages the game uses: Google2u's row and table interfaces,
// UnbiasedTime (the device's time), ScreenTaker (a capture hands a blank texture of the rect's or
// screen's size to the callback on the next frame) and the post-processing package's GraphicsUtils.
using System;
using UnityEngine;
using UnityStandIn;

namespace Google2u
{
    public interface IGoogle2uRow { string GetStringData(string colID); }
    public interface IGoogle2uDB { IGoogle2uRow GetGenRow(string in_RowString); }
}

public class UnbiasedTime
{
    public static UnbiasedTime Instance { get; } = new UnbiasedTime();
    public DateTime Now() => DateTime.Now;
}

public class ScreenTaker
{
    public static ScreenTaker instance { get; } = new ScreenTaker();
    public void CaptureScreen(Action<Texture2D> callback, TextureFormat format = TextureFormat.RGB24)
        => Capture(Screen.width, Screen.height, format, callback);
    public void CaptureRect(RectTransform rect, Action<Texture2D> callback, TextureFormat format = TextureFormat.RGB24, Component camera = null)
        => Capture(Mathf.RoundToInt(rect.rect.width * rect.lossyScale.x), Mathf.RoundToInt(rect.rect.height * rect.lossyScale.y), format, callback);
    static void Capture(int w, int h, TextureFormat format, Action<Texture2D> callback)
        => Engine.NextFrame(() => callback(new Texture2D(w, h, format, false)));
}

namespace UnityEngine.PostProcessing
{
    public static class GraphicsUtils
    {
        public static void Destroy(Object obj) { if (obj != null) Object.Destroy(obj); }
    }
}
