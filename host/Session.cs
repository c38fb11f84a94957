// The host's running game: steps the engine stand-in in frames of 1/60 s, turns commands into
// clicks, touches and waits, and prints the screen as text.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Session
{
    /// <summary>
    /// Fixed frame length in seconds; Wait and Swipe turn seconds into a whole number of these
    /// frames.
    /// </summary>
    public const float Frame = 1 / 60f;
    /// <summary>
    /// Maps a UI object's name to the finger id pressed on it: an entry is added by down and
    /// removed by up, so each name holds at most one finger.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<string, int> fingers = new System.Collections.Generic.Dictionary<string, int>();

    /// <summary>
    /// Once the game asks to quit, Step and Swipe stop early and Main stops reading commands.
    /// </summary>
    public bool Quit => Application.quitRequested;

    /// <summary>A fresh engine with the three scenes, in StartScene as Unity starts the first scene.</summary>
    public Session()
    {
        Engine.Reset();
        // Layouts name the game's components, so its assembly is loaded before any is read.
        System.Reflection.Assembly.Load(typeof(GameMain).Assembly.GetName());
        // Scenes are registered before Activate, which looks StartScene up by the name registered
        // here.
        Scenes.Register();
        SceneManager.Activate("StartScene");
    }

    public void Step(int frames = 1)
    {
        // Checks Quit before each frame, so a quit raised during one frame ends the loop without
        // stepping the rest.
        for (int i = 0; i < frames && !Quit; i++)
        {
            Engine.Step(Frame);
            Input.EndFrame();
        }
    }

    /// <summary>
    /// Rounds to the nearest frame with at least one: 0.5 s gives 30 frames, 0.001 s rounds to 0
    /// and still steps 1.
    /// </summary>
    public void Wait(float seconds) => Step(Math.Max(1, (int)Math.Round(seconds / Frame)));

    /// <summary>Runs one command line; unknown or failed commands are said, not thrown.</summary>
    public void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped without being echoed.
        if (w.Length == 0 || w[0].StartsWith("#"))
            return;
        Console.WriteLine("> " + line.Trim());
        // Invariant culture, so "0.5" parses the same in any locale.
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        // The `when` guards check the word count, so a known command with the wrong number of
        // words falls through to "unknown command".
        switch (w[0])
        {
            case "click" when w.Length == 2:
                // Only a button a pointer can reach is clicked; one frame is stepped whether or
                // not the click happened.
                Button button = Reachable<Button>(w[1]);
                if (button == null)
                    Console.WriteLine("cannot click " + w[1]);
                else
                    Engine.Guard(button.onClick.Invoke);
                Step();
                break;
            case "pick" when w.Length == 3:
                Dropdown dropdown = Reachable<Dropdown>(w[1]);
                if (dropdown == null)
                    Console.WriteLine("cannot pick in " + w[1]);
                else
                    Engine.Guard(() => dropdown.value = int.Parse(w[2]));
                Step();
                break;
            case "down" when w.Length == 4:
                Pointer<IPointerDownHandler>(w[1], new Vector2(F(2), F(3)), (h, e) => h.OnPointerDown(e));
                break;
            case "drag" when w.Length == 4:
                Pointer<IDragHandler>(w[1], new Vector2(F(2), F(3)), (h, e) => h.OnDrag(e));
                break;
            case "up" when w.Length == 2:
                // No position: the finger is lifted where it last was, and the event takes that
                // position.
                Pointer<IPointerUpHandler>(w[1], null, (h, e) => h.OnPointerUp(e));
                break;
            case "swipe" when w.Length == 6:
                Swipe(new Vector2(F(1), F(2)), new Vector2(F(3), F(4)), F(5));
                break;
            case "wait" when w.Length == 2:
                Wait(F(1));
                break;
            // show and quit take no word count guard, so extra words after them are ignored.
            case "show":
                Show();
                break;
            case "quit":
                // Only raises the quit request; no frame is stepped.
                Application.Quit();
                break;
            default:
                Console.WriteLine("unknown command: " + line.Trim());
                break;
        }
    }

    /// <summary>The first active object of that name with a T that a pointer can reach.</summary>
    private static T Reachable<T>(string name) where T : class =>
        Engine.Objects.Where(o => !o.destroyed && o.name == name && EventSystem.Reaches(o))
            .Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>A finger on a UI object: down begins it there, drag moves it, up lifts it.</summary>
    private void Pointer<T>(string name, Vector2? position, Action<T, PointerEventData> send) where T : class
    {
        T handler = Reachable<T>(name);
        // Down may start on any reachable handler; drag and up need a finger already down on that
        // name.
        if (handler == null || (typeof(T) != typeof(IPointerDownHandler) && !fingers.ContainsKey(name)))
        {
            Console.WriteLine("no finger can do that on " + name);
            return;
        }
        // A repeated down on a name reuses its finger; a new one takes the lowest free id.
        if (!fingers.TryGetValue(name, out int finger))
            fingers[name] = finger = FreeFinger();
        // Cast through object because T is only constrained to class, not to Component.
        var e = new PointerEventData { pointerEnter = ((Component)(object)handler).gameObject };
        if (position.HasValue)
        {
            e.position = position.Value;
            // Input is updated before the handler runs, so a handler reading the touches sees the
            // new position.
            Input.SetFinger(finger, position.Value, true);
        }
        else
        {
            e.position = Input.touches.First(t => t.fingerId == finger).position;
            Input.LiftFinger(finger);
            fingers.Remove(name);
        }
        Engine.Guard(() => send(handler, e));
        Step();
    }

    /// <summary>
    /// Lowest id 0 to 9 not held on a UI object; First throws if all ten are held.
    /// </summary>
    private int FreeFinger() => Enumerable.Range(0, 10).First(f => !fingers.ContainsValue(f));

    /// <summary>A finger not on UI, moving evenly from one point to another.</summary>
    private void Swipe(Vector2 from, Vector2 to, float seconds)
    {
        int finger = FreeFinger();
        // Example: swipe 0 0 100 0 0.05 gives round(3) = 3 frames, so the finger sits at x 0,
        // 33.3, 66.7 and 100, one frame each, then lifts for a fifth frame.
        int frames = Math.Max(1, (int)Math.Round(seconds / Frame));
        for (int i = 0; i <= frames && !Quit; i++)
        {
            // Uses SetFinger without the third argument that Pointer passes as true, for a finger
            // away from UI.
            Input.SetFinger(finger, from + (to - from) * ((float)i / frames));
            Step();
        }
        Input.LiftFinger(finger);
        Step();
    }

    /// <summary>The screen: scene, sound, visible panels with their active widgets, and the world's objects.</summary>
    public void Show()
    {
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "== {0}  time {1:F2}s  timeScale {2}",
            SceneManager.GetActiveScene().name, Time.time, Time.timeScale));
        foreach (AudioSource audio in Engine.Components.OfType<AudioSource>().Where(a => a.isPlaying))
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "music: {0} (volume {1:F2})", audio.clip.name, audio.volume));
        GameObject canvas = GameObject.FindWithTag("Canvas");
        // Panels are the direct children of the object tagged Canvas; without one, none are
        // listed.
        foreach (Transform panel in canvas == null ? new Transform[0] : canvas.transform.children.ToArray())
        {
            CanvasGroup group = panel.GetComponent<CanvasGroup>();
            // A panel is hidden when inactive or its CanvasGroup alpha is 0 or below; alpha is
            // printed only when under 1, as " alpha 0.50".
            if (!panel.gameObject.activeSelf || (group != null && group.alpha <= 0))
                continue;
            Console.WriteLine("[" + panel.name + "]" + (group != null && group.alpha < 1 ? string.Format(CultureInfo.InvariantCulture, " alpha {0:F2}", group.alpha) : ""));
            // Skip(1) drops the panel's own Transform, which GetComponentsInChildren lists first.
            foreach (Transform widget in panel.GetComponentsInChildren<Transform>().Skip(1))
                Console.WriteLine("  " + Widget(widget));
        }
        Console.WriteLine("world:");
        // ToArray takes a snapshot of the top-level active objects other than the canvas before
        // printing.
        foreach (GameObject root in Engine.Objects.Where(o => o.transform.parent == null && o.activeSelf && o != canvas).ToArray())
        {
            if (root.GetComponent<EventSystem>() != null || root.GetComponent<GameMain>() != null || root.GetComponent<AndroidTool>() != null)
                continue;
            Console.WriteLine("  " + Place(root.transform) + Character(root));
            // Roots with an Animator or NavMeshAgent are characters, described by Character, so
            // their children are not listed.
            if (root.GetComponent<Animator>() == null && root.GetComponent<UnityEngine.AI.NavMeshAgent>() == null)
                foreach (Transform child in root.transform.children.Where(c => c.gameObject.activeSelf))
                    Console.WriteLine("    " + Place(child));
        }
    }

    private static string Widget(Transform t)
    {
        string line = t.name;
        if (t.GetComponent<Text>() is Text text)
            line += " \"" + Regex.Replace(text.text, "<[^>]*>", "") + "\"";
        if (t.GetComponent<Image>() is Image image && image.fillAmount < 1)
            line += string.Format(CultureInfo.InvariantCulture, " fill {0:F2}", image.fillAmount);
        if (t.GetComponent<Dropdown>() is Dropdown dropdown)
            line += " value " + dropdown.value;
        // Marks a button that a pointer cannot reach, which the click command would refuse.
        if (t.GetComponent<Button>() != null && !EventSystem.Reaches(t.gameObject))
            line += " (no clicks)";
        if (t.localRotation.eulerAngles.z != 0)
            line += string.Format(CultureInfo.InvariantCulture, " turned {0:F0}", t.localRotation.eulerAngles.z);
        // Positions are printed for anything under a pointer-down handler, so the coordinates for
        // down and drag can be read from the screen.
        if (t.GetComponentInParent<IPointerDownHandler>() != null)
            line += " at " + (Vector2)t.position;
        return line;
    }

    /// <summary>
    /// Objects turned only about y print their yaw alone; any x or z turn prints the whole Euler
    /// vector.
    /// </summary>
    private static string Place(Transform t) => t.eulerAngles.x == 0 && t.eulerAngles.z == 0
        ? string.Format(CultureInfo.InvariantCulture, "{0} at {1} yaw {2:F0}", t.name, t.position, t.eulerAngles.y)
        : t.name + " at " + t.position + " turned " + t.eulerAngles;

    /// <summary>What the screen shows of a character: its animation state, a disguise, a melted body, its camera, the heart's glow.</summary>
    private static string Character(GameObject root)
    {
        string line = "";
        if (root.GetComponent<Animator>() is Animator animator)
            line += " state " + animator.GetInteger("StateIndex");
        // Each child named like "Box(Clone)" is a disguise and prints " as Box".
        foreach (Transform child in root.transform.children.Where(c => c.name.EndsWith("(Clone)")))
            line += " as " + child.name.Replace("(Clone)", "");
        if (root.transform.Find("MeshRender") is Transform body && !body.gameObject.activeSelf)
            line += " body hidden";
        foreach (Camera camera in root.GetComponentsInChildren<Camera>())
            line += string.Format(CultureInfo.InvariantCulture, " camera pitch {0:F0}", Mathf.Repeat(camera.transform.eulerAngles.x + 180, 360) - 180);
        foreach (HeartLight heart in root.GetComponentsInChildren<HeartLight>())
            line += string.Format(CultureInfo.InvariantCulture, " heart {0:F2}", heart.GetComponent<MeshRenderer>().material.GetFloat("_Alpha"));
        return line;
    }
}
