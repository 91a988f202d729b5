/*
 * Holds the Order record, the skill value classes and per-stage progress. Skill's data, lv and
 * mexp throw unless a subclass overrides them; BehaviorSkill, Item and SaveSkill compute their
 * values from a level through RelativeValue. RelativeValue is either linear, a*(key-1)+b, or a
 * power, key^a*b. Setting lv copies the level, clamped to 1–100, into the key of every
 * RelativeValue the skill owns, so all derived values follow it.
 */
using UnityEngine;
using System;

[Serializable]
public class Order
{
    public SkillTypes order
    {
        get;
        private set;
    }
    public CustomerBase customerbase
    {
        get;
        private set;
    }
    public data.Customer customerdata
    {
        // Read through customerbase.chrdata on every access, so it follows whatever that object
        // holds at the time.
        get{ return customerbase.chrdata;}
    }
    public Behavior.CustomerGroup customergroup//親から受け取っているグループ情報
    {
        get{ return customerdata.group;}
    }
    public object data;
    public Coffee coffee//注文の品
    {
        get{ return data as Coffee;}
    }
    public TextureList result;

    public Order(SkillTypes type, CustomerBase customerbase, params object[] args)
    {
        this.order = type;
        this.customerbase = customerbase;
        // Only the first extra argument is kept; coffee is non-null only when that argument is a
        // Coffee.
        if(args.Length>0) this.data = args[0];
    }

	public override string ToString ()
	{
		return string.Format ("[Order: order={0}, customerbase={1}, customerdata={2}, customergroup={3}, coffee={4}]", order, customerbase, customerdata, customergroup, coffee);
	}
}

[Serializable]
public class BehaviorSkill : Skill
{
    protected RelativeValue av;
    protected RelativeValue dv;
    protected RelativeValue ev;
    protected RelativeValue uv;

    /// <summary>
    /// Each array needs at least two entries, [0] the slope or exponent and [1] the base; ev uses
    /// the power form and the rest are linear.
    /// </summary>
    public BehaviorSkill(SkillID id, SkillTypes type, string name, string explain,
                         float[] ap, float[] dp, float[] ep, float[] up)
        : base(id, type, name, explain)
    {
        av = new RelativeValue(ap[0], ap[1], 0, false);
        dv = new RelativeValue(dp[0], dp[1], 0, false);
        ev = new RelativeValue(ep[0], ep[1], 0, true );
        uv = new RelativeValue(up[0], up[1], 0, false);
        // Replaces the key 0 given to the constructors with level 1.
        lv = 1;
    }
    public override int lv
    {
        get { return (int)dv.key; }
        set
        {
            dv.key = av.key = ev.key = uv.key = Mathf.Clamp(value, 1, 100);
        }
    }
    /// <summary>
    /// Always throws here; the values are read through attack, defend, mexp and usesp instead.
    /// </summary>
    public override float data
    {
        get { throw new Exception(); }
        set { throw new Exception(); }
    }
    public float attack
    {
        get { return av.data; }
    }
    public float defend
    {
        get { return dv.data; }
    }
    public override int mexp
    {
        // Power form: with ep = {2, 10}, level 3 gives 3² × 10 = 90.
        get { return (int)ev.data; }
    }
    public float usesp
    {
        get { return uv.data; }
    }
}

[Serializable]
public class Item : Skill
{
    protected RelativeValue rv;
    
    public Item(SkillID id, SkillTypes type, string name, string explain, float[] param)
        : base(id, type, name, explain)
    {
        // Power form with key starting at 1, so data is param[1] until lv is changed.
        rv = new RelativeValue(param[0], param[1], 1f, true);
    }
    public override int lv
    {
        get { return (int)rv.key; }
        set { rv.key = Mathf.Clamp(value, 1, 100); }
    }
    public override float data
    {
        get { return rv.data; }
        set { throw new Exception(); }
    }
}

[Serializable]
public class RelativeValue
{
    protected float a;
    protected float b;
    protected bool isPower;
    public float key;

    public RelativeValue(float a, float b, float key, bool isPower)
    {
        this.a = a;
        this.b = b;
        this.key = key;
        this.isPower = isPower;
    }

    public float data
    {
        get { return calc(); }
        set { throw new Exception(); }
    }

    protected float calc()
    {
        if (!isPower)
        {
            // Linear: a = 0.5, b = 1, key = 3 gives 2, and key 1 always gives b.
            return a * (key - 1) + b;
        }
        else
        {
            return Mathf.Pow(key, a) * b;
        }
    }
}

[Serializable]
public class SaveSkill : Skill
{
    protected RelativeValue dv;
    protected RelativeValue ev;
    protected float _data;

    public SaveSkill(SkillID id, SkillTypes type, string name, string explain, float[] vp, float[] ep)
        : base(id, type, name, explain)
    {
        // dv sets the cap read through max, and ev sets mexp.
        dv = new RelativeValue(vp[0], vp[1], 0, false);
        ev = new RelativeValue(ep[0], ep[1], 0, true);
        lv = 1;
        _data = 0;
    }

    public override int lv
    {
        get { return (int)dv.key; }
        set
        {
            dv.key = Mathf.Clamp(value, 1, 100);
            // Both keys share one level, so max and mexp change together.
            ev.key = dv.key;
        }
    }

    public override int mexp
    {
        get { return (int)ev.data; }
    }
    
    public override float data
    {
        get { return _data; }
        // Clamped against the max at write time; a later drop in lv does not reduce a value
        // already stored.
        set { _data = Mathf.Clamp(value, 0, max); }
    }
    public float max
    {
        get { return dv.data; }
    }
}

[Serializable]
public class Skill
{
    public string name { get; private set; }
    public string explain { get; private set; }

    public SkillID id { get; private set; }
    public SkillTypes type { get; private set; }

    public ChrID ornerid;

    public Skill(SkillID id, SkillTypes type, string name, string explain)
    {
        this.id = id;
        this.type = type;
        this.name = name;
        this.explain = explain;
    }

    public virtual float data
    {
        get { throw new Exception(); }
        set { throw new Exception(); }
    }

    public virtual int lv
    {
        get { throw new Exception(); }
        set { throw new Exception(); }
    }

    public virtual int mexp
    {
        get { throw new Exception(); }
    }

    public TextureList TextureList
    {
        get
        {
            // Found from the skill type alone, so every skill of the same type shares one texture.
            return TextureParam.toTextureList(type);
        }
    }
}

[Serializable]
public class StageInf
{
    public int id { get;private set; }
    public string name;
    public string explain;
    public int challengeCount;
    public float maxPoint;
    public float deathEmitTime;

    public bool isClear;
    public bool isOpen;
    public string title;
    public int type;
    public int[] nextlist;

    /// <summary>
    /// Marked NonSerialized, so it is left out of serialization and must be set again after
    /// loading.
    /// </summary>
    [NonSerialized]
    public Vector2 mapPos;

    public StageInf(int id)
    {
        this.id = id;
        this.maxPoint = 0;
        this.challengeCount = 0;
        this.isClear = false;
        this.isOpen = false;
    }

    public override string ToString ()
    {
        // Output is the id and deathEmitTime joined by a colon.
        return string.Format (id + ":" + deathEmitTime);
    }
}
