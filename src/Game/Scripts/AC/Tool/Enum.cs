//キャラクターのid一設定します


public enum ChrID
{
    /// <summary>
    /// Customer ids run 1 to 7, below the 101 range of the named characters.
    /// </summary>
    CUSTOMER_001 = 1,
    CUSTOMER_002 = 2,
    CUSTOMER_003 = 3,
    CUSTOMER_004 = 4,
    CUSTOMER_005 = 5,
    CUSTOMER_006 = 6,
    CUSTOMER_007 = 7,

    CHINO = 101,
    COCOA = 102,
    RIZE = 103,
    EQUIPITEM = 104,
    EMPTY = 105,
    ITEM = 106,
    HOUSE = 107,
    DEATH = 108,

    /// <summary>
    /// Twelve consecutive ids, 109 to 120.
    /// </summary>
    TUMIKKO01 = 109,
    TUMIKKO02 = 110,
    TUMIKKO03 = 111,
    TUMIKKO04 = 112,
    TUMIKKO05 = 113,
    TUMIKKO06 = 114,
    TUMIKKO07 = 115,
    TUMIKKO08 = 116,
    TUMIKKO09 = 117,
    TUMIKKO10 = 118,
    TUMIKKO11 = 119,
    TUMIKKO12 = 120,


    //召喚ティッピー
    TIPPY1 = 201,
    TIPPY2 = 202,
    TIPPY3 = 203,
    TIPPY4 = 204,


}



//スキルのidは設定する
public enum SkillID
{
    //HP回復皿
    HP01 = 1,
    /// <summary>
    /// Base ids step by 20 per kind (1, 21, 41, 61, 81, 101), with numbered variants filling the
    /// values after each base.
    /// </summary>
    SP01 = 21,
    MOVE01 = 41,
    COFFEE01 = 61,
    COFFEE02 = 62,
    COFFEE03 = 63,
    COFFEE04 = 64,
    COFFEE05 = 65,

    PAN01 = 81,
    CAKE01 = 101,

    //アタッチ
    CARRY01 = 121,
    CARRY02 = 122,
    CARRY03 = 123,
    CARRY04 = 124,
    CARRY05 = 125,
    LATE01 = 141,

    ORDER01 = 161,
    CASHER01 = 181,





    //ドロップアイテム　スキル
    TIPPY = 201,
    /// <summary>
    /// Drop item skills start at 401 and step by 20, with HEART1 to HEART3 following BOOST01
    /// consecutively.
    /// </summary>
    HEAL_HP01 = 401,
    HEAL_SP01 = 421,
    BOOST01 = 441,
    HEART1 = 442,
    HEART2 = 443,
    HEART3 = 444,

}





//スキルのタイプは設定する
public enum SkillTypes
{
    EMPTY = 0,  //スキルのタイプから作る

    HP = 1,
    SP = 2,
    MOVE = 3,
    MAKECOFFEE = 4, //コーヒーを作成します
    MAKEPAN = 5,    //パンを作成します
    MAKECAKE = 6,


    CARRYITEM = 7, //持っているアイテムを投げるよん
    LATE = 8,//たべるの
    ORDER = 9, //注文
    CASHER = 10, //お会計してよ
    TIPPY = 11, //ティッピーは投げられる

    ///ドロップアイテム
    HEAL_HP = 31,
    HEAL_SP = 32,
    BOOST = 33,
    HEART1 = 34,
    HEART2 = 35,
    HEART3 = 36,



    /// <summary>
    /// One past the largest value, HEART3 = 36, so an array of MAXSIZE entries covers every value
    /// from 0 to 36.
    /// </summary>
    MAXSIZE = 37
}
