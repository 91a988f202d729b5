/*
 * Builds a pre-start dialog in which the player spends a shared heart-point budget,
 * AC.House.heartP, on coffee, cake and pan quantities stored on AC.House. Create resets the
 * quantities before BuildInner lays out the captions, a start label, a cancel label, seven number
 * texts and six UP/DOWN buttons. Each UP/DOWN press changes one quantity and heartP in opposite
 * directions. It then calls UpdateText and re-runs each button's enable predicate, so what the
 * player can afford is rechecked at once. Cancel resets heartP from AC.House.roulet and clears
 * caller before closing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class InfoMessage2 : InfoMessage{

	/// <summary>
	/// Hides the base Create and resets the carried quantities before the dialog is built, so each
	/// opening starts from 10 coffee, 0 cake and 0 pan.
	/// </summary>
	public new static InfoMessage Create(UnityAction call = null)
	{
		var o = AC.spritefactory.CreateGameObject(null);
		AC.House.coffeecount = 10;
		AC.House.cakecount = 0;
		AC.House.pancount = 0;
		var ret = o.AddComponent<InfoMessage2>();
		ret.Initialize(MessageType.ERROR,"開始しますか？","もっていくコーヒー豆などの数量を設定してください。",call);
		return ret;
	}
	protected override TextureList windowtexture{
		get{
			return TextureList.INFO2;
		}
	}
	/// <summary>
	/// Indexes into textlist, where MAX is the slot count (7). The declaration order differs from
	/// the screen order, because the CAKE rows are placed above the PAN rows.
	/// </summary>
	private enum TxList{
		HEART,
		COFFEE,
		COFFEE2,
		PAN,
		PAN2,
		CAKE,
		CAKE2,
		MAX,
	}
	protected override void BuildInner(string caption, string explain, MessageType tp)
	{
		// Coffee is kept at 10 or more. The coffee DOWN button is only enabled above 10 and steps
		// by 5, so from 10 the presses cannot take it below this floor.
		if(AC.House.coffeecount < 10)
		{
			AC.House.coffeecount = 10;
		}

		var t1 = AC.spritefactory.CreateCanvasText(new Vector2(448,64),caption,64,new Color32(208,165,163,255)).GetComponent<Text>();
		t1.rectTransform.parent = infobase.transform;
		t1.rectTransform.anchoredPosition = new Vector2(54,232);
		t1.fontStyle = FontStyle.Bold;
		t1.gameObject.AddComponent<Outline>().effectColor = new Color32(236,236,236,255);
		t1.alignment = TextAnchor.LowerLeft;

		var t2 = AC.spritefactory.CreateCanvasText(new Vector2(448,128),explain,16,new Color32(56,45,44,255)).GetComponent<Text>();
		t2.rectTransform.parent = infobase.transform;
		t2.rectTransform.anchoredPosition = new Vector2(64,128);
		t2.alignment = TextAnchor.UpperLeft;

		var t3 = AC.spritefactory.CreateCanvasText(new Vector2(448,64),"開始！",64,new Color32(208,165,163,255)).GetComponent<Text>();
		t3.rectTransform.parent = infobase.transform;
		t3.rectTransform.anchoredPosition = new Vector2(60,-262);
		t3.fontStyle = FontStyle.Bold;
		t3.gameObject.AddComponent<Outline>().effectColor = new Color32(236,236,236,255);
		t3.alignment = TextAnchor.LowerLeft;
		// Start only closes the dialog and leaves caller set.
		t3.gameObject.AddComponent<Button>().onClick.AddListener(()=>Remover());

		var t4 = AC.spritefactory.CreateCanvasText(new Vector2(448,64),"やめる",64,new Color32(208,165,163,255)).GetComponent<Text>();
		t4.rectTransform.parent = infobase.transform;
		t4.rectTransform.anchoredPosition = new Vector2(384,-262);
		t4.fontStyle = FontStyle.Bold;
		t4.gameObject.AddComponent<Outline>().effectColor = new Color32(236,236,236,255);
		t4.alignment = TextAnchor.LowerLeft;
		// Cancel nulls caller so Remover runs with no caller. It also sets heartP to the integer
		// part of roulet, which discards whatever the presses spent or refunded.
		t4.gameObject.AddComponent<Button>().onClick.AddListener(()=>{caller=null;
			AC.House.heartP = (int)AC.House.roulet;
			Remover();});

		textlist = new Text[(int)TxList.MAX];
		textlist[(int)TxList.HEART] = CreateText(32,new Vector2(-72,44));
		textlist[(int)TxList.COFFEE] = CreateText(24,new Vector2(-128,20));
		textlist[(int)TxList.COFFEE2] = CreateText(20,new Vector2(-66,-9));
		textlist[(int)TxList.CAKE] = CreateText(24,new Vector2(-128,-44));
		textlist[(int)TxList.CAKE2] = CreateText(20,new Vector2(-66,-73));
		textlist[(int)TxList.PAN] = CreateText(24,new Vector2(-128,-108));
		textlist[(int)TxList.PAN2] = CreateText(20,new Vector2(-66,-137));

		// Indices 0-1 adjust coffee, 2-3 cake and 4-5 pan, and each button sits 32 units below the
		// previous one at x 144. Example: with heartP 100, pressing coffee UP gives heartP 90 and
		// coffee 15, and DOWN then refunds 10 and returns coffee to 10.
		buttons = new UP[6];
		buttons[0] = UP.Create<UP>(()=>{AC.House.heartP -= coffeeheartP;
		AC.House.coffeecount+=5;
		UpdateText();
		// Every press re-evaluates all six predicates, because spending or refunding heartP can
		// enable or disable buttons in other rows. Null entries are skipped.
		foreach(var p in buttons)
		{
			if(p != null)
			{
				p.UpdateStatus();
			}
		}},()=>{return AC.House.heartP >= coffeeheartP;});

		buttons[0].transform.SetParent(infobase.transform);
		buttons[0].transform.localPosition = new Vector2(144,-8);

		buttons[1] = UP.Create<DOWN>(()=>{AC.House.coffeecount-=5;
			AC.House.heartP += coffeeheartP;
			UpdateText();
			foreach(var p in buttons)
			{
				if(p != null)
				{
					p.UpdateStatus();
				}
			}},()=>{return AC.House.coffeecount > 10;});
		buttons[1].transform.SetParent(infobase.transform);
		buttons[1].transform.localPosition = new Vector2(144,-40);

		buttons[2] = UP.Create<UP>(()=>{AC.House.heartP -= cakeheartP;
			AC.House.cakecount++;
			UpdateText();
			foreach(var p in buttons)
			{
				if(p != null)
				{
					p.UpdateStatus();
				}
			}},()=>{return AC.House.isCake && AC.House.heartP >= cakeheartP;});
		buttons[2].transform.SetParent(infobase.transform);
		buttons[2].transform.localPosition = new Vector2(144,-72);

		buttons[3] = UP.Create<DOWN>(()=>{AC.House.cakecount--;
			AC.House.heartP += cakeheartP;
			UpdateText();
			foreach(var p in buttons)
			{
				if(p != null)
				{
					p.UpdateStatus();
				}
			}},()=>{return AC.House.isCake && AC.House.cakecount >0;});
		buttons[3].transform.SetParent(infobase.transform);
		buttons[3].transform.localPosition = new Vector2(144,-104);

		buttons[4] = UP.Create<UP>(()=>{AC.House.heartP -= panheartP;
			AC.House.pancount++;
			UpdateText();
			foreach(var p in buttons)
			{
				if(p != null)
				{
					p.UpdateStatus();
				}
			}},()=>{return AC.House.isPan && AC.House.heartP >= panheartP;});
		buttons[4].transform.SetParent(infobase.transform);
		buttons[4].transform.localPosition = new Vector2(144,-136);

		buttons[5] = UP.Create<DOWN>(()=>{AC.House.pancount--;
			AC.House.heartP += panheartP;
			UpdateText();
			foreach(var p in buttons)
			{
				if(p != null)
				{
					p.UpdateStatus();
				}
			}},()=>{return AC.House.isPan && AC.House.pancount >0;});
		buttons[5].transform.SetParent(infobase.transform);
		buttons[5].transform.localPosition = new Vector2(144,-168);

		// Sets the initial enable states. FindObjectsOfType<UP> also returns the DOWN instances,
		// since DOWN derives from UP.
		foreach(var o in UP.FindObjectsOfType<UP>())
		{
			o.UpdateStatus();
		}
		UpdateText();
	}

	/// <summary>
	/// Makes an empty, black, right-aligned text 130 wide, placed relative to this dialog's own
	/// transform. UpdateText fills it in.
	/// </summary>
	protected Text CreateText(int fontsize,Vector2 pos)
	{
		var o = AC.spritefactory.CreateCanvasText(new Vector2(130,64),string.Empty,fontsize,Color.black);
		var ret = o.GetComponent<Text>();
		ret.alignment = TextAnchor.LowerRight;
		o.transform.SetParent(this.transform);
		o.transform.localPosition = pos;
		return ret;
	}

	/// <summary>
	/// Left empty so this step adds no listeners, because start and cancel are wired directly in
	/// BuildInner.
	/// </summary>
	protected override void SetButtonsListener ()
	{
	}

	protected void UpdateText()
	{
		// The pan and cake rows show -- for both quantity and cost while isPan or isCake is false.
		textlist[(int)TxList.HEART].text = AC.House.heartP.ToString();
		textlist[(int)TxList.COFFEE].text = AC.House.coffeecount.ToString();
		textlist[(int)TxList.COFFEE2].text = coffeeheartP.ToString();
		textlist[(int)TxList.PAN].text = AC.House.isPan?AC.House.pancount.ToString():"--";
		textlist[(int)TxList.PAN2].text = AC.House.isPan?panheartP.ToString():"--";
		textlist[(int)TxList.CAKE].text = AC.House.isCake?AC.House.cakecount.ToString():"--";
		textlist[(int)TxList.CAKE2].text = AC.House.isCake?cakeheartP.ToString():"--";
	}


	private Text[] textlist;

	private UP[] buttons;

	/// <summary>
	/// Cost in heart points of one coffee step of 5. Pan costs 120 per unit and cake costs 60 per
	/// unit.
	/// </summary>
	protected int coffeeheartP{
		get{
			return 10;
		}
	}

	protected int panheartP{
		get{
			return 120;
		}
	}

	protected int cakeheartP{
		get{
			return 60;
		}
	}

	/// <summary>
	/// A Button whose interactivity follows a predicate: UpdateStatus sets the component's enabled
	/// flag from updatefunc.
	/// </summary>
	protected class UP:Button{
		public delegate bool UpdateCallback();

		UpdateCallback updatefunc;
		/// <summary>
		/// Generic over T so that DOWN reuses the same construction and changes only its texture,
		/// through its override.
		/// </summary>
		public static UP Create<T>(UnityAction pushfunc,UpdateCallback updatefunc) where T:UP
		{
			var o = AC.spritefactory.CreateGameObject(null);
			var ret = o.AddComponent<T>();
			ret.Initialize(pushfunc,updatefunc);
			return ret;
		}

		protected virtual TextureList texture{
			get{
				return TextureList.UP;
			}
		}

		protected void Initialize(UnityAction pushfunc, UpdateCallback updatefunc)
		{
			this.updatefunc = updatefunc;
			AC.spritefactory.CreateImage(texture,this.gameObject);
			// Assigns the created Image as the Selectable's image, so the button's visual states
			// apply to it.
			image = this.gameObject.GetComponent<Image>();
			this.onClick.AddListener(pushfunc);
		}
		public void UpdateStatus()
		{
			// When the predicate returns false, the Button component is disabled and stops
			// responding to clicks.
			enabled = updatefunc();
		}
	}

	protected class DOWN:UP{
		protected override TextureList texture{
			get{
				return TextureList.DOWN;
			}
		}
	}

}
