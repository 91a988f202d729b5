/*
 * Keeps the game's progress between stages and across saves: hearts, stock, current stage, unlock
 * flags, summon counts, experience and class for three characters, and the success tallies of the
 * stage being played. A stage run calls Backup first, to record the starting values and zero the
 * tallies, then AddSkillCount once per finished order, and CheckLevelup after experience changes.
 * HP, SP and the summon limits are not fields here but are read through the house skills in
 * AC.skillmanager, so Load, which copies only public fields, does not carry them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace data
{
    /// <summary>
    /// ラビットハウスの進行データです(Savedataで保存)
    /// </summary>
    [Serializable]
    public class Housedata
    {
        //ハート
        public int heartP;
        //ステージ開始時のハート
        public int bHeartP;
        //仕入れに使ったハート
        public float roulet;
        //在庫
        public int coffeecount = 10;
        public int pancount;
        public int cakecount;
        //挑戦中のステージ
        public int stage = 1;
        //解禁
        public bool isTippy;
        public bool isLate;
        public bool isCake;
        public bool isPan;
        //ティッピー(赤、青、黄、緑)
        public int[] TippyCount = new int[4];
        public int bTippyCount;
        //つみっこ(TM01～TM12)
        public int[] tumicount = new int[12];
        //ティッピーゲージ
        public float tp;
        //ステージ中のダメージ
        public float bHPDamage;
        public float bSPDamage;
        //ステージ中の成功数/実行数
        public int SuccessOrder, MaxOrder;
        public int SuccessMakeCoffee, MaxMakeCoffee;
        public int SuccessCarry, MaxCarry;
        public int SuccessCasher, MaxCasher;
        public int SuccessLate, MaxLate;
        //ステージ中の成功数(チノ、ココア、リゼ)
        public int[] success = new int[3];
        //経験値とクラス(チノ、ココア、リゼ)
        public int[] exp = new int[3];
        public int[] level = new int[3];
        //スキルのON/OFF(キャラ×スキルタイプ)
        public bool[] skillflag;

        static readonly int[] nextexp = { 10, 30, 60, 100, 150, 210, 280, 360, 450 };
        static readonly string[] classname = { "見習い", "ウェイトレス", "看板娘", "ベテラン", "バリスタ", "マスター" };
        static readonly string[] classexplain = {
            "まだまだ修行中です",
            "お店の仕事にだいぶ慣れてきました",
            "お客様の人気者です",
            "何をまかせても安心です",
            "コーヒーの腕はお店一番です",
            "ラビットハウスをまかせられます",
        };

        public Housedata()
        {
            // One flag per character per skill type in a flat array, indexed as character slot *
            // MAXSIZE + type, all on for new data; Load replaces the whole array with the saved
            // one.
            skillflag = new bool[3 * (int)SkillTypes.MAXSIZE];
            for (int i = 0; i < skillflag.Length; i++) skillflag[i] = true;
        }

        static int index(ChrID id)
        {
            // Maps a character to slot 0..2 counted from CHINO; ids outside that range clamp to
            // slot 0 or 2, so any other character shares the first or third slot.
            return Mathf.Clamp((int)id - (int)ChrID.CHINO, 0, 2);
        }

        /// <summary>
        /// Each access looks the house skill up again, so hp, sp, mtp and maxtippycount always
        /// reflect the skill manager's current objects.
        /// </summary>
        SaveSkill hpskill { get { return AC.skillmanager.Get(ChrID.HOUSE, SkillTypes.HP) as SaveSkill; } }
        SaveSkill spskill { get { return AC.skillmanager.Get(ChrID.HOUSE, SkillTypes.SP) as SaveSkill; } }
        BehaviorSkill tippyskill { get { return AC.skillmanager.Get(ChrID.HOUSE, SkillTypes.TIPPY) as BehaviorSkill; } }

        public float hp { get { return hpskill.data; } set { hpskill.data = value; } }
        public float mhp { get { return hpskill.max; } }
        public float sp { get { return spskill.data; } set { spskill.data = value; } }
        public float msp { get { return spskill.max; } }
        //ティッピー呼び出しの間隔(秒)と回数
        public float mtp { get { return tippyskill.defend; } }
        /// <summary>
        /// The cast truncates toward zero, e.g. an attack of 3.9 allows 3 calls.
        /// </summary>
        public int maxtippycount { get { return (int)tippyskill.attack; } }

        //ステージで一番成功したキャラ
        public ChrID MVP
        {
            get
            {
                int best = 0;
                // A strict comparison keeps the lower slot on ties, e.g. success {2,5,5} gives
                // slot 1; all zeros give CHINO.
                for (int i = 1; i < 3; i++) if (success[i] > success[best]) best = i;
                return ChrID.CHINO + best;
            }
        }

        //ステージ開始時の状態を覚えておく(結果はここからの差分)
        public void Backup()
        {
            bHeartP = heartP;
            // The total over the four colours, against which the end-of-stage count can be
            // compared.
            bTippyCount = TippyCount[0] + TippyCount[1] + TippyCount[2] + TippyCount[3];
            SuccessOrder = MaxOrder = SuccessMakeCoffee = MaxMakeCoffee = 0;
            SuccessCarry = MaxCarry = SuccessCasher = MaxCasher = SuccessLate = MaxLate = 0;
            // A fresh array rather than clearing in place, so any array already handed out keeps
            // its old counts.
            success = new int[3];
        }

        public void AddSkillCount(ChrID id, Order order)
        {
            // Every result except the cross mark counts as a success; order types outside the
            // switch still add to the character's own count.
            int ok = order.result == TextureList.JUDGEBOX_BATU ? 0 : 1;
            switch (order.order)
            {
                case SkillTypes.ORDER: SuccessOrder += ok; MaxOrder++; break;
                case SkillTypes.MAKECOFFEE: SuccessMakeCoffee += ok; MaxMakeCoffee++; break;
                case SkillTypes.CARRYITEM: SuccessCarry += ok; MaxCarry++; break;
                case SkillTypes.CASHER: SuccessCasher += ok; MaxCasher++; break;
                case SkillTypes.LATE: SuccessLate += ok; MaxLate++; break;
            }
            success[index(id)] += ok;
        }

        public int GetExp(ChrID id) { return exp[index(id)]; }

        public void SetExp(ChrID id, int value) { exp[index(id)] = value; }

        //経験値が次のクラスに届いていればクラスアップしてgの位置に表示
        public void CheckLevelup(ChrID id, GameObject g)
        {
            int i = index(id);
            // lv becomes the number of thresholds reached, e.g. exp 65 passes 10, 30 and 60,
            // giving 3; exp 450 or more gives 9.
            int lv = 0;
            while (lv < nextexp.Length && exp[i] >= nextexp[lv]) lv++;
            // A level is never lowered, and an unchanged level shows no popup.
            if (lv <= level[i]) return;
            level[i] = lv;
            // Needs a Canvas in the scene; g's world position is turned into a canvas-local point
            // so the text appears over g.
            Canvas canvas = UnityEngine.Object.FindObjectOfType<Canvas>();
            Behavior.Behavior.CreateComponent<Behavior.DrawNumber>(null, null, "LEVELUP!!", 32, Color.yellow,
                canvas.transform.InverseTransformPoint(g.transform.position));
        }

        /// <summary>
        /// The class is level / 2, capped at the last entry, e.g. level 3 gives entry 1 and level 9
        /// gives entry 4.
        /// </summary>
        public string GetClassname(ChrID id) { return classname[Mathf.Min(level[index(id)] / 2, classname.Length - 1)]; }

        public string GetClassexplain(ChrID id) { return classexplain[Mathf.Min(level[index(id)] / 2, classexplain.Length - 1)]; }

        //クラスによる能力の倍率
        public float GetRatios(ChrID id, SkillTypes type) { return 1f + level[index(id)] * 0.1f; }

        /// <summary>
        /// Flat index as in the constructor, e.g. the second slot reads entry MAXSIZE + type.
        /// </summary>
        public bool GetSkillflag(ChrID id, SkillTypes type) { return skillflag[index(id) * (int)SkillTypes.MAXSIZE + (int)type]; }

        public void SetSkillflag(ChrID id, SkillTypes type, bool b) { skillflag[index(id) * (int)SkillTypes.MAXSIZE + (int)type] = b; }

        //クリアしたステージの次のステージを開く
        public void SetStageClear(int id, bool b)
        {
            // Passing false only clears the mark; stages already opened stay open.
            StageInf inf = AC.stagemanager.Get(id);
            inf.isClear = b;
            if (!b) return;
            foreach (int next in inf.nextlist) AC.stagemanager.Get(next).isOpen = true;
        }

        //ロードしたデータを写す
        public void Load(Housedata h)
        {
            // Copies every public instance field by reflection; array fields end up as the same
            // array objects as in h, so later changes to either show in both.
            foreach (var f in typeof(Housedata).GetFields()) f.SetValue(this, f.GetValue(h));
        }
    }
}
