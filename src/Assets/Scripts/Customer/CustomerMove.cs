/*
 * Walks the customer to the seat index in order.data, sits facing a side the group chooses, then
 * calls out and sends an ORDER to the group.
 */
using UnityEngine;
using System;
using System.Collections;
using data;

namespace Behavior
{
	/// <summary>
	/// お客を指定したイスへ移動
	/// </summary>
	public class CustomerMove:Customer
	{

		protected override IEnumerator MainLoop ()
		{
			// 着席位置
			customer.seatIndex = System.Convert.ToInt32( order.data ) ;

			// The seat index is stored first so this lookup and the SITDOWN lookup below use the
			// same seat.
			Move(AC.tablemanager.GetSeatinfo(customer.seatIndex).seat) ;

			yield return StartCoroutine(WaitDone());

			// 着席
			if(customer.group.isEven(customerbase))
				unit.transform.localScale = new Vector2(-.5f,.5f);
			else
				unit.transform.localScale = new Vector2(.5f,.5f);

			Add(unit,UNITBEHAVIOR.SITDOWN,DoneCallback,AC.tablemanager.GetSeatinfo(customer.seatIndex).seat);
			yield return StartCoroutine(WaitDone());

			DrawMessage("すみません");
			AddIcon(SkillTypes.ORDER);

			customer.group.RecieveOrder(new Order(SkillTypes.ORDER,customerbase));
			yield return null;
		}

	}
}
