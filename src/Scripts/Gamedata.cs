/*
 * Holds the one set of managers for the whole process; Initialize builds them once, creating fresh
 * save data and then loading any saved game over it.
 */
using UnityEngine;

/// <summary>
/// ゲーム全体のマネージャーの本体です
/// プロセスで一度だけ作られ、シーンをまたいで同じ状態を持ち続けます
/// </summary>
public class Gamedata
{
    /// <summary>
    /// Null until Initialize runs.
    /// </summary>
    public static Gamedata instance { get; private set; }

    public DataManager data { get; private set; }
    public Savedata save { get; private set; }
    public SkillManager skill { get; private set; }
    public OrderManager order { get; private set; }
    public TableManager table { get; private set; }
    public StageManager stage { get; private set; }

    public static void Initialize()
    {
        // A second call keeps the existing managers and their state.
        if (instance != null) return;
        instance = new Gamedata();
        instance.data = new DataManager();
        instance.save = new Savedata();
        instance.skill = new SkillManager();
        instance.order = new OrderManager();
        instance.table = new TableManager();
        instance.stage = new StageManager();

        //新規データを作ってから、セーブがあれば上書き
        instance.save.Initialize();
        instance.save.Load();
    }
}
