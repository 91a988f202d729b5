/*
 * Leaving sequence: the message and animation follow hp (above zero bad, otherwise good), items
 * drop, every MyChrdata shows its exit message, and the customer walks out and is destroyed.
 */
using UnityEngine;
using System.Collections;
using data;

namespace Behavior
{
	/// <summary>
	/// 退場
	/// </summary>
	public class CustomerExit:Customer
	{

		protected override IEnumerator MainLoop ()
		{
			// 粗相チェック
			if(customer.hp > 0 )
				chrdata.DrawMessage(ChrMessages.TYPE.BAD);

			if(customer.hp <= 0 )
				chrdata.DrawMessage(ChrMessages.TYPE.GOOD);

			Add(unit,UNITBEHAVIOR.STANDUP,DoneCallback);

			yield return StartCoroutine(WaitDone());

			foreach(MyChrdata cd in GameObject.FindObjectsOfType<MyChrdata>()){
				cd.DrawMessage(ChrMessages.TYPE.EXIT);
			}

			customer.RecoverAngerCount(1f);

			yield return StartCoroutine(SetDropItem());

			// hpが０以下ならふっきんとばす
			if(customer.hp > 0 ){
				// With hp still above zero the unit is flagged and set to the damage condition
				// instead of playing the bye animation.
				unit.GetComponent<Unit2>().mukamuka = true;
				customer.condition = Chrdata.Condition.DAMAGE;
			}
			else{
				Add(unit,UNITBEHAVIOR.BYEBYE,DoneCallback);
				yield return StartCoroutine(WaitDone());
			}

			Move(AC.tablemanager.exitpos);
			yield return StartCoroutine(WaitDone());
			
			transform.SetParent(null);

			AC.spritefactory.DestroyObject(gameObject,0);

			yield return null;
			
		}
	}
}
