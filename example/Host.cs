// The example host: what Unity's player and the scene files do for the project's scripts here. It holds
// the scene table, runs frames, delivers tracking and touch input, and reads commands one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Vuforia;

public class Host
{
    /// <summary>
    /// Set by the quit command or by Application.quitting; Main stops reading commands and Wait
    /// stops running frames once it is true.
    /// </summary>
    public bool Quit;
    /// <summary>
    /// Screen position of the last tap; every later frame hands it to Input, so pinch and press
    /// frames still report the pointer where the last tap left it.
    /// </summary>
    Vector3 pointer;

    public Host(string scene = null)
    {
        // The scene table is static, so it is emptied first; without this a second Host would
        // append a second set of entries. The order sets the indexes, so index 0 is Menu.
        SceneManager.scenes.Clear();
        SceneManager.scenes.Add(("Menu", Scenes.Menu));
        // Wild and Birds share one builder, which takes the tag every card gets and the card
        // names; each name is also loaded as a narration clip under Hebrew/.
        SceneManager.scenes.Add(("Wild", (Action)(() => Scenes.Animals("Untagged", "Monkey", "Cheetah", "Fox"))));
        SceneManager.scenes.Add(("Birds", (Action)(() => Scenes.Animals("bird", "Parrot", "Hummingbrid", "Eagle", "Dove", "Raven", "Kiwi", "Peacock", "Owl"))));
        SceneManager.scenes.Add(("Sea", Scenes.Sea));
        SceneManager.scenes.Add(("Components", Scenes.Components));
        // Clears saved preferences so every Host starts from the scripts' defaults.
        PlayerPrefs.DeleteAll();
        Application.quitting += () => Quit = true;
        // With no argument the first table entry, Menu, loads; otherwise the name picks the entry.
        if (scene == null) SceneManager.LoadScene(0); else SceneManager.LoadScene(scene);
        Frame();
    }

