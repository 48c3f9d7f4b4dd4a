/*
 * Drives a built scene from text commands and reports what appears on its GUI screens. Run turns
 * one command into input calls on Engine and advances game time one frame at a time through
 * Frames. Frames calls Poll after every frame. Poll keeps four collections: which screens were
 * ever met, in what order, which have been printed, and what each one last looked like. It uses
 * them to print a screen once it comes up and then only its changes. Forget must be called
 * whenever the scene is rebuilt, so that screens from the old scene are dropped.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Runs typed commands on the scene that Scene builds: taps, swipes, Escape and waits, 60 frames a
/// second of game time. After each frame it prints every screen that has newly come up.
/// </summary>
public static class Host
{
    /// <summary>
    /// Printed by Program at start-up and again by Run after an unknown command.
    /// </summary>
    public const string Help =
        "commands: click NAME | swipe X1 Y1 X2 Y2 | swipe2 X1 Y1 X2 Y2 | back | wait [SECONDS] | show | quit";

    /// <summary>
    /// Every screen manager Poll has met; the bool returned by Add makes sure each one is appended
    /// to order only once.
    /// </summary>
    static readonly HashSet<GUIItemsManager> seen = new HashSet<GUIItemsManager>();
    /// <summary>
    /// Screens that have had their full first listing printed; from then on Poll prints only what
    /// changes on them.
    /// </summary>
    static readonly HashSet<GUIItemsManager> shown = new HashSet<GUIItemsManager>();
    /// <summary>
    /// Screens in the order Poll first met them, so Live can list the oldest first; Poll removes
    /// entries that now compare equal to null.
    /// </summary>
    static readonly List<GUIItemsManager> order = new List<GUIItemsManager>();
    /// <summary>
    /// The lines Look produced for each shown screen at its last print, which serve as the baseline
    /// for Poll's next comparison.
    /// </summary>
    static readonly Dictionary<GUIItemsManager, List<string>> looks = new Dictionary<GUIItemsManager, List<string>>();

    /// <summary>Forgets the screens of an earlier scene.</summary>
    public static void Forget()
    {
        // All four collections are cleared together, otherwise Poll would compare a new screen
        // with a stale baseline or skip printing it as already shown.
        seen.Clear();
        shown.Clear();
        order.Clear();
        looks.Clear();
    }

    /// <summary>Runs one command line; false once the game quits or on "quit".</summary>
    public static bool Run(string line)
    {
        // Passing null separators splits on any whitespace, and RemoveEmptyEntries collapses runs
        // of it: "  click   Play " becomes ["click", "Play"].
        string[] w = line.Trim().Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # do nothing, but they still report whether the game
        // has asked to quit.
        if (w.Length == 0 || w[0].StartsWith("#"))
            return !Engine.QuitRequested;
        // The command word is matched without regard to case.
        switch (w[0].ToLowerInvariant())
        {
            case "click":
                // The name is cut from the trimmed raw line after the five letters of "click", so
                // a name containing spaces survives: "click Play Again" targets "Play Again".
                if (w.Length < 2) Engine.Print("usage: click NAME");
                else Click(line.Trim().Substring(5).Trim());
                break;
            case "swipe":
            case "swipe2":
                // All four coordinates must parse as numbers; one bad value prints the usage text
                // and sends no input at all.
                float[] p = new float[4];
                if (w.Length < 5 || !Num(w[1], out p[0]) || !Num(w[2], out p[1]) || !Num(w[3], out p[2]) || !Num(w[4], out p[3]))
                    Engine.Print("usage: " + w[0] + " X1 Y1 X2 Y2 (screen pixels, 0,0 at bottom left)");
                else
                    Swipe(w[0] == "swipe" ? 0 : 1, p[0], p[1], p[2], p[3]);
                break;
            case "back":
                // The Escape press is followed by one frame so that the game and Poll both see it.
                Engine.KeyDown(KeyCode.Escape);
                Frames(1);
                break;
            case "wait":
                float s;
                // With no argument it waits until the screens settle, up to 5 seconds; with an
                // argument it runs a fixed frame count, so "wait 0.5" runs 30 frames.
                if (w.Length < 2) WaitSettled(5f);
                else if (Num(w[1], out s)) Frames(Mathf.RoundToInt(s * 60f));
                else Engine.Print("usage: wait SECONDS");
                break;
            case "show":
                Show();
                break;
            case "quit":
            case "exit":
                // Quit and exit stop the loop without looking at Engine's quit flag.
                return false;
            default:
                Engine.Print("unknown command: " + w[0]);
                Engine.Print(Help);
                break;
        }
        return !Engine.QuitRequested;
    }

    /// <summary>Runs frames until every screen has settled (at most maxSeconds).</summary>
    public static void WaitSettled(float maxSeconds)
    {
        // At 60 frames a second, 5 seconds allows at most 300 frames.
        int max = Mathf.RoundToInt(maxSeconds * 60f);
        for (int i = 0; i < max && !Engine.QuitRequested; i++)
        {
            Frames(1);
            List<GUIItemsManager> live = Live();
            // It stops early only when at least one screen is live and every live screen is
            // Settled; with no screens at all it runs the full count.
            if (live.Count > 0 && live.TrueForAll(m => m.meState == eGUI_ITEMS_MANAGER_STATE.Settled))
                break;
        }
    }

    static bool Num(string s, out float f)
    {
        // The invariant culture makes "1.5" parse the same on every machine, and
        // NumberStyles.Float accepts a sign, a decimal point, an exponent and surrounding
        // whitespace.
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
    }

    static void Frames(int n)
    {
        // Calling Poll after every single frame means a screen that comes up and leaves within one
        // command is still reported.
        for (int i = 0; i < n && !Engine.QuitRequested; i++)
        {
            Engine.Frame();
            Poll();
        }
    }

    /// <summary>
    /// Each click takes three frames: a move, a press and a release.
    /// </summary>
    static void Click(string name)
    {
        GUIElement target = null;
        // When several live screens hold an item with this name, the last match on a screen that
        // is not Exiting wins; only if every match is on an Exiting screen is the first match
        // used.
        foreach (GUIItemsManager m in Live())
        {
            foreach (GameObject go in Items(m))
            {
                if (go.name != name)
                    continue;
                GUIElement e = Element(go);
                if (e != null && (target == null || m.meState != eGUI_ITEMS_MANAGER_STATE.Exiting))
                    target = e;
            }
        }
        if (target == null)
        {
            Engine.Print("click: no " + name + " on screen");
            return;
        }
        // Input goes to the centre of the element's screen rectangle.
        Rect r = target.GetScreenRect();
        // Move, press and release each get their own frame, so the game sees hover, press and
        // release as separate events.
        Engine.MouseMove(r.x + r.width / 2, r.y + r.height / 2);
        Frames(1);
        Engine.MouseDown(0);
        Frames(1);
        Engine.MouseUp(0);
        Frames(1);
    }

    /// <summary>A drag over 12 frames with the given mouse button.</summary>
    static void Swipe(int button, float x1, float y1, float x2, float y2)
    {
        // The button goes down at the start point before the first move, and the twelve moves end
        // exactly on the end point.
        const int steps = 12;
        Engine.MouseMove(x1, y1);
        Frames(1);
        Engine.MouseDown(button);
        Frames(1);
        for (int i = 1; i <= steps; i++)
        {
            // Linear steps: dragging from (0,0) to (120,60) moves to (10,5) at i=1 and reaches
            // (120,60) at i=12.
            Engine.MouseMove(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps);
            Frames(1);
        }
        Engine.MouseUp(button);
        Frames(1);
    }

    /// <summary>Prints each screen once it has come up (when it settles, or when it starts leaving
    /// without having settled), then what changes on it while it stays settled.</summary>
    public static void Poll()
    {
        // Screens that now compare equal to null are dropped from the order list.
        order.RemoveAll(m => m == null);
        foreach (GUIItemsManager m in Live())
        {
            if (seen.Add(m))
                order.Add(m);
            // A screen is printed the first time it is seen in any state other than Enter, so one
            // that goes from Enter straight to Exiting is still listed once.
            if (!shown.Contains(m) && m.meState != eGUI_ITEMS_MANAGER_STATE.Enter)
            {
                shown.Add(m);
                PrintScreen(m, false);
                looks[m] = Look(m);
            }
            else if (shown.Contains(m) && m.meState == eGUI_ITEMS_MANAGER_STATE.Settled)
            {
                // New lines are found by comparing whole lines, so a changed text shows up as its
                // new line. Removals are found by Key, so a changed item is not also reported as
                // gone: "  text PlayerPoints: 0" becoming "  text PlayerPoints: 15" prints only
                // "GameAreaScreen: text PlayerPoints: 15".
                List<string> now = Look(m), before = looks[m];
                foreach (string line in now)
                    if (!before.Contains(line))
                        Engine.Print(ScreenName(m) + ": " + line.Trim());
                foreach (string line in before)
                    if (!now.Exists(l => Key(l) == Key(line)))
                        Engine.Print(ScreenName(m) + ": " + Key(line) + " gone");
                looks[m] = now;
            }
        }
    }

    static void Show()
    {
        // Poll runs first so that newly arrived screens are announced before the full listing.
        Poll();
        List<GUIItemsManager> live = Live();
        if (live.Count == 0)
            Engine.Print("no screen");
        foreach (GUIItemsManager m in live)
            PrintScreen(m, true);
        GameObject ball = GameObject.Find("trainingBall(Clone)");
        // Object positions are printed only during play, meaning a ball clone exists or a match
        // screen is live.
        bool inPlay = ball != null || live.Exists(m => m is GameAreaGUIItemManager);
        if (!inPlay)
            return;
        if (ball != null)
            Engine.Print("ball " + V(ball.transform.position));
        else
            Engine.Print("ball: none");
        if (AIManager.instance != null && AIManager.instance.ai != null)
            Engine.Print("ai " + V(AIManager.instance.ai.transform.position));
        if (Camera.main != null)
            Engine.Print("camera " + V(Camera.main.transform.position));
    }

    /// <summary>"item NAME" or "text NAME" of a printed line.</summary>
    static string Key(string line)
    {
        // The line is cut at the first colon or at " [", whichever comes first: "  item Play
        // [selected]" gives "item Play" and "  text Title: Tennis" gives "text Title".
        int end = line.Length, colon = line.IndexOf(':'), bracket = line.IndexOf(" [");
        if (colon >= 0) end = colon;
        if (bracket >= 0 && bracket < end) end = bracket;
        return line.Substring(0, end).Trim();
    }

    static string V(Vector3 v)
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", v.x, v.y, v.z);
    }

    static void PrintScreen(GUIItemsManager m, bool withState)
    {
        // The state suffix appears only for the show command (withState) and only while the screen
        // is not Settled; Poll passes false.
        string state = !withState || m.meState == eGUI_ITEMS_MANAGER_STATE.Settled ? "" : " (" + m.meState + ")";
        Engine.Print("screen: " + ScreenName(m) + state);
        foreach (string line in Look(m))
            Engine.Print(line);
    }

    /// <summary>One line a visible item: its name, and its text or the picture the game set.</summary>
    static List<string> Look(GUIItemsManager m)
    {
        List<string> lines = new List<string>();
        foreach (GameObject go in Items(m))
        {
            // A text item always shows its text; texture items are checked only when the object
            // has no GUIText.
            GUIText text = go.GetComponent<GUIText>();
            if (text != null)
            {
                lines.Add("  text " + go.name + ": " + text.text);
                continue;
            }
            GUITexture tex = go.GetComponent<GUITexture>();
            if (tex == null)
                continue;
            string line = "  item " + go.name;
            GUIItemButton b = go.GetComponent<GUIItemButton>();
            // A texture item with no texture is named "none". For a button, "none" is shown
            // because it does not start with "btn_". For a plain image, IsDefaultImage hides it.
            string texName = tex.texture == null ? "none" : tex.texture.name;
            // "[selected]" needs the button's selected texture to be a different object from its
            // normal one and to be the texture currently shown. Otherwise a button shows its
            // texture only when the texture is not a "btn_" picture: an avatar button with texture
            // "Avatar2" shows "[Avatar2]".
            if (b != null && b._texSelectedState != b._texNormalState && tex.texture == b._texSelectedState)
                line += " [selected]";
            else if (b == null ? texName != "" && !IsDefaultImage(go, texName) : !texName.StartsWith("btn_"))
                line += " [" + texName + "]";
            lines.Add(line);
        }
        return lines;
    }

    /// <summary>Images whose picture is set by the game (portraits) show it; fixed art does not.</summary>
    static bool IsDefaultImage(GameObject go, string texName)
    {
        // Only portrait textures (names starting "Avatar" or "ai_", or exactly "avatar_blank")
        // count as non-default, and even those do not on objects named ChallengerImage:
        // "PlayerImage" showing "ai_Yuki" prints "[ai_Yuki]", while "Splash" showing "splash"
        // prints nothing.
        return !(texName.StartsWith("Avatar") || texName.StartsWith("ai_") || texName == "avatar_blank")
            || go.name.StartsWith("ChallengerImage");
    }

    public static string ScreenName(GUIItemsManager m)
    {
        string n = m.gameObject.name;
        // Seven is the length of "(Clone)": "HomeScreenButton(Clone)" becomes "HomeScreenButton".
        return n.EndsWith("(Clone)") ? n.Substring(0, n.Length - 7) : n;
    }

    /// <summary>The screens in the scene, oldest first.</summary>
    public static List<GUIItemsManager> Live()
    {
        // Known screens come first in first-seen order, even if they are inactive, as long as they
        // are not null; active scene objects holding a manager that has not been seen yet follow
        // in SceneObjects order.
        List<GUIItemsManager> live = new List<GUIItemsManager>();
        foreach (GUIItemsManager m in order)
            if (m != null && !live.Contains(m))
                live.Add(m);
        foreach (GameObject go in Engine.SceneObjects)
        {
            if (go == null || !go.activeInHierarchy)
                continue;
            GUIItemsManager m = go.GetComponent<GUIItemsManager>();
            if (m != null && !live.Contains(m))
                live.Add(m);
        }
        return live;
    }

    /// <summary>The visible items of a screen, in the order they were laid out.</summary>
    public static List<GameObject> Items(GUIItemsManager m)
    {
        List<GameObject> items = new List<GameObject>();
        Collect(m.transform, items);
        return items;
    }

    static void Collect(Transform t, List<GameObject> items)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject go = t.GetChild(i).gameObject;
            // An inactive object is skipped together with its whole subtree.
            if (!go.activeInHierarchy)
                continue;
            GUIElement e = Element(go);
            // A disabled element is not listed, but its children are still visited, so the list is
            // a depth-first, parent-before-child walk.
            if (e != null && e.enabled)
                items.Add(go);
            Collect(go.transform, items);
        }
    }

    static GUIElement Element(GameObject go)
    {
        // When an object has both components, the texture is returned, so Click aims at the
        // texture's rectangle.
        GUITexture t = go.GetComponent<GUITexture>();
        if (t != null)
            return t;
        return go.GetComponent<GUIText>();
    }
}
