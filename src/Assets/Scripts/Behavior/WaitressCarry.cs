/*
 * Carries finished coffee in two legs: first empty-handed to the coffee position, then, with the
 * coffee objects reparented onto the carrier, through the inherited seat sequence. isCarry
 * switches the walk animation, the 1.5 addratio, the fall chance and the cancel handling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using data;

namespace Behavior
{
	public class WaitressCarry : Waitress
	{
		protected bool isCarry = false;

		protected override UNITBEHAVIOR walkbehavior { get{ return isCarry ? UNITBEHAVIOR.CARRY : UNITBEHAVIOR.WALK; } }
		protected override ChrMove Move ( Vector3 pos )
		{
			ChrMove c = base.Move( pos );
			if ( isCarry )
			{
				c.addratio = 1.5f;
			}
			return c;
		}

		protected override bool doFalling { get { return isCarry && 
										(float)Random.value < (chrdata as MyChrdata).KokeRatio; } }

		protected override IEnumerator	MainLoop ()
		{
			isCarry = false;
			
			Move( AC.tablemanager.coffeepos );
			yield return StartCoroutine( WaitDone() );
			// Cleared so the second leg gets its own fall roll.
			isAlreadyForceStoped = false;

			foreach( var i in orderlist )
			{
				Order order = i as Order;
				GameObject g = order.coffee.gameObject;
				g.transform.SetParent( transform );
				g.transform.localPosition = new Vector3( -40f , 20f);
			}

			isCarry = true;

			yield return StartCoroutine( base.MainLoop() );
		}
		protected override void CancelCallback()
		{
			if ( !isCarry )
			{
				base.CancelCallback ();
				return;
			}

			AC.gamecaffe.logwindow.Add( "ひっくりかえしてしまいました。。。" ,default(Color));
			// Each order is queued again as MAKECOFFEE for the same customer and its coffee
			// destroyed; isCanceled then ends the inherited MainLoop after its walk.
			foreach( var i in orderlist )
			{
				Order o = i as Order;
				AC.gamecaffe.logwindow.Add( "コーヒーを作り直します。" ,default(Color));
				if ( o.customerdata.isPan )
					AC.gamecaffe.logwindow.Add( "パンを作り直します。" ,default(Color));
				if ( o.customerdata.isCake )
					AC.gamecaffe.logwindow.Add( "ケーキを作り直します。" ,default(Color));
				AC.ordermanager.Add( new Order( SkillTypes.MAKECOFFEE, o.customerbase) );
				AC.spritefactory.DestroyObject( o.coffee.gameObject);
			}
			isCarry = false;
			isCanceled = true;

			GetComponent<ChrMove>().Exit ();

		}
	}
}
