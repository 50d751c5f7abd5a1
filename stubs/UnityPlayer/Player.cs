// Stand-in for the Unity player's screen and touch input: boots the engine on the scene table and runs one command a line
// (wait, until, call, click, type, toggle, slide, pick, key, pause, focus, drag, screen, quit). Execute returns false when a command fails.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

namespace UnityPlayer
{
    public class Player
    {
        readonly TextWriter output;
        static Type[] s_Types;

        public Player(TextWriter output) { this.output = output; }

        public void Boot()
        {
            Engine.Reset();
            Engine.SceneTable = SceneTypes;
            foreach (var l in SceneTable.Lengths) Engine.PlaceholderLengths[l.Key] = l.Value;
            Engine.PlaceholderHidden.UnionWith(SceneTable.Hidden);
            foreach (var c in SceneTable.Components) Engine.PlaceholderComponents[c.Key] = FindType(c.Value);
            Engine.PlaceholderPrefabs.UnionWith(SceneTable.Prefabs);
            Engine.PlaceholderUnset.UnionWith(SceneTable.Unset);
            foreach (var p in SceneTable.Parents) Engine.PlaceholderParents[p.Key] = p.Value;
            Engine.PlaceholderSerialized.UnionWith(SceneTable.Serialized);
            foreach (var v in SceneTable.Values) Engine.PlaceholderValues[v.Key] = v.Value;
            Engine.PlaceholderContainers.UnionWith(SceneTable.Containers);
            foreach (var p in SceneTable.Places) Engine.PlaceholderPlaces[p.Key] = p.Value;
            foreach (var p in SceneTable.Paths) Engine.PlaceholderPaths[p.Key] = p.Value;
            foreach (var c in SceneTable.Children) Engine.PlaceholderChildren[c.Key] = c.Value;
            foreach (var t in SceneTable.Triggers) Engine.PlaceholderTriggers[t.Key] = t.Value;
            SceneManager.LoadScene(SceneTable.Boot);
            Engine.RunFrame();
        }

        Type[] SceneTypes(string scene)
        {
            output.WriteLine("[Scene] " + scene);
            if (!SceneTable.Scenes.TryGetValue(scene, out var names)) return null;
            var types = new List<Type>();
            foreach (var n in names)
            {
                var t = FindType(n);
                if (t != null) types.Add(t); else Debug.LogError("Scene '" + scene + "': no type " + n);
            }
            return types.ToArray();
        }

        public bool Execute(string line)
        {
            var a = Split(line);
            if (a.Count == 0 || a[0].StartsWith("#")) return true;
            output.WriteLine("> " + line.Trim());
            try
            {
                switch (a[0])
                {
                    case "wait": Engine.Run(Num(a[1])); return true;
                    case "until": return Until(a[1], a.Count > 2 ? Num(a[2]) : 30);
                    case "call": return Call(a[1], a.Skip(2).ToArray());
                    case "click": return Fail(ExecuteEvents.Click(Find(a[1])), "nothing at " + a[1] + " took the click");
                    case "type": return Find(a[1])?.GetComponents<InputField>().Length == 0 ? Use<Text>(a[1], t => t.text = a[2]) : Use<InputField>(a[1], f => f.text = a[2]);
                    case "toggle": return a[2] != "on" && a[2] != "off" ? Fail(false, "toggle takes on or off") : Use<Toggle>(a[1], t => t.isOn = a[2] == "on");
                    case "slide": return Use<Slider>(a[1], s => s.value = (float)Num(a[2]));
                    case "pick": return Use<Dropdown>(a[1], d => d.value = int.Parse(a[2], CultureInfo.InvariantCulture));
                    case "key": Engine.PressKey(Enum.Parse<KeyCode>(a[1], true)); Engine.RunFrame(); return true;
                    case "pause":
                    case "focus":
                        if (a[1] != "on" && a[1] != "off") return Fail(false, a[0] + " takes on or off");
                        Engine.Broadcast(a[0] == "pause" ? "OnApplicationPause" : "OnApplicationFocus", a[1] == "on"); Engine.RunFrame(); return true;
                    case "drag": return Fail(ExecuteEvents.Drag(Find(a[1]), Find(a[2])), "nothing at " + a[1] + " took the drag");
                    case "screen": foreach (var l in Screen()) output.WriteLine(l); return true;
                    case "quit": Application.Quit(); Engine.RunFrame(); return true;
                }
                return Fail(false, "unknown command " + a[0]);
            }
            catch (Exception e)
            {
                return Fail(false, (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).ToString());
            }
        }

        bool Fail(bool ok, string why)
        {
            if (!ok) output.WriteLine("FAIL: " + why);
            return ok;
        }

        static double Num(string s) => double.Parse(s, CultureInfo.InvariantCulture);

        bool Until(string text, double seconds)
        {
            var clock = Stopwatch.StartNew();
            while (!Screen().Any(l => l.Contains(text)))
            {
                if (clock.Elapsed.TotalSeconds >= seconds || Engine.IsQuitting) return Fail(false, "\"" + text + "\" not on the screen after " + seconds + " s");
                Engine.Run(1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30));
            }
            return true;
        }

