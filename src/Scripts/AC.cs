/*
 * Static shortcuts to the game's managers. Most read fields of Gamedata.instance, House goes
 * through the save data, and gamecaffe and commandtable search the scene each time they are read.
 */
using UnityEngine;

/// <summary>
/// ゲーム全体のマネージャーへのアクセサです
/// </summary>
public class AC
{
    public static data.Housedata House { get { return savedata.house; } }

    public static DataManager datamanager { get { return Gamedata.instance.data; } }

    public static Savedata savedata { get { return Gamedata.instance.save; } }

    public static SkillManager skillmanager { get { return Gamedata.instance.skill; } }

    public static OrderManager ordermanager { get { return Gamedata.instance.order; } }

    public static TableManager tablemanager { get { return Gamedata.instance.table; } }

    public static SpriteFactory spritefactory { get { return SpriteFactory.instance; } }

    public static StageManager stagemanager { get { return Gamedata.instance.stage; } }

    /// <summary>
    /// FindObjectOfType runs on every read, so frequent callers pay for a scene search each time.
    /// </summary>
    public static GameCaffe gamecaffe { get { return UnityEngine.Object.FindObjectOfType<GameCaffe>(); } }

    public static CommandTable2 commandtable { get { return gamecaffe.GetComponentInChildren<CommandTable2>(); } }
}
