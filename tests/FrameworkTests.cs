/*
 * Drives the screen framework through a real ScreenManager. Build resets the engine, sends its
 * output to a fresh writer, clears the shared call log and creates a scene. That scene holds the
 * two shared handlers and a manager whose two screen prefabs each carry a CountingScreen and one
 * button. Every CountingScreen appends its callbacks to the static Calls list, so a test compares
 * that list with the expected order of entry, exit, selection and back events. Tap turns a
 * fraction of the screen width into a mouse press and release one frame apart. Input gating is
 * checked by changing the active manager groups between taps.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The screen framework on the engine stand-in: test screens on a real ScreenManager.
/// </summary>
public class FrameworkTests
{
    /// <summary>
    /// Logs each framework callback as the object's name plus the event, so the logged names end in
    /// "(Clone)" like any instantiated copy.
    /// </summary>
    public class CountingScreen : GUIItemsManager
    {
        /// <summary>
        /// Static so every screen instance writes to one log. Build clears it, so a test sees only
        /// calls from its own scene.
        /// </summary>
        public static List<string> Calls = new List<string>();

        void Start()
        {
            Init();
            // Logged as "callback" so the tests can check that it runs after "exited" and before
            // the next screen's "entered".
            onExitCompleteCallBack = () => Calls.Add(name + " callback");
        }

        public override void OnSelectedEvent(GUIItem item) { Calls.Add(name + " selected " + item.name); }
        public override void OnEntryAnimationCompleted() { Calls.Add(name + " entered"); }
        public override void OnExitAnimationCompleted() { Calls.Add(name + " exited"); }
        public override void OnBackButton() { Calls.Add(name + " back"); }
    }

    /// <summary>
    /// Gives the button a 40-pixel square inset around horizontal position x at height 0.5. First
    /// gets x 0.25 and Second gets 0.75, which are the two spots Tap aims at.
    /// </summary>
    static GameObject MakeScreen(string name, float x)
    {
        GameObject screen = new GameObject(name);
        screen.AddComponent<CountingScreen>();
        GameObject button = new GameObject("Button");
        button.transform.parent = screen.transform;
        button.transform.position = new Vector3(x, 0.5f, 0);
        button.AddComponent<GUITexture>().pixelInset = new Rect(-20, -20, 40, 40);
        button.AddComponent<GUIItemButton>();
        // The manager receives a prefab and instantiates its own copy from it.
        return Engine.MakePrefab(screen);
    }

    static ScreenManager Build(string group, params string[] screens)
    {
        // Resetting and swapping in a fresh writer means each test searches only the messages
        // printed during its own run.
        Engine.Reset();
        Engine.Output = new StringWriter();
        CountingScreen.Calls.Clear();
        Engine.BeginScene();
        GameObject controller = new GameObject("GameController");
        // The tests reach these two handlers through their Instance members, so both must sit on
        // an object in the scene.
        controller.AddComponent<SharedScreenManagerHandler>();
        controller.AddComponent<ExternalInterfaceHandler>();
        ScreenManager manager = new GameObject("ScreenManager").AddComponent<ScreenManager>();
        manager.groupName = group;
        // Both prefabs use the same CountingScreen type; only the names First and Second tell them
        // apart in the log.
        manager._screens = new[] { MakeScreen("First", 0.25f), MakeScreen("Second", 0.75f) };
        manager.defaultScreen = "First";
        Engine.EndScene();
        // One run lets the default screen enter and settle, which is why every expected log starts
        // with "First(Clone) entered".
        Engine.Run(1);
        return manager;
    }

    static void Tap(float x)
    {
        // Fractions become pixels by multiplying by 960: 0.25 gives 240 and 0.75 gives 720, both
        // at height 320.
        Engine.MouseMove(x * 960, 320);
        Engine.MouseDown(0);
        // One frame with the button held and one after release, so the press and the release each
        // get a frame of their own.
        Engine.Frame();
        Engine.MouseUp(0);
        Engine.Frame();
    }

    [Fact]
    public void LoadScreenExitsTheCurrentScreenAndSettlesTheNamedOne()
    {
        ScreenManager manager = Build("mainManager");
        manager.LoadScreen("Second");
        Engine.Run(1);
        // The old screen's exit, then its callback, both come before the named screen enters;
        // after that the old object is gone from the scene.
        Assert.Equal(new[] { "First(Clone) entered", "First(Clone) exited", "First(Clone) callback", "Second(Clone) entered" }, CountingScreen.Calls);
        Assert.Equal("Second(Clone)", manager.mcurGUIItemsManager.name);
        Assert.Equal(eGUI_ITEMS_MANAGER_STATE.Settled, manager.mcurGUIItemsManager.meState);
        Assert.Null(GameObject.Find("First(Clone)"));
    }

    [Fact]
    public void AnUnknownScreenNameLeavesTheCurrentScreen()
    {
        ScreenManager manager = Build("mainManager");
        // A name no screen has is reported in the output, and the current screen stays loaded and
        // settled.
        manager.LoadScreen("Nowhere");
        Engine.Run(1);
        Assert.Equal("First(Clone)", manager.mcurGUIItemsManager.name);
        Assert.Equal(eGUI_ITEMS_MANAGER_STATE.Settled, manager.mcurGUIItemsManager.meState);
        Assert.Contains("Nowhere", Engine.Output.ToString());
    }

    [Fact]
    public void TapsAndBackReachTheScreenOnlyWhileItsGroupTakesInput()
    {
        Build("subscreen1");
        // The manager belongs to subscreen1 but only mainManager takes input, so neither the tap
        // nor Escape reaches the screen.
        SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(new[] { "mainManager" });
        Tap(0.25f);
        Engine.KeyDown(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(new[] { "First(Clone) entered" }, CountingScreen.Calls);

        SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(new[] { "mainManager", "subscreen1" });
        // With subscreen1 active, the tap at 0.75 lands where First has no button; the tap at 0.25
        // selects First's button.
        Tap(0.75f);
        Tap(0.25f);
        Engine.KeyDown(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal(new[] { "First(Clone) entered", "First(Clone) selected Button", "First(Clone) back" }, CountingScreen.Calls);
    }

    [Fact]
    public void APopUpWithNoScreenManagerTakesInput()
    {
        ScreenManager manager = Build("mainManager");
        SharedScreenManagerHandler.Instance.SetActiveScreenManagerGroup(new[] { "ScorePopManager" });
        // A copy instantiated outside any manager, while the active group names no manager in this
        // scene, still receives the tap.
        Object.Instantiate(manager._screens[1]);
        Engine.Run(1);
        Tap(0.75f);
        Assert.Contains("Second(Clone) selected Button", CountingScreen.Calls);
    }

    [Fact]
    public void ARequestCallbackGetsThePlatformsUnpaidAnswer()
    {
        Build("mainManager");
        string answer = null;
        // The answer is already set when SendRequest returns, and for a consumable purchase on
        // this platform it is false.
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "1",
            (type, id, result) => answer = type + " " + id + " " + result);
        Assert.Equal("InAppConsumable 1 false", answer);
    }
}
