/*
 * Tests of the café level "GameMain". Each starts from a fresh save through Game.Start, which may
 * change AC.House first and sets coffeecount to 10. Each then drives the player with console
 * commands and checks the printed screen, AC.House and AC.stagemanager. Most go through OpenShop,
 * which gets past the stage's opening before the test acts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class CafeTests
{
    /// <summary>
    /// Holds LeftControl for up to 20 seconds of play until a STATUSWINDOW sprite shows, then lets
    /// it go, so the tests below start once that window's button is on screen.
    /// </summary>
    static void OpenShop(System.Action<data.Housedata> setup = null)
    {
        Game.Start("GameMain", setup);
        Game.Do("keydown LeftControl");
        Assert.True(Game.Until(() => Game.Shows("STATUSWINDOW"), 20));
        Game.Do("keyup LeftControl");
    }

    [Fact]
    public void StageOnePlaysThroughToAClear()
    {
        Game.Start("GameMain");
        // The greeting text needs 3.5 seconds of play before it shows; a press and release then
        // moves on to the next line.
        Game.Wait(3.5f);
        Assert.Contains("ラビットハウスへようこそ。", Game.Screen);
        Game.Do("press", "release", "wait 0.5");
        Assert.Contains("今日からお店を開けます。", Game.Screen);
        Game.Do("keydown LeftControl");
        Assert.True(Game.Until(() => Game.Shows("カフェ　オープン！"), 10));
        Game.Do("keyup LeftControl");
        // Each marker may show only briefly, so every one ever seen is collected here. The screen
        // is read only on frames whose count is a multiple of 30.
        var seen = new HashSet<string>();
        Assert.True(Game.Until(() =>
        {
            if (Time.frameCount % 30 == 0)
            {
                var screen = Game.Screen;
                foreach (var s in new[] { "】は[注文]を実行した", "】は[コーヒー]を実行した", "】は[運搬]を実行した", "】は[会計]を実行した", "ポイント満足した！", "JUDGEBOX_", "HEART3", "ゲームクリア！", "ＭＶＰ" })
                    if (screen.Contains(s)) seen.Add(s);
                // Moving the pointer over a HEART3 sprite picks it up, as the heart test below
                // checks.
                Game.Do("move HEART3");
                if (screen.Contains("ＭＶＰ")) Game.Do("click ＭＶＰ");
            }
            // The stage is played for up to 240 seconds and ends once a level named "Menu" has
            // been loaded.
            return Game.levels.Contains("Menu");
        }, 240));
        // Joining the markers never seen gives "" when all appeared, so a failure lists the
        // missing ones.
        Assert.Equal("", string.Join(",", new[] { "】は[注文]を実行した", "】は[コーヒー]を実行した", "】は[運搬]を実行した", "】は[会計]を実行した", "ポイント満足した！", "JUDGEBOX_", "HEART3", "ゲームクリア！", "ＭＶＰ" }.Where(s => !seen.Contains(s))));
        Assert.True(AC.stagemanager.Get(1).isClear);
        Assert.True(AC.stagemanager.Get(2).isOpen);
        Assert.True(AC.House.heartP >= 5);
        // Started at 10 beans by Game.Start, so at least one was used.
        Assert.True(AC.House.coffeecount < 10);
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void StatusWindowPausesAndGivingUpHalvesTheHearts()
    {
        OpenShop(h => h.heartP = 10);
        Game.Do("click STATUSWINDOW");
        // The status window stops time while open; a second click gives timeScale 1 again.
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("ギブアップする", Game.Screen);
        Game.Do("click STATUSWINDOW", "wait 0.2");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("ギブアップする", Game.Screen);

        AC.House.heartP += 8;
        Game.Do("click STATUSWINDOW", "click ギブアップする");
        Assert.True(Game.Until(() => Game.Shows("残念、ギブアップ"), 5));
        Assert.True(Game.Until(() => Game.Shows("ＭＶＰ"), 5));
        Assert.Contains("攻略失敗で半分", Game.Screen);
        // The MVP label is clicked again at every check until the menu level loads.
        Assert.True(Game.Until(() => { Game.Do("click ＭＶＰ"); return Game.levels.Contains("Menu"); }, 10));
        // 14 is the 10 held at the start plus half of the 8 added during the stage.
        Assert.Equal(14, AC.House.heartP);
        Assert.False(AC.stagemanager.Get(1).isClear);
    }

    [Fact]
    public void RunningOutOfCoffeeEndsTheStage()
    {
        OpenShop();
        AC.House.coffeecount = 0;
        Assert.True(Game.Until(() => Game.Shows("コーヒー豆不足"), 5));
    }

    [Fact]
    public void CoffeeIsMadeFromTheLastBeansAndMissingBreadIsNotCounted()
    {
        // With the coffee skill off for Cocoa and Rize, the test waits for a WaitressMakeCoffee to
        // appear.
        OpenShop(h => { h.SetSkillflag(ChrID.COCOA, SkillTypes.MAKECOFFEE, false); h.SetSkillflag(ChrID.RIZE, SkillTypes.MAKECOFFEE, false); });
        Behavior.WaitressMakeCoffee maker = null;
        Assert.True(Game.Until(() => (maker = Object.FindObjectOfType<Behavior.WaitressMakeCoffee>()) != null, 60));
        // The private orderlist is read by reflection, so stock can be set to exactly the queued
        // count.
        var orders = (System.Collections.IList)typeof(Behavior.Waitress).GetField("orderlist", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(maker);
        AC.House.coffeecount = orders.Count;
        AC.House.pancount = 0;
        // No bread in stock while every customer wants bread; pancount must still be 0 at the end,
        // never below it.
        foreach (var c in Object.FindObjectsOfType<data.Customer>()) c.isPan = true;
        Assert.True(Game.Until(() => AC.House.coffeecount == 0, 5));
        AC.House.coffeecount = 1; // a coffee drop picked up before the shop looks at its stock
        Assert.True(Game.Until(() => Object.FindObjectsOfType<Coffee>().Length > 0, 20));
        Assert.Equal(0, AC.House.pancount);
    }

    [Fact]
    public void HeartsDropWhereTheyFallAndThePointerPicksThemUp()
    {
        OpenShop(h => h.heartP = 0);
        AC.gamecaffe.StartCoroutine(Behavior.DropItem.SetDropItem(3, new Vector3(100, 0)));
        Game.Wait(1.5f);
        Assert.Equal(3, Game.Screen.Split('\n').Count(l => l.StartsWith("HEART3")));
        // "move HEART3 n" points at the n-th HEART3 shown; each picked heart adds one, so 0
        // becomes 3.
        Game.Do("move HEART3 1", "wait 0.1", "move HEART3 2", "wait 0.1", "move HEART3 3", "wait 0.1");
        Assert.Equal(3, AC.House.heartP);
    }

    [Fact]
    public void TippyIsSummonedOnceUnlockedAndCounted()
    {
        // Tippy is unlocked with one summon in slot 1; clicking TR02 must spend it, and a second
        // click must remove the sprite.
        OpenShop(h => { h.isTippy = true; h.TippyCount[1] = 1; });
        Assert.True(Game.Until(() => Game.Shows("TR02"), 30));
        Game.Do("wait 1", "click TR02");
        Assert.True(Game.Until(() => AC.House.TippyCount[1] == 0, 5));
        Game.Do("wait 2", "click TR02");
        Assert.True(Game.Until(() => !Game.Shows("TR02"), 3));
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void DungeonStageSendsTheDeathCharacter()
    {
        // Stage 5 must send a data.Death within 40 seconds and then run five seconds with no
        // logged error.
        OpenShop(h => h.stage = 5);
        Assert.True(Game.Until(() => Object.FindObjectsOfType<data.Death>().Length > 0, 40));
        Game.Wait(5);
        Assert.Empty(Debug.errors);
    }
}
