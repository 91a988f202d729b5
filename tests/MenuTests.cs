/*
 * Tests of the menu level. Open starts "menu" on a fresh save, which a callback may change first,
 * and lets it run one second. The tests then click buttons by label or sprite name and check the
 * screen lines together with AC.House and the save.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static void Open(System.Action<data.Housedata> setup = null)
    {
        Game.Start("menu", setup);
        Game.Wait(1);
    }

    [Fact]
    public void StatusTogglesFlipSkillFlagsAndEachSkillMustStayOnForSomeone()
    {
        Open(h => h.heartP = 7);
        var screen = Game.Screen;
        foreach (var label in new[] { "Status", "7 (", "TR04", "チノ:見習い", "ココア:見習い", "リゼ:見習い", "商品ご購入", "▲" })
            Assert.Contains(label, screen);
        // A new save shows 12 ICON_ lines; four cleared stages raise this to 15 in the last test.
        Assert.Equal(12, screen.Split('\n').Count(l => l.StartsWith("ICON_")));

        // "ICON_MENU 2" is the second button showing that sprite, Cocoa's order toggle; a second
        // click turns it back on.
        Game.Do("click ICON_MENU 2");
        Assert.False(AC.House.GetSkillflag(ChrID.COCOA, SkillTypes.ORDER));
        Assert.True(AC.House.GetSkillflag(ChrID.CHINO, SkillTypes.ORDER));
        Game.Do("click ICON_MENU 2");
        Assert.True(AC.House.GetSkillflag(ChrID.COCOA, SkillTypes.ORDER));

        Game.Do("click ICON_COFFEE 1", "click ICON_COFFEE 2", "click ICON_COFFEE 3", "wait 0.2");
        // With the coffee skill off for all three, the first ICON_COFFEE image is drawn grey at
        // alpha 63.
        Assert.Equal(new Color32(127, 127, 127, 63), Object.FindObjectsOfType<Image>().First(i => i.sprite.name == "ICON_COFFEE").color);
        // Levelling up is refused while a skill is off for everyone, and the status page stays.
        Game.Do("click レベルアップ", "wait 0.5");
        Assert.Contains("各スキルは全員で最低一個はONにしてください", Game.Screen);
        Assert.Contains("Status", Game.Screen);

        // a restart from that save opens the status page, where the skill can be switched back on and the menu left
        AC.savedata.Initialize();
        // Game.Start deleted every save, so Load returning true proves the menu wrote one during
        // this test.
        Assert.True(AC.savedata.Load());
        Application.LoadLevel("menu");
        Game.Wait(1);
        Assert.Contains("Status", Game.Screen);
        Game.Do("click ICON_COFFEE 2", "click 終了");
        Assert.True(Game.Until(() => Player.quit, 3));
    }

    [Fact]
    public void LevelUpSpendsHeartsAndRechecksTheCards()
    {
        Open(h => h.heartP = 25);
        Game.Do("click レベルアップ", "wait 0.5");
        Assert.DoesNotContain("ティッピー", Game.Screen);
        Assert.DoesNotContain("ラテ", Game.Screen);
        // The first HP level costs 10 hearts: 25 becomes 15 and the skill reaches level 2.
        Game.Do("click 体力", "wait 0.2");
        Assert.Equal(15, AC.House.heartP);
        Assert.Equal(2, AC.skillmanager.Get(ChrID.HOUSE, SkillTypes.HP).lv);
        var screen = Game.Screen;
        Assert.Contains("LEVELUP!!", screen);
        Assert.Contains("LV2", screen);
        Assert.Contains("15 (", screen);
        Assert.Contains("28 (", screen);
        // A second click buys nothing, so 15 hearts stay; やる気 then costs 10, leaving 5.
        Game.Do("click 体力");
        Assert.Equal(15, AC.House.heartP);
        Game.Do("click やる気");
        Assert.Equal(5, AC.House.heartP);
        // With 5 hearts left, the 注文 button is shown as disabled.
        Assert.EndsWith("[disabled]", Game.Screen.Split('\n').First(l => l.StartsWith("注文")).Trim());
    }

    [Fact]
    public void TumikkoPageIsClosedBeforeStageTwo()
    {
        Open();
        Game.Do("click つみっこ", "wait 0.5");
        Assert.Contains("まだ選ぶことができません", Game.Screen);
    }

    [Fact]
    public void GachaGivesTumikkoAndTheGameNeedsSome()
    {
        Open(h => { h.isTippy = true; h.heartP = 20; });
        Game.Do("click つみっこ", "wait 0.5", "click つみっこ 2", "wait 0.5");
        // The second つみっこ button starts the game, but with no tumikko it only shows this error.
        Assert.Contains("つみっこが０個です", Game.Screen);
        Game.Do("click エラー！", "wait 0.5", "click がちゃ", "wait 0.5");
        // The gacha takes all 20 hearts, and with 0 left its button turns disabled.
        Assert.Equal(0, AC.House.heartP);
        var line = Game.Screen.Split('\n').First(l => l.StartsWith("つみっこを手に入れた！"));
        // The count sits between the prefix and '個': "つみっこを手に入れた！ 個数:3個" gives 3.
        int count = int.Parse(line.Substring("つみっこを手に入れた！ 個数:".Length).Split('個')[0]);
        Assert.True(AC.House.tumicount.Sum() >= 2 * count);
        Assert.Contains("★", Game.Screen);
        Assert.EndsWith("[disabled]", Game.Screen.Split('\n').First(l => l.StartsWith("がちゃ")).Trim());
        Game.Do("click つみっこを手に入れた！ 個数:" + count + "個", "wait 0.5", "click つみっこ 2");
        // Once tumikko are held, the second つみっこ button loads TippyWall.
        Assert.True(Game.Until(() => Game.levels.Contains("TippyWall"), 3));
    }

    [Fact]
    public void StageMapOpensTheSuppliesDialogAndStartsTheStage()
    {
        Open(h => h.heartP = 30);
        Game.Do("click お店開店！", "wait 0.5");
        Assert.Contains("ステージ1", Game.Screen);
        Assert.DoesNotContain("ステージ2", Game.Screen);
        Game.Do("click ステージ1", "wait 0.5");
        Assert.Contains("開始しますか？", Game.Screen);
        Game.Do("click UP");
        // One UP trades 10 hearts for 5 beans: 30 becomes 20 and 10 becomes 15.
        Assert.Equal(20, AC.House.heartP);
        Assert.Equal(15, AC.House.coffeecount);
        Game.Do("click DOWN");
        Game.Do("click DOWN");
        // Two DOWN clicks leave 10 beans, not 5, so the count does not drop below the starting 10.
        Assert.Equal(10, AC.House.coffeecount);
        Game.Do("click やめる", "wait 0.5");
        // Cancelling gives back the spent hearts and closes the dialog.
        Assert.Equal(30, AC.House.heartP);
        Assert.DoesNotContain("開始しますか？", Game.Screen);

        Game.Do("click ステージ1", "wait 0.5", "click UP", "click 開始！");
        Assert.True(Game.Until(() => Game.levels.Contains("GameMain"), 3));
        Assert.Equal(1, AC.House.stage);
        // The dialog has been opened twice in this test when challengeCount is read as 2.
        Assert.Equal(2, AC.stagemanager.Get(1).challengeCount);
        Assert.Equal(15, AC.House.coffeecount);
        Assert.Equal(10, AC.House.roulet);
    }

    [Fact]
    public void ShopPageFailureIsLoggedAndThePageStays()
    {
        Open();
        Game.Do("click レベルアップ", "wait 0.5", "click 商品ご購入", "wait 0.5");
        // Opening the shop page must log an error naming shop.example, while the Level Up page
        // stays.
        Assert.Contains(Debug.errors, e => e.Contains("shop.example"));
        Assert.Contains("Level Up", Game.Screen);
    }

    [Fact]
    public void ExitWritesTheSaveAndEndsThePlayer()
    {
        Open(h => h.heartP = 3);
        Game.Do("click 終了");
        Assert.True(Game.Until(() => Player.quit, 3));
        // SaveFile is savedata.dat in the persistent data folder that Game.Start points at the
        // temporary saves.
        Assert.True(File.Exists(Game.SaveFile));
    }

    [Fact]
    public void ClearedStagesAnnounceTheUnlocksOnce()
    {
        Game.Start("menu", h => { foreach (var i in new[] { 2, 4, 6, 8 }) h.SetStageClear(i, true); });
        Game.Wait(1);
        // Stages 2, 4, 6 and 8 cleared before the menu loads give four notices and set all four
        // unlock flags.
        Assert.Equal(4, Game.Screen.Split('\n').Count(l => l.StartsWith("お知らせ")));
        Assert.True(AC.House.isTippy && AC.House.isLate && AC.House.isCake && AC.House.isPan);
        Assert.Equal(15, Game.Screen.Split('\n').Count(l => l.StartsWith("ICON_")));
    }
}
