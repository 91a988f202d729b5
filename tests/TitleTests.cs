/*
 * Drives the logo and title scenes through the Game harness: each test starts a scene, advances
 * time with Wait, then checks the rendered Screen text, the loaded levels list, scene objects or
 * Debug.errors. Clicks are sent to Game.Do as text commands that name a visible label, so renaming
 * a label in the scene breaks the matching test.
 */
using System.IO;
using System.Linq;
using Behavior;
using UnityEngine;
using Xunit;

public class TitleTests
{
    [Fact]
    public void LogoSlidesInFadesAndLoadsTheTitle()
    {
        Game.Start("Logo");
        // Both logo words must already be on screen after 2.2 of waiting; the title load is
        // awaited only afterwards, bounded by 6.
        Game.Wait(2.2f);
        var screen = Game.Screen;
        Assert.Contains("LOGOMAKES", screen);
        Assert.Contains("IXVILOR", screen);
        Assert.True(Game.Until(() => Game.levels.Contains("title"), 6));
        Game.Wait(1);
        foreach (var label in new[] { "体験版", "WEBページへ", "終了", "セーブデータ初期化", "version 1.00" })
            Assert.Contains(label, Game.Screen);
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void TitleBoxMovesAndDropsTumikkoThatFallOntoTheFloor()
    {
        Game.Start("title");
        Game.Wait(0.5f);
        // Child index 1 of the emitter is taken as the moving box, and its x is sampled before and
        // after a wait of 3.
        var box = Object.FindObjectOfType<TumiEmitter>().transform.GetChild(1);
        float x0 = box.localPosition.x;
        Game.Wait(3);
        Assert.NotEqual(x0, box.localPosition.x);
        // A tumikko counts as landed when its vertical velocity is exactly zero and it lies below
        // y = -2.5.
        Assert.True(Game.Until(() => Object.FindObjectsOfType<MoveTumi>().Any(t => t.rigidbody2D.velocity.y == 0 && t.transform.position.y < -2.5f), 10));
        var tumi = Object.FindObjectsOfType<MoveTumi>().First();
        // Moving it to y = -8 puts it below the floor, and it must be destroyed within the bound,
        // which Unity's bool conversion of a destroyed object reports as !tumi.
        tumi.transform.localPosition = new Vector3(0, -8);
        Assert.True(Game.Until(() => !tumi, 3));
    }

    [Fact]
    public void TrialWritesTheSaveAndLoadsTheMenu()
    {
        Game.Start("title");
        Game.Wait(1);
        Game.Do("click 体験版");
        Assert.True(Game.Until(() => Game.levels.Contains("menu"), 3));
        Assert.True(File.Exists(Game.SaveFile));
    }

    [Fact]
    public void ExitEndsThePlayer()
    {
        Game.Start("title");
        Game.Wait(1);
        Game.Do("click 終了");
        Assert.True(Game.Until(() => Player.quit, 3));
    }

    [Fact]
    public void SaveResetAsksFirstAndResetsOnYes()
    {
        // The callback seeds heartP at 50, so answering no must leave it at 50 and answering yes
        // must drop it to 0.
        Game.Start("title", h => h.heartP = 50);
        Game.Wait(1);
        Game.Do("click セーブデータ初期化", "wait 0.5");
        Assert.Contains("初期化しますか？", Game.Screen);
        Game.Do("click いいえ", "wait 0.5");
        Assert.DoesNotContain("初期化しますか？", Game.Screen);
        Assert.Equal(50, AC.House.heartP);

        Game.Do("click セーブデータ初期化", "wait 0.5", "click はい", "wait 0.5");
        Assert.Equal(0, AC.House.heartP);
        Assert.Contains("セーブデータを初期化しました", Game.Screen);
        Assert.True(File.Exists(Game.SaveFile));
        // One more click must close the completion message.
        Game.Do("click 初期化", "wait 0.5");
        Assert.DoesNotContain("セーブデータを初期化しました", Game.Screen);
    }

    [Fact]
    public void WebPageFailureIsLoggedAndTheTitleGoesOn()
    {
        Game.Start("title");
        Game.Wait(1);
        Game.Do("click WEBページへ");
        // Opening the web page fails in the test player; the error must be logged, and the trial
        // button must still load the menu afterwards.
        Assert.Contains(Debug.errors, e => e.Contains("studio.example"));
        Game.Do("click 体験版");
        Assert.True(Game.Until(() => Game.levels.Contains("menu"), 3));
    }
}
