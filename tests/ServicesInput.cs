/*
 * Drives the scene's input and visual components with synthetic mouse, pointer and key input. It
 * covers camera drag, fling and follow; tap, hold and swipe events; circle menus; debug stat keys;
 * sprite and tween helpers; and the debug tools object. Each step sets Input.mousePosition or
 * button and key state first, then sends an event with Game.Send or advances time with Game.Frame
 * or Game.Seconds. This way the component reads the new values on its next update.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class ServicesInput
{
    [Fact]
    public void TheCameraDragsFlingsAndFollowsWithinItsLimitsAndInputRaisesEventsByScreenHalf()
    {
        Game.Start();
        var drag = CameraDrag.instance;
        var cam = drag.mCamera.transform;
        Assert.InRange(Game.Go("World/ScreenshotCamera").transform.position.x, -1f, 1f);
        PetBehaviour.instance.StopMoving();
        // A press at screen centre followed by a drag 20 pixels to the left.
        Input.mousePosition = new Vector3(540, 960); Game.Send(drag, ExecuteEvents.pointerDownHandler);
        Input.mousePosition = new Vector3(520, 960); Game.Send(drag, ExecuteEvents.dragHandler);
        float dragged = cam.position.x;
        // Worked value: 20 pixels × 2 × 16 / 1920 ≈ 0.333 world units, with the camera moving
        // opposite to the pointer.
        Assert.Equal(20 * 2 * 16 / 1920f, dragged, 3);
        Input.mousePosition = new Vector3(520, 960); Game.Send(drag, ExecuteEvents.pointerUpHandler);
        // After release the camera keeps sliding in the same direction by more than 0.1 within
        // half a second, and y stays at 0.
        Game.Seconds(0.5f);
        Assert.True(cam.position.x > dragged + 0.1f);
        Assert.Equal(0, cam.position.y, 3);
        Input.mousePosition = new Vector3(540, 960); Game.Send(drag, ExecuteEvents.pointerDownHandler);
        // A 540-pixel drag goes past the limit and pins x at clampCameraPos.x; with Locked set,
        // the next drag leaves it there.
        Input.mousePosition = new Vector3(0, 960); Game.Send(drag, ExecuteEvents.dragHandler);
        Assert.Equal(drag.clampCameraPos.x, cam.position.x, 3);
        CameraDrag.Locked = true;
        Input.mousePosition = new Vector3(1000, 960); Game.Send(drag, ExecuteEvents.dragHandler);
        Assert.Equal(drag.clampCameraPos.x, cam.position.x, 3);
        CameraDrag.Locked = false;
        // With the pet at x -8, follow mode brings the camera to between -5.2 and -4.5 within one
        // second.
        PetBehaviour.instance.transform.position = new Vector3(-8, 0, 0);
        drag.EnableFollow();
        Game.Seconds(1);
        Assert.InRange(cam.position.x, -5.2f, -4.5f);

        var input = Game.Find<InputManager>();
        var seen = new List<string>();
        input.tapLeft += () => seen.Add("tapLeft");
        input.tapRight += () => seen.Add("tapRight");
        input.holdRight += () => seen.Add("holdRight");
        input.fourDirections += d => seen.Add("swipe" + d);
        // Taps are split at the middle of the 1080-pixel width: the tap at 100 raises tapLeft, and
        // the tap at 900 raises holdRight before tapRight.
        Game.Tap(100);
        Game.Tap(900);
        Assert.Equal(new[] { "tapLeft", "holdRight", "tapRight" }, seen);
        seen.Clear();
        // Press at x 700, move 260 pixels down on the next frame, then release: each held frame on
        // the right half raises holdRight, and the release raises swipeDown.
        Input.mousePosition = new Vector3(700, 960);
        Input.SetMouseButton(0, true); Game.Frame();
        Input.mousePosition = new Vector3(700, 700); Game.Frame();
        Input.SetMouseButton(0, false); Game.Frame();
        Assert.Equal(new[] { "holdRight", "holdRight", "swipeDown" }, seen);
        // A pointer exit sent to the pet raises the static PetInput.PointerExitInput event.
        PetInput.PointerExitInput += d => seen.Add("petExit");
        Game.Send(PetBehaviour.instance, ExecuteEvents.pointerExitHandler);
        Assert.Contains("petExit", seen);

        var care = Game.Go("World/CareCircle").GetComponent<CircleMenu>();
        var play = Game.Go("World/PlayCircle").GetComponent<CircleMenu>();
        // A clicked circle menu spreads its circles out over 1.5 seconds. Opening the play menu
        // closes the care menu, and picking a care circle hides the care menu object.
        Game.Click(care);
        Game.Seconds(1.5f);
        Assert.All(care.circles, c => Assert.True(c.activeSelf));
        Assert.Equal(Vector3.one, care.circles[2].transform.localScale);
        // The third circle sits at player x plus radius.x × cos of (maxAngle + angleOffset × dir)
        // degrees.
        Assert.Equal(care.player.position.x + care.radius.x * Mathf.Cos((care.maxAngle + care.angleOffset * care.dir) * Mathf.Deg2Rad), care.circles[2].transform.position.x, 3);
        Game.Click(play);
        Game.Seconds(1.5f);
        Assert.All(care.circles, c => Assert.False(c.activeSelf));
        Assert.All(play.circles, c => Assert.True(c.activeSelf));
        Game.Click(care);
        Game.Seconds(1.5f);
        Game.Click(care.circles[2]);
        Assert.False(care.gameObject.activeSelf);
    }

    [Fact]
    public void DebugKeysFillAndEmptyTheStats()
    {
        Game.Start();
        // Love and hunger start at half and sleep at 50, and the baseline is read after 1.1
        // seconds. A, D and F then add 4 to 6 to love and hunger and 2.5 to 5 to sleep; G empties
        // all three to 0.
        LoveTimer.instance.SetValuePerPercentage(50);
        HungerTimer.instance.SetValuePerPercentage(50);
        SleepBehaviour.sleepValue = 50;
        Game.Seconds(1.1f);
        float love = LoveBehaviour.loveValue, hunger = HungerBehaviour.hungerValue, sleep = SleepBehaviour.sleepValue;
        Game.Key(KeyCode.A);
        Game.Key(KeyCode.D);
        Game.Key(KeyCode.F);
        Game.Seconds(1.1f);
        Assert.InRange(LoveBehaviour.loveValue - love, 4f, 6f);
        Assert.InRange(HungerBehaviour.hungerValue - hunger, 4f, 6f);
        Assert.InRange(SleepBehaviour.sleepValue - sleep, 2.5f, 5f);
        Game.Key(KeyCode.G);
        Game.Seconds(1.1f);
        Assert.Equal(new[] { 0f, 0f, 0f }, new[] { LoveBehaviour.loveValue, HungerBehaviour.hungerValue, SleepBehaviour.sleepValue });
    }

    [Fact]
    public void TheVisualHelpersInTheSceneScaleSwapTweenAndFly()
    {
        try
        {
            // Start runs at 1125 × 2436, which puts the upper buttons at -90. The finally restores
            // 1080 × 1920 even if Start throws, so later tests keep the usual size.
            Screen.width = 1125; Screen.height = 2436;
            // Habitat slot 0, 0 is set to branch 2, subtype 0 before start; the habitat page below
            // shows its sprites.
            Game.Start(beforeGame: () => { Game.BookTutorialDone(); HabitatController.SetHabitatSlotBranch(0, 0, 2); HabitatController.SetHabitatSlotSubType(0, 0, 0); });
        }
        finally { Screen.width = 1080; Screen.height = 1920; }
        Assert.Equal(-90f, CanvasManager.instance.uppperButtons.transform.localPosition.y);

        var skin = Game.Find<PetSkinController>();
        ExperienceBehaviour.currentAge = eAxolotlAge.ADULT;
        // Turning the skin object off and on makes it apply the age just set: an adult gets full
        // scale and the tail sprite, a baby gets 0.65 scale and the colour material on its gills.
        skin.gameObject.SetActive(false); skin.gameObject.SetActive(true);
        Assert.Equal(Vector3.one, skin.transform.parent.localScale);
        Assert.Equal(Skinner.instance.GetCurrentAxolotl().tail, skin.body[1].sprite);
        ExperienceBehaviour.currentAge = eAxolotlAge.BABY;
        skin.gameObject.SetActive(false); skin.gameObject.SetActive(true);
        Assert.Equal(0.65f, skin.transform.parent.localScale.x);
        Assert.Equal(Skinner.instance.GetCurrentAxolotl().colorMaterial, skin.gills[0].material);

        var badge = Game.Go("Canvas/MainUI/LowerButtons/BookButton/Alert/AlertImage");
        // Re-enabling the alert badge starts a pulse: its scale is above 1.1 at 0.25 seconds and
        // back to 1 by 0.75.
        badge.SetActive(false); badge.SetActive(true);
        Game.Seconds(0.25f);
        Assert.True(badge.transform.localScale.x > 1.1f);
        Game.Seconds(0.5f);
        Assert.Equal(1f, badge.transform.localScale.x);

        var bubble = Game.Find<NEwAbeBubble>();
        // A fill of 10 gives a liquid height of 30 after one frame.
        bubble.fillAmount = 10;
        Game.Frame();
        Assert.Equal(30f, bubble.liquid.sizeDelta.y);

        var particle = Object.Instantiate(ParticleManager.instance.prefab);
        bool ended = false;
        particle.AnimationEnd += p => ended = true;
        // The particle plays from the origin toward (4, 6, 0) in red. After 0.5 seconds y is 6 ×
        // 0.96 × 0.96 = 5.5296, and AnimationEnd has fired.
        particle.Play(Vector3.zero, new Vector3(4, 6, 0), null, Color.red);
        Game.Seconds(0.5f);
        Assert.Equal(6 * 0.96f * 0.96f, particle.transform.position.y, 2);
        Assert.True(ended);
        Assert.Equal(Color.red, particle.mRenderer.color);

        Game.Click(Game.Go("Canvas/MainUI/LowerButtons/BookButton/RealBookButton"));
        Game.Click(Game.Go("Canvas/BookMenu/UpperBookUI/HabitatBookmark"));
        var habitat = Game.Find<HabitatObject>();
        var swap = habitat.GetComponentInChildren<HabitatSpriteSwap>();
        var face = habitat.axolots[0].face;
        var faces = new HashSet<string>();
        // Three 0.75-second waits are enough to see both faces and both habitat backgrounds
        // swapped in.
        for (int i = 0; i < 3; i++) { Game.Seconds(0.75f); faces.Add(face.sprite.name); faces.Add(swap.render.sprite.name); }
        Assert.Equal(new[] { "Face0", "Face1", "HabitatBG0a", "HabitatBG0b" }, faces.OrderBy(n => n));
    }

    [Fact]
    public void TheDebugToolsPaintMoveSpinAndCapture()
    {
        Game.Start();
        var tools = Game.Go("DebugTools");
        // The mouse is placed before activation so the tools read (10, 20) on their first update.
        Input.mousePosition = new Vector3(10, 20);
        tools.SetActive(true);
        Game.Frame();
        var changer = tools.transform.Find("AxolotlPreview");
        Assert.Equal("Body", changer.Find("Body/Limbs/Limb3").GetComponent<SpriteRenderer>().material.name);
        Assert.Equal("gills", changer.Find("Head/Gills L/Gill").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Gills", changer.Find("Head/PatternHead").GetComponent<SpriteRenderer>().material.name);

        var world = Camera.main.ScreenToWorldPoint(new Vector3(10, 20, 0));
        var tank = (Texture2D)tools.transform.Find("DirtyTank").GetComponent<SpriteRenderer>().material.mainTexture;
        int x = Mathf.FloorToInt(world.x + 32), y = Mathf.FloorToInt(world.y + 32); // its 64 pixels span 64 units about the origin
        // The pixel under the mouse is cleared to alpha 0, while its right-hand neighbour keeps
        // alpha 1.
        Assert.Equal(new Color(0, 1, 0, 0), tank.GetPixel(x, y));
        Assert.Equal(new Color(0, 1, 0, 1), tank.GetPixel(x + 1, y));
        var red = (Texture2D)tools.transform.Find("SetPixelTest").GetComponent<SpriteRenderer>().material.mainTexture;
        Assert.Equal(Color.red, red.GetPixel(2047, 5));

        // The pointer sits at ten times the mouse's world x.
        Assert.Equal(world.x * 10, tools.transform.Find("Pointer").position.x, 3);
        var swiped = tools.transform.Find("SwipeRemovePixels").GetComponent<SpriteRenderer>().material.mainTexture;
        Game.Frame();
        // The swipe texture is destroyed after one frame; Unity's overloaded == reports a
        // destroyed object as null.
        Assert.True(swiped == null);
        var mover = tools.transform.Find("MovePointer").GetComponent<MovePointer>();
        Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(10, mover.transform.position.y, mover.transform.position.z)).x, mover.pointer.position.x, 3);

        var trail = tools.transform.Find("SwipeTrail").GetComponent<SwipeTrail>();
        Assert.Equal(0.33f, trail.texture.GetPixel(0, 0).r, 3);
        Input.SetMouseButton(0, true); Game.Frame();
        // While the button is held, the trail moves to the mouse's world point at depth 10.
        Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(10, 20, 10)).x, trail.transform.position.x, 3);
        Input.SetMouseButton(0, false);

        var wheel = tools.transform.Find("Wheel").GetComponent<Rigidbody>();
        // Holding Up for 0.5 seconds drives the wheel's x spin below -20. Its shader's
        // _MotionAmount is then -angularVelocity.x / 100 clamped to ±0.25, so -25 gives 0.25.
        Input.SetKey(KeyCode.UpArrow, true);
        Game.Seconds(0.5f);
        Input.SetKey(KeyCode.UpArrow, false);
        Assert.True(wheel.angularVelocity.x < -20);
        Game.Frame();
        Assert.Equal(Mathf.Clamp(-wheel.angularVelocity.x / 100f, -.25f, .25f), tools.transform.Find("Wheel").GetComponent<Renderer>().material.GetFloat("_MotionAmount"), 3);

        var taker = tools.transform.Find("ScreenTakerExample").GetComponent<ScreenTakerExample>();
        // Space captures a texture 200 pixels wide; P captures one as wide as the screen.
        Game.Key(KeyCode.Space);
        Assert.Equal(200, taker.exampleMaterial.mainTexture.width);
        Game.Key(KeyCode.P);
        Assert.Equal(Screen.width, taker.exampleMaterial.mainTexture.width);

        // The factory returns the same material for the same shader name until Dispose destroys
        // it. After a frame the old material reads as null, and Get builds a new one.
        var factory = new MaterialFactory();
        var fog = factory.Get("Hidden/Post FX/Fog");
        Assert.Equal("PostFX - Fog", fog.name);
        Assert.Same(fog, factory.Get("Hidden/Post FX/Fog"));
        factory.Dispose();
        Game.Frame();
        Assert.True(fog == null);
        Assert.NotSame(fog, factory.Get("Hidden/Post FX/Fog"));
    }
}
