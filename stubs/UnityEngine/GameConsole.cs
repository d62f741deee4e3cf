// Stand-in for the Unity engine: the console that replaces the renderer and the touch screen.
// Commands: show, click PATH, set PATH VALUE, wait SECONDS, quit.
// Paths are GameObject.Find paths ("Canvas/Gen/OriginPanel/New"). Where siblings share a name,
// `show` writes the second and later active ones as NAME#2, NAME#3, ... and click/set accept that.
// An object scaled to zero (the game's way to hide a button) is neither shown nor touchable.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandIn
{
    public static class GameConsole
    {
        /// <summary>Runs one command and returns what it printed.</summary>
        public static string Execute(string line)
        {
            var output = new StringBuilder();
            line = (line ?? "").Trim();
            if (line.Length == 0) return "";
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (command)
            {
                case "show": Show(output); break;
                case "click": Click(rest, output); break;
                case "set": Set(rest, output); break;
                case "wait":
                    if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Engine.Wait(seconds);
                    else output.AppendLine("error: wait needs a number of seconds");
                    break;
                case "quit": break;
                default: output.AppendLine("error: unknown command: " + command); break;
            }
            return output.ToString();
        }

        /// <summary>Reads commands until quit or the end of input; writes only what they print.</summary>
        public static void Run(TextReader input, TextWriter output)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                if (line.Trim() == "quit") break;
                output.Write(Execute(line));
                output.Flush();
            }
            output.Flush();
        }

        // show: PATH  "TEXT"  [button]  {SPRITE NAME}
        static void Show(StringBuilder output)
        {
            foreach (var root in Engine.roots.ToArray())
                if (root.name == "Canvas" && root.activeSelf && !root.destroyed) { ShowTree(root, "Canvas", output); break; }
        }

        static void ShowTree(GameObject g, string path, StringBuilder output)
        {
            var parts = new List<string>();
            foreach (var c in g.components)
                if (c is Text t && !string.IsNullOrEmpty(t.text)) { parts.Add("\"" + t.text.Replace("\r", "").Replace("\n", "\\n") + "\""); break; }
            foreach (var c in g.components)
                if (c is Button b && b.onClick.ListenerCount > 0) { parts.Add("[button]"); break; }
            foreach (var c in g.components)
                if (c is Image i && i.sprite != null) { parts.Add("{" + i.sprite.name + "}"); break; }
            if (parts.Count > 0) output.AppendLine(path + "  " + string.Join("  ", parts));

            var seen = new Dictionary<string, int>();
            foreach (var child in g.children.ToArray())
            {
                if (!child.activeSelf || child.destroyed || Flat(child)) continue;
                seen.TryGetValue(child.name, out int n);
                seen[child.name] = ++n;
                ShowTree(child, path + "/" + child.name + (n > 1 ? "#" + n : ""), output);
            }
        }

        /// <summary>A strict lookup (nothing created) that also finds inactive objects and NAME#N.</summary>
        static GameObject Lookup(string path)
        {
            path = path.Trim().Trim('/');
            if (path.IndexOf('/') < 0) return Engine.FindPath(path, false, false);
            var segments = path.Split('/');
            GameObject root = null;
            foreach (var r in Engine.roots)
                if (r.name == segments[0] && (root == null || (!root.activeSelf && r.activeSelf))) root = r;
            var g = root;
            for (int i = 1; i < segments.Length && g != null; i++)
            {
                if (segments[i].Length == 0) continue;
                var next = Engine.Walk(g, new[] { segments[i] }, 0, false, false);
                int hash = segments[i].LastIndexOf('#');
                if (next == null && hash > 0 && int.TryParse(segments[i].Substring(hash + 1), out int k))
                {
                    string name = segments[i].Substring(0, hash);
                    foreach (var child in g.children)
                        if (child.name == name && child.activeSelf && !child.destroyed && --k == 0) { next = child; break; }
                }
                g = next;
            }
            return g;
        }

        static T Find<T>(GameObject g) where T : Component
        {
            foreach (var c in g.components) if (c is T t) return t;
            return null;
        }

        static bool Flat(GameObject g)
        {
            return g.transform.localScale.x == 0 || g.transform.localScale.y == 0;
        }

        static bool Usable(GameObject g, Selectable s, string path, StringBuilder output)
        {
            if (!g.activeInHierarchy) { output.AppendLine("error: " + path + " is inactive"); return false; }
            for (var p = g; p != null; p = p.parent)
                if (Flat(p)) { output.AppendLine("error: " + path + " is hidden"); return false; }
            if (!s.interactable) { output.AppendLine("error: " + path + " is not interactable"); return false; }
            return true;
        }

        static void Click(string path, StringBuilder output)
        {
            Engine.RunStarts();
            var g = path.Length == 0 ? null : Lookup(path);
            var button = g == null ? null : Find<Button>(g);
            if (button == null || button.onClick.ListenerCount == 0) { output.AppendLine("error: no button at " + path); return; }
            if (!Usable(g, button, path, output)) return;
            try { button.onClick.Invoke(); } catch (Exception e) { Engine.LogException(e); }
            Engine.Frame();
        }

        /// <summary>set PATH VALUE: the path is the shortest prefix of the line (cut at a space) that
        /// names a control; the value is the rest (surrounding double quotes removed, so "" is empty).</summary>
        static void Set(string rest, StringBuilder output)
        {
            Engine.RunStarts();
            GameObject g = null;
            Selectable control = null;
            string path = rest, value = null;
            for (int space = rest.IndexOf(' '); space > 0 && control == null; space = rest.IndexOf(' ', space + 1))
            {
                g = Lookup(rest.Substring(0, space));
                control = g == null ? null : (Selectable)Find<InputField>(g) ?? (Selectable)Find<Slider>(g) ?? Find<Toggle>(g);
                if (control != null) { path = rest.Substring(0, space); value = rest.Substring(space + 1).Trim(); }
            }
            if (control == null) { output.AppendLine("error: no input, slider or toggle at " + rest); return; }
            if (!Usable(g, control, path, output)) return;
            if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"') value = value.Substring(1, value.Length - 2);

            object typed = value;
            if (control is InputField field) field.text = value;
            else if (control is Slider slider)
            {
                if (!float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) { output.AppendLine("error: not a number: " + value); return; }
                slider.value = f;
                typed = f;
            }
            else
            {
                bool on;
                if (value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase)) on = true;
                else if (value == "0" || value.Equals("false", StringComparison.OrdinalIgnoreCase)) on = false;
                else { output.AppendLine("error: not true/false: " + value); return; }
                ((Toggle)control).isOn = on;
                typed = on;
            }

            foreach (var call in control.setCalls.ToArray())
            {
                if (UnityEngine.Object.Dead(call.target)) continue;
                var m = call.Method(Editor.SetParameters);
                var ps = m.GetParameters();
                object arg = null;
                try
                {
                    if (ps.Length == 1) arg = ps[0].ParameterType == typed.GetType() ? typed : Convert.ChangeType(ps[0].ParameterType == typeof(string) ? value : typed, ps[0].ParameterType, CultureInfo.InvariantCulture);
                }
                catch (Exception) { output.AppendLine("error: " + value + " does not fit " + call.method); continue; }
                if (ps.Length == 0) Engine.Call(m, call.target); else Engine.Call(m, call.target, arg);
            }
            Engine.Frame();
        }
    }
}
