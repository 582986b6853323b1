// The host program: does the engine's part for the game's scripts. It builds the scene (SceneBuilder), runs
// the frame loop, and takes typed commands on standard input, one a line; "help" lists them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Farm
{
    public class Host
    {
        /// <summary>
        /// Game time of one frame in seconds, so 50 frames make one second; each Step the host runs
        /// uses it, except the long waits in Wait.
        /// </summary>
        public const float FrameTime = 0.02f;
        readonly TextWriter output;
        /// <summary>
        /// The active Text components' contents as of the last printed frame; PrintChanges compares
        /// against it so that only new or changed texts are printed, then replaces it.
        /// </summary>
        Dictionary<Text, string> texts = new Dictionary<Text, string>();
        /// <summary>
        /// Set by the quit command, or when the game asks to quit after a frame; Main stops reading
        /// commands once it is true.
        /// </summary>
        public bool Quit { get; private set; }

        public Host(TextWriter output) { this.output = output; }

        /// <summary>Starts the game: builds the scene, then runs its first frame.</summary>
        public void Start(string dataPath = null)
        {
            SceneBuilder.Load(dataPath);
            // As on a phone, the application is told at start that it is not paused.
            Engine.Broadcast("OnApplicationPause", false);
            Engine.Step(FrameTime);
            // Taken after the first frame, so the texts the scene starts with are not printed as
            // changes by the first command.
            texts = Snapshot();
        }

        public static int Main(string[] args)
        {
            // Both the current thread and threads made later parse and print numbers with the
            // invariant culture, so "0.5" means a half whatever the machine's locale.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // The loop stops one short of the end so that "--prefs" always has a following value;
            // a trailing "--prefs" with no path is ignored, and the last of several wins.
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--prefs") PlayerPrefs.FilePath = args[i + 1];
            // Without "--log", Debug output is turned off, so standard output carries only the
            // host's replies.
            if (!args.Contains("--log")) Debug.Enabled = false;
            var host = new Host(Console.Out);
            host.Start();
            Console.WriteLine("Game started (" + PlayerPrefs.FilePath + "). Type help for the commands.");
            // Commands are read until input ends or a command sets Quit.
            string line;
            while (!host.Quit && (line = Console.ReadLine()) != null) host.Run(line);
            // Input that ends without a quit still runs one, so the game gets OnApplicationQuit
            // (and saves) before the process exits.
            if (!host.Quit) host.Run("quit");
            return 0;
        }

        /// <summary>Runs one command, then one frame, and prints what it did and the texts that changed.</summary>
        public void Run(string line)
        {
            var words = Split(line);
            // Blank lines, and lines whose first word starts with #, do nothing, not even a frame.
            if (words.Count == 0 || words[0].StartsWith("#")) return;
            // Errors the host raises print their message; exceptions thrown inside a game method
            // reached through reflection arrive wrapped and print as thrown by the game; parse and
            // conversion errors from the arguments print as a bad command; any other exception is
            // not caught here.
            try
            {
                // Commands that only report or change the application state (help, show, list,
                // pause, quit, unknown words) return without a frame; the others break out to step
                // one frame and print what changed.
                switch (words[0])
                {
                    case "help": Help(); return;
                    case "call": Call(words); break;
                    case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                    case "away": Away(double.Parse(words[1], CultureInfo.InvariantCulture)); break;
                    case "press": Pointer(words, true); break;
                    case "release": Pointer(words, false); break;
                    case "drag": Drag(words); break;
                    // Escape is held down during one frame, then released, and then the frame
                    // every acting command ends with runs as usual.
                    case "escape": Input.PressKey(KeyCode.Escape); output.WriteLine("pressed Escape"); Engine.Step(FrameTime); Input.ReleaseKey(KeyCode.Escape); break;
                    case "show": Show(words); return;
                    case "list": List(words); return;
                    case "pause": Engine.Broadcast("OnApplicationPause", true); output.WriteLine("paused (the game saved)"); return;
                    case "resume": Engine.Broadcast("OnApplicationPause", false); output.WriteLine("resumed"); break;
                    case "quit": Engine.Broadcast("OnApplicationQuit"); output.WriteLine("quit (the game saved)"); Quit = true; return;
                    default: output.WriteLine("unknown command: " + words[0] + " (type help)"); return;
                }
                // The one frame each acting command ends with; for wait it is the last of the
                // frames counted.
                Engine.Step(FrameTime);
                // A quit the game asked for gets the same broadcast as the quit command, after
                // which Main stops reading.
                if (Application.QuitRequested) { Engine.Broadcast("OnApplicationQuit"); Quit = true; }
                PrintChanges();
            }
            catch (HostError e) { output.WriteLine(e.Message); }
            catch (TargetInvocationException e) { output.WriteLine("the game threw " + e.InnerException); }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException) { output.WriteLine("bad command: " + line + " (type help)"); }
        }

        /// <summary>
        /// Raised for a command the host understands but cannot carry out; Run prints only its
        /// message.
        /// </summary>
        class HostError : Exception { public HostError(string m) : base(m) { } }

        void Help() => output.WriteLine(string.Join(Environment.NewLine,
            "call <Component>[#n|@object] <method> [args...]   call a method (a button, an animation event), or its object's (SetActive)",
            "wait <seconds>            let game time pass, frame by frame",
            "away <seconds>            move the clock on with no frames (a time away between pause and resume)",
            "press|release <Component>[#n|@object]   press or release a touchButton",
            "drag <Component>[#n|@object] <x> <y>   drag the object: the mouse held and moved in steps to that screen point",
            "escape                    press the Escape key",
            "show <Component>[#n|@object]   show a component's texts, objects, buttons, images and numbers",
            "list [Component]          list the scene's components of a type (the active ones)",
            "pause | resume            the application goes to the background or comes back",
            "quit                      quit the game (it saves)"));

        /// <summary>
        /// Splits on whitespace, with double quotes grouping words and being dropped: call A m "a
        /// b" gives call, A, m and a b; a pair of quotes alone gives an empty word, since a quote
        /// sets any even when no character follows.
        /// </summary>
        static List<string> Split(string line)
        {
            var words = new List<string>();
            var cur = ""; bool quoted = false, any = false;
            foreach (var ch in line.Trim())
            {
                if (ch == '"') { quoted = !quoted; any = true; continue; }
                if (char.IsWhiteSpace(ch) && !quoted) { if (any) words.Add(cur); cur = ""; any = false; continue; }
                cur += ch; any = true;
            }
            if (any) words.Add(cur);
            return words;
        }

        /// <summary>A component by type name: the first of the scene, the nth (#n), or the one on the object named (@name).</summary>
        public static Component Find(string spec)
        {
            string typeName = spec, objectName = null; int index = 0;
            int at = spec.IndexOf('@'), hash = spec.IndexOf('#');
            // '@' is looked for before '#', and only past the first character: "Plot@field#2" is
            // the Plot on the object named "field#2".
            if (at > 0) { typeName = spec.Substring(0, at); objectName = spec.Substring(at + 1); }
            else if (hash > 0) { typeName = spec.Substring(0, hash); index = int.Parse(spec.Substring(hash + 1)); }
            Type type;
            try { type = SceneBuilder.FindType(typeName); } catch (ArgumentException) { throw new HostError("unknown component: " + typeName); }
            // Every component of every engine object that is of the type or derives from it, in
            // scene order.
            var all = Engine.Objects.SelectMany(g => g.GetComponents<Component>()).Where(c => type.IsInstanceOfType(c)).ToList();
            // With @name the first match on that object is taken; with neither # nor @, active
            // objects move ahead of inactive ones (scene order kept within each), so a plain name
            // finds the first active one; with #n, n counts over all matches, active or not.
            if (objectName != null) all = all.Where(c => c.gameObject.name == objectName).ToList();
            else if (hash < 0) all = all.OrderByDescending(c => c.gameObject.activeInHierarchy).ToList();
            // An index past the end, or no match at all, is reported as not in the scene.
            if (index >= all.Count) throw new HostError("no " + spec + " in the scene");
            return all[index];
        }

        void Call(List<string> words)
        {
            if (words.Count < 3) throw new HostError("call needs a component and a method");
            var target = Find(words[1]);
            // The words after the method name are its arguments, still all strings.
            var args = words.Skip(3).ToArray();
            // Instance methods of any access, matched by name and number of parameters; among
            // overloads of equal arity, one taking only strings is preferred, since its arguments
            // then need no conversion.
            MethodInfo Method(Type t) => t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.Name == words[2] && m.GetParameters().Length == args.Length)
                .OrderByDescending(m => m.GetParameters().All(p => p.ParameterType == typeof(string))).FirstOrDefault();
            object callee = target;
            var method = Method(target.GetType());
            // A button may call a method of the object itself, such as SetActive to close a panel.
            if (method == null && (method = Method(typeof(GameObject))) != null) callee = target.gameObject;
            if (method == null) throw new HostError(target.GetType().Name + " has no method " + words[2] + " taking " + args.Length + " arguments");
            // Each argument is converted to its parameter's type by Convert; a failed parse there
            // surfaces in Run as a bad command.
            var values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
            output.WriteLine("called " + target.GetType().Name + "@" + target.gameObject.name + "." + method.Name + "(" + string.Join(", ", args) + ")");
            // Exceptions thrown inside the method arrive wrapped in TargetInvocationException,
            // which Run reports.
            var result = method.Invoke(callee, values);
            // A method returning IEnumerator is a coroutine and is started on the component found
            // (a cast that needs a MonoBehaviour), so its steps run in the frames that follow;
            // other non-void results are printed.
            if (result is System.Collections.IEnumerator e) ((MonoBehaviour)target).StartCoroutine(e);
            else if (method.ReturnType != typeof(void)) output.WriteLine("  returned " + result);
        }

        /// <summary>
        /// Turns one command word into a parameter value: enums by member name, numbers and other
        /// convertible types with the invariant culture ("1.5" to a float 1.5), and engine objects
        /// by name.
        /// </summary>
        static object Convert(string s, Type t)
        {
            if (t == typeof(string)) return s;
            if (t.IsEnum) return Enum.Parse(t, s);
            // For a GameObject or Transform parameter, an object with exactly that name is taken
            // first; otherwise, and for every component type, the word is a Find spec such as
            // Plot#2, and the result is the component found, its object or its transform.
            if (typeof(Object).IsAssignableFrom(t))
            {
                var named = t == typeof(GameObject) || t == typeof(Transform) ? Engine.Objects.FirstOrDefault(g => g.name == s) : null;
                var c = named != null ? named.transform : Find(s);
                return t == typeof(GameObject) ? c.gameObject : t == typeof(Transform) ? c.transform : (object)c;
            }
            return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }

        public void Wait(float seconds)
        {
            // wait 1 gives ceil(1 / 0.02) = 50 frames.
            int frames = (int)Math.Ceiling(seconds / FrameTime);
            float dt = FrameTime;
            // Past 6000 frames (120 s of game time) the frames become one second each, so wait
            // 3600 runs 3600 steps instead of 180000.
            if (frames > 6000) { frames = (int)Math.Ceiling(seconds); dt = 1; }
            // One frame fewer than counted, because Run steps the last one after the command; the
            // loop also stops early once the game asks to quit.
            for (int i = 0; i < frames - 1 && !Application.QuitRequested; i++) Engine.Step(dt);
            output.WriteLine("waited " + seconds.ToString(CultureInfo.InvariantCulture) + " s");
        }

        void Away(double seconds)
        {
            // Only the engine clock moves, by the given seconds; no frame runs here, only the
            // single frame Run steps after every acting command.
            Engine.Clock = Engine.Clock.AddSeconds(seconds);
            output.WriteLine("the clock moved on " + seconds.ToString(CultureInfo.InvariantCulture) + " s");
        }

        void Pointer(List<string> words, bool down)
        {
            if (words.Count < 2) throw new HostError("which touchButton?");
            // The component found must be a touchButton; each press or release sends it a new,
            // empty PointerEventData.
            if (!(Find(words[1]) is touchButton b)) throw new HostError(words[1] + " is not a touchButton");
            if (down) b.OnPointerDown(new PointerEventData()); else b.OnPointerUp(new PointerEventData());
            output.WriteLine((down ? "pressed " : "released ") + words[1]);
        }

        /// <summary>Drags as the engine does: the mouse held and moved frame by frame to a screen point, OnMouseDrag sent to the object each frame.</summary>
        void Drag(List<string> words)
        {
            if (words.Count < 4) throw new HostError("drag needs a component and a screen point");
            var target = Find(words[1]).gameObject;
            // The drag starts from the current mouse position, which after an earlier drag is that
            // drag's end point.
            Vector3 from = Input.mousePosition, to = new Vector3(float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture), 0);
            const int steps = 10;
            Input.PressMouse(0);
            for (int i = 1; i <= steps; i++)
            {
                // The mouse moves a tenth of the way each frame: from (0,0) to (100,50) it goes to
                // (10,5), (20,10) and so on up to (100,50).
                Input.mousePosition = from + (to - from) * ((float)i / steps);
                Engine.Step(FrameTime);
                // OnMouseDrag is sent after each frame's step, once the mouse has moved, so each
                // message comes with the mouse at its new position.
                target.SendMessage("OnMouseDrag");
            }
            // The mouse is released before Run's closing frame, so that frame has the button up.
            Input.ReleaseMouse(0);
            output.WriteLine("dragged " + words[1] + " to " + words[2] + " " + words[3] + "; the object is at " + target.transform.position);
        }

        void Show(List<string> words)
        {
            if (words.Count < 2) throw new HostError("show what?");
            var c = Find(words[1]);
            output.WriteLine(c.GetType().Name + "@" + c.gameObject.name + (c.gameObject.activeInHierarchy ? " (active)" : " (inactive)"));
            // Only public instance fields declared in the game's own code, sorted by name; the
            // implicit bool checks on Unity objects skip fields whose object is missing, and
            // fields of other types, such as lists and assets, print nothing.
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.DeclaringType.Assembly == typeof(GameManager).Assembly).OrderBy(f => f.Name))
            {
                var v = f.GetValue(c);
                // Texts show their content and whether their object is active in the hierarchy; a
                // GameObject field shows its own active flag; numbers, strings, bools and enums,
                // all IConvertible, print with "=".
                if (v is Text t && t) output.WriteLine("  " + f.Name + ": \"" + t.text + "\"" + (t.gameObject.activeInHierarchy ? "" : " (hidden)"));
                else if (v is GameObject g && g) output.WriteLine("  " + f.Name + ": " + (g.activeSelf ? "shown" : "hidden"));
                else if (v is Selectable s && s) output.WriteLine("  " + f.Name + ": " + (s.interactable ? "usable" : "not usable"));
                else if (v is Image i && i) output.WriteLine("  " + f.Name + ": image " + (i.sprite ? i.sprite.name : "none"));
                else if (v is Image[] images) output.WriteLine("  " + f.Name + ": images " + string.Join(", ", images.Select(x => x && x.sprite ? x.sprite.name : "none")));
                else if (v is IConvertible) output.WriteLine("  " + f.Name + " = " + v);
            }
        }

        void List(List<string> words)
        {
            // With no type given, every MonoBehaviour is a candidate but only those of the game's
            // own assembly are listed; with a type, engine components of it are listed too.
            Type type = typeof(MonoBehaviour);
            if (words.Count > 1)
                try { type = SceneBuilder.FindType(words[1]); } catch (ArgumentException) { throw new HostError("unknown component: " + words[1]); }
            // Objects inactive in the hierarchy are skipped, so the components of hidden panels do
            // not appear.
            foreach (var g in Engine.Objects.Where(o => o.activeInHierarchy))
                foreach (var c in g.GetComponents<Component>().Where(x => type.IsInstanceOfType(x) && (words.Count > 1 || x.GetType().Assembly == typeof(GameManager).Assembly)))
                    output.WriteLine(c.GetType().Name + "@" + g.name);
        }

        /// <summary>
        /// Every Text on an active object, keyed by the component itself, so two texts with the
        /// same content stay apart.
        /// </summary>
        static Dictionary<Text, string> Snapshot() =>
            Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Text>()).ToDictionary(t => t, t => t.text);

        void PrintChanges()
        {
            var now = Snapshot();
            // Texts that are new since the last snapshot (including those whose object just became
            // active) or whose content changed; empty texts are never printed, and texts that went
            // away are not reported.
            var changed = now.Where(p => p.Value != "" && (!texts.TryGetValue(p.Key, out var old) || old != p.Value)).ToList();
            // At most 30 lines are printed; with 42 changes, the last line says 12 more texts
            // changed.
            foreach (var p in changed.Take(30)) output.WriteLine("  " + Path(p.Key.transform) + ": \"" + p.Value + "\"");
            if (changed.Count > 30) output.WriteLine("  ... and " + (changed.Count - 30) + " more texts changed");
            texts = now;
        }

        static string Path(Transform t)
        {
            var parts = new List<string>();
            // Builds the path from the root down; objects whose names end in .holder or .label,
            // which SceneBuilder adds around field objects, are left out, so a text's path uses
            // the names the data gave.
            for (; t != null; t = t.parent) if (!t.gameObject.name.EndsWith(".holder") && !t.gameObject.name.EndsWith(".label")) parts.Insert(0, t.gameObject.name);
            return string.Join("/", parts);
        }
    }
}
