/*
 * Drives the game from standard input, one command a line. Main prepares the save folder and
 * registers scenes through Setup, loads "top", runs one frame, then hands each line to Command
 * until the game quits, input ends or Command returns false. Command splits the line into words,
 * checks the word count, parses numbers in the invariant culture and dispatches to a helper. Most
 * helpers find objects by name, call into the scripts through Deliver so that an exception is
 * logged instead of ending the run, and then run a frame. Look prints the active texts, the
 * buttons and the visible ads.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The engine's part: loads the game's scenes and hands it a player's input, one command a line.
/// </summary>
public static class Program
{
    // A drag moves over this many frames.
    private const int DragFrames = 5;

    /// <summary>
    /// Command splits on these and Rest skips over them, so the words that Command counts are the
    /// same words that Rest drops.
    /// </summary>
    private static readonly char[] Blanks = { ' ', '\t' };

    public static void Main(string[] args)
    {
        // With no argument the folder is "save", resolved against the working directory. Setup has
        // to run before the first Load, because it is what registers the scenes.
        Setup(Path.GetFullPath(args.Length > 0 ? args[0] : "save"));
        Host.Load("top");
        // One frame after the load lets the scene's scripts start before the first command
        // arrives.
        Host.Frame();

        string line;
        // Quit is checked before ReadLine, so no line is consumed once the game has quit. A null
        // from ReadLine means input has ended.
        while (!Host.Quit && (line = Console.ReadLine()) != null)
        {
            if (!Command(line))
            {
                break;
            }
        }
    }

    /// <summary>
    /// Registers the scenes in build order (top, menu, then the floors of SceneData), the prefabs
    /// and the sprites that the scripts load.
    /// </summary>
    public static void Setup(string saveFolder)
    {
        Directory.CreateDirectory(saveFolder);
        Host.DataPath = saveFolder;

        Host.AddScene("top", Scenes.BuildTop);
        Host.AddScene("menu", Scenes.BuildMenu);
        // Each SceneData entry's Name becomes a scene, and every floor is built by the same
        // BuildStage.
        foreach (SceneData.Data floor in Resources.Load<SceneData>(Define.PATH_SCENE_DATA).List)
        {
            Host.AddScene(floor.Name, Scenes.BuildStage);
        }

        Host.AddPrefab(Define.PATH_MENU_STAGE_FLOOR, Scenes.MenuStageFloor);
        Host.AddPrefab(Define.PATH_STAGE_SELECT, Scenes.StageSelectButton);
        Host.AddPrefab(Define.PATH_PREFAB_SOUNDMANAGER, Scenes.MakeSoundManager);
        Host.AddPrefab("Prefab/effect_touch", () => new GameObject("effect_touch"));
        Host.AddPrefab("Prefab/UI/treasure_icon", Scenes.TreasureIcon);
        // Registers bomb_0 to bomb_3, each as a blank placeholder sprite.
        for (int i = 0; i < 4; i++)
        {
            Host.AddResource("Image/bomb/bomb_" + i, Scenes.Blank("bomb_" + i));
        }
    }

    /// <summary>
    /// Runs one command and the frames it takes. False on quit or once the game has quit.
    /// </summary>
    public static bool Command(string line)
    {
        // RemoveEmptyEntries keeps repeated blanks from producing empty words, so a blank line
        // gives zero words.
        string[] w = line.Split(Blanks, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            // On a blank line nothing runs, and the result only reports whether the game has quit.
            return !Host.Quit;
        }

        // These start at zero, so "hit A B" with three words passes a velocity of (0, 0).
        float a = 0;
        float b = 0;
        bool ok = true;
        switch (w[0])
        {
            case "press":
                ok = w.Length > 1;
                // The name is the rest of the line, so a label with spaces works: "press Start
                // Game" looks for "Start Game".
                if (ok) Press(Rest(line, 1));
                break;
            case "back":
                Host.Back();
                break;
            case "tap":
                ok = w.Length == 2;
                if (ok) Tap(w[1]);
                break;
            case "drag":
                ok = w.Length == 3 && Number(w[2], out a);
                if (ok) Drag(w[1], a);
                break;
            case "hit":
                // Three words, or five with two numbers; four words fails.
                ok = w.Length == 3 || (w.Length == 5 && Number(w[3], out a) && Number(w[4], out b));
                if (ok) Hit(w[1], w[2], new Vector2(a, b));
                break;
            case "move":
                ok = w.Length == 4 && Number(w[2], out a) && Number(w[3], out b);
                if (ok) Move(w[1], a, b);
                break;
            case "wait":
                ok = w.Length == 2 && Number(w[1], out a);
                if (ok) Host.Run(a);
                break;
            case "pause":
                Host.Pause(true);
                break;
            case "resume":
                Host.Pause(false);
                break;
            case "send":
                ok = w.Length > 2;
                // Without a fourth word the method still gets a string, the empty one.
                if (ok) Send(w[1], w[2], w.Length > 3 ? Rest(line, 3) : "");
                break;
            case "look":
                Look();
                break;
            case "quit":
                // Quit ignores any extra words and ends Main's loop.
                return false;
            default:
                // ok stays true here, so only this message prints and not "bad arguments".
                Console.WriteLine("unknown command: " + w[0]);
                break;
        }

        if (!ok)
        {
            Console.WriteLine("bad arguments: " + line.Trim());
        }
        return !Host.Quit;
    }

    //------------------------------------------------------------------
    // Commands

    private static void Press(string name)
    {
        Button button = FindButton(name);
        if (button == null)
        {
            Console.WriteLine("no button " + name);
            return;
        }
        // Only pointerPress is set, and the click goes straight to OnPointerClick with no down or
        // up event.
        var data = new PointerEventData { pointerPress = button.gameObject };
        Deliver(() => button.OnPointerClick(data));
        Host.Frame();
    }

    private static void Tap(string name)
    {
        GameObject go = Find(name);
        if (go != null)
        {
            Host.Touch(go.transform.position);
        }
    }

    /// <summary>
    /// A finger put down on NAME, moved dy up over a few frames and lifted. The nearest scroll view
    /// holding it gets the drag, with the button under the finger as the pressed object.
    /// </summary>
    private static void Drag(string name, float dy)
    {
        Button button = FindButton(name);
        // A button matched by name or label comes first; otherwise any object with exactly that
        // name is used.
        GameObject target = button != null ? button.gameObject : Find(name);
        if (target == null)
        {
            return;
        }
        ScrollRect scroll = null;
        // The search starts at the target itself and stops at the first ScrollRect going up.
        for (Transform t = target.transform; t != null && scroll == null; t = t.parent)
        {
            scroll = t.GetComponent<ScrollRect>();
        }
        if (scroll == null)
        {
            Console.WriteLine("no scroll view holds " + name);
            return;
        }

        GameObject pressed = button != null ? button.gameObject : null;
        var data = new PointerEventData { pointerPress = pressed, lastPress = pressed };
        Deliver(() => scroll.OnBeginDrag(data));
        // dy is split evenly, so dy 100 gives a delta of (0, 20) on each of 5 frames. The loop
        // stops early if the game quits.
        for (int i = 0; i < DragFrames && !Host.Quit; i++)
        {
            data.delta = new Vector2(0, dy / DragFrames);
            Deliver(() => scroll.OnDrag(data));
            Host.Frame();
        }
        // A zero delta means OnEndDrag sees no last movement.
        data.delta = Vector2.zero;
        Deliver(() => scroll.OnEndDrag(data));

        // Frames until the content has stood still for three of them, five seconds at most.
        float lastY = float.NaN;
        float lastV = float.NaN;
        // still resets to 0 whenever y or the normalized position changes. Because NaN never
        // equals NaN, the first frame never counts as still. The test on scroll ends the loop if
        // the scroll view is destroyed, for example by a scene change.
        for (int frame = 0, still = 0; frame < 150 && still < 3 && scroll && !Host.Quit; frame++)
        {
            Host.Frame();
            float y = scroll.content.anchoredPosition.y;
            float v = scroll.verticalNormalizedPosition;
            still = y == lastY && v == lastV ? still + 1 : 0;
            lastY = y;
            lastV = v;
        }
    }

    private static void Hit(string nameA, string nameB, Vector2 velocity)
    {
        GameObject a = Find(nameA);
        GameObject b = Find(nameB);
        if (a != null && b != null)
        {
            // A frame runs only when both objects were found.
            Host.Contact(a, b, velocity);
            Host.Frame();
        }
    }

    private static void Move(string name, float x, float y)
    {
        GameObject go = Find(name);
        if (go == null)
        {
            return;
        }
        // z is kept as it was, and the velocity is zeroed so the body carries no old motion to its
        // new place.
        go.transform.position = new Vector3(x, y, go.transform.position.z);
        Rigidbody2D body = go.GetComponent<Rigidbody2D>();
        if (body != null)
        {
            body.velocity = Vector2.zero;
        }
        Host.Frame();
    }

    // A native plug-in's message always carries a string.
    private static void Send(string name, string method, string arg)
    {
        GameObject go = Find(name);
        if (go != null)
        {
            go.SendMessage(method, arg);
            Host.Frame();
        }
    }

    private static void Look()
    {
        // Newlines are escaped so that each text stays on one output line.
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.isActiveAndEnabled))
        {
            Console.WriteLine("text " + text.name + ": " + text.text.Replace("\n", "\\n"));
        }
        foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
        {
            Text label = LabelOf(button.transform);
            // Pressable needs both active-and-enabled and interactable.
            Console.WriteLine("button " + button.name + (label != null ? " [" + label.text + "]" : "") +
                (button.isActiveAndEnabled && button.interactable ? ": pressable" : ": not pressable"));
        }
        foreach (WebViewObject view in WebViewObject.Live.Where(v => v.IsVisible))
        {
            Console.WriteLine("ad " + view.Name + ": " + view.Url);
        }
    }

    //------------------------------------------------------------------

    // Calls into the scripts as the event system does: an exception is logged and play goes on.
    private static void Deliver(Action call)
    {
        try
        {
            call();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    private static GameObject Find(string name)
    {
        // On a miss, this prints a message and returns null, and callers simply do nothing.
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            Console.WriteLine("no object " + name);
        }
        return go;
    }

    /// <summary>
    /// The active button whose object name or label is NAME; "PARENT/NAME" takes the one under an
    /// object named PARENT, where labels repeat (the floor menu and the stage list).
    /// </summary>
    private static Button FindButton(string name)
    {
        // For "StageList/3", slash is 9, under is "StageList" and last is "3". With no slash,
        // slash is -1 and last is the whole name.
        int slash = name.LastIndexOf('/');
        string under = slash < 0 ? null : name.Substring(0, slash);
        string last = name.Substring(slash + 1);
        // The first match wins; where labels repeat, only the PARENT prefix makes the choice
        // unique.
        return UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b =>
        {
            Text label = LabelOf(b.transform);
            // The name or the label must match exactly, including case.
            bool named = b.name == last || (label != null && label.text == last);
            return named && (under == null || IsUnder(b.transform, under));
        });
    }

    // The first active text in the button's children.
    private static Text LabelOf(Transform t)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (!child.gameObject.activeInHierarchy)
            {
                continue;
            }
            // The search is depth-first: a child's own Text comes before its descendants, and
            // earlier children come before later ones. Inactive children are skipped together with
            // their subtrees.
            Text text = child.GetComponent<Text>() ?? LabelOf(child);
            if (text != null)
            {
                return text;
            }
        }
        return null;
    }

    private static bool IsUnder(Transform t, string name)
    {
        // This starts at the parent, so any ancestor matches and the object itself never does.
        for (Transform p = t.parent; p != null; p = p.parent)
        {
            if (p.name == name)
            {
                return true;
            }
        }
        return false;
    }

    private static bool Number(string s, out float value)
    {
        // NumberStyles.Float allows a sign, a decimal point and an exponent, but no thousands
        // separators.
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    // The line after its first words.
    private static string Rest(string line, int words)
    {
        string rest = line.Trim();
        for (int i = 0; i < words; i++)
        {
            // Each pass cuts at the first blank and drops the blanks after it. With words 3, "send
            // Obj M a b" becomes "a b". The line needs more than words words, which Command checks
            // before calling.
            rest = rest.Substring(rest.IndexOfAny(Blanks)).TrimStart(Blanks);
        }
        return rest;
    }
}