        bool Call(string target, string[] args)
        {
            int dot = target.LastIndexOf('.'), hash = target.LastIndexOf('#', Math.Max(dot, 0));
            int n = hash > 0 ? int.Parse(target.Substring(hash + 1, dot - hash - 1)) : 1;
            var type = dot > 0 ? FindType(target.Substring(0, hash > 0 ? hash : dot)) : null;
            if (type == null || !typeof(Component).IsAssignableFrom(type)) return Fail(false, "no component type " + target);
            string name = target.Substring(dot + 1);
            var m = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).FirstOrDefault(x => x.Name == name
                && x.GetParameters().Length >= args.Length && x.GetParameters().Skip(args.Length).All(p => p.HasDefaultValue));
            if (m == null) return Fail(false, "no public method " + target + " taking " + args.Length + " arguments");
            var owner = m.IsStatic ? null : Engine.Roots().SelectMany(r => r.GetComponentsInChildren<Component>()).Where(type.IsInstanceOfType).ElementAtOrDefault(n - 1);
            if (!m.IsStatic && owner == null) return Fail(false, "no active " + type.Name);
            var ps = m.GetParameters();
            var values = ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
            var r = m.Invoke(owner, values);
            if (m.ReturnType != typeof(void)) output.WriteLine("= " + r);
            return true;
        }

        static object Convert(string s, Type t)
        {
            if (t == typeof(string)) return s;
            if (t.IsEnum) return Enum.Parse(t, s, true);
            return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }

        bool Use<T>(string path, Action<T> act) where T : Component
        {
            var go = Find(path);
            if (go == null || !go.activeInHierarchy) return Fail(false, "no active object at " + path);
            var c = go.GetComponents<T>().FirstOrDefault();
            if (c == null) return Fail(false, "no " + typeof(T).Name + " at " + path);
            act(c);
            return true;
        }

        // PATH: root name, then child names as Transform.Find takes them (an active one first; NAME#N the N-th active one of that
        // name, as the screen lists them). Unlike Find on a placeholder, nothing missing is made: the player touches only what is there.
        static GameObject Find(string path)
        {
            var names = path.Split('/');
            GameObject go = Pick(Engine.Roots(), names[0]);
            for (int i = 1; go != null && i < names.Length; i++)
                go = Pick(Enumerable.Range(0, go.transform.childCount).Select(n => go.transform.GetChild(n).gameObject), names[i]);
            return go;
        }

        static GameObject Pick(IEnumerable<GameObject> all, string name)
        {
            int i = name.LastIndexOf('#');
            if (i > 0 && int.TryParse(name.Substring(i + 1), out int n)) return all.Where(g => g.name == name.Substring(0, i) && g.activeSelf).ElementAtOrDefault(n - 1);
            var named = all.Where(g => g.name == name).ToList();
            return named.FirstOrDefault(g => g.activeSelf) ?? named.FirstOrDefault();
        }

        // One line per active object: its path, then what it shows.
        public List<string> Screen()
        {
            var lines = new List<string>();
            foreach (var r in Engine.Roots()) if (r.activeSelf) Dump(r.transform, r.name, lines);
            return lines;
        }

        static void Dump(Transform t, string path, List<string> lines)
        {
            string line = path;
            foreach (var c in t.gameObject.GetComponents<Component>())
            {
                if (c is Graphic g && !g.enabled) continue;
                switch (c)
                {
                    case Text x: line += " text=\"" + Flat(x.text) + "\""; break;
                    case InputField x: line += " input=\"" + Flat(x.text) + "\""; break;
                    case Toggle x: line += " toggle=" + (x.isOn ? "on" : "off"); break;
                    case Slider x: line += " slider=" + x.value.ToString(CultureInfo.InvariantCulture); break;
                    case Dropdown x: line += " dropdown=" + x.value + (x.value < x.options.Count ? " \"" + Flat(x.options[x.value].text) + "\"" : ""); break;
                    case Button x: line += " button" + (!x.enabled ? "(disabled)" : !x.interactable ? "(not interactable)" : ""); break;
                    case Image x: if (x.sprite != null) line += " sprite=" + x.sprite.name; break;
                }
            }
            lines.Add(line);
            for (int i = 0; i < t.childCount; i++)
            {
                var ch = t.GetChild(i);
                if (ch.gameObject.activeSelf) Dump(ch, path + "/" + ch.name, lines);
            }
        }

        static string Flat(string s) => (s ?? "").Replace("\r", "").Replace("\n", "\\n");

        static Type FindType(string name)
        {
            s_Types ??= typeof(global::Main).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()).ToArray();
            return s_Types.FirstOrDefault(t => t.FullName == name) ?? s_Types.FirstOrDefault(t => t.Name == name);
        }

        // Words split at spaces; "..." keeps spaces in one word.
        static List<string> Split(string line)
        {
            var words = new List<string>();
            int i = 0;
            while (i < line.Length)
            {
                if (char.IsWhiteSpace(line[i])) { i++; continue; }
                if (line[i] == '"')
                {
                    int end = line.IndexOf('"', i + 1);
                    if (end < 0) end = line.Length;
                    words.Add(line.Substring(i + 1, end - i - 1));
                    i = end + 1;
                }
                else
                {
                    int start = i;
                    while (i < line.Length && !char.IsWhiteSpace(line[i])) i++;
                    words.Add(line.Substring(start, i - start));
                }
            }
            return words;
        }
    }
}
