/*
 * Checks that a save keeps the progress set before it and that a save under another versionconst
 * is refused. Also drives the older scene selector and the test scene with the boost banner.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void SaveKeepsProgressAndAnotherVersionIsIgnored()
    {
        Game.Start("TestScene", h => { h.heartP = 42; h.tumicount[3] = 7; h.SetExp(ChrID.RIZE, 12); h.SetSkillflag(ChrID.COCOA, SkillTypes.CASHER, false); });
        AC.skillmanager.Get(ChrID.HOUSE, SkillTypes.HP).lv = 3;
        AC.House.SetStageClear(1, true);
        AC.savedata.Save();

        // Initialize resets heartP to 0, so a 42 after Load can only come from the file.
        AC.savedata.Initialize();
        Assert.Equal(0, AC.House.heartP);
        Assert.True(AC.savedata.Load());
        Assert.Equal(42, AC.House.heartP);
        Assert.Equal(7, AC.House.tumicount[3]);
        Assert.Equal(12, AC.House.GetExp(ChrID.RIZE));
        Assert.False(AC.House.GetSkillflag(ChrID.COCOA, SkillTypes.CASHER));
        Assert.Equal(3, AC.skillmanager.Get(ChrID.HOUSE, SkillTypes.HP).lv);
        Assert.True(AC.stagemanager.Get(1).isClear);
        Assert.True(AC.stagemanager.Get(2).isOpen);

        // Later tests need versionconst back at 1.0, so the finally restores it even when an
        // assert fails.
        Savedata.versionconst = 2.0f;
        try
        {
            AC.savedata.Initialize();
            // Under the other version, Load fails and the fields keep their freshly initialised
            // values.
            Assert.False(AC.savedata.Load());
            Assert.Equal(0, AC.House.heartP);
            Assert.False(AC.stagemanager.Get(2).isOpen);
        }
        finally { Savedata.versionconst = 1.0f; }
    }

    [Fact]
    public void OldSceneSelectorLoadsWhatExists()
    {
        Game.Start("GameMainLoop");
        Game.Wait(1);
        foreach (var label in new[] { "ステージ1", "スキル画面へ", "ゲーム終了", "ITEM TOWER", "GACHA" })
            Assert.Contains(label, Game.Screen);
        Game.Do("click GACHA");
        Assert.True(Game.Until(() => Debug.errors.Count > 0, 2));
        // The GACHA button only logs an error naming GACHA, and the player keeps running.
        Assert.Contains("GACHA", Debug.errors[0]);
        Assert.False(Player.quit);

        Game.Start("GameMainLoop", h => h.SetStageClear(1, true));
        Game.Wait(1);
        Game.Do("click ステージ2");
        Assert.True(Game.Until(() => Debug.errors.Count > 0, 2));
        // Stage 2 needs stage 1 cleared; the click sets stage 2 and logs an error naming ADV.
        Assert.Contains("ADV", Debug.errors[0]);
        Assert.Equal(2, AC.House.stage);

        Game.Start("GameMainLoop");
        Game.Wait(1);
        Game.Do("click ITEM TOWER");
        // ITEM TOWER loads a level named "TIPPYWALL", and a TumikkoGame must exist afterwards.
        Assert.True(Game.Until(() => Game.levels.Contains("TIPPYWALL"), 2));
        Assert.NotNull(Object.FindObjectOfType<TumikkoGame>());

        Game.Start("GameMainLoop");
        Game.Wait(1);
        Game.Do("click ゲーム終了");
        Assert.True(Game.Until(() => Player.quit, 2));
        Assert.True(File.Exists(Game.SaveFile));
    }

    [Fact]
    public void TestSceneShowsTheBoostBanner()
    {
        Game.Start("TestScene");
        Game.Wait(0.5f);
        // Screen() prints line breaks as " / ", so a two-line banner reads "コーヒー / ２倍！".
        Assert.Contains("コーヒー / ２倍！", Game.Screen);
        Assert.Contains("CI01", Game.Screen);
        Game.Wait(6);
        // The CI01 sprite must be gone after six more seconds.
        Assert.DoesNotContain("CI01", Game.Screen);
        Assert.False(Player.quit);
        Assert.Empty(Debug.errors);
    }
}
