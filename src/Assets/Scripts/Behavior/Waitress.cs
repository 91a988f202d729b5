/*
 * Base sequence for a staff member serving a list of orders. Initialize reads the first Order for
 * the task type and seat position. MainLoop walks there, works for a time scaled by the order
 * count, then judges each order in turn and plays its result. During the walk, Updatecallback
 * handles cancelling, one possible fall past halfway and a chance of a Niconico effect; subclasses
 * change targets, add legs or decide falls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using data;


namespace Behavior
{
	/// <summary>
	/// 店員の行動の基本
	/// </summary>
	public class Waitress : Skill
	{
		protected SkillTypes type;
		protected System.Collections.IList orderlist;
		protected Vector3 movepos = Vector3.zero;
		protected bool isAlreadyForceStoped = false;
		protected bool isNiconico = false;
		protected bool isCanceled = false;

		protected MyCharacter waitress { get { return gameObject.GetComponent<MyCharacter>(); } }
		protected CustomerGroup customergroup { get { return (orderlist[0] as Order).customergroup; } }

		protected override void	Initialize ( callback func, object[] args )
		{
			base.Initialize( func, args );

			// Any other argument, such as the Vector3 WaitressMove passes, leaves orderlist null
			// and type and movepos at defaults.
			if ( args[0] is System.Collections.IList )
			{
				orderlist = (System.Collections.IList)args[0];
				var order = orderlist[0] as Order;
				type = order.order;
				movepos = AC.tablemanager.GetSeatfolder( order.customerdata.seatIndex ).pos;
			}
		}

		protected override IEnumerator	MainLoop ()
		{
			customergroup.SetWorkCharacter( type , chrdata.id);
			Move( movepos );
			yield return StartCoroutine( WaitDone() );

			// Set by a subclass's CancelCallback; ends the task before any work or judging.
			if ( isCanceled )
				yield break;

			if ( type == SkillTypes.ORDER )
				chrdata.DrawMessage( ChrMessages.TYPE.ORDER );
			Behavior.Add (unit,UNITBEHAVIOR.ORDER, DoneCallback);
			// Work time is the character's time for the first order's type times the order count:
			// 2 s with three orders waits 6 s.
			yield return new WaitForSeconds( (chrdata as MyChrdata).time((orderlist[0] as Order).order)* orderlist.Count);

			unit.GetComponent<LoopAction> ().Exit ();

			yield return StartCoroutine( WaitDone() );

			foreach( var i in orderlist )
			{
				Order order = i as Order;
				// SetResult applies the damage and returns the judge mark, which then picks the
				// message, the coffee display and the result animation.
				order.result = waitress.SetResult( order );
				AC.House.AddSkillCount( chrdata.id, order );
				AC.House.CheckLevelup( chrdata.id, gameObject );
				order.customerbase.Responce( order );

				switch ( order.result )
				{
				case TextureList.JUDGEBOX_BATU:
					chrdata.DrawMessage( ChrMessages.TYPE.BAD);
				        break;
				case TextureList.JUDGEBOX_NIJYUMARU:
					chrdata.DrawMessage( ChrMessages.TYPE.GOOD);
				        break;
				}

				if ( order.order == SkillTypes.MAKECOFFEE )
				{
					DrawResult( order.result );
				}

				Behavior.Add (unit, toUnitBehavior( order.result ), DoneCallback);
				yield return StartCoroutine( WaitDone() ); 
 			}
		}

		protected virtual void CancelCallback()
		{
			var c = GetComponent<ChrMove> ();
			c.SetStatus (Walk.WALKTYPE.NORMAL);
		}

		protected string GetMessage( int mode )
		{
			if ( type == SkillTypes.ORDER )
			{
				if ( mode == 0 )
					return "お伺いします！";
				else
					return "ご注文は？";
			}

			if ( type == SkillTypes.MAKECOFFEE )
			{
				if ( mode == 0 )
					return "がんばるぞー！";
				else
					return "うんしょうんしょ";
			}

			if ( type == SkillTypes.CARRYITEM )
			{
				if ( mode == 0 )
					return "うんしょうんしょ";
				else
					return "お待たせしました！";
			}

			if ( type == SkillTypes.CASHER )
			{
				if ( mode == 0 )
					return "お伺いします！";
				else
					return "お会計ですね";
			}

			return string.Empty;
		}

		protected UNITBEHAVIOR toUnitBehavior( TextureList tl )
		{
			switch ( tl )
			{
			case TextureList.JUDGEBOX_BATU:
				return UNITBEHAVIOR.FAIL;
			case TextureList.JUDGEBOX_MARU:
				return UNITBEHAVIOR.SUCCESS;
			case TextureList.JUDGEBOX_NIJYUMARU:
				return UNITBEHAVIOR.SUCCESS2;
			default:
				return UNITBEHAVIOR.SUCCESS;
			}
		}

		protected override int GetDropItemCount { 
			get { 
				if ( orderlist[0] == null )
				    return 0;

				if ( !(orderlist[0] is Order) )
					return 0;

				data.Customer c = (orderlist[0] as Order).customerdata;
				// Items drop only once the first order's customer exists and has hp at or below
				// zero.
				if ( c == null || c.hp > 0 )
					return 0;
					
				return (orderlist[0] as Order).customerdata.dropcount; 
			}
		}

		protected void Updatecallback( ChrMove c)
		{
			if ( c.isCancel )
			{
				CancelCallback();
				return;
			}

			// Past half of the move, a non-customer gets one fall roll; isAlreadyForceStoped stops
			// later updates from rolling again.
			if ( c.movepercent > 0.5f && !chrdata.isCustomer )
			{
				if ( !isAlreadyForceStoped )
				{
					if ( doFalling )
					{
						c.SetStatus( Walk.WALKTYPE.BAD );
					}
				}
				isAlreadyForceStoped = true;
			}

			// Staff skip the effect while any Niconico exists; otherwise one roll per task at 0.3
			// times sp over msp, e.g. 15% at half sp.
			if ( !chrdata.isCustomer && GameObject.FindObjectOfType<Niconico>() != null )
				return;
			
			if ( !isNiconico )
			{
				if ( (float)Random.value < 0.3f * ( AC.House.sp / AC.House.msp ) )
					Behavior.CreateComponent<Niconico>( gameObject, null, chrdata.id );
			}
			isNiconico = true;
		}
		protected override ChrMove.UpdateCallbackfunc callbackfunc { get { return Updatecallback; } }
		protected virtual bool doFalling { get { return false; } }

		protected override bool isSkip { get { 
				// Skipping needs over 70% of max sp and then a 10% roll.
				return ( AC.House.sp / AC.House.msp > 0.7f ) && Random.value < 0.1f;
			} }

		/// <summary>
		/// コケから復帰の処理
		/// </summary>
		public bool Reduce()
		{
			ChrMove move = GetComponent<ChrMove>();
			if ( move == null )
				return false;
			// Only a fallen, force-stopped walker recovers; the true result tells Tumi a rescue
			// happened.
			if ( move.GetStatus() != Walk.WALKTYPE.BAD || !move.isForceStop )
				return false;

			move.SetStatus( Walk.WALKTYPE.NORMAL);
			return true;
		}
	}
}
