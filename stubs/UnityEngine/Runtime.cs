// Stand-in for Unity's runtime services: Time, Application, Resources, Input, Camera, textures, sprites,
// renderers and audio (audio only prints what plays). Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Advance is the only way time, deltaTime and frameCount change, so they move once per Player
    /// frame, and the other classes only hold values or give fixed ones. Unlike Unity,
    /// Resources.Load gives a 1×1 Texture2D for any PNG, Sprite.Create keeps only the rect, and
    /// Camera.main returns whatever Camera FindObjectOfType finds, with no MainCamera tag check.
    /// </summary>
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale; time += deltaTime; frameCount++;
        }
        internal static void Reset() { time = 0; deltaTime = 0; timeScale = 1f; frameCount = 0; }
    }

    public static class Application
    {
        /// <summary>Where saves go: the user's data folder, or what a test sets.</summary>
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "RabbitHouse");
        public static void LoadLevel(string name) { Player.RequestLevel(name); }
        public static void Quit() { Player.quit = true; }
    }

    public static class Resources
    {
        /// <summary>The Resources folder beside the program.</summary>
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            string file = Path.Combine(root, path);
            if (File.Exists(file + ".json")) return new TextAsset(File.ReadAllText(file + ".json")) { name = Path.GetFileName(path) };
            if (File.Exists(file + ".txt")) return new TextAsset(File.ReadAllText(file + ".txt")) { name = Path.GetFileName(path) };
            if (File.Exists(file + ".png")) return new Texture2D(1, 1) { name = Path.GetFileName(path) };
            if (File.Exists(file + ".prefab")) return Prefab.Read(file + ".prefab");
            return null;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public static Texture2D blackTexture { get { return new Texture2D(4, 4) { name = "black" }; } }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f, uint extrude = 0, SpriteMeshType meshType = SpriteMeshType.Tight, Vector4 border = default(Vector4))
        {
            return new Sprite { rect = rect };
        }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public static bool silent;
        public void Play() { if (!silent) Console.WriteLine("[bgm] " + (clip == null ? "none" : clip.name)); }
        /// <summary>
        /// Does nothing, since Play only prints.
        /// </summary>
        public void Stop() { }
        public void PlayOneShot(AudioClip c) { if (!silent) Console.WriteLine("[se] " + (c == null ? "none" : c.name)); }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
        /// <summary>A 1280×768 screen at 100 pixels a unit, centred on the world's origin.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3((p.x - Screen.width / 2) / 100f, (p.y - Screen.height / 2) / 100f, 0); }
    }

    public static class Screen
    {
        public const int width = 1280, height = 768;
    }

    /// <summary>Mouse and keys, set by the console device (or a test).</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static bool mouse, mouseDown, pressed, released;
        public static Vector3 mousePosition;
        public static bool GetKey(KeyCode k) { return keys.Contains(k); }
        /// <summary>
        /// Only the left button (0) is tracked; any other button number gives false, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int b) { return b == 0 && mouse; }
        public static bool GetMouseButtonDown(int b) { return b == 0 && mouseDown; }

        public static void SetKey(KeyCode k, bool down) { if (down) keys.Add(k); else keys.Remove(k); }
        public static void Press() { pressed = true; }
        public static void Release() { released = true; }
        internal static void BeginFrame()
        {
            if (pressed) { mouse = true; mouseDown = true; pressed = false; }
            if (released) { mouse = false; released = false; }
        }
        internal static void EndFrame() { mouseDown = false; }
        internal static void Reset() { keys.Clear(); mouse = mouseDown = pressed = released = false; mousePosition = Vector3.zero; }
    }
}
