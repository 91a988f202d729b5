/*
 * Makes one coffee per order at the coffee position, adding bread or cake where asked and stocked.
 * It then hands each coffee to its customer group as the next order: LATE or CARRYITEM.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using data;

namespace Behavior
{
	public class WaitressMakeCoffee : Waitress
	{
		TextureList CheckAdditional( Order order , ref bool isMake , int Count , string item )
		{
			// Returns NONE when not requested. With no stock it logs, calls RecoverAngerCount with
			// -0.3, clears the customer's flag through ref and returns BATU; otherwise it returns
			// MARU, and the caller takes one from stock only then.
			if ( isMake )
			{
				if ( Count <= 0 )
				{
					AC.gamecaffe.logwindow.Add( "【" + chrdata.chrname + "】" + item + "を盛り付けようと思いましたが材料がありません。" ,Color.red);
					order.customerdata.RecoverAngerCount( - 0.3f );
					isMake = false;
					return TextureList.JUDGEBOX_BATU;
				}
				AC.gamecaffe.logwindow.Add( "【" + chrdata.chrname + "】" + item +"を盛り付けました" ,default(Color));
				return TextureList.JUDGEBOX_MARU;
			}

			return TextureList.NONE;
		}

		protected override IEnumerator	MainLoop ()
		{
			AC.House.coffeecount -= orderlist.Count;
			// The stock is reduced by the whole list first; a negative result ends the task before
			// any walking.
			if ( AC.House.coffeecount < 0 )
				yield break;

			movepos = AC.tablemanager.coffeepos;

			yield return StartCoroutine( base.MainLoop() );
			foreach ( var i in orderlist )
			{
				Order order = i as Order;
				AC.gamecaffe.logwindow.Add( "【" + chrdata.chrname + "】" + "コーヒーを作りました。" ,default(Color));
				TextureList pantl = CheckAdditional( order, ref order.customerdata.isPan , AC.House.pancount , "パン" );
				if ( pantl == TextureList.JUDGEBOX_MARU )
					AC.House.pancount--;
				TextureList caketl = CheckAdditional( order, ref order.customerdata.isCake , AC.House.cakecount , "ケーキ" );
				if ( caketl == TextureList.JUDGEBOX_MARU )
					AC.House.cakecount--;

				Coffee coffee = Coffee.Create( order.customerdata.seatIndex , order.customerdata.isLate , pantl ,caketl );
				coffee.transform.SetParent( AC.gamecaffe.layer1 );
				coffee.transform.localPosition = GameMap.ChipToScreenPoint( AC.tablemanager.coffeepos + new Vector3( 0 , -2f ) );
				order.customergroup.RecieveOrder( new Order(coffee.isLate ? SkillTypes.LATE : SkillTypes.CARRYITEM , order.customerbase , coffee ) );
			}
			yield return null;
		}
	}
}
