using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Scene components on stand-in objects. Fields are set while inactive, so Awake sees them, as in a scene.
public class ComponentTests
{
    static GameObject Fresh()
    {
        // A new GUID folder under the temp directory for every call means no test starts from
        // another test's engine state.
        EngineHost.Reset(Path.Combine(Path.GetTempPath(), "cardgame-tests", Guid.NewGuid().ToString("N")));
        var go = new GameObject("Object");
        go.SetActive(false);
        return go;
    }

    [Fact]
    public void BlinkerFadesItsGraphicInHoldsAndFadesOutInALoop()
    {
        var go = Fresh();
        var image = go.AddComponent<Image>();
        image.color = Color.red;
        go.AddComponent<Blinker>();
        go.SetActive(true);
        // Alpha is already 0 after activation and before any frame, so the fade starts from
        // transparent.
        Assert.Equal(0f, image.color.a);

        EngineHost.RunFrames(5); // 1/6 s of a 0.3 s fade in
        // (5/30 s) / 0.3 s = 5/9 of the fade; only alpha moves, and red keeps its 1.
        Assert.Equal(5f / 9, image.color.a, 3);
        Assert.Equal(1f, image.color.r);
        EngineHost.RunFrames(10); // 0.5 s: held
        Assert.Equal(1f, image.color.a);
        EngineHost.RunFrames(9); // 0.8 s: fading out
        // 1/3 is 1 - 0.2/0.3: a 0.3 s fade out that began at 0.6 s, 24 frames in.
        Assert.Equal(1f / 3, image.color.a, 3);
        EngineHost.RunFrames(9); // 1.1 s: the next fade in
        // 2/3 at 1.1 s is 0.2/0.3, so the next fade in began at 0.9 s.
        Assert.Equal(2f / 3, image.color.a, 3);
    }

    [Fact]
    public void TinterIdlesAtCountZeroThenPulsesOnceToMaxColorAndRestsAtMinColor()
    {
        var go = Fresh();
        var image = go.AddComponent<Image>();
        var tinter = go.AddComponent<Tinter>(); // as the scene's DamageTinter
        tinter.Count = 0;
        tinter.MaxColor = new Color(1, 0, 0, 0.4f);
        go.SetActive(true);
        EngineHost.RunFrames(30);
        // With Count 0, a full second (30 frames) passes and the image stays clear.
        Assert.Equal(Color.clear, image.color);

        tinter.StartCount(1); // CardHeroView on damage
        EngineHost.RunFrames(14);
        Assert.Equal(tinter.MaxColor, image.color);
        EngineHost.RunFrames(10); // 0.8 s: fading out
        // 24 frames since the start are 0.8 s, and 0.4/3 is MaxColor's alpha with two thirds of
        // the fade out done.
        Assert.Equal(0.4f / 3, image.color.a, 3);
        EngineHost.RunFrames(60); // one pulse only: back at MinColor and no new cycle
        Assert.Equal(0f, image.color.a, 3);
    }

    [Fact]
    public void ScalerPulsesXAndYUpToScaleAndBackThenStops()
    {
        var go = Fresh();
        // Starting from a scale of 2 shows the pulse is relative to the object's own scale and not
        // to 1.
        go.transform.localScale = new Vector3(2, 2, 1);
        var scaler = go.AddComponent<Scaler>();
        go.SetActive(true);
        EngineHost.RunFrames(3);
        Assert.Equal(2f, go.transform.localScale.x); // AutoStart off: idle

        scaler.StartUpdate();
        EngineHost.RunFrames(6); // in the 0.1..0.3 s hold
        // Six frames are 0.2 s; y reaches 2.6 like x, while z keeps its 1.
        Assert.Equal(2.6f, go.transform.localScale.y, 3);
        Assert.Equal(1f, go.transform.localScale.z);
        EngineHost.RunFrames(9);
        Assert.Equal(2f, go.transform.localScale.x, 3);
        // After 15 frames (0.5 s) the scale is back at its start and the component has turned
        // itself off.
        Assert.False(scaler.enabled);
    }

    [Fact]
    public void RotatorYTurnsAtItsSpeedAndAZeroSpeedTurnsItOff()
    {
        var go = Fresh();
        go.AddComponent<RotatorY>().DegreePerSec = 90;
        go.SetActive(true);
        EngineHost.RunFrames(15);
        // 15 frames are 0.5 s, and 0.5 s at 90 degrees a second gives 45.
        Assert.Equal(45f, go.transform.eulerAngles.y, 3);

        // The new object is active, so the default speed is checked inside AddComponent and the
        // component comes back already disabled.
        Assert.False(new GameObject("Still").AddComponent<RotatorY>().enabled);
    }

