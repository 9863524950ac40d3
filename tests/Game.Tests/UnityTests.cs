/*
 * Steps the engine loop to check UI helpers over time. ClawDragHelper cycles between two points
 * and two sprites, CanvasGroupFadeHelper waits, fades and calls Lua once, and AnimationEventHelper
 * dispatches per slot. LangUtils logs when parts are missing, and NDataGamePackage keeps data and
 * fires its callbacks. Each test builds its own objects after the constructor clears the loop, and
 * most step fixed 0.125-second frames so each assertion matches an exact elapsed time.
 */
using System;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UnityTests
{
    public UnityTests()
    {
        // Clearing the loop before each test keeps components from earlier tests out of the frames
        // stepped here.
        EngineLoop.Clear();
    }

    [Fact]
    public void ClawDragHelperLoopsThroughItsStates()
    {
        var go = new GameObject("claw");
        var child = new GameObject("image");
        child.transform.SetParent(go.transform);
        Image image = child.AddComponent<Image>();
        var claw = go.AddComponent<ClawDragHelper>();
        Sprite up = new Sprite(), down = new Sprite();
        claw.clawUpSprite = up;
        claw.clawDownSprite = down;
        var rect = go.GetComponent<RectTransform>();

        Helpers.Frames(2, 0.125f);
        Assert.Equal(new Vector2(0, 0), rect.anchoredPosition);
        // Init places the helper at the first point at once: anchor y 0.2, position (10,20).
        claw.Init(10, 20, 0.2f, 30, 60, 0.8f);
        Assert.Equal(new Vector2(0.5f, 0.2f), rect.anchorMin);
        Assert.Equal(new Vector2(10, 20), rect.anchoredPosition);

        // At 0.125 s a frame, the sprite is still unset at 0.375 s and becomes the down sprite at
        // 0.5 s.
        Helpers.Frames(3, 0.125f);
        Assert.Null(image.sprite);
        Helpers.Frames(1, 0.125f);
        Assert.Same(down, image.sprite);
        // At 1.375 s the helper is halfway: (20,40) lies between (10,20) and (30,60), and anchor
        // 0.5 between 0.2 and 0.8. It reaches the second point at 2.0 s, switches to up at 2.25 s
        // and is back at the first point by 2.625 s.
        Helpers.Frames(7, 0.125f);
        Assert.Equal(new Vector2(0.5f, 0.5f), rect.anchorMax);
        Assert.Equal(new Vector2(0.5f, 0.5f), rect.anchorMin);
        Assert.Equal(new Vector2(20, 40), rect.anchoredPosition);
        Helpers.Frames(5, 0.125f);
        Assert.Equal(new Vector2(0.5f, 0.8f), rect.anchorMin);
        Assert.Equal(new Vector2(30, 60), rect.anchoredPosition);
        Assert.Same(down, image.sprite);
        Helpers.Frames(2, 0.125f);
        Assert.Same(up, image.sprite);
        Helpers.Frames(3, 0.125f);
        Assert.Equal(new Vector2(0.5f, 0.2f), rect.anchorMax);
        Assert.Equal(new Vector2(10, 20), rect.anchoredPosition);
    }

    [Fact]
    public void CanvasGroupFadeHelperWaitsFadesAndCallsLuaOnce()
    {
        using var lua = new LuaState();
        lua.DoString("finished = 0 function onFinish() finished = finished + 1 end");
        var fadeOut = new GameObject("out").AddComponent<CanvasGroupFadeHelper>();
        var group = fadeOut.GetComponent<CanvasGroup>();
        // fadeOut fades out over 0.5 s after a 0.25 s delay, then calls back into Lua. fadeIn
        // starts from a preset 0.3, and jump has zero delay and zero duration.
        fadeOut.StartFading(0.25f, 0.5f, true, lua.GetFunction("onFinish"));
        var fadeIn = new GameObject("in").AddComponent<CanvasGroupFadeHelper>();
        fadeIn.GetComponent<CanvasGroup>().alpha = 0.3f;
        fadeIn.StartFading(0, 0.5f, false, null);
        var jump = new GameObject("jump").AddComponent<CanvasGroupFadeHelper>();
        jump.StartFading(0, 0, true, null);

        // After one frame fadeOut is still waiting at 1, jump is already at 0, and fadeIn has been
        // reset to 0 despite the preset.
        Helpers.Frames(1, 0.125f);
        Assert.Equal(1, group.alpha);
        Assert.Equal(0, jump.GetComponent<CanvasGroup>().alpha);
        Assert.Equal(0, fadeIn.GetComponent<CanvasGroup>().alpha);
        // After four frames fadeOut has run 0.25 of its 0.5 s, giving 0.5. fadeIn reads 0.75
        // (0.375 of 0.5 s), because its first frame only reset the alpha.
        Helpers.Frames(3, 0.125f);
        Assert.Equal(0.5f, group.alpha);
        Assert.Equal(0.75f, fadeIn.GetComponent<CanvasGroup>().alpha);
        // The callback runs a few frames after the alpha reaches its end, not at the same frame.
        Assert.Equal(new object[] { 0.0 }, lua.DoString("return finished"));
        Helpers.Frames(2, 0.125f);
        Assert.Equal(0, group.alpha);
        Assert.Equal(1, fadeIn.GetComponent<CanvasGroup>().alpha);
        Helpers.Frames(3, 0.125f);
        Assert.Equal(new object[] { 1.0 }, lua.DoString("return finished"));

        // A second StartFading replaces the running fade: one callback, the second's end value.
        fadeOut.StartFading(0, 0.5f, false, lua.GetFunction("onFinish"));
        Helpers.Frames(2, 0.125f);
        fadeOut.StartFading(0, 0.5f, true, lua.GetFunction("onFinish"));
        Helpers.Frames(6, 0.125f);
        Assert.Equal(0, group.alpha);
        Assert.Equal(new object[] { 2.0 }, lua.DoString("return finished"));
    }

    [Fact]
    public void AnimationEventHelperRunsOnlyTheSlotsListeners()
    {
        var helper = new GameObject("anim").AddComponent<AnimationEventHelper>();
        string calls = "";
        // Several listeners on one slot run in the order added; invoking an empty slot such as 2
        // does nothing.
        helper.AddAnimationEvent(0, () => calls += "0");
        helper.AddAnimationEvent(4, () => calls += "4");
        helper.AddAnimationEvent(4, () => calls += "4b");
        helper.InvokeAnimationEvent0();
        helper.InvokeAnimationEvent2();
        helper.InvokeAnimationEvent4();
        Assert.Equal("044b", calls);
        helper.RemoveAllAnimationEvents();
        helper.InvokeAnimationEvent0();
        helper.InvokeAnimationEvent4();
        Assert.Equal("044b", calls);
        // Slots run from 0 to 4, so slot 5 is out of range.
        Assert.Throws<IndexOutOfRangeException>(() => helper.AddAnimationEvent(5, () => { }));
    }

    [Fact]
    public void LangUtilsLogsAndLeavesTheLabelWithoutTextOrKey()
    {
        // This object has a key but no Text, and the next has Text but no key; each only logs an
        // error, and the label is left unchanged.
        new GameObject("bare").AddComponent<LangUtils>().KeyName = "ok";
        var noKey = new GameObject("nokey");
        noKey.AddComponent<Text>().text = "label";
        noKey.AddComponent<LangUtils>();
        string log = Helpers.Log(() => Helpers.Frames(1));
        Assert.Contains("[Error] LangUtils error, can't find text component, gameObjectName = bare", log);
        Assert.Contains("[Error] LangUtils error, input KeyName is null, gameObjectName = nokey", log);
        Assert.Equal("label", noKey.GetComponent<Text>().text);
    }

    [Fact]
    public void DataPackagesKeepTheirDataAndCallBack()
    {
        Assert.Equal("1.0.1", NDataGamePackage.Version);
        Assert.Equal(1, NDataGamePackage.ResourceVersion);

        var package = new NDataGamePackage();
        int fired = 0;
        // GetData on empty data returns null and keeps the callback. The next SetData fires it
        // once, and the second SetData doesn't fire it again.
        Assert.Null(package.GetData(() => fired++));
        package.SetData("a");
        package.SetData("b");
        Assert.Equal(1, fired);
        // With data present, GetData returns it and drops the callback, so setting "c" fires
        // nothing.
        Assert.Equal("b", package.GetData(() => fired += 10));
        package.SetData("c");
        Assert.Equal(1, fired);

        package.LoadData(() => fired += 100);
        Assert.Equal(101, fired);
        package.ClearData();
        Assert.Null(package.GetData());
        package.LoadData(() => fired += 1000);
        Assert.Equal(101, fired);
        package.SetData("d");
        package.SetData("e");
        Assert.Equal(1101, fired);

        package.m_pStaticDataComplete = () => fired++;
        package.SetStaticData(1);
        package.SetStaticData(2);
        Assert.Equal(1103, fired);
        Assert.Equal(2, package.GetStaticData());
    }
}
