/*
 * Spawns customers in timed waves. The id passed at creation selects a data row whose emitTime and
 * nested customers lists become EmitData. MainLoop creates one CustomerGroup per inner list under
 * the scene's layer0 and fills it with characters. It then drops that list and waits emitTime
 * before the next wave, and it ends when no lists remain.
 */
namespace Behavior{
	using UnityEngine;
	using System;
	using System.Collections;
	using System.Collections.Generic;

	public class CustomerEmitter : Behavior {
		private EmitData emitdata;

		protected override void Initialize( callback func, params object[] args){
			base.Initialize(func, args);
			emitdata = new EmitData( ( int) args[0]);
		}

		protected override IEnumerator MainLoop (){

			while( !isEmitdataEmpty){
				CustomerGroup cg = Add(null, UNITBEHAVIOR.CUSTOMERGROUP).GetComponent<CustomerGroup>();

				cg.name = "CustomerGroup";

				// イベントを受けるのはこのゲームシーンで。
				cg.transform.SetParent ((scene as GameCaffe).layer0);
				cg.transform.localPosition = Vector3.zero;


				foreach( int customid in emitdata.idlist[0]){

					// Each code packs a type and a level: 23 gives ChrID 3 and level 2.
					ChrID ids = ( ChrID) (customid % 10);
					int lv = customid/10;

					GameObject customerObject = Character.Create( ids,  lv);
					customerObject.name = "customer";

					customerObject.transform.SetParent( cg.transform);

					var c = customerObject.GetComponent<Character>();

					c.SetStart( AC.tablemanager.startPos( ids));
				}

				// Removing the first list after spawning makes idlist a queue that isEmitdataEmpty
				// drains.
				emitdata.idlist.RemoveAt(0);
				yield return new WaitForSeconds( emitdata.emitTime);
			}
		}



		private bool isEmitdataEmpty{
			get{
				return emitdata.idlist.Count == 0;
			}
		}


		/// <summary>
		/// The GameScene is looked up on this object, and MainLoop casts it to GameCaffe to reach
		/// layer0.
		/// </summary>
		private GameScene scene{
			get{
				return gameObject.GetComponent<GameScene>();
			}
		}

	




		public class EmitData{

			public EmitData( int id){


				idlist = new List<List<int>>();

				// Each inner list of customers becomes one wave. Values go through Convert so that
				// numeric types from the loaded data are accepted.
				IDictionary list = AC.datamanager.Line( DataManager.LIST.CUSTOMEREMITTER, id);
				emitTime = Convert.ToSingle( list["emitTime"]);

				IList customers = ( IList) list["customers"];

				for( int i = 0; i < customers.Count; i++){

					IList customerdata =( IList) customers[i];
					List<int> ids = new List<int>();
					for (int j = 0; j < customerdata.Count; j++) {
						ids.Add(Convert.ToInt32( customerdata[j]));
					}
					idlist.Add(ids);
				}
			}
		
		
			public int id{
				private set;
				get;
			}
			public float emitTime{
				private set;
				get;
			}
			public List<List<int>> idlist;

		}
	}





}
