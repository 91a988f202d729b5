/*
 * Time-limit bar: Initialize reads the duration and an optional offset and creates a bar pivoted
 * at its left edge, and MainLoop stretches it from 0 to full width as curtime grows, then fades it
 * out. UpdatePercent is virtual so subclasses can drive the bar another way.
 */
using UnityEngine;
using System.Collections;
using data;

namespace Behavior
{
	/// <summary>
	/// 制限時間のタイマー
	/// </summary>
	public class DrawTimer:Behavior
	{
		protected GameObject timerbar;

		protected float timesize;

		public float curtime;

		protected override void Initialize(callback func, object[] args)
		{
			base.Initialize(func, args);

			timesize = (float)args[0];
			// Without a second argument the bar sits at (-60, 90) relative to the owner.
			Vector3 pos = (args.Length > 1) ? (Vector3)args[1] : new Vector3(-60,90);

			timerbar = AC.spritefactory.CreateImage(TextureList.TIMER_BAR);
			timerbar.GetComponent<RectTransform>().pivot = new Vector2(0,.5f);

			timerbar.transform.SetParent(transform.parent);
			timerbar.transform.localScale = new Vector3(0,.4f);
			timerbar.transform.localPosition = pos + transform.localPosition;
			
		}

		protected float percent{
			set{
				timerbar.transform.localScale = new Vector3(value,1f,1f);
			}
		}
		
		protected override IEnumerator MainLoop ()
		{
			Add(timerbar,UNITBEHAVIOR.POPUP);
			
			while( !isDone){
				percent = UpdatePercent();
				yield return null;
			}

			Add(timerbar,UNITBEHAVIOR.FADEOUT,DoneCallback,.1f,gameObject);
			yield return StartCoroutine(WaitDone ());


		}

		protected virtual float UpdatePercent(){

			curtime += Time.deltaTime;

			if(curtime >= timesize)
				isDone = true ;


			// e.g. timesize 5 after 2.5 seconds gives 0.5; curtime isn't clamped, so the last
			// frame can go slightly past 1.
			return  curtime / timesize ;


		}
		public override void Dispose ()
		{
			base.Dispose ();
			AC.spritefactory.DestroyObject(timerbar,0);
		}

	}
}