    public static void Main(string[] args)
    {
        // The first command-line argument, if any, names the starting scene.
        var host = new Host(args.FirstOrDefault());
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null) host.Run(line);
    }

    // One frame with the given input: the button's down, held and up states and the fingers on the screen.
    public void Frame(bool down = false, bool held = false, bool up = false, params Touch[] fingers)
    {
        // The first root object stands for the scene: if it is a different one after the frame, a
        // new scene was loaded during it.
        var scene = SceneManager.GetRootGameObjects().FirstOrDefault();
        // Input is set before the frame runs, so the scripts' Update calls see these states and
        // fingers in this same frame.
        Input.Set(down, held, up, pointer, fingers);
        SceneManager.Frame();
        // A scene loaded at the end of this frame starts its scripts in the next one, before any input.
        if (scene != SceneManager.GetRootGameObjects().FirstOrDefault()) Frame();
    }

    public void Wait(float seconds)
    {
        // The frame count comes from the fixed frame step: with a deltaTime of 0.02, wait 2 runs
        // 100 frames. Zero or negative seconds run none, and a quit during the wait ends it early.
        for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0 && !Quit; i--) Frame();
    }

    /// <summary>
    /// Passing true includes inactive objects, so this finds hidden props that GameObject.Find in
    /// Press cannot; it gives the first match or null.
    /// </summary>
    public static GameObject Find(string name) => SceneManager.GetRootGameObjects()
        .SelectMany(g => g.GetComponentsInChildren<Transform>(true)).FirstOrDefault(t => t.name == name)?.gameObject;

    static Touch Finger(TouchPhase phase, float x, float y) => new Touch { phase = phase, position = new Vector2(x, y) };

    public void Run(string line)
    {
        // Runs of spaces are ignored; a missing word or a number that does not parse throws, and
        // since Main catches nothing, that ends the program.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Invariant culture makes '.' the decimal point whatever the machine's locale.
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w.FirstOrDefault())
        {
            case "wait": Wait(F(1)); break;
            case "found":
            case "lost":
                // Only the first trackable whose name matches gets the status; an unknown name
                // changes nothing, but the frame still runs.
                SceneManager.GetRootGameObjects().SelectMany(g => g.GetComponentsInChildren<TrackableBehaviour>(true))
                    .FirstOrDefault(t => t.TrackableName == w[1])?.OnTrackerUpdate(w[0] == "found" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
                Frame();
                break;
            case "tap":
                // The finger lands where no UI is, so the event system drops its selection.
                pointer = new Vector3(F(1), F(2), 0);
                if (EventSystem.current) EventSystem.current.SetSelectedGameObject(null);
                // Four frames: button down with the finger beginning, two held frames with it
                // stationary, then button up as it ends, so scripts that poll either the mouse
                // button or touches see each phase once.
                Frame(true, true, false, Finger(TouchPhase.Began, pointer.x, pointer.y));
                Frame(false, true, false, Finger(TouchPhase.Stationary, pointer.x, pointer.y));
                Frame(false, true, false, Finger(TouchPhase.Stationary, pointer.x, pointer.y));
                Frame(false, false, true, Finger(TouchPhase.Ended, pointer.x, pointer.y));
                break;
            case "pinch":
                // Seven frames with two fingers on the x axis around 0: their distance goes from A
                // to B over five steps and holds B on the Ended frame. For pinch 100 200 the
                // spread is 50, 60, 70, 80, 90, 100, 100, so the fingers end 200 apart.
                for (int i = 0; i <= 6; i++)
                {
                    float spread = (F(1) + (F(2) - F(1)) * Math.Min(i, 5) / 5) / 2;
                    var phase = i == 0 ? TouchPhase.Began : i == 6 ? TouchPhase.Ended : TouchPhase.Moved;
                    Frame(fingers: new[] { Finger(phase, -spread, 0), Finger(phase, spread, 0) });
                }
                break;
            // Everything after the method name is joined back with single spaces into one
            // argument.
            case "press": Press(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
            case "show": Show(); break;
            case "quit": Quit = true; break;
            default: Console.WriteLine("commands: wait S, found CARD, lost CARD, tap X Y, pinch A B, press OBJECT METHOD [ARG], show, quit"); break;
        }
    }

    // What a button's click does: it calls the method on the object's scripts, is selected, and the touch ends over it.
    void Press(string objectName, string method, string arg)
    {
        // Only active objects are found here, which is why the message says active.
        var target = GameObject.Find(objectName);
        if (target == null) { Console.WriteLine($"no active object {objectName}"); return; }
        if (EventSystem.current) EventSystem.current.SetSelectedGameObject(target);
        // GetComponentsInChildren also returns the children's scripts; the filter keeps only those
        // on the object itself, and every one of them that has the method is called.
        foreach (var script in target.GetComponentsInChildren<MonoBehaviour>().Where(s => s.gameObject == target))
        {
            // Matched by name and parameter count alone: the first public method with that name
            // and no parameter, or one parameter when an argument was given; other overloads with
            // the same count are never tried.
            var m = script.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (arg == null ? 0 : 1));
            if (m == null) continue;
            Type t = arg == null ? null : m.GetParameters()[0].ParameterType;
            // A GameObject parameter gets the object of that name, inactive ones included; a
            // string is passed as it is; anything else goes through Convert.ChangeType, so 2.5
            // fills a float and true a bool, and a value that cannot convert throws out of Run.
            object value = t == null ? null : t == typeof(GameObject) ? Find(arg) : t == typeof(string) ? arg : Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
            // An exception inside the called method is logged as its inner exception, and the loop
            // goes on to the next script.
            try { m.Invoke(script, value == null ? null : new[] { value }); }
            catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
        // Only the up frame is sent, with no fingers.
        Frame(false, false, true);
    }

    void Show()
    {
        // Time is printed to two decimals.
        Console.WriteLine($"scene {Application.loadedLevelName} at {Time.time:F2} s");
        void Print(Transform t, string indent)
        {
            // Position is the world position; scale is the local one.
            string line = $"{indent}{t.name} {(t.gameObject.activeSelf ? "on" : "off")} at {t.position} scale {t.localScale}";
            var audio = t.GetComponent<AudioSource>();
            if (audio && audio.clip) line += $" audio {audio.clip.name} {audio.time:F1}s{(audio.isPlaying ? " playing" : "")}";
            var animator = t.GetComponent<Animator>();
            // Without an Animator the state stays default and the clip null, so nothing is added
            // to the line.
            var state = animator ? animator.GetCurrentAnimatorStateInfo(0) : default;
            // The clip is the controller's clip whose name matches the current state; a state with
            // no such clip adds nothing.
            var clip = animator ? animator.runtimeAnimatorController.animationClips.FirstOrDefault(c => state.IsName(c.name)) : null;
            if (clip) line += $" animator {clip.name} {state.normalizedTime:F2}";
            Console.WriteLine(line);
            // Depth first, two more spaces of indent for each level.
            for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), indent + "  ");
        }
        foreach (var g in SceneManager.GetRootGameObjects()) Print(g.transform, "  ");
    }
}
