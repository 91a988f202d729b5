/*
 * Tap mark over a character: it rises 90 and lives four seconds, and a click adds AC.House.stage
 * experience to chrid, checks for a level up, adds a tenth of msp to sp, and ends the mark half a
 * second later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using data;

namespace Behavior
{
	/// <summary>
	/// 取得物から出てくるアレ
	/// </summary>
	public class Niconico:Behavior
	{
		private float destroy;

		private ChrID chrid;

		private GameObject mark;

		protected override void Initialize(callback func, object[] args)
		{
			base.Initialize(func , args);

			// destroy is an absolute Time.time deadline; push resets it to 0.5 seconds ahead.
			destroy = Time.time + 4;
			chrid = (ChrID)args[0];

			mark = AC.spritefactory.CreateImage(TextureList.NICONICO,new Vector2(48,48),null);
			mark.transform.SetParent(transform);
			mark.transform.localPosition = Vector3.zero;

			Button b = mark.AddComponent<Button>();
			b.onClick.AddListener(push);
		}

		protected override IEnumerator MainLoop ()
		{
			iTween.MoveAdd(mark,new Vector3(0,90),.3f);

			while(destroy > Time.time){
				yield return null;
			}
		}

		void push(){

			// 取得SE
			MusicMaster.musicmaster.SE(17);
			// Disabling the button keeps a second click from awarding experience twice.
			mark.GetComponent<Button>().interactable = false;

			AC.gamecaffe.logwindow.Add("【" + GetComponent<MyChrdata>().chrname + "】経験値" + (AC.House.stage) + "P獲得",Color.clear);

			AC.House.SetExp(chrid , AC.House.GetExp(chrid) + AC.House.stage);

			AC.House.CheckLevelup(chrid,gameObject);


			iTween.MoveAdd(mark,new Vector3(0,60),.3f);
			iTween.RotateAdd(mark,new Vector3(0,720),.3f);

			destroy = Time.time + .5f;

			AC.House.sp += AC.House.msp * .1f;
		}
		public override void Dispose ()
		{
			base.Dispose ();
			Destroy(mark);
		}
	}
}
