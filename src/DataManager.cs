/*
 * Reads each data table from Resources on first request and caches it by list, then finds rows in
 * it by id or by a named value.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// データファイル(Resources/data/*.json)の読み込みと検索
/// 各ファイルは行(Dictionary)の配列で、行は"id"か名前付きの値を持つ
/// </summary>
[System.SerializableAttribute]
public class DataManager {

	public enum LIST {
		STAGEINFO,
		SKILLINFO,
		CUSTOMEREMITTER,
		CUSTOMER,
		TUMIKKO,
		CHRMESSAGE,
		TUMIKKOGACHA,
	}

	private Dictionary<LIST, IList> lists = new Dictionary<LIST, IList>();

	//ファイル全体
	public IList List(LIST l) {
		IList list;
		if(lists.TryGetValue(l, out list)) { return list; }
		// The asset name is the enum name in lower case, e.g. STAGEINFO loads "data/stageinfo".
		TextAsset ta = Resources.Load("data/" + l.ToString().ToLower()) as TextAsset;
		list = LoadTextData.Parse(ta.text);
		lists[l] = list;
		return list;
	}

	//idの行、なければnull
	public IDictionary Line(LIST l, int id) {
		foreach(IDictionary d in List(l)) {
			// Compared as strings so an id matches whatever number type the parser produced.
			if(d.Contains("id") && d["id"].ToString() == id.ToString()) { return d; }
		}
		return null;
	}

	//名前付きの値
	public object Line(LIST l, string key) {
		foreach(IDictionary d in List(l)) {
			// Returns the value from the first row in file order that has the key.
			if(d.Contains(key)) { return d[key]; }
		}
		return null;
	}
}
