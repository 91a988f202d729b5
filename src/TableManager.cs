/*
 * Holds the shop floor layout: fixed character start and exit positions, seats grouped into
 * folders, and five tippy positions, all moved by the same offset. Initialize must run before any
 * lookup, because it builds the folder list, numbers every seat and creates the AStar used by
 * Direction. Callers take a free folder from GetEmptySeatfolder, resolve seats by index with
 * GetSeatinfo or GetSeatfolder, and track occupancy through each folder's empty flag and each
 * seat's data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.SerializableAttribute]
public class TableManager {

	//チーノの初期位置
	public Vector3 coffeepos{ get{return new Vector3(23,24,0) + off;} }
	//コ-コアの初期位置
	public Vector3 latepos{ get{return new Vector3(21,24,0) + off;}}
	//ラビットハウスの座標（出口）
	public Vector3 exitpos{ get{return new Vector3(0,21,0) + off;}}
	//ティッピー
	public Vector3 tippypos{ get{return new Vector3(0,23,0) + off;}}
	//AStar
	private AStar astar;
	//座席のリスト(テーブルごとで分類しておく)
	private List<Seatfolder> seatfolderlist;

	/// <summary>
	/// Added to every fixed position, moving the whole layout up three units on y; off2 is the same
	/// shift for the 2D tippy positions.
	/// </summary>
	private Vector3 off = new Vector3(0,3,0);
	private Vector2 off2 = new Vector2(0,3);

	//家具で使える座席
	public class Seatinfo{
		/// <summary>
		/// Whatever occupies the seat; it starts null and is compared by reference in
		/// Seatfolder.Find(object), so Find(null) returns the first unassigned seat.
		/// </summary>
		public object data;
		//コンストラクタ
		public Seatinfo (int index, Vector3 seat) {
			this.index = index;
			this.seat = seat;
			this.data = null;
		}
		//インデックス
		public int index{ get; private set; }
		//ポジション
		public Vector3 seat{ get; private set; }
	}

	//家具で使える座席をまとめているフォルダ
	public class Seatfolder{
		/// <summary>
		/// Starts true, and nothing in this class clears it, so whoever takes a folder must update
		/// it.
		/// </summary>
		public bool empty;
		public Vector3 pos;
		public Seatfolder() {
			list 	= new List<Seatinfo>();
			empty	= true;
		}
		public List<Seatinfo> list{ get; private set; }
		public Seatinfo Find(int index) {
			return list.Find((Seatinfo obj) => { return obj.index == index; });
		}
		public Seatinfo Find(object data) {
			return list.Find((Seatinfo obj) => { return obj.data == data; });
		}
	}

	public void Initialize() {
		// Seat indices run from 1 in the order seats are added: the five single-seat folders get 1
		// to 5, the four pairs 6 to 13, and the last eight-seat folder 14 to 21.
		int index = 1;
		seatfolderlist = new List<Seatfolder>();
		{
			Seatfolder folder = new Seatfolder();
			folder.pos = new Vector3(13,17) + off;
			folder.list.Add(new Seatinfo(index++, new Vector3(23,19) + off));
			seatfolderlist.Add(folder);
		}
		{
			Seatfolder folder = new Seatfolder();
			folder.pos = new Vector3(13,17) + off;
			folder.list.Add(new Seatinfo(index++, new Vector3(19,19) + off));
			seatfolderlist.Add(folder);
		}
		{
			Seatfolder folder = new Seatfolder();
			folder.pos = new Vector3(13,17) + off;
			folder.list.Add(new Seatinfo(index++, new Vector3(21,19) + off));
			seatfolderlist.Add(folder);
		}
		{
			Seatfolder folder = new Seatfolder();
			folder.pos = new Vector3(13,17) + off;
			folder.list.Add(new Seatinfo(index++, new Vector3(15,19) + off));
			seatfolderlist.Add(folder);
		}
		{
			Seatfolder folder = new Seatfolder();
			folder.pos = new Vector3(13,17) + off;
			folder.list.Add(new Seatinfo(index++, new Vector3(17,19) + off));
			seatfolderlist.Add(folder);
		}
		{
			Seatfolder folder = new Seatfolder();
			folder.pos = new Vector3(12,6) + off;
			folder.list.Add(new Seatinfo(index++, new Vector3(7,3) + off));
			folder.list.Add(new Seatinfo(index++, new Vector3(7,8) + off));
			seatfolderlist.Add(folder);
		}
		{
			Seatfolder folder = new Seatfolder();
			folder.pos = new Vector3(10,13) + off;
			folder.list.Add(new Seatinfo(index++, new Vector3(7,10) + off));
			folder.list.Add(new Seatinfo(index++, new Vector3(7,14) + off));
			seatfolderlist.Add(folder);
		}
		{
			Seatfolder folder = new Seatfolder();
			folder.pos = new Vector3(13,8) + off;
			folder.list.Add(new Seatinfo(index++, new Vector3(15,10) + off));
			folder.list.Add(new Seatinfo(index++, new Vector3(18,10) + off));
			seatfolderlist.Add(folder);
		}
		{
			Seatfolder folder = new Seatfolder();
			folder.pos = new Vector3(19,15) + off;
			folder.list.Add(new Seatinfo(index++, new Vector3(22,9) + off));
			folder.list.Add(new Seatinfo(index++, new Vector3(22,12) + off));
			seatfolderlist.Add(folder);
		}
		{
			Seatfolder folder = new Seatfolder();
			folder.pos = new Vector3(13,8) + off;
			folder.list.Add(new Seatinfo(index++, new Vector3(16,2) + off));
			folder.list.Add(new Seatinfo(index++, new Vector3(16,6) + off));
			folder.list.Add(new Seatinfo(index++, new Vector3(18,2) + off));
			folder.list.Add(new Seatinfo(index++, new Vector3(18,6) + off));
			folder.list.Add(new Seatinfo(index++, new Vector3(21,2) + off));
			folder.list.Add(new Seatinfo(index++, new Vector3(21,6) + off));
			folder.list.Add(new Seatinfo(index++, new Vector3(24,2) + off));
			folder.list.Add(new Seatinfo(index++, new Vector3(24,6) + off));			
			seatfolderlist.Add(folder);
		}

		astar = new AStar();
		//tippy initialize start
		tippyposlist	= new Vector2[] {
			new Vector2(17,20)+off2,
			new Vector2(19,20)+off2,
			new Vector2(21,20)+off2,
			new Vector2(23,20)+off2,
			new Vector2(25,20)+off2,
		};
		// One occupied flag per entry of tippyposlist, all false at first; the two arrays share
		// indices.
		tippylist		= new bool[5];
		//tippy initialize end
	}


	//個数以上の座席のあるフォルダを取得する
	public Seatfolder GetEmptySeatfolder(int count) {
		// Returns the first folder in list order that is empty and has at least count seats, so
		// single-seat folders are offered before larger ones. For example, a count of 2 skips the
		// first five and takes the first free pair, and a count above 8 returns null.
		lock(lockobject) {
			foreach(var v in seatfolderlist) {
				if(v.empty && v.list.Count >= count) {
					return v;
				}
			}
			return null;
		}
	}


	public Seatinfo GetSeatinfo(int index) {
		foreach(var v in seatfolderlist) {
			var seat = v.Find(index);
			if(seat != null) { return seat; }
		}
		return null;
	}

	/// <summary>
	/// Returns the folder holding the seat with that index, or null when no seat has it.
	/// </summary>
	public Seatfolder GetSeatfolder(int index) {
		foreach(var v in seatfolderlist) {
			var seat = v.Find(index);
			if(seat != null) { return v; }
		}
		return null;
	}

	//指定したChrでの初期位置
	public Vector3 startPos(ChrID id) {
		switch (id) {
		case ChrID.CHINO:
			return new Vector3(23,25) + off;
		case ChrID.COCOA:
			return new Vector3(10,17) + off;
		case ChrID.RIZE:
			return new Vector3(8,19) + off;
		default:
			return exitpos;
		}
	}
	private object lockobject = new object();
	public bool[] tippylist{ get; private set; }
	public Vector2[] tippyposlist{ get; private set; }
	/// <summary>
	/// Index of the first free tippy slot, or -1 when all five are taken.
	/// </summary>
	public int emptyTippyPosIndex {
		get {
			for(int i = 0; i < tippylist.Length; i++) {
				if(tippylist[i] == false) { return i; }
			}
			return -1;
		}
	}



	//座標情報を返す
	public List<Vector3> Direction(Vector3 cur, Vector3 pos) {
		return astar.Search(cur,pos);
	}


}
