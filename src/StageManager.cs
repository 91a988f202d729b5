/*
 * Builds the stage table from STAGEINFO rows and keeps per-stage progress. Initialize probes ids 1
 * to 998 and skips missing rows, so stageidlist and stageinflist stay in ascending id order, and
 * each stage gets its map cell from GetMapPos. Load then copies saved open, clear and
 * challenge-count values onto the entries found by Get.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[System.SerializableAttribute]
public class StageManager {

	//ステージリスト
	public int[] stageidlist;
	//各ステージの情報リスト
	public List<StageInf> stageinflist{ get; private set; }
	
	public void Initialize() {
		stageinflist = new List<StageInf>();
		List<int> l = new List<int>();
		for(int i = 1; i < 999; i++) {
			IDictionary d = AC.datamanager.Line(DataManager.LIST.STAGEINFO, i);
			if(d == null) { continue; }

			l.Add(i);
			StageInf inf = new StageInf(i);
			stageinflist.Add (inf);
			inf.name			= (string)d["name"];
			inf.explain			= (string)d["explain"];
			inf.maxPoint		= Convert.ToInt32(d["maxPoint"]);
			inf.deathEmitTime	= Convert.ToInt32(d["deathEmitTime"]);
			inf.type			= Convert.ToInt32(d["type"]);
			inf.title			= (string)d["title"];
			inf.isOpen			= false;
			IList nextlist 		= (IList)d["next"];
			inf.nextlist		= new int[nextlist.Count];
			for(int j = 0; j < nextlist.Count; j++){
				inf.nextlist[j] = Convert.ToInt32(nextlist[j]);
			}
			inf.mapPos			= GetMapPos(i);
		}
		// Only the lowest-id stage starts open, which needs at least one row to have been found.
		stageidlist = l.ToArray();
		//最初のステージだけ解放しておく
		stageinflist[0].isOpen = true;
	}

	public StageInf Get(int id) {
		return stageinflist.Find((obj) => {return (obj.id == id);});
	}

	public void Load(List<StageInf> l) {
		foreach(var v in l) {
			if(v == null) { continue; }
			Get(v.id).isOpen = v.isOpen;
			Get(v.id).isClear = v.isClear;
			Get(v.id).challengeCount = v.challengeCount;
		}
	}

	/// <summary>
	/// Searches the nested "relative" row, where y counts outer lists and x the position inside
	/// one: with [[1,2],[3]] stage 3 gets (0,1). An id found nowhere also yields (0,0).
	/// </summary>
	private Vector2 GetMapPos(int id) {
		Vector2 pos = Vector2.zero;
		IList l = (IList)AC.datamanager.Line(DataManager.LIST.STAGEINFO, "relative");
		foreach(IList l2 in l)
		{
			pos.x = 0;
			foreach(var v in l2)
			{
				if(id == Convert.ToInt32(v))
				{
					return pos;
				}
				pos.x++;
			}
			pos.y++;
		}
		return Vector2.zero;
	}
}