    [Fact]
    public void TextSizerWidensToTheTextsPreferredWidthOnStart()
    {
        var go = Fresh();
        var text = go.AddComponent<Text>();
        text.text = "Stage 12";
        ((RectTransform)go.transform).sizeDelta = new Vector2(10, 40);
        go.AddComponent<TextSizer>();
        go.SetActive(true);
        EngineHost.RunFrames(1);

        // Only the width is changed; the height of 40 set before activation is kept.
        Assert.Equal(new Vector2(text.preferredWidth, 40), ((RectTransform)go.transform).sizeDelta);
        // Without this, a preferred width of exactly 10 would pass even if nothing had been
        // resized.
        Assert.True(text.preferredWidth > 10);
    }

    [Fact]
    public void DamageFloaterFloatsUpGrowsAndFadesThenHides()
    {
        // Called only for the reset; its inactive object is not used.
        Fresh();
        // The prefab asset is inactive, and Instantiate puts an active copy into the scene.
        var go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Main/DamageFloater"));
        var floater = go.GetComponent<DamageFloater>();
        var text = go.transform.GetChild(0).GetComponent<Text>();
        floater.SetText("-3");
        floater.StartFloating(new Vector3(100, 200, 0));

        EngineHost.RunFrames(10); // held at the top (0.2..0.5 s)
        var top = go.transform.position;
        // From y = 200 the floater rose 30 to 40 pixels, with x staying near 100.
        Assert.InRange(top.y, 230f, 240f);
        Assert.InRange(top.x, 90f, 110f);
        Assert.Equal(1.3f, go.transform.localScale.x, 3);
        Assert.Equal(new Color(1, 0, 0, 1), text.color);
        Assert.Equal("-3", text.text);

        EngineHost.RunFrames(15);
        Assert.False(go.activeSelf);
        // Eight more frames after the hold (25 in all, about 0.83 s) lift it 10 to 20 more before
        // it hides.
        Assert.InRange(go.transform.position.y, top.y + 10, top.y + 20);
        // It hides at half alpha, not fully faded.
        Assert.Equal(0.5f, text.color.a);
    }

    [Fact]
    public void SpriteAnimShowsItsFrameAndPausesForTheIntervalAfterACycle()
    {
        var go = Fresh();
        var anim = go.AddComponent<SpriteAnim>();
        anim.IntervalMin = anim.IntervalMax = 0.5f;
        go.SetActive(true);
        var shown = new List<Sprite>();
        // The stand-in's LoadAll gives one sprite a path: a single-frame sheet.
        anim.Initialize("Sprites/Cards/slime", shown.Add);
        EngineHost.RunFrames(5);
        Assert.Empty(shown); // one frame: not animated

        anim.Play(true);
        EngineHost.RunFrames(1);
        // One frame after Play, frame 0 is shown; the stub's sprite carries the load path as its
        // name.
        Assert.Equal("Sprites/Cards/slime", Assert.Single(shown).name);
        EngineHost.RunFrames(12); // the 0.5 s pause after the cycle wrapped to frame 0
        // 13 frames since Play (about 0.43 s) are still inside the 0.5 s pause.
        Assert.Single(shown);
        EngineHost.RunFrames(6);
        // At 19 frames (about 0.63 s) the pause is over and frames are shown again.
        Assert.True(shown.Count > 1);
    }

    /// <summary>
    /// Copies what FingerTouch.Get returns during Update, so the test can read one frame's touches
    /// afterwards.
    /// </summary>
    class TouchProbe : MonoBehaviour
    {
        public List<FingerTouch> Seen = new List<FingerTouch>();
        void Update() { Seen = FingerTouch.Get(); }
    }

    [Fact]
    public void FingerTouchReportsTheFramesTouchesUnlessThePointerIsOverTheUI()
    {
        var go = Fresh();
        var probe = go.AddComponent<TouchProbe>();
        go.SetActive(true);
        var touch = new Touch { fingerId = 3, phase = TouchPhase.Began, position = new Vector2(10, 20) };
        EngineHost.SetTouches(touch);
        EngineHost.RunFrames(1);

        var seen = Assert.Single(probe.Seen);
        Assert.True(seen.IsBegin() && seen.IsValid());
        // A matching finger id returns the very same instance; an unknown id returns the fallback
        // that was passed in.
        Assert.Same(seen, FingerTouch.FindFrom(probe.Seen, 3, FingerTouch.INVALID));
        Assert.Same(FingerTouch.INVALID, FingerTouch.FindFrom(probe.Seen, 4, FingerTouch.INVALID));

        var button = new GameObject("Button");
        button.AddComponent<Button>();
        EngineHost.Click(button);
        EngineHost.SetTouches(touch);
        EngineHost.RunFrames(1);
        // After the click on a Button, the same touch yields an empty list, which the test's name
        // puts down to the pointer being over the UI.
        Assert.Empty(probe.Seen);
    }
}
