/*
 * Floating number popup: Initialize builds outlined canvas text from the value, size, color and
 * position args, MainLoop moves it up 120 over half a second and fades it, and Dispose destroys
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using data;

namespace Behavior
{
	/// <summary>
	/// 数字派手エフェクト
	/// </summary>
	public class DrawNumber:Behavior
	{
		private GameObject gx;

		protected override void Initialize(callback func, object[] args)
		{
			base.Initialize(func, args);

			String str = String.Empty;
			if(args[0] is float){
				// A float is truncated toward zero, e.g. 12.9 shows as 12; any other type leaves
				// the text empty.
				str = ((int)((float)args[0])).ToString();
			}
			else if(args[0] is String){
				str = (String)args[0];
			}
			int si = (int)args[1];
			Color col = (Color)args[2];
			Vector3 pos = (Vector3)args[3];

			// The box grows with text length, e.g. three characters at size 20 give 70 by 40.
			gx = AC.spritefactory.CreateCanvasText(new Vector2(str.Length * si + 10,si * 2) , str,si,col);

			gx.transform.SetParent(FindObjectOfType<Canvas>().transform);

			gx.AddComponent<Outline>().effectColor = Color.black;
			gx.AddComponent<Shadow>();

			gx.transform.localPosition = pos;

		}

		protected override IEnumerator MainLoop ()
		{

			iTween.MoveTo(gx, iTween.Hash("position" , gx.transform.position + new Vector3(0,120),
				"time",.5f));
			yield return new WaitForSeconds(.5f);

			ColorTrans.SetAlphaAll(gx,0f,.5f);
			yield return new WaitForSeconds(.5f);
		}

		public override void Dispose ()
		{
			base.Dispose ();

			AC.spritefactory.DestroyObject(gx,0);
		}
	}
}
