using System.Linq;
using UnityEngine;
using Xunit;

public class TumikkoGameTests
{
    [Fact]
    public void ThrowsOntoTheHandScoreTippies()
    {
        Game.Start("TippyWall", h => { for (int i = 0; i < 12; i++) h.tumicount[i] = 5; });
        Assert.True(Game.Until(() => Game.Shows("ゲームスタート！"), 3));
        Game.Do("move 900 300", "press");
        Assert.True(Game.Until(() => Game.Shows("終了！"), 30));
        Game.Do("release");
        Assert.True(AC.House.tumicount.Sum() < 60);
        Assert.True(Game.Until(() => Game.Shows("ティッピーGET！"), 30));
        System.Console.WriteLine(Game.Screen);
        Assert.True(AC.House.TippyCount.Sum() > 0);
        Game.Do("click ティッピーGET！");
        Assert.True(Game.Until(() => Game.levels.Contains("menu"), 5));
        Assert.Empty(Debug.errors);
    }
}
