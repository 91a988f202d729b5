/*
 * Skill base: Add picks a class name from the character kind and SkillTypes, attaches that
 * component by name and initializes it. Subclasses share helpers for the child Unit2 object,
 * walking via ChrMove, speech bubbles that also log, result marks and item drops.
 */
using UnityEngine;
using System;
using System.Collections;

namespace Behavior{

	/// <summary>
	/// キャラが持つスキルの親
	/// </summary>
	public class Skill:Behavior{


		/// <summary>
		/// キャラクタにスキルを付与
		/// </summary>
		public static void Add(GameObject obj , SkillTypes tp , callback func , params object[] args){
	
			// キャラの状態を見てから続行
			String classname = String.Empty;

			// isCustomer is checked first, so a customer that is also Tumidata or Death still gets
			// customer skills.
			data.Chrdata c = obj.GetComponent<data.Chrdata>();

			if(c.isCustomer){ // お客です
				classname = GetCustomerClassname(tp);
			}
			else if(c is data.Tumidata){ // ツミツミです
				classname = GetTumikkoClassname(tp);
			}
			else if(c is data.Death){ //　ビビりキャラです
				classname = GetDeathClassname(tp);
			}
			else{ // 店員です
				classname = GetWaitressClassname(tp);
			}
			// スキルを付与
			Skill b = obj.AddComponent(classname) as Skill;
			b.Initialize(func,args);
		}
		
		/// <summary>
		/// スキルに対応したクラス名を取得
		/// 顔写真でも取得できる（スキルアイコンID != クラス対応）
		/// </summary>
		public static String GetCustomerClassname(SkillTypes tp){

			// EMPTY maps to CustomerExit, so adding EMPTY to a customer starts the leaving
			// sequence; unmapped types return String.Empty.
			switch(tp){
				case SkillTypes.MOVE:			return "CustomerMove";
				case SkillTypes.ORDER:			return "CustomerOrder";
				case SkillTypes.MAKECOFFEE:		return "CustomerMakeCoffee";
				case SkillTypes.CASHER:			return "CustomerCasher";
				case SkillTypes.CARRYITEM:		return "CustomerCarry";
				case SkillTypes.EMPTY:			return "CustomerExit";
				case SkillTypes.LATE:			return "CustomerLate";
				default:						return String.Empty;
			}
		}

		public static String GetWaitressClassname(SkillTypes tp){
			
			switch(tp){
				case SkillTypes.MOVE:			return "WaitressMove";
				case SkillTypes.ORDER:			return "WaitressOrder";
				case SkillTypes.MAKECOFFEE:		return "WaitressMakeCoffee";
				case SkillTypes.CASHER:			return "WaitressCasher";
				case SkillTypes.CARRYITEM:		return "WaitressCarry";
				case SkillTypes.LATE:			return "WaitressLate";
				default:						return String.Empty;
			}
		}

		/// <summary>
		/// Tumidata and Death characters only have a walk skill.
		/// </summary>
		public static String GetTumikkoClassname(SkillTypes tp){
			switch(tp){
				case SkillTypes.MOVE:		return "TumiWalk";
				default:					return String.Empty;
			}
		}

		public static String GetDeathClassname(SkillTypes tp){
			switch(tp){
			case SkillTypes.MOVE:		return "DeathWalk";
			default:					return String.Empty;
			}
		}

		// 以下共有スキルパーツ
		protected GameObject unit{
			get{
				// Finds the first Unit2 on this object or its children on each access.
				return gameObject.GetComponentInChildren<Unit2>().gameObject;
			}
		}

		protected data.Chrdata chrdata{
			get{
				return gameObject.GetComponent<data.Chrdata>();
			}
		}



		// 歩く処理
		protected virtual UNITBEHAVIOR walkbehavior{
			get{return UNITBEHAVIOR.WALK;}
		}

		protected virtual ChrMove.UpdateCallbackfunc callbackfunc{
			get{return null;}
		}
		protected virtual bool isSkip{
			get{return false;}
		}

		/// <summary>
		/// ChrMove reports to this skill's DoneCallback, so a following WaitDone waits for arrival;
		/// the overridable walkbehavior, callbackfunc and isSkip become args 1 to 3.
		/// </summary>
		protected virtual ChrMove Move(Vector3 pos){
			ChrMove mv = gameObject.AddComponent<ChrMove>();
			mv.Initialize(DoneCallback,new object[]{pos , walkbehavior , callbackfunc , isSkip});
			return mv;
		}

		/// <summary>
		/// 吹き出しアイコン表示
		/// </summary>
		protected void DrawMessage(String message){
			// The line goes to the log prefixed with the character's name.
			Add(gameObject,UNITBEHAVIOR.DRAWMESSAGE,null,message);
			AC.gamecaffe.logwindow.Add("【" + chrdata.chrname + "】" + message,Color.clear);

		}

		protected void DrawResult(TextureList tl){
			Add(gameObject,UNITBEHAVIOR.DRAWRESULT,null,tl);
		}

		// ドロップアイテム数変更プロパティ
		protected virtual int GetDropItemCount{
			get{return 1;}
		}

		// アイテムドロップ
		protected System.Collections.IEnumerator SetDropItem(){

			// Returns the enumerator without starting it; callers run it with StartCoroutine, as
			// CustomerExit does.
			return DropItem.SetDropItem(GetDropItemCount,transform.localPosition);
		}
	}
}
