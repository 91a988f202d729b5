/*
 * A clickable status panel that redraws from AC.House every frame. Three bars scale with hp, sp
 * and tp against their maxima. Five texts show the heart points against the stage maximum and the
 * coffee, pan and cake counts, and they turn red when low. Clicking opens the customer info
 * window, and low hp adds a red-to-white ColorTrans. Damage shakes the panel and SetHeart draws a
 * number. A nested ItemButton spends heart points on healing skills.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommandTable2 : Button {




	private RectTransform rbar1;
	private RectTransform rbar2;
	private RectTransform rbar3;

	private Text tx1;
	private Text tx2;
	private Text tx3;
	private Text tx4;
	private Text tx5;

	public static CommandTable2 Create(){
		GameObject g = AC.spritefactory.CreateGameObject(null);
		CommandTable2 ct = g.AddComponent<CommandTable2>();
		ct.Initialize();
		return ct;
	}

	private void Initialize(){
		
		{
			AC.spritefactory.CreateImage(TextureList.STATUSWINDOW, gameObject);

			rbar1 = AC.spritefactory.CreateImage(TextureList.STATUSBAR1, null).GetComponent<RectTransform>();
			rbar1.SetParent(transform);
			// A pivot x of 0 anchors each bar at its left end, so scaling x shrinks the bar toward
			// the left.
			rbar1.pivot = new Vector2( 0,0.5f);
			rbar1.anchoredPosition = new Vector2( -48, 81);
			
			rbar2 = AC.spritefactory.CreateImage(TextureList.STATUSBAR2, null).GetComponent<RectTransform>();
			rbar2.SetParent(transform);
			rbar2.pivot = new Vector2( 0,0.5f);
			rbar2.anchoredPosition = new Vector2( -48, 49);
			
			rbar3 = AC.spritefactory.CreateImage(TextureList.STATUSBAR3, null).GetComponent<RectTransform>();
			rbar3.SetParent(transform);
			rbar3.pivot = new Vector2( 0,0.5f);
			rbar3.anchoredPosition = new Vector2( -48, 16);
				

			// tx1 and tx5 form the heart row as the value and '/max'. tx2 sits to their right, and
			// tx3 and tx4 sit one row below.
			tx1 = AC.spritefactory.CreateCanvasText(new Vector2(130,30), string.Empty, 16, Color.black).GetComponent<Text>();
			tx1.alignment = TextAnchor.LowerRight;
			tx1.transform.SetParent(transform);
			tx1.transform.localPosition = new Vector2(-92, -64);

			tx5 = AC.spritefactory.CreateCanvasText(new Vector2(130,30), string.Empty, 16, Color.black).GetComponent<Text>();
			tx5.alignment = TextAnchor.LowerRight;
			tx5.transform.SetParent(transform);
			tx5.transform.localPosition = new Vector2(-49, -64);

			tx2 = AC.spritefactory.CreateCanvasText(new Vector2(130,30), string.Empty, 16, Color.black).GetComponent<Text>();
			tx2.alignment = TextAnchor.LowerRight;
			tx2.transform.SetParent(transform);
			tx2.transform.localPosition = new Vector2(32, -64);
			
			tx3 = AC.spritefactory.CreateCanvasText(new Vector2(130,30), string.Empty, 16, Color.black).GetComponent<Text>();
			tx3.alignment = TextAnchor.LowerRight;
			tx3.transform.SetParent(transform);
			tx3.transform.localPosition = new Vector2( -80, -112);
			
			tx4 = AC.spritefactory.CreateCanvasText(new Vector2(130,30), string.Empty, 16, Color.black).GetComponent<Text>();
			tx4.alignment = TextAnchor.LowerRight;
			tx4.transform.SetParent(transform);




			tx4.transform.localPosition = new Vector2(32, -112);







		}
		
		onClick.AddListener( clicker);
		
		// Drawing once here fills the texts before the first Update.
		UpdateScreen();
		
	}
	

	public void SetHeart( SkillID id){
		float damage;

		// Only the three heart skills map to a number (100, 10 and 1); any other id draws nothing.
		if( id == SkillID.HEART1){
			damage = 100;
		}
		else if( id == SkillID.HEART2){
			damage = 10;
		}
		else if( id == SkillID.HEART3){
			damage = 1;
		}
		else{
			return;
		}
		
		
		Behavior.Behavior.Add(gameObject, UNITBEHAVIOR.DRAWNUMBER, null, damage, 24, Color.white);
	}
	private void clicker(){


		AC.gamecaffe.OpenCustomerInfoWindow();

		
		
	}

	private void Update(){
		UpdateScreen();
		float percent = AC.House.hp / AC.House.mhp;
		// The component check keeps one ColorTrans at a time instead of adding a new one each
		// frame while hp stays under 30%.
		if( percent < 0.3f && GetComponent<Behavior.ColorTrans>() == null){
			Behavior.Behavior.Add(gameObject, UNITBEHAVIOR.COLORTRANS, null, Color.red, Color.white, 0.3f);	
		}

		
	}
	
	public void Damage( float ratio = 1){

		MusicMaster.musicmaster.RandomDamage();
		
		// The shake size scales with ratio over 0.2 seconds: the default 1 gives 10 units and 0.5
		// gives 5.
		float pow = 10 * ratio;
		iTween.ShakePosition( gameObject, new Vector3(pow,pow,0), 0.2f);
	}

	private void UpdateScreen(){

		// Each bar's x scale is the current-to-max ratio, so hp 30 of 100 gives 0.3.
		rbar1.localScale = new Vector2 ( AC.House.hp / AC.House.mhp, 1);
		rbar2.localScale = new Vector2 ( AC.House.sp / AC.House.msp, 1);
		rbar3.localScale = new Vector2 ( AC.House.tp / AC.House.mtp, 1);

		// The heart points shown are those gained since bHeartP. While they are below the stage's
		// maxPoint, both parts turn red.
		int heart = AC.House.heartP - AC.House.bHeartP;
		int max = (int) AC.stagemanager.Get(AC.House.stage).maxPoint;

		tx1.text = heart.ToString();
		tx5.text = "/" + max.ToString();

		if( heart  < max){
			tx1.color = Color.red;
			tx5.color = Color.red;
		}
		else{
			tx1.color = Color.black;
			tx5.color = Color.black;
		}

		tx2.text = AC.House.coffeecount.ToString();

		// The coffee count turns red at 4 or fewer, while pan and cake turn red only at zero.
		if( AC.House.coffeecount <= 4){
			tx2.color = Color.red;
		}
		else{
			tx2.color = Color.black;
		}

		tx3.text = AC.House.pancount.ToString();

		if( AC .House.pancount == 0){
			tx3.color = Color.red;
		}
		else{
			tx3.color = Color.black;
		}
	
		tx4.text = AC.House.cakecount.ToString();

		if( AC .House.cakecount == 0){
			tx4.color = Color.red;
		}
		else{
			tx4.color = Color.black;
		}

	}


	/// <summary>
	/// Shows a skill's 48x48 icon with its cost from skill.data and spends heart points when
	/// clicked.
	/// </summary>
	private class ItemButton : Button{

		private Skill skill;





		public static ItemButton Create( Skill skill){

			GameObject g = AC.spritefactory.CreateGameObject(null);
			ItemButton ib = g.AddComponent<ItemButton>();
			ib.Initialize(skill);
			return ib;
		}

		private void Initialize( Skill skill){
			this.skill = skill;

			image = AC.spritefactory.CreateImage(skill.TextureList, new Vector2(48, 48), gameObject).GetComponent<Image>();

			GameObject g = AC.spritefactory.CreateCanvasText(new Vector2(48,48), ((int) skill.data).ToString(), 18, Color.black);
			g.GetComponent<Text>().alignment = TextAnchor.LowerRight;
			g.transform.SetParent( transform);
			g.transform.localPosition = Vector3.zero;

			onClick.AddListener( push);
		}

		public void CheckUpdate(){
			// The button is disabled while the heart points are below the cost.
			if( AC.House.heartP < skill.data){
				enabled = false;
			}
			else{
				enabled = true;
			}
		}

		private void push(){
			RunSkill();
		}

		private void RunSkill(){


			switch(skill.type){
			case SkillTypes.HEAL_HP:

				// Each heal adds 40% of the maximum, so mhp 200 adds 80. Other skill types change
				// nothing here but still cost points below.
				AC.House.hp = AC.House.hp + AC.House.mhp*0.4f;
				break;
			case SkillTypes.HEAL_SP:
	
				AC.House.sp = AC.House.sp + AC.House.msp*0.4f;
				break;
			}

			// The cost is deducted after the switch for any skill type.
			AC.House.heartP -= (int) skill.data;



		}

	}


}
