/*
 * Maps game ids to image resources: a Resources path built from the enum name, sprite import
 * settings, and the icon chosen for a summoned character or for a skill or dropped item type.
 */
using UnityEngine;

/// <summary>
/// TextureListの画像ファイル名とスプライトの設定
/// </summary>
public static class TextureParam
{
    public class SpriteParam
    {
        /// <summary>
        /// Defaults are a centred pivot, 100 pixels per unit, no extrusion, a full-rectangle mesh
        /// and zero border.
        /// </summary>
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public float pixeltounits = 100f;
        public uint extrude = 0;
        public SpriteMeshType meshtype = SpriteMeshType.FullRect;
        public Vector4 bounds = new Vector4(0, 0, 0, 0);
    }

    //Resources以下の画像
    public static string ResourceName(TextureList id)
    {
        // The path is the enum member's name, e.g. TextureList.TR01 gives "Texture/TR01".
        return "Texture/" + id.ToString();
    }

    public static SpriteParam GetParam(TextureList id)
    {
        // Every id gets the same defaults, in a new object each call, so a caller may change it
        // freely.
        return new SpriteParam();
    }

    //召喚ティッピー
    public static TextureList toTextureList(ChrID id)
    {
        switch (id)
        {
            case ChrID.TIPPY1: return TextureList.TR01;
            case ChrID.TIPPY2: return TextureList.TR02;
            case ChrID.TIPPY3: return TextureList.TR03;
            case ChrID.TIPPY4: return TextureList.TR04;
            // Any id that is not one of the four summons gives NONE.
            default: return TextureList.NONE;
        }
    }

    //スキルとドロップアイテムのアイコン
    public static TextureList toTextureList(SkillTypes type)
    {
        switch (type)
        {
            case SkillTypes.HP: return TextureList.ICON_HP;
            case SkillTypes.SP: return TextureList.ICON_SP;
            case SkillTypes.MOVE: return TextureList.ICON_MOVE;
            case SkillTypes.MAKECOFFEE: return TextureList.ICON_COFFEE;
            case SkillTypes.MAKEPAN: return TextureList.ICON_PAN;
            case SkillTypes.MAKECAKE: return TextureList.ICON_CAKE;
            case SkillTypes.CARRYITEM: return TextureList.ICON_CARRY;
            case SkillTypes.LATE: return TextureList.ICON_LATE;
            case SkillTypes.ORDER: return TextureList.ICON_MENU;
            case SkillTypes.CASHER: return TextureList.ICON_CASHER;
            case SkillTypes.TIPPY: return TextureList.ICON_TIPPY;
            // The healing types reuse the HP and SP icons.
            case SkillTypes.HEAL_HP: return TextureList.ICON_HP;
            case SkillTypes.HEAL_SP: return TextureList.ICON_SP;
            case SkillTypes.BOOST: return TextureList.ICON_MATE;
            case SkillTypes.HEART1: return TextureList.HEART1;
            case SkillTypes.HEART2: return TextureList.HEART2;
            case SkillTypes.HEART3: return TextureList.HEART3;
            // Types with no case of their own fall back to ICON_BASE.
            default: return TextureList.ICON_BASE;
        }
    }
}
