/*
 * Take-out step: the coffee object is moved under the customer, judged and destroyed, the drink
 * animation runs, and a CASHER Order goes to the group so the flow continues with CustomerCasher.
 */
using UnityEngine;
using System.Collections;

namespace Behavior
{
	/// <summary>
	/// 持ち帰り
	/// </summary>
	public class CustomerCarry:Customer
	{
		protected override IEnumerator MainLoop ()
		{

			GameObject coffee = order.coffee.gameObject;
			coffee.transform.SetParent(transform);

			SetIcon(SkillTypes.CARRYITEM);

			// オーダーがパンとケーキだったらキレる
			if(order.coffee.pan == TextureList.JUDGEBOX_BATU ||
			   order.coffee.cake == TextureList.JUDGEBOX_BATU){
				// A cross on bread or cake overrides the whole result and adds a tenth of mhp to
				// hp, e.g. mhp 100 adds 10.
				DrawMessage("あれ？オーダーがおかしいよ？");
				customer.RecoverAngerCount(-.3f);
				order.result = TextureList.JUDGEBOX_BATU;
				customer.hp += customer.mhp * .1f;
			}

			DrawResult(order.result);

			addEffective(order.coffee.pan);
			addEffective(order.coffee.cake);

			AC.spritefactory.DestroyObject(coffee,0);

			Add(unit,UNITBEHAVIOR.DRINK,DoneCallback);

			yield return StartCoroutine(WaitDone());

			// オーダーはコーヒーのみ
			DrawMessage("すみません－！");
			AddIcon(SkillTypes.CASHER);

			customer.group.RecieveOrder(new Order(SkillTypes.CASHER,customerbase));

			yield return null;
		}

		/// <summary>
		/// Lowers hp by 5% of mhp for a circle and 10% for a double circle; CustomerExit treats hp
		/// at or below zero as the good outcome, so lower is better.
		/// </summary>
		void addEffective(TextureList tl){

			// 〇だったら少し回復
			if(tl == TextureList.JUDGEBOX_MARU)
				customer.hp -= customer.mhp * .05f;

			// 〇〇だったらさらに回復
			if(tl == TextureList.JUDGEBOX_NIJYUMARU)
				customer.hp -= customer.mhp * .1f;

		}
	}
}
