// Working replacement for the iTween animation plug-in, written from the game's calls (not iTween's source):
// a tween is a MonoBehaviour on the tweened object that moves real values over game time.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only these four ease types exist here, while iTween has many more; any other name passed as
    /// a string throws in Enum.Parse.
    /// </summary>
    public enum EaseType { easeOutExpo, easeInOutQuad, linear, spring }
    public enum LoopType { none, loop, pingPong }

    string kind, method;
    Hashtable args;
    float time = 1f, delay, elapsed;
    EaseType ease = EaseType.easeOutExpo;
    LoopType loop = LoopType.none;
    bool local, started, paused, reverse, finished;
    Vector3 from, to;
    Graphic[] graphics;
    SpriteRenderer[] sprites;
    Color[] colorsFrom;
    Color colorTo;
    bool alphaOnly;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[((string)args[i]).ToLowerInvariant()] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "moveto", args); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, "movefrom", args); }
    public static void MoveAdd(GameObject target, Vector3 amount, float time) { MoveAdd(target, Hash("amount", amount, "time", time)); }
    public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, "moveadd", args); }
    public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotateto", args); }
    public static void RotateAdd(GameObject target, Vector3 amount, float time) { RotateAdd(target, Hash("amount", amount, "time", time)); }
    public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, "rotateadd", args); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scaleto", args); }
    public static void ScaleFrom(GameObject target, Vector3 scale, float time) { ScaleFrom(target, Hash("scale", scale, "time", time)); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, "scalefrom", args); }
    public static void ColorTo(GameObject target, Color color, float time) { ColorTo(target, Hash("color", color, "time", time)); }
    public static void ColorTo(GameObject target, Hashtable args) { Launch(target, "colorto", args); }
    public static void ColorFrom(GameObject target, Hashtable args) { Launch(target, "colorfrom", args); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fadeto", args); }
    public static void ShakePosition(GameObject target, Vector3 amount, float time) { ShakePosition(target, Hash("amount", amount, "time", time)); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shakeposition", args); }
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "valueto", args); }

    static void Launch(GameObject target, string method, Hashtable args)
    {
        if (target == null) return;
        string kind = method.StartsWith("move") ? "move" : method.StartsWith("rotate") ? "rotate" : method.StartsWith("scale") ? "scale"
            : method.StartsWith("color") || method == "fadeto" ? "color" : method.StartsWith("shake") ? "shake" : "value";
        foreach (var old in target.GetComponents<iTween>())
            if (old.kind == kind && !old.finished) { old.finished = true; Destroy(old); }
        var tw = target.AddComponent<iTween>();
        tw.kind = kind;
        tw.method = method;
        tw.args = args;
        if (args.ContainsKey("time")) tw.time = Convert.ToSingle(args["time"]);
        if (args.ContainsKey("delay")) tw.delay = Convert.ToSingle(args["delay"]);
        if (args.ContainsKey("easetype")) tw.ease = args["easetype"] is EaseType e ? e : (EaseType)Enum.Parse(typeof(EaseType), args["easetype"].ToString());
        if (args.ContainsKey("looptype")) tw.loop = args["looptype"] is LoopType l ? l : (LoopType)Enum.Parse(typeof(LoopType), args["looptype"].ToString());
        tw.local = args.ContainsKey("islocal") && (bool)args["islocal"];
        if (method == "movefrom" || method == "scalefrom" || method == "colorfrom") tw.Begin();
    }

    Vector3 Current()
    {
        switch (kind)
        {
            case "move": case "shake": return local ? transform.localPosition : transform.position;
            case "rotate": return local ? transform.localEulerAngles : transform.eulerAngles;
            case "scale": return transform.localScale;
            default: return Vector3.zero;
        }
    }
    void Set(Vector3 v)
    {
        switch (kind)
        {
            case "move": case "shake": if (local) transform.localPosition = v; else transform.position = v; break;
            case "rotate": if (local) transform.localEulerAngles = v; else transform.eulerAngles = v; break;
            case "scale": transform.localScale = v; break;
        }
    }

    // the named value, or the current one with its x, y, z keys replaced
    Vector3 Target(string key, Vector3 current)
    {
        var v = current;
        if (args.ContainsKey(key)) v = args[key] is Transform t ? (local ? t.localPosition : t.position) : (Vector3)args[key];
        if (args.ContainsKey("x")) v.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) v.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) v.z = Convert.ToSingle(args["z"]);
        return v;
    }

    void Begin()
    {
        started = true;
        var cur = Current();
        switch (method)
        {
            case "moveto": from = cur; to = Target("position", cur); break;
            case "movefrom": to = cur; from = Target("position", cur); Set(from); break;
            case "rotateto": from = cur; to = Target("rotation", cur); break;
            case "scaleto": from = cur; to = Target("scale", cur); break;
            case "scalefrom": to = cur; from = Target("scale", cur); Set(from); break;
            case "moveadd": case "rotateadd": from = cur; to = cur + Target("amount", Vector3.zero); break;
            case "shakeposition": from = cur; to = Target("amount", Vector3.zero); break;
            // Only float values are tweened here; iTween's ValueTo also tweens Vector2, Vector3,
            // Color and Rect values.
            case "valueto": from = new Vector3(Convert.ToSingle(args["from"]), 0); to = new Vector3(Convert.ToSingle(args["to"]), 0); break;
            default:
                graphics = GetComponentsInChildren<Graphic>();
                sprites = GetComponentsInChildren<SpriteRenderer>();
                colorsFrom = graphics.Select(g => g.color).Concat(sprites.Select(s => s.color)).ToArray();
                alphaOnly = !args.ContainsKey("color");
                float a = args.ContainsKey("alpha") ? Convert.ToSingle(args["alpha"]) : args.ContainsKey("a") ? Convert.ToSingle(args["a"]) : args.ContainsKey("amount") ? Convert.ToSingle(args["amount"]) : 1f;
                colorTo = alphaOnly ? new Color(1, 1, 1, a) : (Color)args["color"];
                if (method == "colorfrom")
                {
                    fromTargets = colorsFrom;
                    colorsFrom = fromTargets.Select(c => alphaOnly ? new Color(c.r, c.g, c.b, colorTo.a) : colorTo).ToArray();
                    ApplyColors(0);
                }
                break;
        }
    }
    Color[] fromTargets;

    void ApplyColors(float e)
    {
        for (int i = 0; i < colorsFrom.Length; i++)
        {
            var c0 = colorsFrom[i];
            var c1 = fromTargets != null ? fromTargets[i] : alphaOnly ? new Color(c0.r, c0.g, c0.b, colorTo.a) : colorTo;
            var c = new Color(c0.r + (c1.r - c0.r) * e, c0.g + (c1.g - c0.g) * e, c0.b + (c1.b - c0.b) * e, c0.a + (c1.a - c0.a) * e);
            if (i < graphics.Length) { if (graphics[i]) graphics[i].color = c; }
            else if (sprites[i - graphics.Length]) sprites[i - graphics.Length].color = c;
        }
    }

    static float Ease(EaseType ease, float t)
    {
        switch (ease)
        {
            case EaseType.linear: return t;
            case EaseType.spring: return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
            case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
            default: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
        }
    }

    void Apply(float t)
    {
        float e = Ease(ease, t);
        switch (method)
        {
            case "shakeposition":
                if (t >= 1f) { Set(from); break; }
                float k = 1f - t;
                Set(from + new Vector3(to.x * UnityEngine.Random.Range(-1f, 1f), to.y * UnityEngine.Random.Range(-1f, 1f), to.z * UnityEngine.Random.Range(-1f, 1f)) * k);
                break;
            case "valueto":
                var target = args.ContainsKey("onupdatetarget") ? (GameObject)args["onupdatetarget"] : gameObject;
                if (args.ContainsKey("onupdate")) target.SendMessage((string)args["onupdate"], from.x + (to.x - from.x) * e);
                break;
            case "colorto": case "colorfrom": case "fadeto": ApplyColors(e); break;
            default: Set(from + (to - from) * e); break;
        }
    }

    void Update()
    {
        if (finished || paused) return;
        if (delay > 0) { delay -= Time.deltaTime; if (delay > 0) return; }
        if (!started) Begin();
        elapsed += Time.deltaTime;
        float t = time <= 0 ? 1f : Mathf.Clamp01(elapsed / time);
        Apply(reverse ? 1f - t : t);
        if (t < 1f) return;
        switch (loop)
        {
            case LoopType.loop: elapsed = 0; return;
            case LoopType.pingPong: elapsed = 0; reverse = !reverse; return;
        }
        finished = true;
        Destroy(this);
        if (args.ContainsKey("oncomplete"))
        {
            var target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
            if (target) target.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
        }
    }

    static void Each(GameObject target, bool includechildren, Action<iTween> act)
    {
        if (target == null) return;
        foreach (var tw in includechildren ? target.GetComponentsInChildren<iTween>() : target.GetComponents<iTween>()) act(tw);
    }
    static void End(iTween tw) { if (tw.finished) return; tw.finished = true; Destroy(tw); }

    /// <summary>Ends tweens without their oncomplete.</summary>
    public static void Stop() { foreach (var tw in FindObjectsOfType<iTween>()) End(tw); }
    public static void Stop(GameObject target) { Each(target, false, End); }
    public static void Stop(GameObject target, bool includechildren) { Each(target, includechildren, End); }
    public static void Stop(GameObject target, string type, bool includechildren = false)
    {
        Each(target, includechildren, tw => { if (tw.kind == type.ToLowerInvariant()) End(tw); });
    }
    public static void Pause(GameObject target, bool includechildren) { Each(target, includechildren, tw => tw.paused = true); }
    public static void Resume(GameObject target, bool includechildren) { Each(target, includechildren, tw => tw.paused = false); }

    /// <summary>A point on a smooth curve through the path: 0 gives the first point, 1 the last.</summary>
    public static Vector3 PointOnPath(Vector3[] path, float percent)
    {
        if (path.Length == 1) return path[0];
        var pts = new Vector3[path.Length + 2];
        Array.Copy(path, 0, pts, 1, path.Length);
        pts[0] = path[0] + (path[0] - path[1]);
        pts[pts.Length - 1] = path[path.Length - 1] + (path[path.Length - 1] - path[path.Length - 2]);
        int sections = pts.Length - 3;
        percent = Mathf.Clamp01(percent);
        int i = Math.Min((int)Math.Floor(percent * sections), sections - 1);
        float u = percent * sections - i;
        Vector3 a = pts[i], b = pts[i + 1], c = pts[i + 2], d = pts[i + 3];
        return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
    }
}
