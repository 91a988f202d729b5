/*
 * Builds and keeps the list of skill objects, each created from one SKILLINFO row and tagged with
 * its owner. Initialize must run first, because it creates list before adding the starting skills;
 * Load then copies saved levels onto those entries, and GetList and Get search list by owner and
 * type.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[System.SerializableAttribute]
public class SkillManager {

	public SkillManager() {
	}

	//スキルのリスト
	public List<Skill> list{ get; private set; }

	public void Initialize() {
		list = new List<Skill>();
		// Nine starting skills, all owned by ChrID.HOUSE.
		SkillID[] t = {
			SkillID.HP01 ,SkillID.SP01,
			SkillID.MOVE01,SkillID.ORDER01,SkillID.COFFEE01,SkillID.LATE01,
			SkillID.CARRY01,SkillID.CASHER01,SkillID.TIPPY
		};
		foreach(var v in t){ AC.skillmanager.Create(v, ChrID.HOUSE); }

	}

	public Skill Create(SkillID skillid, ChrID chrid) {
		IDictionary dic = AC.datamanager.Line(DataManager.LIST.SKILLINFO, (int)skillid);
		Skill skill = null;
		SkillTypes type = (SkillTypes)Convert.ToInt32(dic["type"]);
		string name = (string)dic["name"];
		string explain = (string)dic["explain"];
		// HEAL_HP, HEAL_SP and BOOST become Item, HP and SP become SaveSkill, and every other type
		// becomes BehaviorSkill with attack, defend, exp and usesp pairs.
		if(isItem(type)) {
			skill = new Item(skillid, type, name, explain, param((IList)dic["value"]));
		}else if(isSave(type) == false) {
			skill = new BehaviorSkill(
				skillid,
				type,
				name,
				explain,
				param((IList)dic["attack"]),
				param((IList)dic["defend"]),
				param((IList)dic["exp"]),
				param((IList)dic["usesp"])
			);
		}else{
			skill = new SaveSkill(
				skillid,
				type,
				name,
				explain,
				param((IList)dic["value"]),
				param((IList)dic["exp"])
			);
		}
		skill.ornerid = chrid;
		list.Add(skill);
		return skill;
	}

	/// <summary>
	/// Reads only the first two entries of a data list as floats, e.g. [3, 1.5] gives {3, 1.5};
	/// extra entries are ignored.
	/// </summary>
	private float[] param(IList d) {
		float[] param = new float[2];
		param[0] = Convert.ToSingle(d[0]);
		param[1] = Convert.ToSingle(d[1]);
		return param;
	}

	private bool isSave(SkillTypes type) {
		return type == SkillTypes.HP || type == SkillTypes.SP;
	}

	private bool isItem(SkillTypes type) {
		return type == SkillTypes.HEAL_HP ||
			type == SkillTypes.HEAL_SP ||
			type == SkillTypes.BOOST;
	}

	public void Load(List<Skill> l) {
		foreach(var v in l) {
			if(v == null) { continue; }
			// Matches by owner HOUSE and type, so when several skills share a type only the first
			// one in list receives the saved level.
			Get(ChrID.HOUSE, v.type).lv		= v.lv;
		}
	}

	public void Remove(Skill s) {
		list.Remove(s);
	}

	public List<Skill> GetList(ChrID id) {
		return list.FindAll((obj) => {return obj.ornerid == id;});
	}

	public Skill Get(ChrID id, SkillTypes type) {
		return list.Find((obj) => {return (obj.ornerid == id && obj.type == type);});
	}

}
