/*
 * Checks UIEffect and ViewEffect, which move panels into place when a scene starts and out again
 * when Effect.DisAppearUI is called. A UIEffect begins appearOffset away from its anchor on its
 * appear side, moves to the anchor plus a targetOffset scaled by its parent, may overshoot on the
 * way, and leaves either back to its start or to the opposite side; a ViewEffect drops in from
 * above while its mask fades to half alpha. Cam fixes the world size so positions can be checked
 * exactly, and Fx sets a default rightward offset of 1.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests : GameTest
{
    // World x runs -2.8125..2.8125 and y -5..5 on the 1080x1920 screen.
    static void Cam()
    {
        Add<Camera>("cam").orthographicSize = 5;
    }

    static T Fx<T>(string name, Transform parent = null) where T : UIEffect
    {
        T e = Add<T>(name, parent);
        e.appearDirection = UIEffect.AppearDirection.Right;
        e.appearOffset = 1;
        return e;
    }

    [Fact]
    public void EffectComesToItsAnchorWithOvershootAndOnlyEnabledOnesLeaveOnDisAppearUI()
    {
        UIEffect e = null, off = null;
        Scene("S", () =>
        {
            Cam();
            e = Fx<UIEffect>("panel");
            e.appearDirection = UIEffect.AppearDirection.Left;
            e.appearOffset = 2;
            e.targetType = UIEffect.TargetType.TOP_RIGHT;
            e.targetOffset = new Vector2(-1, -1);
            e.showMoveBackEffect = true;
            e.delay = 0.2f;
            off = Fx<UIEffect>("off");
        });
        bool ended = false;
        float max = -9;
        e.OnShowEnd += () => ended = true;
        // The anchor is the top-right corner (2.8125, 5) plus (-1, -1), giving (1.8125, 4);
        // appearing from the left at offset 2 starts x at 1.8125 - 2 = -0.1875.
        Assert.Equal(-0.1875f, e.transform.position.x, 3);
        Assert.True(EngineHost.RunUntil(() => { max = Mathf.Max(max, e.transform.position.x); return ended; }, 2));
        Assert.Equal(new Vector3(1.8125f, 4, 0), e.transform.position);
        // With showMoveBackEffect the panel passes the anchor by about 0.2, reaching x 2.0125,
        // before settling.
        Assert.Equal(2.0125f, max, 2);
        // A disabled component is left out of DisAppearUI, so that panel stays active while the
        // enabled one returns to its start and is deactivated.
        off.enabled = false;
        Effect.DisAppearUI();
        EngineHost.Run(0.6f);
        Assert.False(e.gameObject.activeSelf);
        Assert.Equal(-0.1875f, e.transform.position.x, 3);
        Assert.True(off.gameObject.activeSelf);
        Assert.DoesNotContain(EngineHost.Logs, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void ViewEffectDropsPanelInFadesMaskAndGoesOnDisAppearUI()
    {
        ViewEffect v = null;
        Scene("S", () =>
        {
            v = Add<ViewEffect>("view", Go("canvas").transform);
            v.transform.parent.position = new Vector3(0, 2, 0);
            v.mask = Img("mask");
            v.transform.position = new Vector3(0, 1, 0);
        });
        bool gone = false;
        v.OnDisAppearEnd += () => gone = true;
        // The y 1 set in setup is the target: before show the panel sits at y 10 with a
        // transparent mask, and show brings it to y 1 and the mask to 0.5 alpha within 0.9 s.
        Assert.Equal(10f, v.transform.position.y);
        Assert.Equal(0f, v.mask.color.a);
        v.show();
        EngineHost.Run(0.9f);
        Assert.Equal(1f, v.transform.position.y, 3);
        Assert.Equal(0.5f, v.mask.color.a, 3);
        // The mask is kept in a local so its fade can be checked after DisAppearUI destroys the
        // ViewEffect, when v compares false.
        Image mask = v.mask;
        Effect.DisAppearUI();
        EngineHost.Run(0.4f);
        Assert.True(gone);
        Assert.False(v);
        Assert.Equal(0f, mask.color.a, 3);
    }

    [Fact]
    public void OffsetFollowsParentScaleAndOppositeExitMirrorsAppearPoint()
    {
        UIEffect e = null;
        Scene("S", () =>
        {
            Cam();
            Transform parent = Go("parent").transform;
            parent.localScale = new Vector3(0.5f, 0.5f, 1);
            e = Fx<UIEffect>("panel", parent);
            e.targetType = UIEffect.TargetType.CENTER;
            e.targetOffset = new Vector2(2, 4);
            e.disAppearType = UIEffect.DisAppearType.OppositeAppearPoint;
            e.disAppearAffterEffect = false;
            e.disappearDelay = 0.3f;
        });
        EngineHost.Run(0.6f);
        // Under a parent scaled 0.5 the offset (2, 4) from the centre becomes (1, 2).
        Assert.Equal(new Vector3(1, 2, 0), e.transform.position);
        // Having appeared from the right, OppositeAppearPoint leaves one unit to the left, to x 0;
        // the 0.3 s disappearDelay keeps x at 1 after 0.2 s, and with disAppearAffterEffect false
        // the object is still active at the end.
        Effect.DisAppearUI();
        EngineHost.Run(0.2f);
        Assert.Equal(1f, e.transform.position.x, 3);
        EngineHost.Run(0.7f);
        Assert.Equal(new Vector3(0, 2, 0), e.transform.position);
        Assert.True(e.gameObject.activeSelf);
    }
}
