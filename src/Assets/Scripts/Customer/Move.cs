/*
 * Path movement: Initialize builds an AStar path from the current chip to the target, and MainLoop
 * advances movepercent each frame and places the object with iTween.PointOnPath until it reaches 1
 * or Exit is called. Subclasses hook Updatecallback and UpdatePosition.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace Behavior
{
	/// <summary>
	/// お客が移動する際に呼ばれるのと、シマエナガのように独自移動をさせる際の親になる
	/// </summary>
	public class Move:Skill
	{
		protected Vector3[] movepos;

		public float movepercent{ get; private set; }
		/// <summary>
		/// Divides the speed, so values above 1 slow the movement down.
		/// </summary>
		public float addratio = 1;

		protected override void Initialize (callback func, object[] args)
		{
			base.Initialize (func, args);

			CalcMovepos((Vector3)args[0]);

			movepercent = 0.00f;
		}

		protected override IEnumerator MainLoop ()
		{
			isDone = false;

			// 1点以下しか点がなかったら意味なしー
			if(movepos == null || movepos.Length <= 1 )
				isDone = true;
			
			while( !isDone){

				Updatecallback();
				UpdatePosition();
				yield return null;

			}
			
		}

		public void Exit(){
			isDone = true;
		}

		protected virtual void Updatecallback(){

		}

		//パス配列上を動いてくれてます
		protected virtual void UpdatePosition (){


			// Speed falls with path length, chrdata.move and addratio; e.g. 5 points, move 2,
			// addratio 1 at 60 fps adds about 0.0017 per frame, arriving after about 10 seconds.
			movepercent += Time.deltaTime / movepos.Length / chrdata.move / addratio;

			if(movepercent >= 1 ){
				movepercent = 1;
				isDone = true ;
			}

			transform.localPosition = iTween.PointOnPath(movepos, movepercent);
		}


		void CalcMovepos(Vector3 end){

			// When start and end are the same chip, movepos stays null and MainLoop finishes at
			// once.
			Vector3 start = toChip(transform.localPosition);

			// 位置が同じだったら動かずー
			if(start.x == end.x && start.y == end.y)
				return ;

			// パスを作ります
			AStar astar = new AStar();

			List<Vector3> li = astar.Search(toChip(transform.localPosition),end);

			// 開始アドレスと終了点を配列に入れて分かりやすく
			movepos = new Vector3[li.Count + 1]; 
			// The first point is the exact current position; the AStar points are converted from
			// chip to screen coordinates.
			movepos[0] = transform.localPosition;

			foreach(Vector3 d in li){
				movepos[li.IndexOf(d) + 1] = toScreen(d);
			}
		}

		Vector3 toChip(Vector3 s){return (Vector3)GameMap.toChip(s);}
		Vector3 toScreen(Vector3 s){return GameMap.ChipToScreenPoint(s);}
		
	}
}
