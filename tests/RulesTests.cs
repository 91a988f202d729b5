/*
 * Game-rule tests. Most call the game's managers directly on a save reset by NewSave, with no
 * level loaded. Those that make GameObjects end with Player.Reset. The last test plays the café
 * stage for real.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
    /// <summary>
    /// Resets the game data and the save in memory; unlike Game.Start it loads no level and touches
    /// no folder.
    /// </summary>
    static void NewSave()
    {
        Gamedata.Initialize();
        AC.savedata.Initialize();
    }

    [Fact]
    public void DataManagerFindsLinesByIdAndByName()
    {
        NewSave();
        Assert.Equal("ステージ3", AC.datamanager.Line(DataManager.LIST.STAGEINFO, 3)["name"]);
        // Stage id 11 has no line; a name such as "relative" gives a list, here with two entries.
        Assert.Null(AC.datamanager.Line(DataManager.LIST.STAGEINFO, 11));
        Assert.Equal(2, ((IList)AC.datamanager.Line(DataManager.LIST.STAGEINFO, "relative")).Count);
        Assert.Null(AC.datamanager.Line(DataManager.LIST.STAGEINFO, "nothing"));
        Assert.Equal(12, ((IList)AC.datamanager.Line(DataManager.LIST.TUMIKKO, 204)["param"]).Count);
        Assert.Equal(10, AC.stagemanager.stageidlist.Length);
        Assert.Equal(new Vector2(4, 1), AC.stagemanager.Get(6).mapPos);
        Assert.Contains(AC.stagemanager.stageinflist, s => s.type == 2);
        Assert.Equal(9, AC.skillmanager.GetList(ChrID.HOUSE).Count);
        // Every message type must exist for each of these five characters.
        foreach (ChrID id in new[] { ChrID.CHINO, ChrID.COCOA, ChrID.RIZE, ChrID.CUSTOMER_001, ChrID.CUSTOMER_007 })
            foreach (ChrMessages.TYPE t in System.Enum.GetValues(typeof(ChrMessages.TYPE)))
                Assert.NotNull(ChrMessages.Message(id, t));
    }

    [Fact]
    public void OrderGroupsAreServedOnceByType()
    {
        var om = new OrderManager();
        om.Initialize();
        var order = new Order(SkillTypes.MAKECOFFEE, null);
        var group = new List<Order> { new Order(SkillTypes.ORDER, null), new Order(SkillTypes.ORDER, null) };
        om.Add(order);
        om.Add(group);
        // Clearing the caller's list after Add does not empty the group: two ORDER entries are
        // still found.
        group.Clear();
        Assert.Empty(om.FindGroup(SkillTypes.CASHER));
        Assert.Equal(2, om.FindGroup(SkillTypes.ORDER).Count);
        // A group is handed out only once, so a second search for ORDER finds nothing.
        Assert.Empty(om.FindGroup(SkillTypes.ORDER));
        // An order added alone comes back as a group of one.
        Assert.Same(order, om.FindGroup(SkillTypes.MAKECOFFEE).Single());
    }

    [Fact]
    public void HouseRulesForStagesSkillsAndClasses()
    {
        NewSave();
        Assert.True(AC.stagemanager.Get(1).isOpen);
        Assert.False(AC.stagemanager.Get(2).isOpen);
        AC.House.SetStageClear(1, true);
        Assert.True(AC.stagemanager.Get(1).isClear);
        // Clearing stage 1 opens stage 2 only; stage 3 stays closed.
        Assert.True(AC.stagemanager.Get(2).isOpen);
        Assert.False(AC.stagemanager.Get(3).isOpen);

        Assert.True(AC.House.GetSkillflag(ChrID.RIZE, SkillTypes.LATE));
        AC.House.SetSkillflag(ChrID.RIZE, SkillTypes.LATE, false);
        Assert.False(AC.House.GetSkillflag(ChrID.RIZE, SkillTypes.LATE));
        Assert.True(AC.House.GetSkillflag(ChrID.COCOA, SkillTypes.LATE));

        AC.House.hp = 1000;
        // hp is capped at mhp, which is 110 at HP level 2.
        Assert.Equal(AC.House.mhp, AC.House.hp);
        AC.skillmanager.Get(ChrID.HOUSE, SkillTypes.HP).lv = 2;
        Assert.Equal(110, AC.House.mhp);

        // Backup comes before the counting, so the one MARU and one BATU below give 1 success out
        // of 2 with Cocoa as MVP.
        AC.House.Backup();
        var ok = new Order(SkillTypes.ORDER, null) { result = TextureList.JUDGEBOX_MARU };
        var bad = new Order(SkillTypes.ORDER, null) { result = TextureList.JUDGEBOX_BATU };
        AC.House.AddSkillCount(ChrID.COCOA, ok);
        AC.House.AddSkillCount(ChrID.CHINO, bad);
        Assert.Equal(1, AC.House.SuccessOrder);
        Assert.Equal(2, AC.House.MaxOrder);
        Assert.Equal(ChrID.COCOA, AC.House.MVP);

        string before = AC.House.GetClassname(ChrID.COCOA);
        var g = new GameObject();
        new GameObject().AddComponent<Canvas>();
        AC.House.SetExp(ChrID.COCOA, 500);
        // CheckLevelup is given a GameObject while a Canvas exists; 500 exp must change Cocoa's
        // class and raise her order ratio, and a DrawNumber must appear.
        AC.House.CheckLevelup(ChrID.COCOA, g);
        Assert.NotEqual(before, AC.House.GetClassname(ChrID.COCOA));
        Assert.True(AC.House.GetRatios(ChrID.COCOA, SkillTypes.ORDER) > AC.House.GetRatios(ChrID.CHINO, SkillTypes.ORDER));
        Assert.NotNull(Object.FindObjectOfType<Behavior.DrawNumber>());
        Player.Reset();
    }

    static data.Customer Customer(float hp, float skill, float attack = 0)
    {
        var g = new GameObject();
        var c = g.AddComponent<data.Customer>();
        // The list holds hp, then the same skill value five times, then 1 and 40 as they stand.
        c.Initialize(ChrID.CUSTOMER_001, "客", new List<object> { hp, skill, skill, skill, skill, skill, 1, 40 }, 1);
        g.AddComponent<CustomerBase>();
        return c;
    }

    [Fact]
    public void JudgeFollowsTheShareOfSatisfaction()
    {
        NewSave();
        AC.House.sp = AC.House.msp;
        // Full sp and a fixed random seed keep the 300 judgements below the same on every run.
        Random.InitState(3);
        var girl = new GameObject().AddComponent<data.MyChrdata>();
        girl.Initialize(ChrID.CHINO, "チノ");
        var seen = new HashSet<TextureList>();
        for (int i = 0; i < 300; i++)
        {
            // hp steps from 0.2 to 2.0 by i % 10; for example, i = 3 gives 0.8.
            var c = Customer(0.2f + (i % 10) * 0.2f, 0);
            var r = StatusCaliculator.GetStatus(girl, new Order(SkillTypes.MAKECOFFEE, c.GetComponent<CustomerBase>()));
            // The satisfaction share is dmg1 over mhp: BATU must give 0, MARU from 0.3 to 0.9, and
            // the third result at least 0.9.
            float share = r.dmg1 / c.mhp;
            if (r.result == TextureList.JUDGEBOX_BATU) Assert.Equal(0, r.dmg1);
            else if (r.result == TextureList.JUDGEBOX_MARU) Assert.InRange(share, 0.3f, 0.9f);
            else Assert.True(share >= 0.9f);
            seen.Add(r.result);
        }
        // All three results must occur across the 300 tries.
        Assert.Equal(3, seen.Count);
        var strong = Customer(1, 100);
        var hard = StatusCaliculator.GetStatus(girl, new Order(SkillTypes.ORDER, strong.GetComponent<CustomerBase>()));
        // Against skill 100 an order fails, and dmg2 must be above 0.
        Assert.Equal(TextureList.JUDGEBOX_BATU, hard.result);
        Assert.True(hard.dmg2 > 0);
        Assert.Equal(StatusCaliculator.STATUS.DEAD, StatusCaliculator.toSTATUS(0.2f));
        Assert.Equal(StatusCaliculator.STATUS.EXCELLENT, StatusCaliculator.toSTATUS(1f));
        Player.Reset();
    }

    [Fact]
    public void PathsJoinTheDoorToEverySeat()
    {
        NewSave();
        AC.tablemanager.Initialize();
        for (int i = 1; i <= 13; i++)
        {
            var seat = AC.tablemanager.GetSeatinfo(i).seat;
            // Each path runs from the exit to seat i; consecutive points differ by one chip, so
            // from (3,5) the next step is a point such as (4,5).
            var path = AC.tablemanager.Direction(AC.tablemanager.exitpos, seat);
            Assert.NotEmpty(path);
            Assert.Equal(AC.tablemanager.exitpos, path[0]);
            Assert.Equal(seat, path[path.Count - 1]);
            for (int j = 1; j < path.Count; j++)
                Assert.Equal(1f, Mathf.Abs(path[j].x - path[j - 1].x) + Mathf.Abs(path[j].y - path[j - 1].y));
        }
        // Seat 22 has no info, and a new AStar with nothing set up returns an empty path.
        Assert.Null(AC.tablemanager.GetSeatinfo(22));
        Assert.Empty(new AStar().Search(new Vector3(0, 0), new Vector3(3, 2)));
    }

    [Fact]
    public void MapChipsAndScreenPointsConvertBothWays()
    {
        for (int x = 0; x < 25; x += 3)
            for (int y = 0; y < 30; y += 4)
            {
                var screen = GameMap.ChipToScreenPoint(new Vector3(x, y));
                // Chips 0–24 by 3 and 0–28 by 4 go to screen points and back; moving the point 2
                // along x must still give the same chip.
                Assert.Equal(new Vector2(x, y), GameMap.toChip(screen + new Vector3(2, 0)));
            }
    }

    [Fact]
    public void AngryCustomersCostHpAndSpAndDropLess()
    {
        Game.Start("GameMain");
        Game.Do("keydown LeftControl");
        Assert.True(Game.Until(() => Game.Shows("STATUSWINDOW"), 20));
        Game.Do("keyup LeftControl");
        var g = Character.Create(ChrID.CUSTOMER_001, 1);
        g.transform.SetParent(AC.gamecaffe.layer0);
        var c = g.GetComponent<data.Customer>();
        Game.Wait(0.05f);
        float hp = AC.House.hp, sp = AC.House.sp;
        // After 0.6 seconds of anger, hp must fall by about 0.1 and sp by about 0.25, with no
        // drops counted yet.
        c.SetAngerCount(0.01f);
        Game.Wait(0.6f);
        Assert.InRange(hp - AC.House.hp, 0.09f, 0.11f);
        Assert.InRange(sp - AC.House.sp, 0.22f, 0.28f);
        Assert.Equal(0, c.dropcount);
        // Setting hp to 0 must give dropcount 3 at once, with no frame run in between.
        c.hp = 0;
        Assert.Equal(3, c.dropcount);
    }
}
