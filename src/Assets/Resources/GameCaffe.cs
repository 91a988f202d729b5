/*
 * Drives one stage of the cafe. It builds six screen layers and the map, plays the title and an
 * optional scenario, opens the command table and log window, and starts the player characters and
 * the customer emitter. It then checks every frame for the end of the stage, and each frame may
 * also spawn a Tippy or a DEATH. Any end condition runs ExitStatus, which decides clear or failure
 * and shows the results. OpenCustomerInfoWindow pauses time and offers a give-up button that feeds
 * the same loop.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Behavior;

public class GameCaffe : GameScene {
	bool isTimeOver;

	public List<CustomerGroup> customergrouplist{
		get{
			List<CustomerGroup> cgl = new List<CustomerGroup>();
			cgl.AddRange(GameObject.FindObjectsOfType<CustomerGroup>());
			return cgl;
		}
	}

	private RectTransform[] layers;
	public RectTransform layer0{get{return layers[0];}}
	public RectTransform layer1{get{return layers[1];}}
	public RectTransform layer2{get{return layers[2];}}
	public RectTransform layer3{get{return layers[3];}}
	public RectTransform layer4{get{return layers[4];}}
	public RectTransform layer5{get{return layers[5];}}

	protected bool isEmitDone;

	public LogWindow logwindow{get;private set;}

	/// <summary>
	/// BuildScreen must run before GameMap.Build, because Build parents the map parts to these
	/// layers.
	/// </summary>
	protected override void Initialize(){
		base.Initialize ();
		SetWall();
		AC.tablemanager.Initialize();
		AC.ordermanager.Initialize();
		BuildScreen();
		GameMap.Build();

		//HP・SPリセット
		AC.House.hp = AC.House.mhp;
		AC.House.sp = AC.House.msp;
		AC.House.bHPDamage = 0;
		AC.House.bSPDamage = 0;
	}


	/// <summary>
	/// Layers join the canvas in index order, so higher indices draw over lower ones; the layerN
	/// accessors work only after this has run.
	/// </summary>
	protected void BuildScreen(){
		layers = new RectTransform[6];
		for(int i = 0; i < 6; i++){
			GameObject g = AC.spritefactory.CreateGameObject(null);
			layers[i] = g.AddComponent<RectTransform>();
			layers[i].sizeDelta = new Vector2(1280,768);
			layers[i].SetParent(canvas.transform);
			layers[i].anchoredPosition = Vector2.zero;
			layers[i].name = "layers"+i;
		}
	}

	void InitMyCharacterEmitter(){
		ChrID[] list = {ChrID.CHINO,ChrID.COCOA,ChrID.RIZE};
		foreach(ChrID id in list){
			GameObject g = Character.Create(id,1);
			g.gameObject.name = id.ToString();
			g.transform.SetParent(layer2);
			Behavior.Behavior.CreateComponent<FadeIn>(g,null);
			g.GetComponent<Character>().Run();
		}
	}

	public CommandTable2 comtable{get;private set;}


	protected override IEnumerator MainLoop(){
		yield return StartCoroutine(MessageDraw(AC.stagemanager.Get(AC.House.stage).title));
		yield return StartCoroutine(StartScenario(AC.House.stage));
		isCanCtrlSkip = false;
		MusicMaster.musicmaster.Play(0);
		MusicMaster.musicmaster.SE(11);
		AC.House.Backup();

		comtable = CommandTable2.Create();
		comtable.transform.SetParent(layer5);
		comtable.transform.localPosition = new Vector2(476,220);
		Behavior.Behavior.CreateComponent<RightIn>(comtable.gameObject,null); 

		yield return null;

		logwindow = LogWindow.Create();
		logwindow.transform.SetParent(canvas.transform);
		logwindow.transform.localPosition = new Vector2(0,-336);
		Behavior.Behavior.CreateComponent<RightIn>(logwindow.gameObject,null,new Vector3(-640,-336));

		yield return new WaitForSeconds(0.5f);

		// Stage type 2 greys the wallpaper here and also enables GenerateDeath.
		if(AC.stagemanager.Get(AC.House.stage).type == 2){
			//ダンジョンマッピング
			iTween.ColorTo(wallpaper,Color.gray,1);
		}

		yield return StartCoroutine(MessageDraw("カフェ　オープン！"));
		isCanCtrlSkip = true;

		InitMyCharacterEmitter();
		//お客様エミッター
		Behavior.Behavior.Add(gameObject,UNITBEHAVIOR.CUSTOMEREMITTER,
			delegate {isEmitDone = true;},AC.House.stage);


		MusicMaster.musicmaster.Play((AC.House.stage == 10) ? 6: 2);
		// Checks the end cases in order; each one clears isCanCtrlSkip, runs ExitStatus and ends
		// the loop. The normal end needs the CustomerEmitter component to be gone from this object
		// and no CustomerGroup left in the scene.
		while(true){
			GenerateTippy();
			GenerateDeath();

			//HPが0になった
			if(AC.House.hp <= 0){
				isCanCtrlSkip = false;
				yield return StartCoroutine(ExitStatus());
				yield break;
			}

			//コーヒー豆が尽きた
			if(AC.House.coffeecount <= 0){
				isCanCtrlSkip = false;
				yield return StartCoroutine(ExitStatus());
				yield break;
			}
			//ギブアップされた
			if(isGiveup){
				isCanCtrlSkip = false;
				yield return StartCoroutine(ExitStatus());
				yield break;
			}

			//エミッターDone、カスタマーグループもいない
			bool isEmitDone2 = GetComponent<CustomerEmitter>() == null; 
			bool isChrDone = GameObject.FindObjectsOfType<CustomerGroup>().Length == 0;
			if(isEmitDone2 && isChrDone){
				isCanCtrlSkip = false;
				yield return StartCoroutine(ExitStatus());
				yield break;
			}

			yield return null;
		}
	}

	protected IEnumerator StartScenario(int stage){
		// A stage without a script file skips the scenario entirely.
		if(!AdvScript.isExist("data/scrmain"+stage))yield break;
		MusicMaster.musicmaster.Play(1);
		GameObject g1 = AC.spritefactory.CreateGameObject(null);
		AdvFrame.Create(g1);
		g1.transform.SetParent(canvas.transform);
		g1.transform.localPosition = Vector2.zero;
		AdvScript ts1 = AdvScript.Create(g1);

		yield return StartCoroutine(ts1.Run("data/scrmain"+stage));
	}

	protected override void Dispose(){
		base.Dispose();
		Application.LoadLevel("Menu");
	}

	private float tpx;
	private int tipcount;
	/// <summary>
	/// tpx is the start time of the current wait, and 0 means the wait has not started. When
	/// AC.House.tp reaches mtp, the first of four slots that has a Tippy in stock and is free gets
	/// one, and the timer restarts. If no slot qualifies, the timer keeps running, so the attempt
	/// repeats each frame.
	/// </summary>
	protected void GenerateTippy(){
		if(!AC.House.isTippy)return;
		int maxtp = AC.House.maxtippycount;
		if(maxtp <= tipcount)return;
		if(tpx == 0){
			tpx = Time.time;
		}
		AC.House.tp = Time.time - tpx;
		if(AC.House.tp < AC.House.mtp){
			return;
		}
		
		for(int i = 0; i < 4; i++){
			ChrID next = GetNextTippy(i);
			if(next == ChrID.EMPTY)continue;
			if(AC.tablemanager.tippylist[i])continue;
			AC.tablemanager.tippylist[i] = true;
			GameObject g = Character.Create(next,1);
			g.transform.SetParent(layer4);
			g.transform.localPosition = GameMap.ChipToScreenPoint(AC.tablemanager.tippyposlist[i]);
			g.GetComponent<data.Tumidata>().posindex = i;
			AC.House.tp = 0;
			tpx = Time.time;
			tipcount++;
			logwindow.Add("ティッピー呼び出し回数残り" + (maxtp-tipcount)+"回です", Color.yellow);
			break;
		}
	}

	protected float deathgentime;

	/// <summary>
	/// A deathgentime of 0 means no timer is running, and it is reset to 0 after each spawn. With
	/// deathEmitTime 30, a DEATH appears about every 30 s at chip (0,10).
	/// </summary>
	protected void GenerateDeath(){
		if(AC.stagemanager.Get(AC.House.stage).type != 2)return;

		//まだタイマー開始してないので時間を設定
		if(deathgentime == 0){
			deathgentime = Time.time + AC.stagemanager.Get(AC.House.stage).deathEmitTime;
		}
		
		if(deathgentime < Time.time){
			//タイマー時間が過ぎていたら発生！
			GameObject g = Character.Create(ChrID.DEATH,1);
			g.transform.SetParent(layer2);
			g.transform.localPosition = GameMap.ChipToScreenPoint(new Vector3(0,10));
			deathgentime = 0.0f;
		}
	}

	protected ChrID GetNextTippy(int i){
		if(AC.House.TippyCount[i] > 0){
			// Relies on the Tippy ids being consecutive, so slot i maps to TIPPY1 + i.
			return ChrID.TIPPY1 + i;
		}
		return ChrID.EMPTY;
	}



	IEnumerator ExitStatus(){
		Time.timeScale = 1;
		iTween.ColorTo(wallpaper,Color.white,1);
		//ギブアップでない
		//HPが0でない
		//コーヒー豆が尽きていない
		//条件点以上
		bool isClear = !isGiveup
			&& AC.House.hp > 0
				&& AC.House.coffeecount > 0 &&
					(AC.House.heartP - AC.House.bHeartP) >= AC.stagemanager.Get(AC.House.stage).maxPoint;

		string exit = string.Empty;
		//残ったものが有れば消せ
		Behavior.Behavior.CreateComponent<LeftOut>(logwindow.gameObject,null);
		Behavior.Behavior.CreateComponent<LeftOut>(comtable.gameObject,null,new Vector3(640,220)); 
		yield return new WaitForSeconds(0.5f);

		MusicMaster.musicmaster.Play(0);
		// A clear needs no give-up, hp above 0, coffee left, and hearts gained (heartP minus
		// bHeartP) of at least the stage's maxPoint.
		if(isClear){
			AC.House.SetStageClear(AC.House.stage, true);
			exit = "ゲームクリア！";
			MusicMaster.musicmaster.SE(10);
		}
		else{
			// The failure reasons are tested in the same order as the main loop; since isClear was
			// false, one of them always matches.
			MusicMaster.musicmaster.SE(9);
			if(AC.House.hp <= 0){
				exit += "クリア失敗\n過労です";
			}else if(AC.House.coffeecount <= 0){
				exit += "クリア失敗\nコーヒー豆不足";
			}else if(isGiveup){
				exit += "残念、ギブアップ";
			}else if((AC.House.heartP - AC.House.bHeartP)
				< AC.stagemanager.Get(AC.House.stage).maxPoint){
				exit += "クリア失敗\nハート数不足";
			}
		}

		yield return StartCoroutine(DestroyAll());

		yield return StartCoroutine(MessageDraw(exit));

		isCanCtrlSkip = true;

		bool isDone = false;

		// The result view's callback ends the wait below, so this coroutine goes on only after it
		// fires.
		GameObject g = Behavior.Behavior.CreateComponent<Resultview>(null,delegate {isDone = true;},
			isClear);
		g.transform.SetParent(canvas.transform);
		g.transform.localPosition = Vector2.zero;

		while(!isDone){
			yield return null;
		}

		if(AC.House.stage == 10 && isClear){
			yield return StartCoroutine(StartScenario(9999));
			MusicMaster.musicmaster.SE(19);
			InfoMessage3.Create(TextureList.GAMECLEAR);
		}

		//ギブアップやクリアできなかったらハート半減
		if(!isClear){
			// Keeps the base and half the gain: heartP 140 over a base of 100 becomes 100 + 40/2 =
			// 120.
			AC.House.heartP = (AC.House.heartP - AC.House.bHeartP)/2 + AC.House.bHeartP;
		}

		yield return null;
	}

	IEnumerator DestroyAll(){
		// All six layers fade for 0.3 s and are then destroyed, so the layer accessors must not be
		// used afterwards.
		Behavior.Behavior.CreateComponent<FadeOut>(layer0.gameObject,null);
		Behavior.Behavior.CreateComponent<FadeOut>(layer1.gameObject,null);
		Behavior.Behavior.CreateComponent<FadeOut>(layer2.gameObject,null);
		Behavior.Behavior.CreateComponent<FadeOut>(layer3.gameObject,null);
		Behavior.Behavior.CreateComponent<FadeOut>(layer4.gameObject,null);
		Behavior.Behavior.CreateComponent<FadeOut>(layer5.gameObject,null);

		yield return new WaitForSeconds(0.3f);

		Destroy(layer0.gameObject);
		Destroy(layer1.gameObject);
		Destroy(layer2.gameObject);
		Destroy(layer3.gameObject);
		Destroy(layer4.gameObject);
		Destroy(layer5.gameObject);
		yield return null;
	}


	public bool isOpen;
	bool isGiveup;
	GameObject giveupbutton;
	GameObject shader;
	/// <summary>
	/// Toggles on isOpen, which flips only at the end, so both branches see the old state. Opening
	/// pauses time with timeScale 0, dims layer4 and adds a give-up bar on layer5. The main loop
	/// keeps running because it yields null.
	/// </summary>
	public void OpenCustomerInfoWindow(){
		foreach(CustomerBase cb in GameObject.FindObjectsOfType<CustomerBase>()){
			if(!isOpen){
				cb.CreateCustomerInfoWindow();
			}else{
				cb.DestroyCustomerInfoWindow();
			}
		}

		Time.timeScale = isOpen ? 1 : 0;

		if(!isOpen){
			shader = AC.spritefactory.CreateImage(TextureList.BASE,new Vector2(1280,768),null);
			shader.GetComponent<Image>().color = new Color(0,0,0,0.2f);
			shader.transform.SetParent(layer4);
			shader.transform.localPosition = Vector2.zero;

			giveupbutton = AC.spritefactory.CreateImage(TextureList.BASE,new Vector2(1280,64),null);
			giveupbutton.GetComponent<Image>().color = new Color(0,0,0,0.3f);
			giveupbutton.transform.SetParent(layer5);
			giveupbutton.transform.localPosition = Vector2.zero;

			GameObject go = AC.spritefactory.CreateCanvasText(new Vector2(768,48),"ギブアップする",48, Color.white);
			go.AddComponent<Shadow>().effectColor = Color.black;
			go.transform.SetParent(giveupbutton.transform);
			go.transform.localPosition = Vector2.zero;

			Button button = giveupbutton.AddComponent<Button>();
			// Give-up sets the flag and calls this method again, which closes the window and
			// restores time so the main loop can end the stage.
			button.onClick.AddListener(delegate{isGiveup = true;OpenCustomerInfoWindow();});
		}else{
			if(giveupbutton != null){
				Destroy(giveupbutton);
				Destroy(shader);
				giveupbutton = null;
				shader = null;
			}
		}



		isOpen = !isOpen;
	}

	public void BoostAnime(ChrID id){
		// Only one boost animation runs at a time, so nothing happens while an UpBehavior is
		// running.
		if(UpBehavior.IsRunning)return;
		GameObject g = Behavior.Behavior.Add(null,UNITBEHAVIOR.UPBEHAVIOR,null,id);
		g.transform.SetParent(layer5.transform);
		g.transform.localPosition = Vector3.zero;
	}
}
