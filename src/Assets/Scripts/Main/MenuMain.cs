/*
 * Builds and runs the main menu scene. It shows a header with heart points and four counters, a
 * six-entry side menu with a bouncing marker, a scrolling body whose contents are rebuilt for each
 * entry, and a strip of characters drifting across the bottom. Picking an entry goes through
 * Callback, which saves, checks whether the switch is allowed, empties childroot and refills it
 * with status toggles, level-up buttons, gacha buttons or a stage map. The nested buttons share
 * the ButtonBase pattern: Create adds the component, Build wires the click to callback, and
 * UpdateStatus enables the button while isEnough holds. The mode field is the exit signal:
 * MainLoop ends once it is nonzero, and Dispose reads it to pick the next scene or quit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using Behavior;

public class MenuMain : GameScene {
	/// <summary>
	/// left holds the side menu panel, body the scroll view and panel the header; each is parented
	/// to the canvas in Initialize or CreateBody.
	/// </summary>
	private GameObject left;
	private GameObject top;
	private GameObject body;
	private GameObject panel;
	/// <summary>
	/// Exit selector read by MainLoop and Dispose: 0 stays in the menu, 1 loads TippyWall, 2 loads
	/// GameMain and 3 quits. The mini-game entry, a confirmed stage choice and the last menu entry
	/// set it.
	/// </summary>
	private int mode;

	/// <summary>
	/// Screen title, rewritten by each Build...Screen method.
	/// </summary>
	private Text scrname;
	/// <summary>
	/// heart and t1 to t4 are created by CreateBackPanel and only rewritten by UpdateHeartItemP,
	/// from heartP and TippyCount[0..3].
	/// </summary>
	private Text heart;
	private Text t1,t2,t3,t4;

	//　カーソル位置のメモ
	private int previd = 0;

	//　カーソル
	private Marker marker;


	//　中身入れ替えオブジェクト
	private GameObject childroot;

	/// ガチャの抽選テーブル
	private List<Galist>[] galists; 

	/// ピックアップ
	List<Galist> perlist;

	/// クジのためのテーブル
	private List<int> randomtable;

	/// <summary>
	/// どっかで使わないはずだからこれでいいや・・・。
	/// </summary>
	static TumikkoButton.tumikkocallback gk;

	/// <summary>
	/// ボタンの基本
	/// </summary>
	class ButtonBase : Button, System.IDisposable {
		/// <summary>
		/// Toggles the component's enabled flag rather than interactable, so a button whose
		/// isEnough is false stops reacting to clicks. Subclasses call this after Build; SkillOnOff
		/// replaces it with a colour change.
		/// </summary>
		public virtual void UpdateStatus(){
			if(isEnough){
				enabled = true;
			}else{
				enabled = false;
			}
		}

		/// <summary>
		/// Scans the whole scene for every ButtonBase, so one purchase re-evaluates affordability
		/// on all visible buttons of every subclass.
		/// </summary>
		public void UpdateStatusAll(){
			ButtonBase[] buttons = FindObjectsOfType<ButtonBase>();
			foreach(ButtonBase b in buttons){
				b.UpdateStatus();
			}
		}

		/// <summary>
		/// Looks MenuMain up on every access instead of caching it, taking the first one found in
		/// the scene.
		/// </summary>
		protected MenuMain menumain{
			get{
				return FindObjectOfType<MenuMain>();
			}
		}

		protected void UpdateHeartItemP(){
			menumain.UpdateHeartItemP();
		}

		public void Dispose(){
			gameObject.CreateComponent<LeftOut>();
		}

		/// <summary>
		/// Default gate: always affordable. GachaButton and LevelupButton compare a price with
		/// heartP, and SceneButton keeps true.
		/// </summary>
		protected virtual bool isEnough{
			get{
				return true;
			}
		}

		/// <summary>
		/// The base click action only plays sound effect 8. Overrides that do not call base play
		/// their own sound or none.
		/// </summary>
		protected virtual void callback(){
			MusicMaster.musicmaster.SE(8);
		}

		/// <summary>
		/// Registers callback as the click listener; because callback is virtual, the subclass
		/// override is the one that runs. Each call adds another listener, so it must run once per
		/// button.
		/// </summary>
		protected virtual void Build(){
			onClick.AddListener(callback);
		}
	}

	/// <summary>
	/// ガチャボタン
	/// </summary>
	class GachaButton : ButtonBase {
		private int id;
		/// <summary>
		/// Price in heart points, shown in the cost label and checked by isEnough. StatusButton
		/// never sets it, so there it keeps its default of 0.
		/// </summary>
		protected int gold;
		public Galist gacha;

		/// <summary>
		/// id selects which galists table GetRandomGacha draws from when this button is clicked.
		/// </summary>
		public static GachaButton Create(string name,string explain,TextureList tl,int gold,int id){
			GameObject spb = AC.spritefactory.CreateGameObject();
			GachaButton gb = spb.AddComponent<GachaButton>();
			gb.Initialize(name,explain,tl,gold,id);
			return gb;
		}

		protected virtual TextureList basetexture{get{return TextureList.GACHAWINDOW;}}

		/// <summary>
		/// Creates the base image first, because image is taken from the component that call adds.
		/// It then parents the icon, name, explanation and cost label, wires the click and applies
		/// the affordability state.
		/// </summary>
		protected void Initialize(string name,string explain,TextureList tl,int gold,int id){
			this.id = id;
			AC.spritefactory.CreateImage(basetexture,gameObject);
			gameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

			image = gameObject.GetComponent<Image>();
			this.gold = gold;

			//アイコン
			GameObject icon = AC.spritefactory.CreateImage(tl);
			icon.transform.parent = transform;
			icon.GetComponent<RectTransform>().anchoredPosition = new Vector2(-272,16);
			icon.CreateComponent<Furifiri>();

			//名前
			Text texto = AC.spritefactory.CreateCanvasText(new Vector2(320,32),name,32,Color.black).GetComponent<Text>();
			texto.transform.parent = transform;
			texto.rectTransform.anchoredPosition = new Vector2(-40,48);
			texto.fontStyle = FontStyle.Bold;
			texto.alignment = TextAnchor.LowerLeft;

			//説明文
			texto = AC.spritefactory.CreateCanvasText(new Vector2(320,128),explain,12,Color.black).GetComponent<Text>();
			texto.transform.parent = transform;
			texto.rectTransform.anchoredPosition = new Vector2(-32,-40);
			texto.alignment = TextAnchor.UpperLeft;

			//コスト
			texto = AC.spritefactory.CreateCanvasText(new Vector2(32,12),gold.ToString(),12,Color.black).GetComponent<Text>();
			texto.transform.parent = transform;
			texto.rectTransform.anchoredPosition = new Vector2(240,42);
			texto.alignment = TextAnchor.LowerRight;
			texto.fontStyle = FontStyle.Bold;

			Build();
			UpdateStatus();
		}

		/// <summary>
		/// With heartP 15 and gold 20 this is false and the button stays disabled; at heartP 20 it
		/// is true, so exactly the price is enough.
		/// </summary>
		protected override bool isEnough{
			get{
				return gold <= AC.House.heartP;
			}
		}

		/// <summary>
		/// Draws the prize before deducting, then refreshes the header and all buttons, so any
		/// button that is no longer affordable disables itself.
		/// </summary>
		protected override void callback(){
			GachaResultWindow.Create(menumain.GetRandomGacha(id));
			AC.House.heartP -= gold;
			UpdateHeartItemP();
			UpdateStatusAll();
		}
	}

	/// <summary>
	/// つみっこボタン
	/// </summary>
	class TumikkoButton : GachaButton {
		/// <summary>
		/// 完了時
		/// </summary>
		public delegate void tumikkocallback();
		
		/// <summary>
		/// Action supplied by BuildTumikkoScreen through getcallback; it runs after the price is
		/// paid.
		/// </summary>
		private TumikkoButton.tumikkocallback callbackTumikko;
		
		/// <summary>
		/// 作成
		/// </summary>
		public static TumikkoButton Create(string name,string explain,TextureList tl,int gold,TumikkoButton.tumikkocallback call){
			// The table id is fixed at 0 here; the real action is the delegate, which is stored
			// before Initialize runs.
			GameObject spb = AC.spritefactory.CreateGameObject();
			TumikkoButton cb = spb.AddComponent<TumikkoButton>();
			cb.callbackTumikko = call;
			cb.Initialize(name,explain,tl,gold,0);
			return cb;
			
		}
		/// <summary>
		/// Pays first, then runs the stored action, then refreshes. For the mini-game entry gold is
		/// 0, so the deduction changes nothing.
		/// </summary>
		protected override void callback(){
			AC.House.heartP -= gold;
			callbackTumikko();
			UpdateHeartItemP();
			UpdateStatusAll();
		}
	}

	/// <summary>
	/// ステータスボタン
	/// </summary>
	class StatusButton : GachaButton {
		/// <summary>
		/// 作成
		/// </summary>
		public static StatusButton Create(ChrID status){
			GameObject spb = AC.spritefactory.CreateGameObject();
			StatusButton cb = spb.AddComponent<StatusButton>();
			cb.Initialize(status);
			return cb;
		}
		
		/// <summary>
		/// Builds a card for one character: a portrait and name chosen by ChrID, class name and
		/// explanation from AC.House, and a row of skill toggles. It bypasses
		/// GachaButton.Initialize, so gold keeps its default.
		/// </summary>
		private void Initialize(ChrID status){
			AC.spritefactory.CreateImage(basetexture,gameObject);
			gameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			
			image = gameObject.GetComponent<Image>();
			
			// Only CHINO, COCOA and RIZE are mapped. Any other ChrID keeps TextureList.NONE and an
			// empty name, leaving just the colon and the class name.
			TextureList t = TextureList.NONE;
			string r = string.Empty;
			if(status == ChrID.CHINO){
				t = TextureList.TK01;
				r = "チノ";
			}
			if(status == ChrID.COCOA){
				t = TextureList.TK02;
				r = "ココア";
			}
			if(status == ChrID.RIZE){
				t = TextureList.TK03;
				r = "リゼ";
			}

			r = r +  ":" + AC.House.GetClassname(status);

			GameObject icon = AC.spritefactory.CreateImage(t);
			icon.transform.parent = transform;
			icon.GetComponent<RectTransform>().anchoredPosition = new Vector2(-272,8);



			Text texto = AC.spritefactory.CreateCanvasText(new Vector2(320,32),r,24,Color.black).GetComponent<Text>();
			texto.transform.parent = transform;
			texto.GetComponent<RectTransform>().anchoredPosition = new Vector2(-40,48);
			texto.fontStyle = FontStyle.Bold;
			texto.alignment = TextAnchor.LowerLeft;


			Text texter = AC.spritefactory.CreateCanvasText(new Vector2(320,32),AC.House.GetClassexplain(status),12,Color.black).GetComponent<Text>();
			texter.fontStyle = FontStyle.Bold;
			texter.alignment = TextAnchor.UpperLeft;
			texter.transform.parent = transform;
			texter.GetComponent<RectTransform>().anchoredPosition = new Vector2(-32,6);

			CreateChildButton(status);


			enabled = false;

			
			Build();
			UpdateStatus();
		}
		
		/// <summary>
		/// Empty override: the card does nothing and plays no sound when clicked; all interaction
		/// happens on its SkillOnOff children.
		/// </summary>
		protected override void callback(){
		}

		/// <summary>
		/// One toggle per skill, with LATE added only once AC.House.isLate is set. Starting at x
		/// -168 and stepping 64 gives x -168, -104, -40, 24 and, when LATE is present, 88.
		/// </summary>
		private void CreateChildButton(ChrID status){
			SkillTypes[] types = null;
			if(AC.House.isLate == true){
				types = new SkillTypes[]{SkillTypes.ORDER,SkillTypes.MAKECOFFEE,SkillTypes.CARRYITEM,SkillTypes.CASHER,SkillTypes.LATE};
			}else{
				types = new SkillTypes[]{SkillTypes.ORDER,SkillTypes.MAKECOFFEE,SkillTypes.CARRYITEM,SkillTypes.CASHER};
			}
			
			Vector2 anc = new Vector2(-168,-32);
			foreach(SkillTypes st in types){
				SkillOnOff sb = SkillOnOff.Create(status,st);
				sb.transform.parent = transform;
				sb.GetComponent<RectTransform>().anchoredPosition = anc;
				anc = anc + new Vector2(64,0);
			}
		}
		
		/// <summary>
		/// Toggle for one character and skill flag held in AC.House; the tint shows its state
		/// instead of the enabled flag.
		/// </summary>
		class SkillOnOff : ButtonBase {
			private ChrID status;
			private SkillTypes type;
			public static SkillOnOff Create(ChrID status,SkillTypes type){
				GameObject spb = AC.spritefactory.CreateGameObject();
				SkillOnOff cb = spb.AddComponent<SkillOnOff>();
				cb.Initialize(status,type);
				return cb;
			}
			
			private void Initialize(ChrID status,SkillTypes type){
				this.status = status;
				this.type = type;
				AC.spritefactory.CreateImage(TextureParam.toTextureList(type),new Vector2(48,48),gameObject);
				Build();
				UpdateStatus();
			}

			/// <summary>
			/// Replaces the enabled-flag logic: the icon is full white when the flag is on and grey
			/// at 63 of 255 alpha when off. The button stays clickable either way.
			/// </summary>
			public override void UpdateStatus(){
				bool bo = true;
				bool b = AC.House.GetSkillflag(status,type);
				if(b == bo){
					GetComponent<Image>().color = Color.white;
				}else if(b == false){
					GetComponent<Image>().color = new Color32(127,127,127,63);
				}
				

			}

			/// <summary>
			/// Flips the stored flag and repaints. It does not call base, so there is no click
			/// sound.
			/// </summary>
			protected override void callback (){
				AC.House.SetSkillflag(status,type,!AC.House.GetSkillflag(status,type));
				UpdateStatus();
			}

		}

	}

	/// <summary>
	/// シーン用ボタン
	/// </summary>
	class SceneButton : LevelupButton {
		/// <summary>
		/// Stage shown by this button. Every property the LevelupButton layout reads (name,
		/// explanation, window, icon, level text) is overridden to come from here, so skill stays
		/// null.
		/// </summary>
		private StageInf inf;
		public delegate void callbackfunction();
		private callbackfunction callbackf;
		
		public static SceneButton Create(StageInf inf,callbackfunction c){
			GameObject spb = AC.spritefactory.CreateGameObject();
			SceneButton sb = spb.AddComponent<SceneButton>();
			sb.Initialize(inf,c);
			return sb;
		}
		
		/// <summary>
		/// inf must be assigned before Build, because Build reads the overridden properties that
		/// dereference it.
		/// </summary>
		private void Initialize(StageInf inf,callbackfunction c){
			this.inf = inf;
			callbackf = c;
			Build();
			UpdateStatus();
		}
		
		/// <summary>
		/// Records the chosen stage in AC.House and counts the attempt before calling the handler
		/// set up in BuildSceneScreen.
		/// </summary>
		protected override void callback(){
			AC.House.stage = inf.id;
			inf.challengeCount++;
			callbackf();
		}
		
		protected override string iconname{ get { return inf.name;}}
		protected override string iconexplain{ get { return inf.explain;}}
		protected override Color explaincolor { 
			get { 
				// Type 2 stages get SCENEWINDOW3 and the DEATH icon, and draw their explanation in
				// white instead of the default black.
				if(inf.type == 2) return Color.white;
				return base.explaincolor;}}
		protected override string hearttext{ get{ return string.Empty;}}
		/// <summary>
		/// Puts challengeCount in the slot LevelupButton uses for the level.
		/// </summary>
		protected override string lvtext{ get{ return inf.challengeCount + "回挑戦";}}
		
		protected override TextureList windowtexture{
			get{
				// Types 0, 1 and 2 each map to their own window; any other type falls back to
				// SCENEWINDOW1, the same as type 1.
				switch(inf.type){
				case 0:
					return TextureList.SCENEWINDOW2;
				case 1:
					return TextureList.SCENEWINDOW1;
				case 2:
					return TextureList.SCENEWINDOW3;
				default:
					return TextureList.SCENEWINDOW1;
				}
			}
		}
		
		protected override TextureList icontexture{
			get{
				// Only type 2 gets a different icon; types 0, 1 and anything else use COFFEECUP.
				switch(inf.type){
				case 0:
					return TextureList.COFFEECUP;
				case 1:
					return TextureList.COFFEECUP;
				case 2:
					return TextureList.DEATH;
				default:
					return TextureList.COFFEECUP;
				}
			}
		}
		
		/// <summary>
		/// Stage buttons never check heart points, so they are always enabled.
		/// </summary>
		protected override bool isEnough{                	get {        return true;
			}
		}
		
	}

	/// <summary>
	/// じゅんび
	/// </summary>
	protected override void Initialize(){
		base.Initialize ();	
		// The gacha tables are filled before any button that draws from them is created.
		InitializeGachaTable();


		SetWall();
		// Resets the per-run counters on each visit to the menu: coffee to 10, and pan, cake and
		// roulet to 0.
		AC.House.coffeecount = 10;
		AC.House.pancount = 0;
		AC.House.cakecount = 0;
		AC.House.roulet = 0;
		// The back panel creates heart and t1 to t4, so it must exist before anything calls
		// UpdateHeartItemP.
		panel = CreateBackPanel();
		panel.transform.parent = canvas.transform;
		panel.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		
		//マスク付きキャラ流し
		GameObject gamamask = AC.spritefactory.CreateGameObject();
		// A 1280x512 mask lowered to y -348 clips the drifting characters to a strip along the
		// bottom.
		AC.spritefactory.CreateMask(new Vector2(1280,512),gamamask);
		gamamask.transform.SetParent(canvas.transform);
		gamamask.transform.localPosition = new Vector2(0,-348);
		gamamask.AddComponent<ChrEmitter>();
		
		left = CreateSelectButton();
		left.transform.parent = canvas.transform;
		left.GetComponent<RectTransform>().anchoredPosition = new Vector2(-576,-64);
		
		CreateBody();
		// Unlock flags are set here, before Callback(0) builds the first screen, so a newly
		// unlocked LATE toggle already appears on the status cards.
		CheckEvent();

		// Opens the Status screen; previd is already 0, so the skill check is skipped on this
		// first call.
		Callback(0);
		MusicMaster.musicmaster.Play(3);
	}

	/// <summary>
	/// イベントの表示
	/// </summary>
	void CheckEvent(){
		// Each unlock fires once, because its flag is set in the same step. Clearing stages 2, 4,
		// 6 and 8 unlocks, in order, the Tippy features, LATE, cake and pan.
		if(AC.House.isTippy == false && AC.stagemanager.Get(2).isClear == true){
			AC.House.isTippy = true;
			InfoMessage.Create(InfoMessage.MessageType.ERROR,"お知らせ","ティッピーが使えるようになりました！\nつみっこ、がちゃが解禁されました！");
		}
		if(AC.House.isLate == false && AC.stagemanager.Get(4).isClear == true){
			AC.House.isLate = true;
			InfoMessage.Create(InfoMessage.MessageType.ERROR,"お知らせ","ラテが使えるようになりました！\n");
		}
		if(AC.House.isCake == false && AC.stagemanager.Get(6).isClear == true){
			AC.House.isCake = true;
			InfoMessage.Create(InfoMessage.MessageType.ERROR,"お知らせ","ケーキが使えるようになりました！\n");
		}
		if(AC.House.isPan == false && AC.stagemanager.Get(8).isClear == true){
			AC.House.isPan = true;
			InfoMessage.Create(InfoMessage.MessageType.ERROR,"お知らせ","パンが使えるようになりました！\n");
		}
	}
	
	/// <summary>
	/// キャラエミッター
	/// </summary>
	class ChrEmitter : MonoBehaviour{
		/// <summary>
		/// エミッター
		/// </summary>
		/// <returns>The start.</returns>
		IEnumerator Start(){
			// Spawns one sprite every 6 seconds, then removes any that reached x -700; with a
			// 28-second crossing, about five are on screen at once. Unity's Destroy takes effect
			// at the end of the frame, so indices do not shift during the scan.
			while(true){
				Emit();
				for(int i =0; i < transform.childCount; i++){
					if(transform.GetChild(i).transform.localPosition.x <= -700){
						Destroy(transform.GetChild(i).gameObject);
					}
				}
				yield return new WaitForSeconds(6);
			}
		}
		/// <summary>
		/// 流し出発
		/// </summary>
		private void Emit(){
			// Two objects carry separate tweens. main slides linearly from x 700 to -700 over 28
			// seconds. Its image child ok bobs between y 0 and 30 in half-second legs and, after
			// an 8-second delay, keeps spinning 360 degrees per second.
			GameObject main = AC.spritefactory.CreateGameObject();
			main.transform.SetParent(transform);
			//画面右端から始める
			main.transform.localPosition = new Vector2(700,0);
			
			GameObject ok = AC.spritefactory.CreateImage(list,new Vector2(96,96));
			ok.transform.SetParent(main.transform);
			ok.transform.localPosition = Vector2.zero;

			ok.AddComponent<Shadow>();
			
			//時間は28秒です
			iTween.MoveTo(main,iTween.Hash(
				"x",-700,
				"time",28f,
				"islocal",true,
				"easetype",iTween.EaseType.linear
				));
			
			iTween.MoveTo(ok,iTween.Hash(
				"y",30,
				"time",0.5f,
				"islocal",true,
				"looptype",iTween.LoopType.pingPong));
			iTween.RotateAdd(ok,iTween.Hash(
				"z",360,
				"delay",8f,
				"time",1f,
				"islocal",true,
				"looptype",iTween.LoopType.loop));
		}

		/// <summary>
		/// Picks uniformly among 15 textures; the integer Random.Range excludes its upper bound, so
		/// the index is 0 to 14.
		/// </summary>
		private TextureList list{
			get{
				TextureList[] tlist = new TextureList[]{
					TextureList.TR01,
					TextureList.TR02,
					TextureList.TR03,
					TextureList.TR04,
					TextureList.TM01,
					TextureList.TM02,
					TextureList.TM03,
					TextureList.TM04,
					TextureList.TM05,
					TextureList.TM06,
					TextureList.TM07,
					TextureList.TM08,
					TextureList.TM09,
					TextureList.TM10,
					TextureList.TM11
				};
				
				return tlist[UnityEngine.Random.Range(0,tlist.Length)];
			}
		}
		
		private void destroyobj(GameObject g){
			Destroy (g);
		}
		
		
	}

	/// <summary>
	/// マーカーの作成
	/// </summary>
	public static Marker CreateMarker(){
		// The marker is a text glyph turned -90 degrees about z, not an image.
		GameObject image = AC.spritefactory.CreateCanvasText(new Vector2(16,16),"▲",16,Color.black);
		image.transform.eulerAngles = new Vector3(0,0,-90);
		return image.AddComponent<Marker>();
	}

	/// <summary>
	/// マーカー
	/// </summary>
	public class Marker : MonoBehaviour {
		/// <summary>
		/// Base position set by Callback from the entry's anchor; the tween adds an x offset on top
		/// of it.
		/// </summary>
		public Vector2 pos;

		void Start(){
			// Tweens a value from -4 to 4 over one second in ping-pong. iTween calls Updatefunc by
			// name with each value, so renaming it stops the motion.
			iTween.ValueTo(
				gameObject,
				iTween.Hash(
					"from",-4f,
					"to",4f,
					"time",1f,
					"looptype",iTween.LoopType.pingPong,
					"onupdate","Updatefunc"
				));

		}

		/// <summary>
		/// Example: pos (-36,160) with value 2.5 places the marker at (-33.5,160).
		/// </summary>
		void Updatefunc(float value){
			GetComponent<RectTransform>().anchoredPosition = new Vector2(value,0) + pos;
		}
	}

	public class SelectButton : Button {
		public delegate void onCallback(int it);
		
		public int callid;
		public onCallback call;
		
		/// <summary>
		/// The text object itself is the button, with a black BASE image behind it as the target
		/// graphic. The colour block keeps that image transparent except on hover, at alpha 16, so
		/// only a faint highlight shows.
		/// </summary>
		public static SelectButton Create(int id,string list,Vector2 size,onCallback callback){
			GameObject text = AC.spritefactory.CreateCanvasText(size,list,24,Color.black);
			text.AddComponent<Shadow>();

			Image im = AC.spritefactory.CreateImage(TextureList.BASE,size).GetComponent<Image>();
			im.transform.parent = text.transform;
			im.rectTransform.anchoredPosition = new Vector2(-32,0);
			im.color = new Color32(0,0,0,255);

			SelectButton btn = text.AddComponent<SelectButton>();
			btn.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
			btn.GetComponent<Text>().alignment = TextAnchor.MiddleLeft;
			btn.GetComponent<Text>().fontStyle = FontStyle.Bold;
			btn.image = im.GetComponent<Image>();
			ColorBlock c = btn.colors;
			c.normalColor = new Color32(0,0,0,0);
			c.highlightedColor = new Color32(0,0,0,16);
			c.pressedColor = new Color32(0,0,0,0);
			c.disabledColor =new Color32(0,0,0,0);
			btn.colors = c;
			
			btn.callid = id;
			btn.call = callback;
			
			// Plays sound 8, then passes the stored id back, so one handler, MenuMain.Callback,
			// serves all six entries.
			btn.onClick.AddListener(delegate{
				MusicMaster.musicmaster.SE(8);
				btn.call(btn.callid);
			});

		

			return btn;
		}

		/// <summary>
		/// Adds hover sound 7 on top of the normal highlight.
		/// </summary>
		public override void OnPointerEnter (PointerEventData eventData){
			base.OnPointerEnter (eventData);
			MusicMaster.musicmaster.SE(7);
		}
	}

	/// <summary>
	/// Polls mode every 0.1 seconds and ends as soon as any screen sets it nonzero.
	/// </summary>
	protected override IEnumerator MainLoop(){
		while(true){
			if(mode != 0){
				break;
			}
			yield return new WaitForSeconds(0.1f);
		}
		yield break;
	}
	
	protected override void Dispose(){
		base.Dispose ();
		// When mode is 0, no scene is loaded.
		if(mode == 1){
			Application.LoadLevel("TippyWall");
		}else if(mode == 2){
			Application.LoadLevel("GameMain");
		}else if(mode == 3){
			Application.Quit();
		}
	}
	
	/// <summary>
	/// メニューの
	/// </summary>
	/// <returns></returns>
	private GameObject CreateBackPanel(){
		// A full-size WALLPAPER image made fully transparent, used only as the 1280x768 parent of
		// the header. The 960x1 frame below it draws a one-pixel line under the title.
		GameObject ok = AC.spritefactory.CreateImage(TextureList.WALLPAPER,new Vector2(1280,768));
		ok.GetComponent<Image>().color = new Color32(0,0,0,0);

		GameObject frame = AC.spritefactory.CreateImage(TextureList.BASE,new Vector2(960,1));
		frame.transform.parent = ok.transform;
		frame.GetComponent<RectTransform>().anchoredPosition = new Vector2(96,256);

		scrname = AC.spritefactory.CreateCanvasText(new Vector2(960,128),"-",128,Color.white).GetComponent<Text>();
		scrname.transform.parent = ok.transform;
		scrname.rectTransform.anchoredPosition = new Vector2(96,304);
		scrname.alignment = TextAnchor.LowerLeft;
		scrname.fontStyle = FontStyle.Bold;
		scrname.gameObject.AddComponent<Shadow>();

		GameObject hearticon = AC.spritefactory.CreateImage(TextureList.HEART3,new Vector2(32,32));
		hearticon.transform.parent = ok.transform;
		hearticon.GetComponent<RectTransform>().anchoredPosition = new Vector2(80,272);
		hearticon.CreateComponent<Furifiri>();

		// The placeholder texts are replaced by the UpdateHeartItemP call at the end of this
		// method.
		heart = AC.spritefactory.CreateCanvasText(new Vector2(128,32),"01234",20,Color.white).GetComponent<Text>();
		heart.transform.parent = ok.transform;
		heart.rectTransform.anchoredPosition = new Vector2(160,272);
		heart.alignment = TextAnchor.LowerLeft;

		GameObject t1icon = AC.spritefactory.CreateImage(TextureList.TR01,new Vector2(32,32));
		t1icon.transform.parent = ok.transform;
		t1icon.GetComponent<RectTransform>().anchoredPosition = new Vector2(240,272);
		t1icon.CreateComponent<Furifiri>();

		t1 = AC.spritefactory.CreateCanvasText(new Vector2(128,32),"01234",20,Color.white).GetComponent<Text>();
		t1.transform.parent = ok.transform;
		t1.rectTransform.anchoredPosition = new Vector2(320,272);
		t1.alignment = TextAnchor.LowerLeft;

		GameObject t2icon = AC.spritefactory.CreateImage(TextureList.TR02,new Vector2(32,32));
		t2icon.transform.parent = ok.transform;
		t2icon.GetComponent<RectTransform>().anchoredPosition = new Vector2(320,272);
		t2icon.CreateComponent<Furifiri>();

		t2 = AC.spritefactory.CreateCanvasText(new Vector2(128,32),"01234",20,Color.white).GetComponent<Text>();
		t2.transform.parent = ok.transform;
		t2.rectTransform.anchoredPosition = new Vector2(400,272);
		t2.alignment = TextAnchor.LowerLeft;

		GameObject t3icon = AC.spritefactory.CreateImage(TextureList.TR03,new Vector2(32,32));
		t3icon.transform.parent = ok.transform;
		t3icon.GetComponent<RectTransform>().anchoredPosition = new Vector2(400,272);
		t3icon.CreateComponent<Furifiri>();

		t3 = AC.spritefactory.CreateCanvasText(new Vector2(128,32),"01234",20,Color.white).GetComponent<Text>();
		t3.transform.parent = ok.transform;
		t3.rectTransform.anchoredPosition = new Vector2(480,272);
		t3.alignment = TextAnchor.LowerLeft;

		GameObject t4icon = AC.spritefactory.CreateImage(TextureList.TR04,new Vector2(32,32));
		t4icon.transform.parent = ok.transform;
		t4icon.GetComponent<RectTransform>().anchoredPosition = new Vector2(480,272);
		t4icon.CreateComponent<Furifiri>();

		t4 = AC.spritefactory.CreateCanvasText(new Vector2(128,32),"01234",20,Color.white).GetComponent<Text>();
		t4.transform.parent = ok.transform;
		t4.rectTransform.anchoredPosition = new Vector2(560,272);
		t4.alignment = TextAnchor.LowerLeft;

		UpdateHeartItemP();

		return ok;

	}

	/// <summary>
	/// Requires CreateBackPanel to have run. It reads heartP and the first four TippyCount entries,
	/// and is called after each purchase through ButtonBase.UpdateHeartItemP.
	/// </summary>
	void UpdateHeartItemP(){
		//ハート
		heart.text = AC.House.heartP.ToString();
		//灰色
		t1.text = AC.House.TippyCount[0].ToString();
		t2.text = AC.House.TippyCount[1].ToString();
		t3.text = AC.House.TippyCount[2].ToString();
		t4.text = AC.House.TippyCount[3].ToString();
	}

	/// <summary>
	/// セレクトボタンの作成
	/// </summary>
	private GameObject CreateSelectButton(){
		//選択肢
		GameObject panel = AC.spritefactory.CreateImage(TextureList.BASE,new Vector2(128,640));
		// A transparent 128x640 panel that only groups the entries. Buttons start at y 256 and
		// step 96 down (256, 160, 64, -32, -128, -224), matching the marker anchors in Callback.
		panel.GetComponent<Image>().color = new Color32(0,0,0,0);
	
		Vector2 anc = new Vector2(96,256);
		int i = 0;
		string[] li = new string[]{
			"ステータス",
			"レベルアップ",
			"つみっこ",
			"お店開店！",
			"商品ご購入",
			"終了"
		};

		// i++ gives each entry its list index, 0 to 5, which Callback uses to pick the screen.
		foreach(string s in li){
			//ボタンがおしょうぜ
			SelectButton ok = SelectButton.Create(i++,s,new Vector2(256,64),Callback);
			ok.transform.parent = panel.transform;
			ok.GetComponent<RectTransform>().anchoredPosition = anc;
			anc = anc + new Vector2(0,-96);
		}

		marker = CreateMarker();
		marker.transform.parent = panel.transform;

		return panel;


	}

	private void Callback(int id){
		// Saves on every menu press before any check, so even a rejected choice writes the save
		// data.
		AC.savedata.Save();

		// Leaving the Status screen (previd 0) for another entry is refused unless every skill is
		// turned on for at least one character; choosing Status again (id 0) is always allowed.
		if(previd == 0 && id != 0 && CheckStatusIsAllGreen() == false){
			InfoMessage.Create(InfoMessage.MessageType.ERROR,"エラー！","各スキルは全員で最低一個はONにしてください");
			return;
		}

		// Entry 2 stays locked until CheckEvent sets isTippy.
		if(AC.House.isTippy == false && id == 2){
			//ティッピー不可
			InfoMessage.Create(InfoMessage.MessageType.ERROR,"エラー！","まだ選ぶことができません。章を進めてください");
			return;
		}

		// Entry 4 hands a web address to the operating system instead of opening a screen. id
		// falls back to previd, so the marker and contents are rebuilt for the screen already
		// showing.
		if(id == 4){
			System.Diagnostics.Process.Start("http://shop.example/");
			id = previd;
		}else{
			previd = id;
		}
		
		//マーカー
		Vector2[] anchos = new Vector2[]{
			new Vector2(-36,256),
			new Vector2(-36,160),
			new Vector2(-36,64),
			new Vector2(-36,-32),
			new Vector2(-36,-128),
			new Vector2(-36,-224)
		};
		// id is 0 to 5 here, so it indexes the six anchors directly; x -36 puts the marker to the
		// left of the entry.
		marker.pos = anchos[id];


		// Every accepted press empties the body and restarts menu music 3 before building, even
		// when the current screen is chosen again.
		ResetChildroot();
		MusicMaster.musicmaster.Play(3);
		
		switch(id){
		case 0:
			BuildStatusScreen();
			break;
		case 1:
			BuildLevelupScreen();
			break;
		case 2:
			BuildTumikkoScreen();
			break;
		case 3:
			// The Scene screen switches to music 4 right after the restart of track 3.
			MusicMaster.musicmaster.Play(4);
			BuildSceneScreen ();
			break;
		case 4:
			break;
		case 5:
			//終了ボタンの クリックコールバックはここです。
			mode = 3;
			break;
		}
	}

	bool CheckStatusIsAllGreen(){

		// Each line is true when at least one of the three characters has that skill on. For
		// example, if nobody has CASHER on, the method returns false.
		bool order = AC.House.GetSkillflag(ChrID.CHINO,SkillTypes.ORDER) || AC.House.GetSkillflag(ChrID.COCOA,SkillTypes.ORDER) || AC.House.GetSkillflag(ChrID.RIZE,SkillTypes.ORDER); 
		bool mako = AC.House.GetSkillflag(ChrID.CHINO,SkillTypes.MAKECOFFEE) || AC.House.GetSkillflag(ChrID.COCOA,SkillTypes.MAKECOFFEE) || AC.House.GetSkillflag(ChrID.RIZE,SkillTypes.MAKECOFFEE); 
		bool carr = AC.House.GetSkillflag(ChrID.CHINO,SkillTypes.CARRYITEM) || AC.House.GetSkillflag(ChrID.COCOA,SkillTypes.CARRYITEM) || AC.House.GetSkillflag(ChrID.RIZE,SkillTypes.CARRYITEM); 
		bool cash = AC.House.GetSkillflag(ChrID.CHINO,SkillTypes.CASHER) || AC.House.GetSkillflag(ChrID.COCOA,SkillTypes.CASHER) || AC.House.GetSkillflag(ChrID.RIZE,SkillTypes.CASHER); 
		bool late = AC.House.GetSkillflag(ChrID.CHINO,SkillTypes.LATE) || AC.House.GetSkillflag(ChrID.COCOA,SkillTypes.LATE) || AC.House.GetSkillflag(ChrID.RIZE,SkillTypes.LATE); 

		// LATE only counts once it is unlocked; before that, it passes automatically.
		if(AC.House.isLate == false){
			late = true;
		}

		return order && mako && carr && cash && late;
	}
	
	/// <summary>
	/// ボーディの作成
	/// </summary>
	private void CreateBody(){
		
		// childroot gets its RectTransform here and becomes the content of a 960x512 scroll view;
		// every Build...Screen method parents its buttons to it.
		childroot = AC.spritefactory.CreateGameObject();
		RectTransform r = childroot.AddComponent<RectTransform>();
		
		body = AC.spritefactory.CreateScrollRect(new Vector2(960,512),r,true).gameObject;
		body.transform.parent = canvas.transform;
		body.GetComponent<RectTransform>().anchoredPosition = new Vector2(96,-32);
		ResetChildroot();
	}
	
	/// <summary>
	/// Childのリセット
	/// </summary>
	private void ResetChildroot(){
		// Detaching each child first drops childCount at once, so the loop moves on even though
		// the destruction itself may wait until the end of the frame.
		while(childroot.transform.childCount != 0){
			Transform tra = childroot.transform.GetChild(0);
			tra.transform.SetParent(null);
			AC.spritefactory.DestroyObject(tra.gameObject);
		}
		
		// Resets the scroll offset and size, undoing the 1920x640 content the Scene screen sets.
		childroot.transform.localPosition = Vector3.zero;
		childroot.GetComponent<RectTransform>().sizeDelta = new Vector2(960,512);
	}
	
	/// <summary>
	/// Buys a level for a house skill. Its layout reads overridable properties, so SceneButton
	/// reuses it with stage data.
	/// </summary>
	class LevelupButton : ButtonBase {
		protected Skill skill;
		private Text lv;
		private Text heart;
		
		public static LevelupButton Create(Skill skill){
			GameObject spb = AC.spritefactory.CreateGameObject();
			LevelupButton lvb = spb.AddComponent<LevelupButton>();
			lvb.Initialize(skill);
			return lvb;
		}
		
		/// <summary>
		/// Build must come before UpdateStatus, because UpdateStatus writes to the lv and heart
		/// texts that Build creates.
		/// </summary>
		protected void Initialize(Skill skill){
			this.skill = skill;
			Build();
			UpdateStatus();
		}
		
		protected virtual TextureList windowtexture {get{return TextureList.LEVELUPWINDOW;}}
		protected virtual TextureList icontexture {get{return skill.TextureList;}}
		protected virtual string iconname{get{return skill.name;}}
		protected virtual string iconexplain{get{return skill.explain;}}
		protected virtual string lvtext{get{return "LV" + skill.lv;}}
		/// <summary>
		/// At level 99 the cost shows four dashes, since isEnough blocks any further purchase.
		/// </summary>
		protected virtual string hearttext{get{   if(skill.lv == 99){       return "----";           }return skill.mexp.ToString();}}
		protected virtual Color explaincolor { get {return Color.black;}}
		
		
		/// <summary>
		/// Calls base first to add the click listener, then draws the window, icon, name,
		/// explanation and level and cost labels from the virtual properties.
		/// </summary>
		protected override void Build(){
			base.Build ();
			
			AC.spritefactory.CreateImage(windowtexture,gameObject);
			
			image = gameObject.GetComponent<Image>();
			
			//itemのアイコン
			GameObject ic = AC.spritefactory.CreateImage(icontexture,new Vector2(96,96));
			ic.transform.parent = transform;
			ic.GetComponent<RectTransform>().anchoredPosition = new Vector2(-148,12);
			
			Text itemname = AC.spritefactory.CreateCanvasText(new Vector2(128,32),iconname,32,Color.black).GetComponent<Text>();
			itemname.transform.parent = transform;
			itemname.GetComponent<RectTransform>().anchoredPosition = new Vector2(-32,36);
			itemname.fontStyle = FontStyle.Bold;
			itemname.alignment = TextAnchor.LowerLeft;
			
			
			//説明文を新規に設定
			Text expln = AC.spritefactory.CreateCanvasText(new Vector2(224,32),iconexplain,10,explaincolor).GetComponent<Text>();
			expln.transform.parent = transform;
			expln.GetComponent<RectTransform>().anchoredPosition = new Vector2(16,-8);
			expln.alignment = TextAnchor.UpperLeft;
			
			//コストとゴールドの取得
			lv = AC.spritefactory.CreateCanvasText(new Vector2(48,12),"--",12,Color.black).GetComponent<Text>();
			lv.transform.parent = transform;
			lv.GetComponent<RectTransform>().anchoredPosition = new Vector2(52,24);
			lv.alignment = TextAnchor.LowerRight;
			lv.fontStyle = FontStyle.Bold;
			
			heart= AC.spritefactory.CreateCanvasText(new Vector2(32,12),"--",12,Color.black).GetComponent<Text>();
			heart.transform.parent = transform;
			heart.GetComponent<RectTransform>().anchoredPosition = new Vector2(112,24);
			heart.alignment = TextAnchor.LowerRight;
			heart.fontStyle = FontStyle.Bold;
		}
		
		/// <summary>
		/// ボタンを押したとき一回だけ
		/// </summary>
		protected override void callback(){

			// Deducts the current mexp, raises the level, then refreshes every button. That
			// refresh also re-reads this button's lvtext and hearttext, so a changed mexp shows at
			// once, and DrawNumber pops the level-up text at the button.
			AC.House.heartP -= skill.mexp;
			skill.lv++;
			UpdateStatusAll();

			UpdateHeartItemP();
			MusicMaster.musicmaster.SE(6);

			Behavior.Behavior.CreateComponent<DrawNumber>(null,null,"LEVELUP!!",64,Color.white,transform.localPosition);
		}
		
		public override void UpdateStatus(){
			base.UpdateStatus();
			lv.text = lvtext;
			heart.text = hearttext;
		}
		
		/// <summary>
		/// Level 99 disables the button regardless of heart points; otherwise the cost must not
		/// exceed heartP (mexp 50 needs heartP of at least 50).
		/// </summary>
		protected override bool isEnough{                	get {
				if(skill.lv >= 99){
					//レベルMAXの場合は買えない
					return false;
				}
				return skill.mexp <= AC.House.heartP;
			}
		}


	}
	
	/// <summary>
	/// レベルアップ
	/// </summary>
	private void BuildLevelupScreen(){
		scrname.text = "Level Up";
		
		//生成
		int count = 0;
		Vector2 anchor = new Vector2(-472,256);
		// Lays out the house skills in two columns, hiding TIPPY and LATE skills until they are
		// unlocked. The first button goes to (-472,256)+(192,-64) = (-280,192), the second to
		// (200,192), the third to (-280,88).
		foreach(Skill obj in AC.skillmanager.GetList(ChrID.HOUSE)){
			if(AC.House.isTippy == false && obj.type == SkillTypes.TIPPY){
				continue;
			}
			if(AC.House.isLate == false && obj.type == SkillTypes.LATE){
				continue;
			}
			LevelupButton lvb = LevelupButton.Create(obj);
			lvb.transform.parent = childroot.transform;
			lvb.GetComponent<RectTransform>().anchoredPosition = anchor + new Vector2(192,-64);
			//横に並べていく
			if(count % 2 == 0){
				anchor = anchor + new Vector2(480,0);
			}else{
				anchor = anchor + new Vector2(-480,-104);
			}
			count++;
		}
	}
	
		
	/// <summary>
	/// Total over the twelve tumicount slots, so that array needs at least 12 entries. It feeds the
	/// shot count text and decides whether the mini-game can be entered.
	/// </summary>
	int tumicount{
		get{
		return 
				AC.House.tumicount[0] + 
				AC.House.tumicount[1] + 
				AC.House.tumicount[2] + 
				AC.House.tumicount[3] + 
				AC.House.tumicount[4] + 
				AC.House.tumicount[5] + 
				AC.House.tumicount[6] + 
				AC.House.tumicount[7] + 
				AC.House.tumicount[8] +
				AC.House.tumicount[9] +  
				AC.House.tumicount[10] +
				AC.House.tumicount[11];
		}
	}
	
	private void BuildTumikkoScreen(){
		scrname.text = "Gacha";
		
		// Each row is name, explanation, icon and price: 20 heart points for the gacha, 0 for the
		// mini-game. The shot count is baked into the text here, so it only updates when the
		// screen is rebuilt.
		object[][] values = new object[][]{
			new object[]{"がちゃ","つみっこをガチャで取得します。",TextureList.TM03,20},
			new object[]{"つみっこ","つみっこを消費してティッピーレンジャーを取得するミニゲームです。\n\nつみっこ" + tumicount + "発打てます",TextureList.TM06,0}
		};
		
		
		int count = 0;
		Vector2 anchor = new Vector2(-152,160);
		foreach(object[] ls in values){
			string name = (string)ls[0];
			string e = (string)ls[1];
			// The enum is boxed as object, so it goes through Convert.ToInt32 before being cast
			// back.
			TextureList t = (TextureList)System.Convert.ToInt32(ls[2]);
			int go = System.Convert.ToInt32(ls[3]);
			// count++ passes 0 for the gacha row and 1 for the mini-game row into getcallback.
			TumikkoButton lb = TumikkoButton.Create(name,e,t,go,getcallback(count++));
			lb.transform.parent = childroot.transform;
			lb.GetComponent<RectTransform>().anchoredPosition = anchor;
			
			//縦に並べていく
			anchor = anchor + new Vector2(0,-160);
		}
		
	}
	
	/// <summary>
	/// Index 0 returns a draw from table 0. Any other index returns the mini-game entry, which
	/// refuses while all slots are empty and otherwise sets mode 1, so MainLoop ends and Dispose
	/// loads TippyWall.
	/// </summary>
	TumikkoButton.tumikkocallback getcallback(int i){
		if(i == 0){
			return delegate () {
				//ガチャ
				MusicMaster.musicmaster.SE(6);
				// TumikkoButton.callback has already deducted the heart points before this runs.
				GachaResultWindow.Create(FindObjectOfType<MenuMain>().GetRandomGacha(0));
			};
		}
		
		return delegate () {
			if(tumicount == 0){
				//つみっこ部屋に入れません
				InfoMessage.Create(InfoMessage.MessageType.ERROR,"エラー！","つみっこが０個です。がちゃでつみっこを増やしてください。");
				return;
			}
			mode = 1;
		};
	}
	
	void BuildStatusScreen(){
		scrname.text = "Status";
		
		// Three cards stacked 160 apart, at y 168, 8 and -152.
		Vector2 anchor= new Vector2(-152, 168);
		foreach(ChrID type in new ChrID[]{ChrID.CHINO,ChrID.COCOA,ChrID.RIZE}){
			StatusButton sb = StatusButton.Create(type);
			sb.transform.parent = childroot.transform;
			sb.GetComponent<RectTransform>().anchoredPosition = anchor;

			//縦に並べていく
			anchor = anchor + new Vector2(0,-160);
		}

	}

	void BuildSceneScreen(){
		scrname.text = "Scene";
		// The map needs wider content than the default 960x512; ResetChildroot restores that size
		// on the next screen change.
		childroot.GetComponent<RectTransform>().sizeDelta = new Vector2(1920,640);
		childroot.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

		// A map cell is 384 wide and 128 tall: mapPos (0,0) lands at (-768,256) and (1,2) at
		// (-384,0).
		Vector2 celloffset = new Vector2(768,-256);
		foreach(int i in AC.stagemanager.stageidlist){
			StageInf inf = AC.stagemanager.Get(i);
			Vector2 pos = new Vector2(inf.mapPos.x *384,-inf.mapPos.y*128) - celloffset;
			if(inf.isOpen == false){
				continue;
			}

			//マップが描かれる
			foreach(int j in inf.nextlist){
				// A bar runs from each open stage to each stage in its nextlist, even one that is
				// still closed. Its size is the absolute offset plus 2, so a straight link is 2
				// thick, and it is centred at the midpoint shifted by (-1,1). Example: (-768,256)
				// to (-384,256) gives a 386x2 bar at (-577,257).
				StageInf inf2 = AC.stagemanager.Get(j);
				Vector2 pos2 = new Vector2(inf2.mapPos.x *384,-inf2.mapPos.y*128) - celloffset;
				Vector2 dif = new Vector2(Mathf.Abs(pos2.x - pos.x),Mathf.Abs(pos2.y - pos.y)) + new Vector2(2,2);

				GameObject bar = AC.spritefactory.CreateImage(TextureList.BASE,dif);
				bar.GetComponent<Image>().color = new Color32(255,255,255,127);
				bar.AddComponent<Shadow>();
				bar.transform.parent = childroot.transform;
				bar.GetComponent<RectTransform>().anchoredPosition = (pos + pos2)/ 2 + new Vector2(-1,1);
			}
		}
		
		// The buttons are added after every bar, so as later siblings they draw over the links.
		Vector2 anc = Vector2.zero;
		foreach(int i in AC.stagemanager.stageidlist){
			StageInf inf = AC.stagemanager.Get(i);
			if(inf.isOpen == false){
				continue;
			}
			SceneButton ok = SceneButton.Create(inf,()=>{
				// heartP is captured in roulet at the click. The confirmation action sets mode 2
				// and subtracts the heartP of that moment, leaving the change between the two,
				// which is 0 if nothing changed.
				AC.House.roulet = AC.House.heartP;

				InfoMessage2.Create(new UnityAction(()=>{
					mode = 2;
					AC.House.roulet -= AC.House.heartP;
				}));
			});
			ok.transform.parent = childroot.transform;
			ok.GetComponent<RectTransform>().anchoredPosition = anc + new Vector2(inf.mapPos.x *384,-inf.mapPos.y*128) - celloffset;
		}
		// Scrolls the content to (1248,-256) once the map is built.
		childroot.GetComponent<RectTransform>().anchoredPosition = new Vector2(1248,-256);

	}

	#region ガチャ

	class GachaResultWindow : InfoMessage {
		private static Dictionary<string,int> gq;

		public static GachaResultWindow Create(Galist gacha){
			GameObject spb = AC.spritefactory.CreateGameObject();
			GachaResultWindow gw = spb.AddComponent<GachaResultWindow>();
			gw.Initialize(gacha);
			return gw;
		}

		/// <summary>
		/// Maps rank letters S to E to star labels; any other rank yields null.
		/// </summary>
		string getStar(string rank){
			switch(rank){
				case "S":
					return "★★★★★★S";
				case "A":
					return "★★★★★A";
				case "B":
					return "★★★★ B";
				case "C":
					return "★★★  C";
				case "D":
					return "★★   D";
				case "E":
					return "★    E";
			
			}
			return null;
		}

		protected override TextureList windowtexture{get {return TextureList.GACHAINFOWINDOW;}}

		private void Initialize(Galist gl){
			// gl.id must name a TextureList member: it is parsed for the icon and again for the
			// switch, and Enum.Parse throws on an unknown name. Only TM01 to TM04 add to
			// tumicount, each into several slots; TM02 with cnt 3 adds 3 to slots 1, 4 and 7,
			// raising tumicount by 9.
			string st = getStar(gl.rank);

			string attr = "つみっこを手に入れた！ 個数:" + gl.cnt + "個";  
			base.Initialize(InfoMessage.MessageType.ERROR,st,attr);

			Image im = SpriteFactory.instance.CreateImage((TextureList)System.Enum.Parse(typeof(TextureList),gl.id)).GetComponent<Image>();
			im.transform.parent = infobase.transform;
			im.rectTransform.anchoredPosition = new Vector2(-224,0);

			switch((TextureList)System.Enum.Parse(typeof(TextureList),gl.id)){
		
			case TextureList.TM01:
				AC.House.tumicount[0] += (int)(gl.cnt);
				AC.House.tumicount[9] += (int)(gl.cnt);
				break;
			case TextureList.TM02:
				AC.House.tumicount[1] += (int)(gl.cnt);
				AC.House.tumicount[4] += (int)(gl.cnt);
				AC.House.tumicount[7] += (int)(gl.cnt);
				break;
			case TextureList.TM03:
				AC.House.tumicount[2] += (int)(gl.cnt);
				AC.House.tumicount[5] += (int)(gl.cnt);
				AC.House.tumicount[8] += (int)(gl.cnt);
				break;
			case TextureList.TM04:
				AC.House.tumicount[3] += (int)(gl.cnt);
				AC.House.tumicount[6] += (int)(gl.cnt);
				AC.House.tumicount[10] += (int)(gl.cnt);
				break;
			};
		}

	}

	/// <summary>
	/// perlist comes from the pertable mapping, each key becoming rank and each value a weight kept
	/// in cnt. galists[0] comes from the table of entry 1, where tumu gives the texture id, ratio
	/// the rank and count the quantity.
	/// </summary>
	void InitializeGachaTable (){
		
		perlist = new List<Galist>();
		IDictionary r = (IDictionary)AC.datamanager.Line(DataManager.LIST.TUMIKKOGACHA,"pertable");
		foreach(string s in r.Keys){
			perlist.Add(new Galist(string.Empty,System.Convert.ToSingle(r[s]),s));
		}
		
		// Three tables are created, but only index 0 is filled here.
		galists = new List<Galist>[]{new List<Galist>(),new List<Galist>(),new List<Galist>()};
		IList ites = (IList)AC.datamanager.Line(DataManager.LIST.TUMIKKOGACHA,1)["table"];
		foreach(IDictionary n in ites){
			string id = n["tumu"].ToString();
			string rank = n["ratio"].ToString();
			int cnt = System.Convert.ToInt32(n["count"]);
			galists[0].Add(new Galist(id,cnt,rank));
		}
		
	}


	
	/// <summary>
	/// One shape serves two uses: a weight row (empty id, weight in cnt, rank) and a prize row
	/// (texture name, quantity in cnt, rank).
	/// </summary>
	class Galist{
		public string id;
		public float cnt;
		public string rank;
		public Galist(string id,float cnt,string rank){
			this.id = id;
			this.cnt = cnt;
			this.rank = rank;
		}
	}

	/// <summary>
	/// Weighted draw: Random.value, between 0 and 1, walks down perlist, subtracting each weight
	/// until it falls under one, and the last entry catches any remainder. One prize of that rank
	/// is then picked uniformly from galists[id]. With weights 0.1, 0.3 and 0.6 and a draw of 0.35,
	/// the remainder 0.25 falls under 0.3, so the second rank wins. An empty perlist returns null,
	/// and the chosen rank needs at least one prize in galists[id].
	/// </summary>
	Galist GetRandomGacha(int id){
		float i0 = Random.value;
		foreach(Galist obj in (perlist)){
			if(i0 < obj.cnt || obj == perlist[perlist.Count - 1]){
				List<Galist> ok = galists[id].FindAll((Galist g) => {
					return obj.rank.Equals(g.rank);
				});
				return ok[Random.Range(0,ok.Count)];
			}
			i0 -= obj.cnt;
#pragma warning disable 0162		
		}
		return null;
#pragma warning restore 0162
	}
	#endregion
}
