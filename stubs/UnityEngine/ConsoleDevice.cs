// Stand-in for the screen, mouse and keyboard: the console device reads one command a line
// (click, move, press, release, keydown, keyup, wait, screen, quit) and prints the screen as text.
// Also reads the plain prefab files under Resources.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class ConsoleDevice
    {
        static readonly HashSet<Selectable> hovered = new HashSet<Selectable>();

        /// <summary>Runs the frame loop at 60 frames a second, carrying out the commands read from input until quit or its end.</summary>
        public static void Run(TextReader input)
        {
            var queue = new BlockingCollection<string>();
            var reader = new Thread(() => { string l; while ((l = input.ReadLine()) != null) queue.Add(l); queue.CompleteAdding(); }) { IsBackground = true };
            reader.Start();
            var clock = System.Diagnostics.Stopwatch.StartNew();
            double next = 0;
            while (!Player.quit)
            {
                if (queue.TryTake(out var line))
                {
                    if (!Execute(line)) break;
                }
                else if (queue.IsCompleted) break;
                Player.Frame();
                next += Player.FrameTime * 1000;
                var wait = next - clock.ElapsedMilliseconds;
                if (wait > 0 && queue.Count == 0) Thread.Sleep((int)wait);
                else if (wait < -100) next = clock.ElapsedMilliseconds;
            }
        }

        /// <summary>Carries out one command; false when it ends the player.</summary>
        public static bool Execute(string line)
        {
            var words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
            switch (words[0])
            {
                case "click": { var (label, n) = LabelAndIndex(rest); Click(label, n); break; }
                case "move":
                    if (words.Length == 3 && float.TryParse(words[1], out var x) && float.TryParse(words[2], out var y)) MoveTo(new Vector2(x, y));
                    else
                    {
                        var (label, n) = LabelAndIndex(rest);
                        var g = Shown().Where(s => s.label == label).Skip(n - 1).FirstOrDefault();
                        if (g.graphic == null) Console.WriteLine("nothing shows " + label);
                        else MoveTo(ScreenPosition(g.graphic.transform));
                    }
                    break;
                case "press": Input.Press(); break;
                case "release": Input.Release(); break;
                case "keydown": Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), rest), true); break;
                case "keyup": Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), rest), false); break;
                case "wait": Player.Run(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture)); break;
                case "screen": Console.Write(Screen()); break;
                case "quit": Player.quit = true; return false;
                default: Console.WriteLine("unknown command " + words[0]); break;
            }
            return !Player.quit;
        }

        static (string, int) LabelAndIndex(string rest)
        {
            int sp = rest.LastIndexOf(' ');
            if (sp > 0 && int.TryParse(rest.Substring(sp + 1), out var n)) return (rest.Substring(0, sp), n);
            return (rest, 1);
        }

        /// <summary>Every live object, roots in the order they were made, children depth first.</summary>
        static IEnumerable<GameObject> Hierarchy()
        {
            foreach (var root in Player.objects.Where(o => o.transform.parent is null).ToArray())
                foreach (var go in Walk(root)) yield return go;
        }
        static IEnumerable<GameObject> Walk(GameObject go)
        {
            if (go.destroyed || !go.activeSelf) yield break;
            yield return go;
            foreach (var c in go.transform.children.ToArray())
                foreach (var g in Walk(c.gameObject)) yield return g;
        }

        static string Label(Graphic g)
        {
            if (g is Text t) return t.text;
            if (g is Image i && i.sprite != null) return i.sprite.name;
            return null;
        }
        /// <summary>Enabled Texts and Images with a label; with sprites, enabled SpriteRenderers too (their sprite's name).</summary>
        static IEnumerable<(Component graphic, string label, float alpha)> Shown(bool sprites = false)
        {
            foreach (var go in Hierarchy())
            {
                foreach (var g in go.GetComponents<Graphic>())
                    if (g.enabled && Label(g) != null) yield return (g, Label(g), g.color.a);
                if (sprites)
                    foreach (var r in go.GetComponents<SpriteRenderer>())
                        if (r.enabled && r.sprite != null) yield return (r, r.sprite.name, r.color.a);
            }
        }

        /// <summary>Presses the N-th active Button showing the label: a Text whose nearest Button it is, or its Image's sprite name.</summary>
        public static bool Click(string label, int n = 1)
        {
            var button = Shown().Where(s => s.label == label)
                .Select(s => s.graphic is Text ? s.graphic.GetComponentInParent<Button>() : s.graphic.GetComponent<Button>())
                .Where(b => b != null).Distinct().Skip(n - 1).FirstOrDefault();
            if (button == null) { Console.WriteLine("no button " + label); return false; }
            if (!button.Press()) { Console.WriteLine("disabled " + label); return false; }
            return true;
        }

        public static void MoveTo(Vector2 screen)
        {
            Input.mousePosition = screen;
            foreach (var s in Hierarchy().SelectMany(go => go.GetComponents<Selectable>()).ToArray())
            {
                var rt = s.transform as RectTransform;
                if (rt == null) continue;
                var p = ScreenPosition(rt);
                var r = rt.rect;
                var s2 = rt.lossyScale;
                bool inside = new Rect(p.x + r.x * s2.x, p.y + r.y * s2.y, r.width * s2.x, r.height * s2.y).Contains(screen);
                // Only entering is reported: leaving drops the Selectable from the set without an
                // OnPointerExit, which Unity's event system would send on leaving.
                if (inside && hovered.Add(s)) { try { s.OnPointerEnter(new PointerEventData(null) { position = screen }); } catch (Exception e) { Debug.LogException(e); } }
                else if (!inside) hovered.Remove(s);
            }
        }

        /// <summary>UI under a Canvas: its canvas pixels from the screen's centre; other objects: world units × 100.</summary>
        public static Vector2 ScreenPosition(Transform t)
        {
            var canvas = t.GetComponentInParent<Canvas>();
            Vector2 p = canvas != null ? (Vector2)canvas.transform.InverseTransformPoint(t.position) : (Vector2)(t.position * 100f);
            return p + new Vector2(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2);
        }

        /// <summary>One line for each active Text, Image and SpriteRenderer, in hierarchy order, with its screen position and an alpha below 1.</summary>
        public static string Screen()
        {
            var sb = new System.Text.StringBuilder();
            foreach (var (g, label, alpha) in Shown(true))
            {
                var p = ScreenPosition(g.transform);
                var b = g.GetComponentInParent<Button>();
                string mark = b == null ? "" : b.IsInteractable() ? " [button]" : " [disabled]";
                if (alpha < 1) mark += string.Format(System.Globalization.CultureInfo.InvariantCulture, " alpha {0:0.##}", alpha);
                sb.AppendLine(string.Format("{0} ({1:F0}, {2:F0}){3}", label.Replace("\n", " / "), p.x, p.y, mark));
            }
            return sb.ToString();
        }
    }

    /// <summary>Plain prefab files: "name NAME", then one line a component class of the stand-in.</summary>
    static class Prefab
    {
        internal static GameObject Read(string file)
        {
            var go = new GameObject(Path.GetFileNameWithoutExtension(file), true);
            foreach (var raw in File.ReadAllLines(file))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (line.StartsWith("name ")) { go.name = line.Substring(5).Trim(); continue; }
                var type = typeof(Prefab).Assembly.GetType(line) ?? throw new InvalidDataException("unknown component " + line);
                go.AddComponent(type);
            }
            return go;
        }
    }
}
