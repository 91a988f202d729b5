/*
 * Plays full TippyWall rounds through the Game harness. Play seeds the house data, waits for the
 * start message, then moves the pointer and presses. Finish waits for the end message, releases,
 * then waits for the reward message. Tests call Play, may inspect thrown objects, call Finish, and
 * then check the throw and tippy counts in AC.House.
 */
using System.Linq;
using Behavior;
using UnityEngine;
using Xunit;

public class TumikkoGameTests
{
    static void Play(string pointer, System.Action<data.Housedata> stock)
    {
        Game.Start("TippyWall", stock);
        Assert.True(Game.Until(() => Game.Shows("ゲームスタート！"), 3));
        Game.Do(pointer, "press");
    }

    static void Finish()
    {
        Assert.True(Game.Until(() => Game.Shows("終了！"), 30));
        Game.Do("release");
        Assert.True(Game.Until(() => Game.Shows("ティッピーGET！"), 30));
    }

    [Fact]
    public void ThrowsOntoTheHandScoreTippies()
    {
        // Twelve kinds at 5 each make 60 tumikko, so a total below 60 shows that some were thrown.
        Play("move 900 300", h => { for (int i = 0; i < 12; i++) h.tumicount[i] = 5; });
        Finish();
        Assert.True(AC.House.tumicount.Sum() < 60);
        Assert.Contains("Point", Game.Screen);
        Assert.True(AC.House.TippyCount.Sum() > 0);
        Game.Do("click ティッピーGET！");
        Assert.True(Game.Until(() => Game.levels.Contains("menu"), 5));
        Game.Wait(1);
        // The menu must show the highest tippy count followed by " (".
        Assert.Contains(AC.House.TippyCount.Max() + " (", Game.Screen);
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void ThrowsThatFallOffGainNothing()
    {
        // The pointer at 1280, 0 should send every throw off the wall, so no TumikkoObject remains
        // and no tippy is earned.
        Play("move 1280 0", h => h.tumicount[0] = 50);
        Game.Wait(2);
        Assert.True(Game.Until(() => Object.FindObjectsOfType<TumikkoObject>().Length == 0, 3));
        Finish();
        Assert.True(AC.House.tumicount[0] < 50);
        Assert.Equal(0, AC.House.TippyCount.Sum());

        // a second game: its music, stopped at the end of the first, plays again
        var console = System.Console.Out;
        var output = new System.IO.StringWriter();
        System.Console.SetOut(output);
        AudioSource.silent = false;
        try
        {
            Application.LoadLevel("TippyWall");
            Assert.True(Game.Until(() => output.ToString().Contains("[bgm] bgm5"), 5));
        }
        finally { System.Console.SetOut(console); }
    }

    [Fact]
    public void HeavyTumikkoScoreRedTippiesOnly()
    {
        Play("move 900 300", h => h.tumicount[3] = 3);
        Assert.True(Game.Until(() => Object.FindObjectsOfType<TumikkoObject>().Length > 0, 3));
        var thrown = Object.FindObjectsOfType<TumikkoObject>().First();
        // Kind 3 throws at scale 1.25 with gravity scale 3.
        Assert.Equal(1.25f, thrown.transform.localScale.x);
        Assert.Equal(3f, thrown.rigidbody2D.gravityScale);
        Finish();
        Assert.Equal(0, AC.House.tumicount[3]);
        int landed = Game.Screen.Split('\n').Count(l => l.StartsWith("10Point"));
        // Each 10Point line counts one landing, and the red tippy count is that total over 16,
        // rounded up; for example, 3 landings give (30 + 15) / 16 = 2.
        Assert.Equal((10 * landed + 15) / 16, AC.House.TippyCount[0]);
        Assert.Equal(0, AC.House.TippyCount[1] + AC.House.TippyCount[2] + AC.House.TippyCount[3]);
    }
}
