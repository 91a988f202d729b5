// The host's part, as Unity's player, build settings and scenes do it: registers the levels by the names
// the code loads, makes the "MusicMaster" with placeholder clips, loads the first level and runs the frame
// loop with the console device on standard input.
using System;
using UnityEngine;

public static class Program
{
    /// <summary>A level: a root object named after its scene class holding that component, and a "Main Camera".</summary>
    static void Level<T>(string name) where T : GameScene
    {
        Player.RegisterLevel(name, () =>
        {
            new GameObject("Main Camera").AddComponent<Camera>();
            new GameObject(typeof(T).Name).AddComponent<T>();
        });
    }

    public static void Register()
    {
        Level<Logo>("Logo");
        Level<GameTitle>("title");
        Level<MenuMain>("menu");
        Level<GameCaffe>("GameMain");
        Level<TumikkoGame>("TippyWall");
        Level<GameMainLoop>("GameMainLoop");
        Level<TestScene>("TestScene");
    }

    public static void Start(string level)
    {
        Register();
        var music = new GameObject("MusicMaster");
        var master = music.AddComponent<MusicMaster>();
        master.list = Clips("bgm", 7);
        master.selist = Clips("se", 20);
        Player.LoadLevel(level);
    }

    static AudioClip[] Clips(string kind, int count)
    {
        var clips = new AudioClip[count];
        for (int i = 0; i < count; i++) clips[i] = new AudioClip { name = kind + (kind == "bgm" ? i + 1 : i) };
        return clips;
    }

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "Logo");
        ConsoleDevice.Run(Console.In);
    }
}
