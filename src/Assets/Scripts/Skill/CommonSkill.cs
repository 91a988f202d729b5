/*
 * Two Move variants: DeathWalk uses plain path movement, and TumiWalk also bounces its first child
 * 30 up and down in a loop and keeps the Tumi circle on its position while moving.
 */
using UnityEngine;

namespace Behavior
{
	/// <summary>
	/// 動きにくいキャラ（ビビり）の動き
	/// </summary>
	public class DeathWalk:Move
	{

	}

	/// <summary>
	/// ツミツミ仕様
	/// </summary>
	public class TumiWalk:Move
	{

		protected override void Initialize (callback func, object[] args)
		{
			base.Initialize (func, args);

			// なんか上下ドンする
			iTween.MoveTo(transform.GetChild(0).gameObject,iTween.Hash("y" , 30 ,
                "time" , .5f,
                "islocal" , true,
                "looptype" , iTween.LoopType.pingPong));
		}

		protected override void Updatecallback ()
		{
			base.Updatecallback ();

			// これでブロック消す
			gameObject.GetComponent<Tumi>().circle.transform.localPosition = transform.localPosition;

		}

	}
}
