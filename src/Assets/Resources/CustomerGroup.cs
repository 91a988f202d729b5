/*
 * Seats a party of customers and tracks them until they leave. MainLoop staggers the child
 * customers on screen. It then polls CheckSeat once a second until the table manager gives out a
 * free seat folder, sends each customer to a seat, and waits until no children remain.
 * RecieveOrder batches some order kinds per group, and Dispose frees the seat folder.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Behavior;
using data;

namespace Behavior
{
	public class CustomerGroup:Behavior
	{
		/// <summary>
		/// Holds ORDER, CARRYITEM and CASHER orders until there are as many as customers; it is
		/// created in Initialize, so RecieveOrder must not run before that.
		/// </summary>
		protected List<Order> orderbuffer;
		public TableManager.Seatfolder seatfolder{get;private set;}
		protected override void Initialize(Behavior.callback func, object[] args){
			base.Initialize (func,args);
			orderbuffer = new List<Order>();
		}

		/// <summary>
		/// Built anew from the hierarchy on each access, so the count drops as customers leave; the
		/// search also reaches past direct children.
		/// </summary>
		protected List<CustomerBase> list{
			get{
				List<CustomerBase> list = new List<CustomerBase>();
				list.AddRange(GetComponentsInChildren<CustomerBase>());
				return list;
			}
		}

		protected data.Customer GetCustomer(int index){
			return GetCustomerBase(index).chrdata;
		}

		protected CustomerBase GetCustomerBase(int index){
			return list[index];
		}

		public bool isEven(CustomerBase cb){
			for(int i = 0; i < transform.childCount; i++){
				if(transform.GetChild(i) == cb.transform){
					return i % 2 == 0;
				}
			}
			return true;
		}

		protected override IEnumerator MainLoop(){

			// Child i moves by (51,-26)*i/4, so child 2 shifts by (25.5,-13), which is one step
			// along the chip y axis of GameMap.
			for(int i = 0; i < transform.childCount; i++){
				transform.GetChild(i).localPosition = 
					transform.GetChild(i).localPosition + new Vector3(51,-26) * i/4.0f;
			}

			while(!CheckSeat()){ yield return new WaitForSeconds(1.0f); }

			//他のお客さんがしゃべる
			MyChrdata[] chrlist = GameObject.FindObjectsOfType<MyChrdata>();
			if(chrlist != null)
			foreach(MyChrdata c in chrlist){
				c.DrawMessage(ChrMessages.TYPE.ENTER);
			}


			isDone = false;
			while(!isDone){
				if(transform.childCount == 0){
					isDone = true;
				}
				yield return new WaitForSeconds(0.1f);
			}
		}

		public override void Dispose ()
		{
			base.Dispose ();
			if(seatfolder != null) seatfolder.empty = true;
			AC.spritefactory.DestroyObject(gameObject,0.0f);
		}

		private bool CheckSeat(){
			// Asks for a folder sized to the current customer count and marks it taken at once.
			// Customer k in list order goes to entry k of the folder's list, so the folder needs
			// at least that many seats.
			seatfolder =  AC.tablemanager.GetEmptySeatfolder(list.Count);
			if(seatfolder == null){
				return false;
			}
			seatfolder.empty = false;

			foreach(CustomerBase cb in list){
				cb.Responce(new Order(SkillTypes.MOVE,cb,new object[]{
					seatfolder.list[list.IndexOf(cb)].index}));
			}
			return true;
		}

		public float angercount;
		public float mukacount;

		public void SetWorkCharacter(SkillTypes type, ChrID id){
			foreach(CustomerBase cb in list){
				cb.SetWorkCharacter(type,id);
			}
		}

		public void RecieveOrder(Order order){

			// Other kinds go straight to the order manager. The three batched kinds share one
			// buffer and only its size is compared, so with three customers the third such order,
			// of any of the kinds, sends all three.
			if(order.order != SkillTypes.ORDER 
				&& order.order != SkillTypes.CARRYITEM
				&& order.order != SkillTypes.CASHER)
			{
				AC.ordermanager.Add(order);
			}
			else{
				orderbuffer.Add(order);
				if(orderbuffer.Count == list.Count){
					AC.ordermanager.Add(orderbuffer);
					orderbuffer.Clear();
				}

			}
		}



	}
}
