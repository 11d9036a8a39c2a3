// The command language of the example: load, send, press, release, axis, run, show, active and set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Turns text commands into calls on Host and on scene objects and writes reports to the given
    /// writer. An instance keeps counters so that each status report prints only what happened
    /// since the last one.
    /// </summary>
    public class Commands
    {
        readonly TextWriter output;
        /// <summary>
        /// How many entries of Host.Errors, Host.OneShots and Host.ClipsAtPoint Status has already
        /// printed.
        /// </summary>
        int errorsShown, oneShotsShown, clipsShown;

        public Commands(TextWriter output) { this.output = output; }

        /// <summary>Runs each line until the input ends or the game asks to quit.</summary>
        public void Run(TextReader input)
        {
            // QuitRequested is checked before each read, so no further line is consumed once it
            // turns true.
            string line;
            while (!Host.QuitRequested && (line = input.ReadLine()) != null) Execute(line);
        }

        public void Execute(string line)
        {
            // Everything from the first # on is a comment, so "run 10 # wait" runs 10.
            int hash = line.IndexOf('#');
            if (hash >= 0) line = line.Substring(0, hash);
            // Empty entries are dropped, so repeated spaces between words do not create empty
            // arguments.
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            if (w.Length == 0) return;
            switch (w[0])
            {
                case "load": Host.Load(w[1]); break;
                // Words after the method are joined with single spaces into one argument. With no
                // such words, arg is null and only parameterless methods match.
                case "send": Send(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
                case "press": Host.Buttons.Add(w[1]); break;
                case "release": Host.Buttons.Remove(w[1]); break;
                // The invariant culture makes "0.5" parse the same under any machine locale.
                case "axis": Host.Axes[w[1]] = float.Parse(w[2], CultureInfo.InvariantCulture); break;
                // Each run is followed by a status report.
                case "run": Host.Step(int.Parse(w[1])); Status(); break;
                case "show": Show(w[1]); break;
                case "active": Active(w[1], bool.Parse(w[2])); break;
                case "set": Set(w[1], w[2], string.Join(" ", w.Skip(3))); break;
                default: output.WriteLine("unknown command: " + w[0]); break;
            }
        }

        /// <summary>What a button, toggle or animation event does: calls the method on each script of the object that has it.</summary>
        public static int Send(string path, string method, string arg)
        {
            // Checks every MonoBehaviour on the object. On each, it takes the first public
            // instance method with that name whose parameter count is zero when arg is null and
            // one otherwise. The result is the number of scripts on which such a method was found.
            Host.StartPending();
            GameObject go = Target("send", path);
            if (go == null) return 0;
            int called = 0;
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
                if (m == null) continue;
                called++;
                // The text is converted to the type of the single parameter, so "3" becomes an int
                // for an int parameter.
                object[] args = arg == null ? null : new[] { ValueOf(arg, m.GetParameters()[0].ParameterType) };
                // Reflection wraps whatever the method throws in TargetInvocationException. The
                // inner exception is logged under Type.Method, and the loop goes on with the next
                // script.
                try { m.Invoke(script, args); }
                catch (TargetInvocationException e) { Host.LogException(script.GetType().Name + "." + method, e.InnerException); }
            }
            if (called == 0) Host.LogError($"send: no script on {path} has {method}");
            return called;
        }

        /// <summary>The object at the path, or null once the command's miss is logged.</summary>
        static GameObject Target(string command, string path)
        {
            // Shared by send, active and set, so the logged miss names the command that failed.
            GameObject go = Host.Find(path);
            if (go == null) Host.LogError($"{command}: no object at {path}");
            return go;
        }

        /// <summary>
        /// Convert.ChangeType with the invariant culture: "1.5" to float gives 1.5, and "true" to
        /// bool gives true.
        /// </summary>
        static object ValueOf(string text, Type type) => Convert.ChangeType(text, type, CultureInfo.InvariantCulture);

        /// <summary>Switches an object on or off, as an animation clip does.</summary>
        static void Active(string path, bool value)
        {
            GameObject go = Target("active", path);
            if (go != null) go.SetActive(value);
        }

        /// <summary>What the inspector or an animation curve does: sets the public field on each script of the object that has it.</summary>
        static void Set(string path, string field, string value)
        {
            GameObject go = Target("set", path);
            if (go == null) return;
            int set = 0;
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
            {
                // Only public instance fields are found; properties and non-public fields are not.
                FieldInfo f = script.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance);
                if (f == null) continue;
                // Every script that has the field receives the value, and set counts them for the
                // miss check below.
                f.SetValue(script, ValueOf(value, f.FieldType));
                set++;
            }
            if (set == 0) Host.LogError($"set: no script on {path} has {field}");
        }

        /// <summary>
        /// Prints the scene, time and timeScale, then new errors and sounds, then the unload and
        /// impulse counts. It ends with one line for each scene object that carries a Control.
        /// </summary>
        void Status()
        {
            output.WriteLine($"scene {Host.SceneName}  time {Time.time:0.00}  timeScale {Time.timeScale}");
            // Only errors added since the last report are grouped. Identical messages print once
            // with a count, so three equal new errors give one "error x3" line.
            foreach (var g in Host.Errors.Skip(errorsShown).GroupBy(e => e))
                output.WriteLine($"  error x{g.Count()}: {g.Key}");
            errorsShown = Host.Errors.Count;
            foreach (var (source, clip) in Host.OneShots.Skip(oneShotsShown))
                output.WriteLine($"  sound {clip.name} from {PathOf(source.gameObject)}");
            foreach (var (clip, point) in Host.ClipsAtPoint.Skip(clipsShown))
                output.WriteLine($"  sound {clip.name} at {(Vector2)point}");
            // Both counters are raised after their loops, so the next report starts after the last
            // entry printed here.
            oneShotsShown = Host.OneShots.Count;
            clipsShown = Host.ClipsAtPoint.Count;
            output.WriteLine($"  unloads {Host.Unloads}  impulses {Host.Impulses}");
            foreach (GameObject go in Host.SceneObjects())
            {
                Control c = go.GetComponent<Control>();
                if (c == null) continue;
                CharacterStatistic s = go.GetComponent<CharacterStatistic>();
                // Casting to Vector2 drops z from the printed position.
                output.WriteLine($"  fighter {PathOf(go)}  team {c.team}  PlayMode {c.PlayMode}  state {Host.StateOf(go.GetComponent<Animator>())}" +
                    $"  position {(Vector2)go.transform.position}  health {s.health:0.##}  Mp {s.Mp:0.##}  FireMp {s.FireMp:0.##}  KillNum {s.KillNum}  DeathNum {s.DeathNum}");
            }
        }

        void Show(string path)
        {
            GameObject go = Host.Find(path);
            if (go == null) { output.WriteLine("no object at " + path); return; }
            output.WriteLine($"{path}  active {go.activeSelf}  position {go.transform.position}");
            // Every component is listed with its public instance fields, Transform included.
            foreach (Component c in go.GetComponents<Component>())
            {
                var fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                    .Select(f => f.Name + "=" + Format(f.GetValue(c)));
                // For an Animator, its state and bool parameters are appended through Host.
                if (c is Animator a)
                    fields = fields.Append("state=" + Host.StateOf(a)).Concat(Host.BoolsOf(a).Select(b => b.Key + "=" + Format(b.Value)));
                output.WriteLine($"  {c.GetType().Name}: {string.Join("  ", fields)}");
            }
        }

        /// <summary>
        /// Walks up through the parents, inserting each name at the front: an object named
        /// Characters under GameController gives "GameController/Characters". Siblings with equal
        /// names give equal paths.
        /// </summary>
        public static string PathOf(GameObject go)
        {
            var names = new List<string>();
            for (Transform t = go.transform; t != null; t = t.parent) names.Insert(0, t.name);
            return string.Join("/", names);
        }

        static string Format(object v)
        {
            switch (v)
            {
                case null: return "null";
                // Unity's overloaded == reports destroyed objects as null, so they print "null"
                // instead of a name.
                case UnityEngine.Object o: return o == null ? "null" : o.name;
                // Prints at most two decimals: 4.5f prints "4.5" and 1f prints "1".
                case float f: return f.ToString("0.##", CultureInfo.InvariantCulture);
                case Array a:
                    var sb = new StringBuilder("[");
                    // After "[" the builder has length 1, so the first element gets no separator.
                    // For example, new[] { 1f, 2.5f } prints "[1, 2.5]".
                    foreach (object e in a) sb.Append(sb.Length > 1 ? ", " : "").Append(Format(e));
                    return sb.Append(']').ToString();
                default: return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }
    }
}
