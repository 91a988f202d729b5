/*
 * Shows a character cut-in banner. Initialize picks an image and caption from the ChrID in
 * args[0], and MainLoop slides the banner in, holds it, fades it and waits. The static IsRunning
 * stays true from Initialize until Dispose, so other code can tell that a cut-in is on screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace Behavior {
	
	public class UpBehavior : Behavior {


		public static bool IsRunning = false;
		protected override void Initialize (Behavior.callback func, object[] args)
		{
			IsRunning = true;
			base.Initialize (func, args);


			TextureList t = TextureList.NONE;
			string s = string.Empty;
			// Only CHINO, COCOA and RIZE set an image and caption. Any other id leaves NONE and an
			// empty string.
			if((ChrID)args[0] == ChrID.CHINO){
				t = TextureList.CI01;
				s = "コーヒー\n２倍！";
			}
			if((ChrID)args[0] == ChrID.COCOA){
				t = TextureList.CI02;
				s = "接客力\n倍！";
			}
			if((ChrID)args[0] == ChrID.RIZE){
				t = TextureList.CI03;
				s = "運搬\n２倍！";
			}




			GameObject line = AC.spritefactory.CreateImage (TextureList.BASE, new Vector2 (2400f, 450f));
			line.transform.SetParent (transform);
			line.GetComponent<Image> ().color = new Color32 (231, 225, 181, 255);
			gameObject.transform.localPosition = new Vector2 (200f, 0f);
			line.transform.eulerAngles = new Vector3 (0f, 0f, 30f);

			GameObject e = AC.spritefactory.CreateImage (t);
			e.transform.SetParent (transform);
			e.transform.localPosition = new Vector2 (200f, 0f);
			e.transform.localScale = new Vector2(1.5f, 1.5f);

			GameObject text = AC.spritefactory.CreateCanvasText (new Vector2 (2400f, 450f), s, 192, Color.white);

			text.transform.SetParent (transform);
			text.transform.localPosition = new Vector2 (-400, 0f);
			text.transform.eulerAngles = new Vector3 (0f, 0f, 0f);
			text.AddComponent<Shadow>(); 


		}
		
		protected override IEnumerator MainLoop() {

			gameObject.transform.localPosition = new Vector2 (200f, 0f);

			// MoveFrom starts the object at local x 0 and moves it back to the x of 200 just set,
			// over 0.2 s. It then calls DoneCallback on this object.
			iTween.MoveFrom(gameObject, iTween.Hash("x", 0,
			                                "time", 0.20f, 
			                                "oncomplete", "DoneCallback",
			                                "oncompletetarget", gameObject,
			                                "islocal", true));
			
			yield return StartCoroutine(WaitDone());
			yield return new WaitForSeconds(0.4f);
			
			Behavior.Add(gameObject, UNITBEHAVIOR.FADEOUT, DoneCallback);
			
			yield return new WaitForSeconds(0.4f);
			
			
		}
		
		public override void Dispose() {
			
			
			base.Dispose();
			AC.spritefactory.DestroyObject(gameObject, 0f);
			IsRunning = false;
		}
		
		
		/// <summary>
		/// Needs at least three entries and acts only when the first three match. Any of TM01 to
		/// TM09 drops stage*2 items at every customer. DEATH removes 30% of max HP and all SP, so
		/// mhp 1000 costs 300 HP.
		/// </summary>
		private void CheckResult(TextureList[] tl){

			if(tl[0] == tl[1] && tl[1] == tl[2]){

				switch(tl[0]){
				case TextureList.TM01:
				case TextureList.TM02:
				case TextureList.TM03:
				case TextureList.TM04:
				case TextureList.TM05:
				case TextureList.TM06:
				case TextureList.TM07:
				case TextureList.TM08:
				case TextureList.TM09:
					foreach(CustomerBase cb in FindObjectsOfType<CustomerBase>()){
						
						DropItem.SetDropItem(AC.House.stage * 2, cb.transform.position);
					}
					break;
				case TextureList.DEATH:

					AC.House.hp -= AC.House.mhp * 0.3f;
					AC.House.sp = 0f;
					break;
					
					
				}
				
				
				
			}
			DoneCallback();
			// Game speed is reset to normal whether or not the entries matched.
			Time.timeScale = 1f;
		}
	}
}
