/*
 * Builds and runs the end-of-stage result window. Initialize lays a transparent full-screen button
 * over everything. It then fills a panel with hearts gained, leftover item counts, damage and
 * success percentages, and the MVP unit, and it grants that unit experience. MainLoop steps
 * through waits and attaches Good to the MVP unit and LeftOut to the window, passing DoneCallback
 * to each. Dispose then destroys the window. args[0] must be a bool that tells whether the stage
 * was cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using Behavior;

//同じ方法で実装する簡易ウインドウのサンプルなので削除しない

namespace Behavior {
	public class Resultview : Behavior {

		protected GameObject unit;
		protected GameObject child;

		protected override void Initialize(Behavior.callback func, object[] args) {

			//基本設定
			base.Initialize(func, args);
			
			
			// The full-screen image is made transparent and given a Button, so a click anywhere
			// also calls DoneCallback.
			AC.spritefactory.CreateImage (TextureList.NONE, new Vector2 (1280, 768), gameObject);
			gameObject.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
			transform.localPosition = Vector3.zero;
			Button b = gameObject.AddComponent<Button> ();
			b.onClick.AddListener (DoneCallback);

			

			// child is the panel that every SetChild call attaches to, so it must exist before the
			// first SetChild.
			child = AC.spritefactory.CreateImage(TextureList.ADV, null);
			child.transform.SetParent (transform);
			child.transform.localPosition = Vector2.zero;

			//獲得ハート
			GameObject target;
			target = AC.spritefactory.CreateImage(TextureList.HEART3, new Vector2(128f, 128f), null);
			SetChild(target, new Vector2(-384f, 256f));
			// Hearts gained are the difference between the current count and the count stored
			// before the stage.
			int total = AC.House.heartP - AC.House.bHeartP;

			Color c = Color.white;
			string t = "（獲得数 " + total.ToString ();
			// On failure, the shown number is halved with integer division. The caption was built
			// earlier and keeps the full count, so 7 shows 3 beside "獲得数 7".
			if (!(bool)args [0]) {
				total /= 2;
				t += " 攻略失敗で半分／";
				c = Color.red;
			}
			// The cast to int truncates roulet before it is printed.
			t += "仕入れ "+((int) AC.House.roulet).ToString()+"）";

			target = AC.spritefactory.CreateCanvasText (new Vector2 (480f, 64f), total.ToString (), 36, Color.white);
			target.GetComponent<Text> ().alignment = TextAnchor.LowerRight;
			SetChild (target, new Vector2 (-502f, 226f));




			target = AC.spritefactory.CreateCanvasText (new Vector2 (640f, 64f), t, 24, Color.white);
			target.GetComponent<Text> ().alignment = TextAnchor.LowerRight;
			SetChild (target, new Vector2 (132f, 234f));
			
			target = AC.spritefactory.CreateImage(TextureList.BASE, new Vector2(900f, 1f), null);
			SetChild(target, new Vector2(0f, 198f));
			
			target = AC.spritefactory.CreateImage(TextureList.BASE, new Vector2(240f, 1f), null);
			SetChild(target, new Vector2(-326f, 88f));

			target = AC.spritefactory.CreateCanvasText (new Vector2 (480f, 64f), "余り数", 36, Color.white);
			target.GetComponent<Text> ().alignment = TextAnchor.LowerLeft;
			SetChild (target, new Vector2(-206f, 128f));

			//余りプレイヤーコスト
			int rem = AC.House.coffeecount;
			target = AC.spritefactory.CreateImage(TextureList.ICON_COFFEE, new Vector2(60f, 60f), null);
			SetChild(target, new Vector2(-402f, 36f));
			// Leftover coffee is always shown. The cake, pan and Tippy rows depend on their flags.
			target = AC.spritefactory.CreateCanvasText (new Vector2 (160f, 64f), rem.ToString(), 36, Color.white);
			target.GetComponent<Text> ().alignment = TextAnchor.LowerRight;
			SetChild(target, new Vector2(-352f, 32f));

			//余りカウンタースペースコスト
			if(AC.House.isCake){
				rem = AC.House.cakecount;
				target = AC.spritefactory.CreateImage(TextureList.ICON_CAKE, new Vector2(60f, 60f), null);
				SetChild(target, new Vector2(-402f, -28f));
				target = AC.spritefactory.CreateCanvasText (new Vector2 (160f, 64f), rem.ToString(), 36, Color.white);
				target.GetComponent<Text> ().alignment = TextAnchor.LowerRight;
				SetChild(target, new Vector2(-352f, -28f));
			}
			if(AC.House.isPan){
				rem = AC.House.pancount;
				target = AC.spritefactory.CreateImage(TextureList.ICON_PAN, new Vector2(60f, 60f), null);
				SetChild(target, new Vector2(-402f, -92f));
				target = AC.spritefactory.CreateCanvasText (new Vector2 (160f, 64f), rem.ToString(), 36, Color.white);
				target.GetComponent<Text> ().alignment = TextAnchor.LowerRight;
				SetChild(target, new Vector2(-352f, -92f));
			}

			if(AC.House.isTippy){
				// The remaining Tippy count is the starting count minus the four slots of
				// TippyCount, so that array needs at least four entries.
				rem = AC.House.bTippyCount - (AC.House.TippyCount[0] + 
				                              AC.House.TippyCount[1] +
				                              AC.House.TippyCount[2] + 
				                              AC.House.TippyCount[3]);
				target = AC.spritefactory.CreateImage(TextureList.ICON_TIPPY, new Vector2(60f, 60f), null);
				SetChild(target, new Vector2(-402f, -156f));
				target = AC.spritefactory.CreateCanvasText (new Vector2 (160f, 64f), rem.ToString(), 36, Color.white);
				target.GetComponent<Text> ().alignment = TextAnchor.LowerRight;
				SetChild(target, new Vector2(-352f, -156f));
			}

			target = AC.spritefactory.CreateImage(TextureList.BASE, new Vector2(360f, 1f), null);
			SetChild(target, new Vector2(12f, 88f));

			target = AC.spritefactory.CreateCanvasText (new Vector2 (480f, 64f), "ダメージ率", 36, Color.white);
			target.GetComponent<Text> ().alignment = TextAnchor.LowerLeft;
			SetChild (target, new Vector2(64f, 128f));
			
			
			//HP
			
			rem = CalcP((int)AC.House.bHPDamage, (int)AC.House.mhp);
			target = AC.spritefactory.CreateImage(TextureList.ICON_HP, new Vector2(60f, 60f), null);
			SetChild(target, new Vector2(-136f, 36f));
			target = AC.spritefactory.CreateCanvasText (new Vector2 (160f, 64f), rem.ToString() + "%", 36, Color.white);
			target.GetComponent<Text> ().alignment = TextAnchor.LowerRight;
			SetChild(target, new Vector2(-102f, 36f));
			
			//SP
			rem = CalcP((int)AC.House.bSPDamage, (int) AC.House.msp);
			target = AC.spritefactory.CreateImage(TextureList.ICON_SP, new Vector2(60f, 60f), null);
			SetChild(target, new Vector2(72f, 36f));
			target = AC.spritefactory.CreateCanvasText (new Vector2 (160f, 64f), rem.ToString() + "%", 36, Color.white);
			target.GetComponent<Text> ().alignment = TextAnchor.LowerRight;
			SetChild(target, new Vector2(106f, 36f));
			
			
			
			
			
			target = AC.spritefactory.CreateImage(TextureList.BASE, new Vector2(360f, 1f), null);
			SetChild(target, new Vector2(0f, -60f));
			
			target = AC.spritefactory.CreateCanvasText (new Vector2 (480f, 64f), "成功率", 36, Color.white);
			target.GetComponent<Text> ().alignment = TextAnchor.LowerLeft;
			SetChild (target, new Vector2(64f, -20f));
			//接客
			
			target = AC.spritefactory.CreateImage(TextureList.ICON_MENU, new Vector2(60f, 60f), null);
			SetChild(target, new Vector2(-136f, -92f));
			// Order success uses SuccessOrder over MaxOrder, and the same CalcP pattern follows
			// for making, carrying and cashier.
			rem = CalcP(AC.House.SuccessOrder, AC.House.MaxOrder);
			target = AC.spritefactory.CreateCanvasText (new Vector2 (160f, 64f), rem.ToString() + "%", 36, Color.white);
			target.GetComponent<Text> ().alignment = TextAnchor.LowerRight;
			SetChild(target, new Vector2(-102f, -92f));
			
			//製作
			rem = CalcP(AC.House.SuccessMakeCoffee, AC.House.MaxMakeCoffee);
			target = AC.spritefactory.CreateImage(TextureList.ICON_COFFEE, new Vector2(60f, 60f), null);
			SetChild(target, new Vector2(-136f, -156f));
			target = AC.spritefactory.CreateCanvasText (new Vector2 (160f, 64f), rem.ToString() + "%", 36, Color.white);
			target.GetComponent<Text> ().alignment = TextAnchor.LowerRight;
			SetChild(target, new Vector2(-102f, -156f));
			
			//運搬
			rem = CalcP(AC.House.SuccessCarry, AC.House.MaxCarry);
			target = AC.spritefactory.CreateImage(TextureList.ICON_CARRY, new Vector2(60f, 60f), null);
			SetChild(target, new Vector2(-136f, -220f));
			target = AC.spritefactory.CreateCanvasText (new Vector2 (160f, 64f), rem.ToString() + "%", 36, Color.white);
			target.GetComponent<Text> ().alignment = TextAnchor.LowerRight;
			SetChild(target, new Vector2(-102f, -220f));
			
			//会計
			rem = CalcP(AC.House.SuccessCasher, AC.House.MaxCasher);
			target = AC.spritefactory.CreateImage(TextureList.ICON_CASHER, new Vector2(60f, 60f), null);
			SetChild(target, new Vector2(72f, -92f));
			target = AC.spritefactory.CreateCanvasText (new Vector2 (160f, 64f), rem.ToString() + "%", 36, Color.white);
			target.GetComponent<Text> ().alignment = TextAnchor.LowerRight;
			SetChild(target, new Vector2(106f, -92f));

			if(AC.House.isLate){
				//暇つぶし
				rem = CalcP(AC.House.SuccessLate, AC.House.MaxLate);
				target = AC.spritefactory.CreateImage(TextureList.ICON_LATE, new Vector2(60f, 60f), null);
				SetChild(target, new Vector2(72f, -156f));
				target = AC.spritefactory.CreateCanvasText (new Vector2 (160f, 64f), rem.ToString() + "%", 36, Color.white);
				target.GetComponent<Text> ().alignment = TextAnchor.LowerRight;
				SetChild(target, new Vector2(106f, -156f));
			}

			target = AC.spritefactory.CreateImage(TextureList.BASE, new Vector2(180f, 1f), null);
			SetChild(target, new Vector2(316f, 88f));

			target = AC.spritefactory.CreateCanvasText (new Vector2 (480f, 64f), "ＭＶＰ", 36, Color.white);
			target.GetComponent<Text> ().alignment = TextAnchor.LowerLeft;
			SetChild (target, new Vector2(472f, 128f));

			target = AC.spritefactory.CreateGameObject ();
			// The MVP unit is shown at half scale inside an empty holder, so SetChild can place
			// the holder.
			unit = Unit2.Create (AC.House.MVP).gameObject;
			unit.transform.localScale = new Vector2 (0.5f, 0.5f);
			unit.transform.SetParent (target.transform);
			unit.transform.localPosition = Vector3.zero;
			SetChild (target, new Vector2(358f, -156f));

			// The MVP gains five experience per stage number before the level-up check, which
			// receives the displayed unit; for example, stage 3 adds 15.
			AC.House.SetExp (AC.House.MVP, AC.House.GetExp (AC.House.MVP) + AC.House.stage * 5);
			AC.House.CheckLevelup (AC.House.MVP, unit.gameObject);

			// RightIn is attached last, after all content exists, with DoneCallback as its
			// completion.
			Behavior.CreateComponent<RightIn>(gameObject, DoneCallback);
			
		}	
		
		/// <summary>
		/// Places g under the panel at a position relative to the panel.
		/// </summary>
		protected void SetChild(GameObject g, Vector2 p){
			g.transform.SetParent (child.transform);
			g.transform.localPosition = p;
		}
		
		/// <summary>
		/// Gives m1 as an integer percentage of m2, truncated toward zero, so 2 of 3 gives 66. A
		/// zero total gives 0 instead of dividing by zero.
		/// </summary>
		private int CalcP(int m1, int m2){

			if (m2 == 0) {
				return 0;
			}

			return m1*100 / m2;

		}		
		
	
		/// <summary>
		/// The steps run in order: a wait, Good on the MVP unit, two waits, LeftOut on the window
		/// with its extra arguments, and a last wait before the coroutine ends.
		/// </summary>
		protected override IEnumerator MainLoop() {

			yield return StartCoroutine(WaitDone());

			Behavior.CreateComponent<Good>(unit.gameObject, DoneCallback);

			yield return StartCoroutine(WaitDone());

			yield return StartCoroutine(WaitDone());

			Behavior.CreateComponent<LeftOut>(gameObject, DoneCallback, null, null, null, false);

			yield return StartCoroutine(WaitDone());


		}
		
		
		/// <summary>
		/// Destroys the whole window, including the panel and the MVP unit under it.
		/// </summary>
		public override void Dispose() {
			
			
			base.Dispose();
			Destroy(gameObject);
		}
	}
}
