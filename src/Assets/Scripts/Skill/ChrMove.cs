/*
 * Character walking built on Move: Initialize starts the walk animation on the unit, each frame
 * runs the optional callback and obeys a forced stop, the unit is flipped to face its direction of
 * travel, and after arrival any LoopAction on the unit is ended.
 */
using UnityEngine;
using System.Collections;

namespace Behavior
{
	/// <summary>
	/// 移動キャラの共通部分
	/// </summary>
	public class ChrMove:Move
	{
		/// <summary>
		/// isForceStop freezes movement while the walk type is BAD; isCancel is set when the walk
		/// type returns to NORMAL during a stop.
		/// </summary>
		public bool isCancel;
		public bool isForceStop ;

		protected Vector3 curpoint;
		protected UpdateCallbackfunc fc ;
		public  delegate void UpdateCallbackfunc (ChrMove c) ;	

		protected override void Initialize (callback func, object[] args)
		{
			base.Initialize (func, args);

			// Args: 0 target (read by Move), 1 unit behavior, 2 optional per-frame callback, 3
			// flag passed to that behavior.
			UNITBEHAVIOR bh = (UNITBEHAVIOR)args[1];
			fc = (UpdateCallbackfunc)args[2];
			bool b = ((bool)args[3]);



			curpoint = transform.localPosition;

			// 他に指示がない場合、通常の移動をします
			Add(unit,bh,DoneCallback,b);
			
		}
		
		protected override IEnumerator MainLoop ()
		{
			yield return StartCoroutine(base.MainLoop());

			// With no LoopAction on the unit, the move ends right after the path.
			LoopAction la = unit.GetComponent<LoopAction>();
			if(la == null)
				yield break;

			la.Exit();
			yield return StartCoroutine(WaitDone());

		}

		protected override void Updatecallback ()
		{

			if(fc != null)
				fc (this) ;

			// 停止命令中に解除
			if(unit.GetComponent<Walk>().walktype == Walk.WALKTYPE.NORMAL && isForceStop){
				isCancel = true ;
			}
			// 停止命令中は解除以外動かしません
			if(isForceStop)
				return ;



			base.Updatecallback();
		}

		public void SetStatus(Walk.WALKTYPE wa){
			unit.GetComponent<Walk>().walktype = wa;

			// ステータス異常
			if(wa == Walk.WALKTYPE.BAD){
				isForceStop = true;
			}

			// 回復
			if(wa == Walk.WALKTYPE.NORMAL && isForceStop){
				isForceStop =  false ;
				isCancel = false ;
			}

		}

		public Walk.WALKTYPE GetStatus(){
			Walk wk = unit.GetComponent<Walk>();
			if(wk == null)
				return Walk.WALKTYPE.NORMAL;

			return unit.GetComponent<Walk>().walktype;
		}

		protected override  void UpdatePosition ()
		{
			// 停止命令中は解除以外動かしません
			if(isForceStop)
				return ;

			base.UpdatePosition ();


			Vector3  sc = unit.transform.localScale;

			// Moving right gives a negative x scale, otherwise positive, keeping the size;
			// curpoint then holds this frame's position for the next comparison.
			if(transform.localPosition.x > curpoint.x){
				unit.transform.localScale = new Vector3(Mathf.Abs(sc.x) * -1,sc.y);
			}
			else{
				unit.transform.localScale = new Vector3(Mathf.Abs(sc.x), sc.y);
			}

			curpoint = transform.localPosition;
		}
	}
}
