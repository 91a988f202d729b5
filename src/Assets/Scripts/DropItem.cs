/*
 * Collectable items: SetDropItem spawns one item per frame near a point, each rarely swapped for a
 * special item, and each fades after a delay. Hovering the mouse near one while the game isn't
 * open collects it: a sound plays, its reward goes to AC.House, and it fades while flying to a
 * fixed corner.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Collections;
using System.Collections.Generic;
using data;

namespace Behavior
{
	public class DropItem:Behavior
	{
		private SkillTypes skillid;

		/// <summary>
		/// Set on the first collection so later hovers are ignored.
		/// </summary>
		private bool bExit;

		private float destroytime = 8;

		protected override void Initialize(callback func, object[] args)
		{
			base.Initialize(func, args);

			skillid = (SkillTypes)args[0];
			Vector3 pos = (Vector3)args[1];

			int size = 32; //　画像サイズ

			// Items other than HEART3 are 48 pixels instead of 32 and start fading at 6.5 seconds
			// instead of 8.
			if(skillid != SkillTypes.HEART3){ destroytime -= 1.5f ; size = 48 ;}

			AC.spritefactory.CreateImage(TextureParam.toTextureList(skillid),gameObject); 
			GetComponent<RectTransform>().sizeDelta = new Vector2(size,size);

			transform.SetParent(AC.gamecaffe.layer5.transform);
			transform.localPosition = pos;
			name = "HEART";

			// Scatters the item by -75 to 74 on each axis from pos over one second, in local
			// space.
			iTween.MoveTo(gameObject, iTween.Hash("position" , pos + new Vector3(UnityEngine.Random.Range(-75,75),UnityEngine.Random.Range(-75,75)),
				"time" ,1f , "islocal" , true));
		}

		public static IEnumerator SetDropItem(int i , Vector3 pos){

			return DropItems(SkillTypes.HEART3,i,pos);
		}

		protected static IEnumerator DropItems(SkillTypes id , int cnt , Vector3 pos){

			for(int i = 0 ; i < cnt ; i ++){
				// Yielding after each creation spreads the spawns out, one per frame.
				CreateComponent<DropItem>(null , null , TranslateItem(id) , pos);
				yield return null;
			}
		}

		protected static SkillTypes TranslateItem(SkillTypes id)
		{
			// 50分の１でスペハー
			if(UnityEngine.Random.value > 0.02f)
				return id;

			// Weighted pick: 3 HEART2 and 5 MAKECOFFEE, plus one each of bread and cake when
			// offered; e.g. with both offered, coffee comes up 5 times in 10.
			List<SkillTypes> li = new List<SkillTypes>();

			li.Add(SkillTypes.HEART2);
			li.Add(SkillTypes.HEART2);
			li.Add(SkillTypes.HEART2);

			li.Add(SkillTypes.MAKECOFFEE);
			li.Add(SkillTypes.MAKECOFFEE);
			li.Add(SkillTypes.MAKECOFFEE);
			li.Add(SkillTypes.MAKECOFFEE);
			li.Add(SkillTypes.MAKECOFFEE);

			if(AC.House.isPan)
				li.Add(SkillTypes.MAKEPAN);

			if(AC.House.isCake)
				li.Add(SkillTypes.MAKECAKE);

			return li[UnityEngine.Random.Range(0,li.Count)];
		}

		protected override IEnumerator MainLoop (){

			yield return new WaitForSeconds(destroytime);

			ColorTrans.SetAlphaAll(gameObject,0,.5f);
			yield return null;
		}

		public override void Dispose ()
		{
			base.Dispose ();
			// Removes the whole item object, which is also the image.
			AC.spritefactory.DestroyObject(gameObject);
		}

		void Update (){

			// The mouse world position is scaled by 100 to match localPosition units, and items
			// within 20 units are collected (squared compare against 400).
			Vector3 mp = Camera.main.ScreenToWorldPoint(Input.mousePosition) * 100;
			mp.z = 0;

			if((mp - transform.localPosition).sqrMagnitude < 20 * 20 && !AC.gamecaffe.isOpen ){
				MoveIcon();
			}
		}

		protected void GetItem(){

			// Hearts add 100, 10 or 1 points; the other types add one to the matching stock.
			switch(skillid){
			case SkillTypes.HEART1:
				AC.House.heartP += 100;
				break;
			case SkillTypes.HEART2:
				AC.House.heartP += 10;
				AC.gamecaffe.logwindow.Add("スペシャルハートを手に入れた！(10P)",Color.yellow);
				break;
			case SkillTypes.HEART3:
				AC.House.heartP += 1;
			break;
			case SkillTypes.MAKECOFFEE:
				AC.gamecaffe.logwindow.Add("コーヒー豆を手に入れた（１個）",Color.yellow);
				AC.House.coffeecount ++;
				break;
			case SkillTypes.MAKEPAN:
				AC.gamecaffe.logwindow.Add("パンを手に入れた（１個）",Color.yellow);
				AC.House.pancount ++;
				break;
			case SkillTypes.MAKECAKE:
				AC.gamecaffe.logwindow.Add("ケーキを手に入れた（１個）",Color.yellow);
				AC.House.cakecount ++;
				break;

			}
		}

		protected void MoveIcon(){

			if(bExit )
				return;

			MusicMaster.musicmaster.SE(17);

			GetItem();

			CreateComponent<FadeOut>(gameObject,null,1f);

			// Dispose is called through iTween's oncomplete when the item reaches the corner.
			iTween.MoveTo(gameObject, iTween.Hash("position" , new Vector3(476,220,0),
				"time" ,1f , "islocal" , true , "oncomplete" , "Dispose" , "oncompletetarget" , gameObject));

			bExit = true ;
		}

		private class MyButton:UnityEngine.UI.Button{

			MyButton.callback func ;

			public void SetEnterCallback(MyButton.callback f){
				func = f;
			}

			public override void OnPointerEnter (PointerEventData eventData)
			{
				base.OnPointerEnter (eventData);
				// func is called without a null check, so SetEnterCallback must run before any
				// hover.
				func();
			}

			public delegate void callback();
		}
	}
}
