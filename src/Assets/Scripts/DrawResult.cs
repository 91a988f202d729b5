/*
 * Result mark popup: creates a 48x48 image of the given texture on layer4, 120 above the owner,
 * plays POPUP, holds half a second, plays FADEOUT, and destroys the image on Dispose.
 */
using UnityEngine;
using System.Collections;
using data;

namespace Behavior
{
	/// <summary>
	/// 注文時に出てくるマル・バツ
	/// </summary>
	public class DrawResult:Behavior
	{
		private GameObject dr;

		protected override void Initialize(callback func, object[] args)
		{
			base.Initialize(func, args);

			TextureList tl = (TextureList)args[0];
			
			dr = AC.spritefactory.CreateImage(tl,new Vector2(48,48),null);
			dr.transform.SetParent(AC.gamecaffe.layer4.transform);
			dr.transform.localPosition = transform.localPosition + new Vector3(0,120);
			// Passing DoneCallback lets the first WaitDone in MainLoop wait for the popup to
			// finish.
			Add(dr,UNITBEHAVIOR.POPUP,DoneCallback);

		}

		protected override IEnumerator MainLoop ()
		{

			yield return StartCoroutine(WaitDone () );

			yield return new WaitForSeconds(.5f);

			Add(dr,UNITBEHAVIOR.FADEOUT,DoneCallback);
			yield return StartCoroutine(WaitDone());

		}

		public override void Dispose ()
		{
			base.Dispose ();
			Destroy(dr);
		}
	}
}
