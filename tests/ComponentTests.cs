using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The scene components, each in a tiny scene of its own on the engine stand-in.
/// </summary>
public class ComponentTests
{
    /// <summary>
    /// Set anew by each Begin; NoErrors and the log checks read from it.
    /// </summary>
    StringWriter output;

    /// <summary>
    /// Call this first in every test, and in every loop pass of the looping tests. The tests create
    /// objects after this and call EndScene before they run any frame.
    /// </summary>
    void Begin()
    {
        Engine.Reset();
        Engine.Output = output = new StringWriter();
        Engine.BeginScene();
    }

    static GameObject Obj(string name, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Gives the scene a camera tagged MainCamera at the origin; the pointer tests rely on it
    /// sitting there.
    /// </summary>
    static GameObject MainCamera()
    {
        GameObject cam = Obj("Main Camera");
        cam.AddComponent<Camera>().tag = "MainCamera";
        return cam;
    }

    /// <summary>
    /// Only text containing "exception:" counts as an error, so a failure reported in any other
    /// form passes.
    /// </summary>
    void NoErrors() => Assert.DoesNotContain("exception:", output.ToString());

    /// <summary>
    /// For example, Near(10, x) passes for any x from 9.99 to 10.01.
    /// </summary>
    static void Near(float expected, float actual, float tolerance = 0.01f) => Assert.InRange(actual, expected - tolerance, expected + tolerance);

    [Fact]
    public void GUICamRot_OrbitsTheCourtAndStopsBackAtTheScenePose()
    {
        Begin();
        GameObject cam = MainCamera();
        cam.transform.position = new Vector3(0, 3, -10);
        cam.transform.rotation = Quaternion.Euler(10, 0, 0);
        GUICamRot rot = cam.AddComponent<GUICamRot>();
        rot.myTransform = cam.transform;
        Engine.EndScene();
        Engine.Run(2);
        Vector3 p = cam.transform.position;
        Assert.InRange(Vector3.Distance(p, new Vector3(0, 0.7f, 0)), 5f, 6f);
        Assert.InRange(p.z, -1.5f, -1f);   // 14 degrees round from (5, 0.7, 0)
        // The forward axis must point from the camera toward (0, 0.5, 10) to within a tenth of a
        // degree.
        Near(0, Vector3.Angle(cam.transform.forward, new Vector3(0, 0.5f, 10) - p), 0.1f);
        // After stopping, one more second must put the camera back exactly at the pose set before
        // the scene ended, with a pitch of 10 degrees.
        rot.CamBGMovement(false);
        Engine.Run(1);
        Assert.Equal(new Vector3(0, 3, -10), cam.transform.position);
        Near(10, cam.transform.eulerAngles.x);
        NoErrors();
    }

    [Fact]
    public void MoveCamera_SlidesPausesWithTheGameAndGoesOnRematchOrGiveUp()
    {
        // The whole test runs twice from a fresh engine, once ending with a rematch and once with
        // a give-up.
        foreach (Action end in new Action[] { EventManager.GameRematchTrigger, EventManager.GameGiveUpTrigger })
        {
            Begin();
            GameObject cam = MainCamera();
            cam.transform.position = new Vector3(0, 5, -20);
            MoveCamera move = cam.AddComponent<MoveCamera>();
            move.speed = 2; move.dir = Vector3.forward; move.targetPos = new Vector3(0, 5, -10);
            Engine.EndScene();
            Engine.Run(1);
            // Speed 2 along forward for one second: -20 + 2 = -18.
            Near(-18, cam.transform.position.z, 0.05f);
            EventManager.GamePauseTrigger();
            Engine.Run(1);
            // While paused, a further second leaves it at -18.
            Near(-18, cam.transform.position.z, 0.05f);
            EventManager.GameResumeTrigger();
            // Ten seconds at speed 2 would carry it from -18 to +2, so ending at -10 shows that it
            // stops at the target.
            Engine.Run(10);
            Near(-10, cam.transform.position.z, 0.1f);   // stops at its target
            end();
            // One frame after the event is enough for the component to be removed.
            Engine.Frame();
            Assert.Null(cam.GetComponent<MoveCamera>());
            NoErrors();
        }
    }

    [Fact]
    public void ShadowScript_FollowsTheBallAtFloorHeight()
    {
        Begin();
        GameObject ball = Obj("Ball", 1, 2, 3);
        ball.AddComponent<ShadowScript>().shadowPrefab = Engine.MakePrefab(new GameObject("Shadow"));
        Engine.EndScene();
        Engine.Frame();
        GameObject shadow = GameObject.Find("Shadow(Clone)");
        // The shadow takes the ball's x and z and a fixed height of 0.17.
        Assert.Equal(new Vector3(1, 0.17f, 3), shadow.transform.position);
        ball.transform.position = new Vector3(-2, 5, 8);
        Engine.Frame();
        Assert.Equal(new Vector3(-2, 0.17f, 8), shadow.transform.position);
        NoErrors();
    }

    [Fact]
    public void TrailManagerAndTrailTest_TrailFollowsThePointerAndGoesASecondAfterRelease()
    {
        Begin();
        MainCamera();
        GameObject prefab = new GameObject("Trail");
        prefab.AddComponent<TrailRenderer>().enabled = false;
        prefab.AddComponent<TrailTest>();
        Obj("Trails").AddComponent<TrailManager>().swipeTrailPrefab = Engine.MakePrefab(prefab);
        Engine.EndScene();
        // The point (480, 320) is the centre of the default 960 by 640 screen, so the trail
        // appears 10 units straight ahead of the camera at the origin.
        Engine.MouseMove(480, 320);
        Engine.MouseDown(0);
        Engine.Frame();
        GameObject trail = GameObject.Find("Trail(Clone)");
        Assert.Equal(new Vector3(0, 0, 10), trail.transform.position);
        Engine.MouseMove(720, 320);
        Engine.Frame();
        Engine.Frame();
        // Moving the pointer right carries the trail to the right, while it stays 10 units from
        // the camera.
        Assert.True(trail.transform.position.x > 2f);
        Near(10, trail.transform.position.magnitude);
        Engine.MouseUp(0);
        // The trail is still there 0.9 seconds after release and gone by 1.1 seconds.
        Engine.Run(0.9f);
        Assert.NotNull(GameObject.Find("Trail(Clone)"));
        Engine.Run(0.2f);
        Assert.Null(GameObject.Find("Trail(Clone)"));
        // The "log: " prefix marks a line written through Debug.Log.
        Assert.Contains("log: called", output.ToString());
        NoErrors();
    }

    [Fact]
    public void NetMovementCollision_WobblesAfterInitThenRests()
    {
        Begin();
        GameObject net = Obj("Net");
        net.transform.rotation = Quaternion.Euler(0, 30, 0);
        // The component starts disabled, so the net keeps its 30 degree yaw for the first second
        // until init is called.
        net.AddComponent<NetMovementCollision>().enabled = false;
        Engine.EndScene();
        Engine.Run(1);
        Near(30, net.transform.eulerAngles.y);
        net.GetComponent<NetMovementCollision>().init();
        // After init, the yaw swings out to about 35 by half a second, is still between 33 and 37
        // at 0.85 seconds, and is back to 30 by 1.25 seconds.
        Engine.Run(0.5f);
        Near(35, net.transform.eulerAngles.y, 0.2f);
        Engine.Run(0.35f);
        Assert.InRange(net.transform.eulerAngles.y, 33f, 37f);
        Engine.Run(0.4f);
        Near(30, net.transform.eulerAngles.y);
        NoErrors();
    }

    [Fact]
    public void MyPingPongValue_And_texturePingPong_PulseTheAlphaBetweenTheirLimits()
    {
        Begin();
        GUIText text = Obj("Text").AddComponent<GUIText>();
        MyPingPongValue a = text.gameObject.AddComponent<MyPingPongValue>();
        a.minAlpha = 0.2f; a.maxAlpha = 1f; a.changeSpeed = 0.05f;
        GUITexture tex = Obj("Glow").AddComponent<GUITexture>();   // alpha starts at 0.5
        texturePingPong b = tex.gameObject.AddComponent<texturePingPong>();
        b.minAlpha = 0.2f; b.maxAlpha = 0.8f; b.changeSpeed = 0.1f;
        Engine.EndScene();
        List<float> textAlphas = new List<float>(), texAlphas = new List<float>();
        // Samples both alphas over 40 frames, which is enough for each to reach both of its
        // limits.
        for (int i = 0; i < 40; i++) { Engine.Frame(); textAlphas.Add(text.material.color.a); texAlphas.Add(tex.color.a); }
        Near(0.2f, textAlphas.Min()); Near(1f, textAlphas.Max());
        Assert.Equal(1f, text.color.r); Assert.Equal(0f, text.color.g);   // red, as Start sets it
        // From 0.5 with a change of 0.1 a frame, the first frame gives 0.6.
        Near(0.6f, texAlphas[0]);   // from 0.5 it heads up first
        Near(0.2f, texAlphas.Min()); Near(0.8f, texAlphas.Max());
        NoErrors();
    }

    [Fact]
    public void InputTextManager_KeepsDigitsLettersOrBothUpToMaxLetter()
    {
        // Each pair is a mode and the text kept after typing "a1-b2 c3d4e5f6" with a limit of four
        // characters. Digits only keeps 1234, letters only keeps abcd, and both keeps a1b2; the
        // dash and the space are always dropped.
        foreach (var (mode, kept) in new[] { (0, "1234"), (1, "abcd"), (2, "a1b2") })
        {
            Begin();
            InputTextManager field = Obj("Field").AddComponent<InputTextManager>();
            field.myskin = new GUISkin();
            field.ipodFont = new Font("ipod");
            field.Pos = new Rect(0.1f, 0.2f, 0.5f, 0.1f);
            field.maxLetter = 4;
            field.numberOnly = mode == 0; field.stringOnly = mode == 1; field.numberorStringOnly = mode == 2;
            Engine.EndScene();
            Engine.Frame();
            // One character is typed per frame.
            foreach (char c in "a1-b2 c3d4e5f6") { Engine.TypeText(c.ToString()); Engine.Frame(); }
            Engine.Frame();
            Assert.Equal(kept, field.textFieldValue);
            Assert.Same(field.myskin, GUI.skin);
            Assert.Equal("ipod", GUI.skin.textField.font.name);   // 640 high: the small font
            NoErrors();
        }
    }

    [Fact]
    public void HorozontalSlider_DragOnTheHandleMovesItBetweenTheMarkers()
    {
        Begin();
        MainCamera();
        // The markers sit at 0.2 and 0.8 across the screen, and the handle sits at 0.5 with a 40
        // pixel square around it.
        GUITexture left = Obj("Left", 0.2f, 0.5f).AddComponent<GUITexture>();
        GUITexture right = Obj("Right", 0.8f, 0.5f).AddComponent<GUITexture>();
        GameObject handle = Obj("Handle", 0.5f, 0.5f);
        handle.AddComponent<GUITexture>().pixelInset = new Rect(-20, -20, 40, 40);
        MenuItemExitAnim exit = handle.AddComponent<MenuItemExitAnim>();
        HorozontalSlider slider = handle.AddComponent<HorozontalSlider>();
        slider.leftTexture = left; slider.rightTexture = right;
        Engine.EndScene();
        Engine.Frame();
        // At the start the value is (0.5 - 0.2) / 0.6 = 0.5.
        Near(0.5f, slider.slidervalue);
        void Drag(float from, float to) { Engine.MouseMove(from, 320); Engine.MouseDown(0); Engine.Frame(); Engine.MouseMove(to, 320); Engine.Frame(); Engine.MouseUp(0); Engine.Frame(); }
        // Dragging from 480 to 720 pixels moves from 0.5 to 0.75 of the 960 pixel width, giving a
        // value of (0.75 - 0.2) / 0.6 = 0.55 / 0.6.
        Drag(480, 720);
        Near(0.75f, handle.transform.position.x);
        Near(0.55f / 0.6f, slider.slidervalue);
        // The exit animation's end position follows the handle.
        Assert.Equal(handle.transform.position, exit._EndPos);
        Drag(720, 950);   // past the right marker
        // The handle stops at the right marker, 0.8, which gives a value of 1.
        Assert.Equal(0.8f, handle.transform.position.x);
        Near(1f, slider.slidervalue);
        Drag(300, 100);   // a press off the handle moves nothing
        Near(1f, slider.slidervalue);
        // A press at 768 pixels, which is 0.8 of 960, is on the handle at the right marker.
        // Dragging it to 0 stops it at the left marker, 0.2, which gives a value of 0.
        Drag(768, 0);
        Assert.Equal(0.2f, handle.transform.position.x);
        Near(0f, slider.slidervalue);
        NoErrors();
    }
}
