/*
 * Sends the worker to the late position for the base work sequence. It then hands each order back
 * to its customer group as a CARRYITEM order with the same coffee.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using data;

namespace Behavior
{
	public class WaitressLate : Waitress
	{
		protected override IEnumerator	MainLoop ()
		{
			movepos = AC.tablemanager.latepos;

			yield return StartCoroutine( base.MainLoop() );

			foreach ( var i in orderlist )
			{
				Order o = i as Order;
				AC.gamecaffe.logwindow.Add( "【" + chrdata.chrname + "】" + "ラテアートをしました",default(Color));
				o.customergroup.RecieveOrder( new Order(SkillTypes.CARRYITEM , o.customerbase , o.coffee ) );
				}
				yield return null;
		}
	}
}
