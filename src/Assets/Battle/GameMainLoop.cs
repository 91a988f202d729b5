/*
 * Runs the main menu scene. Initialize restores the house's HP and part of its SP, then builds a
 * vertical layout holding a scrolling list of open stages and a row of four menu buttons. Every
 * button click only records a choice in exitmode. MainLoop polls that field every 0.1 seconds and
 * ends once it leaves NONE. Dispose either quits the application or loads the scene named after
 * the chosen EXITMODE member, so stage buttons store the stage id and lead to "ADV".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

public class GameMainLoop : GameScene {



	/// <summary>
	/// 終了モードです。
	/// </summary>
	private EXITMODE exitmode;
	private delegate void caller(int id);
	protected override void Initialize ()
	{
		base.Initialize ();
		AC.House.hp = AC.House.mhp;
		// SP starts at 70% of its maximum; for example, msp 200 gives sp 140.
		AC.House.sp = AC.House.msp * 0.7f;

		SetWall ();

		CreateSceneSelector ();

	}

	protected override IEnumerator MainLoop ()
	{
		while (true) {
			if(exitmode != EXITMODE.NONE){
				yield break;
			}
			yield return new WaitForSeconds(0.1f);

		}
	}


	private void CreateSceneSelector(){
		LayoutGroup lg = AC.spritefactory.CreateVerticalLayoutGroup(new Vector2(800f, 600f), 4f);
		lg.transform.parent = canvas.transform;
		lg.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;

		Scrollpanel.transform.parent = lg.transform;

		SkillButtons.transform.parent = lg.transform;

	}

	/// <summary>
	/// Each read builds a new selector, so CreateSceneSelector reads it only once.
	/// </summary>
	private GameObject Scrollpanel {

		get {
			return MainSceneSelector.Create (ClickSceneButton).gameObject;
		}
	}
	
	private GameObject SkillButtons{
		
		get{
			LayoutGroup lg = AC.spritefactory.CreateHorizontalLayoutGroup(new Vector2(800f, 64f), 4f);
			
			//表示する文字
			string[] t = {"スキル画面へ", "ゲーム終了", "ITEM TOWER", "GACHA"};

			int cnt = 0;
			foreach(string s in t){
				Button b = AC.spritefactory.CreateSimpleButton(new Vector2(160f, 64f), s, 32);
				// cnt++ passes the current index before incrementing, so the four labels get ids 0
				// to 3 in array order, and ClickPanelButton maps those ids to modes.
				b.onClick.AddListener(CreateDelegate(ClickPanelButton, cnt++));
				b.transform.parent = lg.transform;
			}
			
			return lg.gameObject;
		}
		
	}
	
	/// <summary>
	/// The id is captured per call, so each listener keeps its own value instead of sharing the
	/// loop counter.
	/// </summary>
	private UnityAction CreateDelegate(caller call, int id){
		
		return ()=>{call(id); };
	}

	protected override void Dispose ()
	{
		base.Dispose ();
		if(exitmode == EXITMODE.EXIT){
			Application.Quit();
		}else{
			// The scene name comes from the enum member's text; for example, EXITMODE.GACHA loads
			// "GACHA".
			Application.LoadLevel(exitmode.ToString());
		}

	}

	private void ClickSceneButton(int id){
		AC.House.stage = id;
		exitmode = EXITMODE.ADV;

	}
	

	private void ClickPanelButton(int id){
		if(id == 0){
			exitmode = EXITMODE.SKILL;
		}
		if(id == 1){
			exitmode = EXITMODE.EXIT;
		}
		if(id == 2){
			exitmode = EXITMODE.TIPPYWALL;
		}
		if(id == 3){
			exitmode = EXITMODE.GACHA;
		}
	}
	private enum EXITMODE{
		NONE, ADV,  GACHA, TIPPYWALL, SKILL, EXIT

	}


	/// <summary>
	/// メインシーンセレクターです
	/// ScrollLayouter継承したららくちんに作れますよ
	/// ボタンの長さの調整は必要があれば手動で
	/// </summary>
	private class MainSceneSelector : ScrollLayouter{

		private GameMainLoop.caller call;

		//生成した後で、親作ってaddChildしてから呼ばないと死ぬ、
		//InstatiateとAddchildをpublicにしたくないのでaddComponentです。
		public static GameObject Create(caller call){
			GameObject parent = AC.spritefactory.CreateGameObject();
			MainSceneSelector ip = parent.AddComponent<MainSceneSelector>();
			ip.call = call;
			ip.Build<VerticalLayoutGroup>(new Vector2(800f, 400f));
			ip.UpdateItem();
			
			return parent;
		}

		protected override IList list {
			get {

				List<GameObject> a = new List<GameObject>();

				foreach(StageInf st in AC.stagemanager.stageinflist){
					if(st.isOpen){
						IDictionary tar = AC.datamanager.Line(DataManager.LIST.STAGEINFO, st.id);

						Button b = AC.spritefactory.CreateSimpleButton(
							new Vector2(640f, 96f), (string)tar["name"], 36);
						b.onClick.AddListener(CreateDelegate(call, st.id));
						b.transform.parent = transform;
					}
				}
				return a;
			}
		}
		
		private UnityAction CreateDelegate(caller call, int id){			
			return ()=>{call(id); };
		}
	}







}
