/*
 * Order step: shows the result, then rolls whether latte, bread and cake are added, each only if
 * the house offers it, prints the order and sends MAKECOFFEE to the group.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using data;

namespace Behavior
{
	/// <summary>
	/// オーダー演出
	/// </summary>
	public class CustomerOrder:Customer
	{
		/// <summary>
		/// Chance of an extra item is 3%, rising to 40% for a circle result and 75% for a double
		/// circle; e.g. a circle succeeds when Random.value is below 0.4.
		/// </summary>
		private bool AddOrder(Order o ){
			float rate = 0.03f;

			// 判定追加
			if(order.result == TextureList.JUDGEBOX_NIJYUMARU )
				rate = 0.75f;
			if(order.result == TextureList.JUDGEBOX_MARU )
				rate = .4f;

			return UnityEngine.Random.value < rate;
		}

		protected override IEnumerator MainLoop ()
		{
			SetIcon(SkillTypes.ORDER);
			DrawResult(order.result);

			yield return null;

			customer.isLate = AC.House.isLate && AddOrder(order);
			customer.isPan = AC.House.isPan && AddOrder(order);
			customer.isCake = AC.House.isCake && AddOrder(order);

			DrawOrderMessage();

			AddIcon(SkillTypes.MAKECOFFEE);

			customer.group.RecieveOrder(new Order(SkillTypes.MAKECOFFEE,customerbase));

			yield return null;

		}

		string coffeename{
			get{
				return (customer.isLate) ? "ラテ" : "コーヒー";
			}
		}

		/// <summary>
		/// The full order text is shown first; a missing item is then complained about and removed
		/// from the order.
		/// </summary>
		void DrawOrderMessage(){
			StringBuilder sb = new StringBuilder();
			
			sb.Append(coffeename);
			
			if(customer.isPan)
				sb.Append("とパン");
			if(customer.isCake)
				sb.Append("とケーキ");
			
			sb.Append("ください");
			
			DrawMessage(sb.ToString());
			
			
			// With no stock left the customer complains, RecoverAngerCount gets -0.3, and the item
			// flag is cleared so later steps skip it.
			if(AC.House.pancount == 0 && customer.isPan){
				DrawMessage("パンないの？");
				customer.RecoverAngerCount(-.3f);
				customer.isPan = false ;
			}
			
			if(AC.House.cakecount == 0 && customer.isCake){
				DrawMessage("ケーキないの？");
				customer.RecoverAngerCount(-.3f);
				customer.isCake = false ;
			}
			
		}
	}
}
