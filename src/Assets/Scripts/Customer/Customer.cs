/*
 * Base for customer skills: Initialize takes the Order from the first argument, and subclasses
 * read it in MainLoop to set icons, show results and send the next Order to the customer's group.
 */
using UnityEngine;
using data;

namespace Behavior
{
	/// <summary>
	/// CustomerController以外でお客に常駐するスキルの親
	/// Start / Exitのアオリで一発演出
	/// </summary>

	public class Customer:Skill
	{
		protected Order order;

		/// <summary>
		/// Looked up on every access rather than cached, so it finds components added after this
		/// skill started.
		/// </summary>
		protected CustomerBase customerbase{
			get{
				return gameObject.GetComponent<CustomerBase>();
			}
		}
		protected data.Customer customer{
			get{
				return gameObject.GetComponent<data.Customer>();
			}
		}

		protected override void Initialize (callback func, object[] args)
		{
			base.Initialize (func, args);

			if(args == null || args.Length == 0)
				return;

			order = (Order)args[0];
		}

		protected void  SetIcon(SkillTypes tp){
			customerbase.SetIcon(tp,order.result);
			customer.SetAngerCount(1);
		}

		protected void AddIcon(SkillTypes tp){
			customerbase.AddIcon(tp);

		}

		// アイテムドロップ数変更
		protected override int GetDropItemCount {
			get {
				return customer.dropcount;
			}
		}
	}
}
