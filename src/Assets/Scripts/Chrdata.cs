/*
 * Keeps per-character game data as components on game objects: a base Chrdata with a one-shot
 * condition flash, and subclasses for player characters (MyChrdata), customers (Customer), Death
 * and Tumidata. Chrdata.Create picks the subclass from the ChrID range and initializes it from a
 * DataManager row (the TUMIKKO or CUSTOMER list) or a name table. Each component's Start coroutine
 * calls ConditionCore every 0.1 seconds, which turns a pending condition into a color fade on the
 * child Unit2 and resets it to NONE. Customer also runs anger timers that drain AC.House hp and
 * sp, and ChrMessages looks up speech lines by character id and message type.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Behavior;
using data;

namespace data
{
    public class Chrdata : MonoBehaviour
    {
        /// <summary>
        /// A one-shot visual signal: code sets a value (for example SetAngers sets DAMAGE), and
        /// ConditionCore clears it to NONE on its next tick after starting a color fade.
        /// </summary>
        public enum Condition
        {
            NONE,
            BOOST,
            HEAL,
            RESCUE,
            DAMAGE,
        }
        public string chrname;
        public Condition condition;

        /// <summary>
        /// Assigned only through Initialize, so the id is fixed once Create has run.
        /// </summary>
        public ChrID id
        {
            get;
            private set;
        }

        /// <summary>
        /// Base movement value; Death returns 0.6, MyChrdata scales this 0.15 by skill, sp and
        /// ratios, and Tumidata divides its own table value by the death effect.
        /// </summary>
        public virtual float move
        {
            get { return 0.15f; }
        }

        /// <summary>
        /// The base ignores args; subclasses call this first and then read their own entries from
        /// args.
        /// </summary>
        public virtual void Initialize(ChrID id, string name, params object[] args)
        {
            this.id = id;
            chrname = name;
        }

        /// <summary>
        /// True for every id outside the player range, the TIPPY range and DEATH, so any other id
        /// counts as a customer.
        /// </summary>
        public bool isCustomer
        {
            get { return !isMyCharacter(id) && !isTumikko(id) && !isDeath(id); }
        }

        /// <summary>
        /// Checks run in the same order as the type tests below, and lv is passed on only to
        /// Customer (default 1); the DataManager row is looked up by the id's integer value.
        /// </summary>
        public static void Create(GameObject g, ChrID id,int lv = 1)
        {
            if (isMyCharacter(id))
            {
                g.AddComponent<MyChrdata>().Initialize(id, getname(id));
            }
            else if (isTumikko(id))
            {
                var dic = AC.datamanager.Line(DataManager.LIST.TUMIKKO, (int)id);
                // Tumikko objects are named with the enum name, not getname, and get the row's
                // "param" list as their stats.
                g.AddComponent<Tumidata>().Initialize(id, id.ToString(), (IList)dic["param"]);
            }
            else if (isDeath(id))
            {
                g.AddComponent<Death>().Initialize(id, id.ToString());
            }
            else
            {
                var dic = AC.datamanager.Line(DataManager.LIST.CUSTOMER, (int)id);
                // Customers receive the row's "type" list, which Customer.Initialize reads as hp,
                // per-skill, drop and anger factors.
                g.AddComponent<Customer>().Initialize(id, getname(id), (IList)dic["type"], lv);
            }
        }

        /// <summary>
        /// Depends on enum order: every ChrID declared between CHINO and RIZE counts as a player
        /// character.
        /// </summary>
        public static bool isMyCharacter(ChrID id)
        {
            return id >= ChrID.CHINO && id <= ChrID.RIZE;
        }

        /// <summary>
        /// Loops for as long as the component is enabled; Customer declares its own Start that also
        /// calls ConditionCore.
        /// </summary>
        IEnumerator Start()
        {
            while(true)
            {
                ConditionCore();
                yield return new WaitForSeconds(0.1f);
            }
        }

        public void DrawMessage(ChrMessages.TYPE t)
        {
            // Message returns null when no row matches, and then nothing is drawn.
            var mes = ChrMessages.Message(id, t);
            if(mes != null)
                Behavior.Behavior.CreateComponent<Behavior.DrawMessage>(gameObject, null, mes);
        }

        /// <summary>
        /// Each condition maps to one color; the new COLORTRANS behavior gets that color, white and
        /// 0.5f.
        /// </summary>
        protected virtual void ConditionCore()
        {
            if(condition != Condition.NONE)
            {
                Color color = Color.white;
                if (condition == Condition.HEAL) color = Color.cyan;
                if (condition == Condition.DAMAGE) color = Color.red;
                if (condition == Condition.BOOST) color = Color.yellow;
                if (condition == Condition.RESCUE) color = Color.green;
                        
                // The condition is cleared even when no fade is started, so a condition raised
                // while a ColorTrans is still present is used up with no new flash.
                condition = Chrdata.Condition.NONE;
                var unit = GetComponentInChildren<Unit2>();
                // Only one fade at a time: a new one is added only when the unit has no ColorTrans
                // component.
                if (unit.GetComponent<ColorTrans>()==null)
                {
                    Behavior.Behavior.Add(unit.gameObject, UNITBEHAVIOR.COLORTRANS, null,
                        color, Color.white, 0.5f);
                }
            }
        }

        public static bool isTumikko(ChrID id)
        {
            // Depends on enum order: every ChrID from TIPPY1 through TIPPY4 inclusive goes to
            // Tumidata.
            return id >= ChrID.TIPPY1 && id <= ChrID.TIPPY4;
        }

        public static bool isDeath(ChrID id)
        {
            return id == ChrID.DEATH;
        }

        /// <summary>
        /// Player ids map to fixed names; each customer id picks a random entry from its own list
        /// on every call, so two customers of one type can share a name; any other id returns
        /// string.Empty.
        /// </summary>
        private static string getname(ChrID id)
        {
            switch(id)
            {
                case ChrID.CHINO: return "チノ";
                case ChrID.COCOA: return "ココア";
                case ChrID.RIZE: return "リゼ";
                case ChrID.CUSTOMER_001:
                {
                    string[] str = new string[]{
                        "きらら","えりか","まりん","ゆうな","みこと",
                        "ここね","さくら","しおん","みくる","にな",
                        "ほむら","まどか","かりん","あんず","みかえる",
                        "あんじゅ","りりか","みき","ゆめ","ハニー",
                      "ちょこころね", "スイートえんじぇる@ほのか", "ダイエット明日@まゆりん", "女子力MAX@ひめか"
                    };
                    // The integer overload of Random.Range excludes the upper bound, so the index
                    // stays within 0 to Length-1.
                    return str[UnityEngine.Random.Range(0, str.Length)];
                }
                case ChrID.CUSTOMER_002:
                {
                    string[] str = new string[]{
                        "きりと","ゆうた","まさや","しげる","かいと",
                        "こうた","しろう","しゅん","ほくと","はやと",
                        "ゆうじ","てんま","らいと","あきら","こうたろう",
                        "星太郎","まっちょん","しげしげ","妹スキー@かずや　","ダーリン",
                      "仲間募集中@しんや"
                    };
                    return str[UnityEngine.Random.Range(0, str.Length)];
                }
                case ChrID.CUSTOMER_003:
                {
                    string[] str = new string[]{
                        "みさき","ゆきほ","はるか","なつみ","さやか",
                        "あかり","ゆうき","えり","かなこ","すずか",
                        "ちはや","とうこ","みすず","ななみ","りんこ",
                        "かえで","ちか",
                      "彼氏急募@せりな", "金欠（泣@あかね", "部活@まなか"
                    };
                    return str[UnityEngine.Random.Range(0, str.Length)];
                }
                case ChrID.CUSTOMER_004:
                {
                    string[] str = new string[]{
                        "たくぞう","ひろふみ","じょうじ","しげお","しばさぶろう",
                        "いちたろう","きよのすけ","こうざぶろう","まさちか","ゆうぞう",
                        "はるたろう","りょうたろう","まさむね","かめきち","みかど",
                      "スナイパー@はちろう", "東方不敗@じろう", "ラッパー@とよとよ"
                    };
                    return str[UnityEngine.Random.Range(0, str.Length)];
                }
                case ChrID.CUSTOMER_005:
                {
                    string[] str = new string[]{
                        "あやか","みちる","ちとせ","かんな","みやこ",
                        "かおる","あおい","ひかり","たかね","みなも",
                        "みゆう","あや","みずき","しょうこ","ゆみ",
                        "そら","なぎ","るいこ","ひなこ","ふうこ","ともか"
                      , "ラテupする@みなと", "違いの分かる＠あきな"
                    };
                    return str[UnityEngine.Random.Range(0, str.Length)];
                }
                case ChrID.CUSTOMER_006:
                {
                    string[] str = new string[]{
                        "しおり","しずね","さおり","さよこ","ちづる",
                        "あけみ","あおこ","まき","えみり","はるの",
                        "じゅんこ","さとみ","ゆきえ","いずみ","あきな",
                        "みのり","ことの","さつき","ふみ","しずか",
                        "あやの","めぐみ"
                      , "迷子です＠あずさ", "年齢不詳＠りかこ"
                    };
                    return str[UnityEngine.Random.Range(0, str.Length)];
                }
                default:
                    return string.Empty;
            }
        }
    }

    /// <summary>
    /// Customer stats are scaled by level with ±10% randomness, and its Start loop drives the muka
    /// indicator, anger damage and random chatter.
    /// </summary>
    public class Customer : Chrdata
    {
        public bool isLate;
        /// <summary>
        /// These flags multiply the drop count (1.5 for isPan, 2 for isCake) once hp reaches zero.
        /// </summary>
        public bool isPan;
        public bool isCake;
        public int seatIndex;

        private float _hp;
        private int _dropcount;
        /// <summary>
        /// An absolute Time.time value; once it passes, the muka indicator is shown, halfway to the
        /// anger deadline.
        /// </summary>
        private float mukacount;
        /// <summary>
        /// Both arrays have five slots, indexed through toIndex by skill type.
        /// </summary>
        private float[] atklist;
        private float[] dfdlist;

        /// <summary>
        /// args[0] must be a list of at least 8 numeric entries ([0] hp factor, [1..5] per-skill
        /// factors, [6] base drop, [7] anger interval) and args[1] a boxed int level; for lv 2,
        /// hplv is 30, atklv 9 and dflv 6, so a list[0] of 5 gives mhp between 135 and 165.
        /// </summary>
        public override void Initialize(ChrID id, string name, params object[] args)
        {
            base.Initialize(id, name, args);
            var list = (IList)args[0];
            int lv = (int)args[1];
            int hplv = 10 + 10 * lv;
            int atklv = 3 + 3 * lv;
            int dflv = 2 + 2 * lv;

            // mhp must be set before hp, because the hp setter clamps to mhp.
            mhp = Convert.ToSingle(list[0]) * hplv * UnityEngine.Random.Range(0.9f, 1.1f);
            hp = mhp;
            atklist = new float[5];
            dfdlist = new float[5];

            // Attack and defend for the same slot come from the same list entry but each gets its
            // own random ±10%.
            atklist[0] = Convert.ToSingle(list[1]) * atklv * UnityEngine.Random.Range(0.9f, 1.1f);
            dfdlist[0] = Convert.ToSingle(list[1]) * dflv * UnityEngine.Random.Range(0.9f, 1.1f);
            atklist[1] = Convert.ToSingle(list[2]) * atklv * UnityEngine.Random.Range(0.9f, 1.1f);
            dfdlist[1] = Convert.ToSingle(list[2]) * dflv * UnityEngine.Random.Range(0.9f, 1.1f);
            atklist[2] = Convert.ToSingle(list[3]) * atklv * UnityEngine.Random.Range(0.9f, 1.1f);
            dfdlist[2] = Convert.ToSingle(list[3]) * dflv * UnityEngine.Random.Range(0.9f, 1.1f);
            atklist[3] = Convert.ToSingle(list[4]) * atklv * UnityEngine.Random.Range(0.9f, 1.1f);
            dfdlist[3] = Convert.ToSingle(list[4]) * dflv * UnityEngine.Random.Range(0.9f, 1.1f);
            atklist[4] = Convert.ToSingle(list[5]) * atklv * UnityEngine.Random.Range(0.9f, 1.1f);
            dfdlist[4] = Convert.ToSingle(list[5]) * dflv * UnityEngine.Random.Range(0.9f, 1.1f);

            // Integer math: lv 5 gives 20 + 1 = 21, and lv 3 gives 12 + 0 = 12.
            int lvbase = lv * 4 + lv / 4;
            _dropcount = Convert.ToInt32(list[6]) + lvbase;
            // Holds only the raw interval until Start calls SetAngerCount, which turns it into an
            // absolute deadline.
            angercount = Convert.ToSingle(list[7]);
            angercountbase = Convert.ToSingle(list[7]);

            resultlist = new List<Result>();
        }

        public float hp
        {
            get { return _hp; }
            // Kept within 0 to mhp, so damage never makes hp negative.
            set { _hp = Mathf.Clamp(value, 0, mhp); }
        }

        public int dropcount
        {
            // Zero while hp is above zero; after that, pan and cake multiply to 3 and the result
            // is truncated, so a base of 7 with pan only gives 10. Each read also writes a log
            // line for each active bonus.
            get
            {
                if(hp <= 0.0f)
                {
                    if (isPan) AC.gamecaffe.logwindow.Add("パン効果で倍増しています");
                    if (isCake) AC.gamecaffe.logwindow.Add("ケーキ効果で倍増しています");
                    return (int)(_dropcount * (isPan ? 1.5f : 1f) * (isCake ? 2f : 1f)) ;
                }
                else return 0;
            }
            
        }

        public float mhp
        {
            get;
            private set;
        }

        /// <summary>
        /// Absolute Time.time deadline for the next anger event; Start compares it with Time.time.
        /// </summary>
        public float angercount
        {
            get;
            private set;
        }

        /// <summary>
        /// Length of the current interval, angercountbase times the factor last passed to
        /// SetAngerCount.
        /// </summary>
        public float angercountcur
        {
            get;
            private set;
        }
        public float angercountbase
        {
            get;
            private set;
        }

        public List<Result> resultlist
        {
            get;
            private set;
        }

        /// <summary>
        /// Record of one skill applied to this customer: the skill type, which character used it
        /// and the resulting texture.
        /// </summary>
        public class Result
        {
            public SkillTypes type;
            public ChrID user;
            public TextureList res;

            public Result(SkillTypes s, ChrID u, TextureList r){
                this.type = s;
                this.user = u;
                this.res = r;
            }
        }

        public CustomerGroup group
        {
            get
            {
                // Searched up the parent chain on every access; null when no parent has a
                // CustomerGroup.
                return gameObject.GetComponentInParent<CustomerGroup>();
            }
        }
         
        IEnumerator Start()
        {
            // Turns the raw interval from Initialize into absolute muka and anger deadlines,
            // counted from the first frame.
            SetAngerCount(1.0f);

            float randommessage = UnityEngine.Random.Range(5f, 10f) + Time.time;
            while(true)
            {
                bool isMuka = false;
                // The indicator is set on every 0.1 s tick, so it turns off again once
                // RecoverAngerCount moves mukacount past Time.time.
                if (mukacount < Time.time)
                {
                    isMuka = true;
                }
                SetMuka(isMuka);

                ConditionCore();

                // Each missed deadline costs AC.House about 0.1 hp and 0.25 sp, adds the same
                // amounts to its bHPDamage and bSPDamage totals, and restarts the full interval.
                if(angercount < Time.time)
                {
                    SetAngers();
                    float damage = 0.1f * UnityEngine.Random.Range(0.9f, 1.1f);
                    float spdamage = 0.25f * UnityEngine.Random.Range(0.9f, 1.1f);
                    AC.House.hp -= damage;
                    AC.House.sp -= spdamage;
                    AC.House.bHPDamage += damage;
                    AC.House.bSPDamage += spdamage;
                    MusicMaster.musicmaster.RandomDamage();

                    SetAngerCount(1.0f);
                    // Cuts the drop by 30% and truncates: 10 becomes 7, and 1 stays 1 because the
                    // minimum is 1; the upper bound is the current value, so it can only shrink.
                    _dropcount = (int)Mathf.Clamp(_dropcount * 0.7f,1f,_dropcount);
                }

                if(randommessage < Time.time)
                {
                    DrawMessage(ChrMessages.TYPE.RANDOM);
                    randommessage = UnityEngine.Random.Range(5f, 10f) + Time.time;
                }

                yield return new WaitForSeconds(0.1f);
            }
        }

        /// <summary>
        /// Restarts both timers from now: with a base of 20 and v of 1, muka shows at now+10 and
        /// anger comes at now+20.
        /// </summary>
        public void SetAngerCount(float v)
        {
            angercountcur = angercountbase * v;
            mukacount = angercountcur / 2.0f + Time.time;
            angercount = angercountcur + Time.time;
        }

        /// <summary>
        /// Pushes both deadlines later without changing angercountcur; with a base of 20, v 0.5
        /// adds 10 seconds to each.
        /// </summary>
        public void RecoverAngerCount(float v)
        {
            mukacount += angercountbase * v;
            angercount += angercountbase * v;
        }

        protected void SetAngers()
        {
            // ConditionCore on a later tick turns this DAMAGE into a red flash.
            condition = Chrdata.Condition.DAMAGE;
            DrawMessage(ChrMessages.TYPE.ANGER);
        }

        protected void SetMuka(bool isMuka)
        {
            var unit = GetComponentInChildren<Unit2>();
            if(unit!=null)
                unit.mukamuka = isMuka;
        }

        public float attack(SkillTypes type)
        {
            // A skill type that toIndex does not list reads slot 0, the ORDER value.
            return atklist[toIndex(type)];
        }

        public float defend(SkillTypes type)
        {
            return dfdlist[toIndex(type)];
        }

        private int toIndex(SkillTypes s)
        {
            switch(s)
            {
                case SkillTypes.ORDER: return 0;
                case SkillTypes.MAKECOFFEE: return 1;
                case SkillTypes.CARRYITEM: return 2;
                case SkillTypes.CASHER: return 3;
                case SkillTypes.LATE: return 4;
            }
            return 0;
        }

        /// <summary>
        /// Returns 1.2 when inside any Death's radius; comparing squared distance with circle²/4
        /// means a radius of circle/2, or 240 for a Death.
        /// </summary>
        float calcdeath()
        {
            var deaths = GameObject.FindObjectsOfType<Death>();
            foreach(var d in deaths)
            {
                var lenv = (d.transform.localPosition - transform.localPosition).sqrMagnitude;
                if(lenv < d.circle* d.circle/4)
                {
                    return 1.2f;
                }
            }
            return 1.0f;
        }
    }

    /// <summary>
    /// Death has fixed values: move 0.6, circle 480 and destroytime 45.
    /// </summary>
    public class Death : Chrdata
    {
        float _circle;
        float _destroytime;
        float _move = 0.6f;

        public override float move
        {
            get { return _move; }
        }

        public float circle
        {
            get { return 480; }
        }

        public float destroytime
        {
            get { return 45; }
        }
    }

    public class MyChrdata : Chrdata
    {
        /// <summary>
        /// Absolute end time of the boost; 0 means no boost has been set since Initialize.
        /// </summary>
        float boosttime;

        public override float move
        {
            get
            {
                // MOVE skill attack is clamped to 0.5–1; with attack 0.8 and sp below 10% of msp,
                // both multipliers apply (1.3 × 1.5 = 1.95), giving 0.15 × 0.8 × 1.95 ≈ 0.234
                // before dividing by GetRatios.
                float m = base.move * Mathf.Clamp((AC.skillmanager.Get(ChrID.HOUSE,SkillTypes.MOVE)as BehaviorSkill).attack,0.5f,1f);
                if (AC.House.sp / AC.House.msp < 0.3f)
                    m *= 1.3f;
                if (AC.House.sp / AC.House.msp < 0.1f)
                    m *= 1.5f;
                return m / GetRatios(SkillTypes.MOVE);
            }
        }

        public override void Initialize(ChrID id, string name, params object[] args)
        {
            base.Initialize(id, name, args);
            boosttime = 0;
        }

        /// <summary>
        /// skilllv, ornerid, 補正を含めた性能を返す。
        /// </summary>
        public float GetRatios(SkillTypes type)
        {
            return AC.House.GetRatios(id, type)* AddRatio(type) * StatusCaliculator.SPRatio;
        }

        /// <summary>
        /// 所持スキルのフラグを返す。
        /// </summary>
        public bool GetSkillflag(SkillTypes type)
        {
            return AC.House.GetSkillflag(id,type);
        }

        /// <summary>
        /// 実際にかかる時間(アイテム、スキルLV補正を含む)
        /// </summary>
        public float time(SkillTypes type)
        {
            var s = AC.skillmanager.Get(ChrID.HOUSE, type);
            // Each skill level takes off 2%, down to 0.5 from level 25: level 10 gives 0.8, which
            // is then divided by GetRatios.
            return Mathf.Clamp(1f -s.lv * 0.02f,0.5f,1f ) / GetRatios(type);
        }

        /// <summary>
        /// キャラ専用補正の算出
        /// </summary>
        private float AddRatio(SkillTypes type)
        {
            // Returns 2 only during a boost and only for the character's own specialty (CHINO
            // coffee, COCOA orders, RIZE moving and carrying); every other case returns 1.
            int isB = isBoost ? 2 : 1;
            if (id == ChrID.CHINO && type == SkillTypes.MAKECOFFEE) return isB;
            if (id == ChrID.COCOA && type == SkillTypes.ORDER) return isB;
            if (id == ChrID.RIZE && (type == SkillTypes.MOVE || type == SkillTypes.CARRYITEM)) return isB;
            return 1f;
        }

        public float KokeRatio
        {
            get
            {
                // A boosted RIZE gets 0; otherwise 0.05 once the house MOVE skill level reaches
                // AC.House.stage, and 0.12 before that.
                if (isBoost && id == ChrID.RIZE) return 0.0f;
                if (AC.skillmanager.Get(ChrID.HOUSE, SkillTypes.MOVE).lv >= AC.House.stage) return 0.05f;
                return 0.12f;
            }
        }

        /// <summary>
        /// Same radius test as Customer.calcdeath, but returns 0.7 inside a Death's circle/2
        /// radius.
        /// </summary>
        public float calcdeath()
        {
            var deaths = GameObject.FindObjectsOfType<Death>();
            foreach (var d in deaths)
            {
                var lenv = (d.transform.localPosition - transform.localPosition).sqrMagnitude;
                if (lenv < d.circle * d.circle / 4)
                {
                    return 0.7f;
                }
            }
            return 1.0f;
        }

        public void SetBoost()
        {
            // Sets a new end time 35 s from now; calling it during a boost restarts the boost
            // rather than adding to it.
            boosttime = 35 + Time.time;
        }

        public bool isBoost
        {
            get { return boosttime != 0 && boosttime > Time.time; }
        }

        /// <summary>
        /// BOOST is raised again on every tick while boosted, and the base clears it, so the flash
        /// comes back each time the previous ColorTrans is gone.
        /// </summary>
        protected override void ConditionCore()
        {
            if (isBoost) condition = Chrdata.Condition.BOOST;
            base.ConditionCore();
        }
    }

    public class Tumidata : Chrdata
    {
        public int posindex;
        float _circle;
        float _destroytime;
        float _move;

        public override float move
        {
            // With any Death in the scene, move is divided by 0.6, so it grows by about 1.67
            // times.
            get { return _move/adddeatheff(); }
        }

        public float anger
        {
            get;
            private set;
        }

        public float hp
        {
            get;
            private set;
        }

        public float sp
        {
            get;
            private set;
        }

        public float rescue
        {
            get;
            private set;
        }

        public float boost
        {
            get;
            private set;
        }

        public static int deathcount()
        {
            // Searches the whole scene on every call.
            return GameObject.FindObjectsOfType<Death>().Length;
        }

        public static float adddeatheff()
        {
            if (deathcount() == 0) return 1.0f;
            return 0.6f;
        }

        public float[] ratios
        {
            get;
            private set;
        }

        public float circle
        {
            // Kept between 160 and 640: _circle 200 with usesp 1.5 gives 300, or 180 with a Death
            // present.
            get { return Mathf.Clamp(_circle * (AC.skillmanager.Get(ChrID.HOUSE, SkillTypes.TIPPY) as BehaviorSkill).usesp * adddeatheff(), 160, 160 * 4); }
        }

        public float destroytime
        {
            // The 45 cap is applied before the death factor, so the result is at most 45 with no
            // Death and 27 with one.
            get { return Mathf.Clamp(_destroytime * (AC.skillmanager.Get(ChrID.HOUSE, SkillTypes.TIPPY) as BehaviorSkill).usesp,0,45) * adddeatheff(); }
        }

        /// <summary>
        /// args[0] must hold at least 12 numbers: [0..3] ratios, then move, anger, rescue, hp, sp,
        /// boost, circle and destroytime in that order.
        /// </summary>
        public override void Initialize(ChrID id, string name, params object[] args)
        {
            base.Initialize(id, name, args);
            var list = (IList)args[0];
            ratios = new float[4];
            for(int i = 0; i < 4; i++)
            {
                ratios[i] = Convert.ToSingle(list[i]);
            }
            _move = Convert.ToSingle(list[4]);
            anger = Convert.ToSingle(list[5]);
            rescue = Convert.ToSingle(list[6]);
            hp = Convert.ToSingle(list[7]);
            sp = Convert.ToSingle(list[8]);
            boost = Convert.ToSingle(list[9]);
            _circle = Convert.ToSingle(list[10]);
            _destroytime = Convert.ToSingle(list[11]);
        }

        public override string ToString()
        {
            return string.Format("[Tumidata: move={0}, anger={1}, hp={2}, sp={3}, rescue={4}, boost={5}, circle={6}, destroytime={7}, ratios={8}]", move, anger, hp, sp, rescue, boost, circle, destroytime, ratios);
        }
    }
}

public class ChrMessages
{
    public enum TYPE
    {
        ENTER,
        EXIT,
        ORDER,
        KOKE,
        GOOD,
        OK,
        BAD,
        TIRED,
        ANGER,
        RANDOM,
    }

    /// <summary>
    /// Matches rows by comparing the string of "id" with the enum name; the first matching row that
    /// holds the type key and a string or list value wins, a list gives a random element, and null
    /// is returned when nothing matches.
    /// </summary>
    public static string Message(ChrID id,TYPE tp)
    {
        var list = AC.datamanager.List(DataManager.LIST.CHRMESSAGE);
        foreach(IDictionary d in list)
        {
            if (!d.Contains("id"))
                continue;
            if (d["id"].ToString() != id.ToString())
                continue;
            if(d.Contains(tp.ToString()))
            {
                var v = d[tp.ToString()];
                if(v is string)
                    return (string)v;
                else if(v is IList)
                {
                    IList v2 = (IList)v;
                    return (string)v2[UnityEngine.Random.Range(0, v2.Count)];
                }
            }
        }
        return null;
    }
}
