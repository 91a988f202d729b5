/*
 * Coffee-making step: sets its icon, then queues LATE when isLate was chosen at order time and
 * CARRYITEM otherwise.
 */
using UnityEngine;
using System.Collections;

namespace Behavior
{
	/// <summary>
	/// 演出的にアオッテカラオーダー取りに戻る
	/// </summary>
	public class CustomerMakeCoffee:Customer
	{

		protected override IEnumerator MainLoop ()
		{
			SetIcon(SkillTypes.MAKECOFFEE);

			if(customer.isLate){
				AddIcon(SkillTypes.LATE);
			}
			else{
				AddIcon(SkillTypes.CARRYITEM);
			}

			yield return null;
		}
	}
}
