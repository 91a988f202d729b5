/*
 * Late step: sets the LATE icon and queues the CARRYITEM icon, with no other work.
 */
using UnityEngine;
using System.Collections;

namespace Behavior
{
	/// <summary>
	/// 遅刻
	/// </summary>
	public class CustomerLate:Customer
	{
		protected override IEnumerator MainLoop ()
		{
			SetIcon(SkillTypes.LATE);
			AddIcon(SkillTypes.CARRYITEM);

			yield return null;

		}
	}

}
