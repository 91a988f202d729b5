/*
 * Checkout step: shows the cashier icon and result, then adds EMPTY, which for a customer starts
 * CustomerExit.
 */
using UnityEngine;
using System.Collections;

namespace Behavior
{
	/// <summary>
	/// お会計
	/// </summary>
	public class CustomerCasher:Customer
	{
		protected override IEnumerator MainLoop ()
		{
			SetIcon(SkillTypes.CASHER);
			DrawResult(order.result);

			Add(gameObject,SkillTypes.EMPTY,null,null); // エンプティへ（退場）

			yield return null;
			
		}
	}
}
