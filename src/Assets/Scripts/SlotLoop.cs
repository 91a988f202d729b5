/*
 * Runs a three-reel slot in which Initialize picks each reel's stopping symbol up front, with a
 * bias toward matches, and builds three SlotParts reels. Run sets each reel's wrap range. Each
 * click on the SlotLoop stops the leftmost reel not yet clicked, and each reel calls DoneCheck as
 * it stops. Once all three have stopped, the callback receives their symbols from left to right
 * and the slot is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class SlotLoop : Button {

	public enum ListType{
		EASY1,
		GAME1,
	}
	public delegate void ResultCallback(TextureList[] tl);
	SlotParts[] splist;

	ResultCallback rc;
	public static SlotLoop Create(ListType lt,ResultCallback rc)
	{
		var o = AC.spritefactory.CreateGameObject(null);
		var ret = o.AddComponent<SlotLoop>();
		ret.Initialize(lt,rc);
		return ret;
	}

	public void Initialize(ListType lt, ResultCallback rc)
	{
		AC.spritefactory.CreateImage(TextureList.BASE,new Vector2(576,192),this.gameObject);
		this.rc = rc;

		splist = new SlotParts[3];

		var sl = GetTypeList(lt);
		var count = sl.Length;

		int[] indexes = new int[3];
		indexes[0] = Random.Range(0,count);
		indexes[1]	= Random.Range(0,count);
		indexes[2]	= Random.Range(0,count);

		// Half the time reel 1 copies reel 0, and in a fifth of those cases reel 2 copies it too.
		// So at least 10% of spins are forced triples, on top of matches that happen by chance.
		if(Random.value <0.5f)
		{
			indexes[1]	= indexes[0];
			if(Random.value < 0.2f)
			{
				indexes[2]	= indexes[0];
			}
		}



		for(int i=0;i<3;i++)
		{
			var sp = SlotParts.Create(lt,DoneCheck,indexes[i]);
			sp.transform.SetParent(transform);
			// The reels sit at x -192, 0 and 192.
			sp.transform.localPosition = new Vector2(i*192-192,0);
			sp.name = i.ToString();
			splist[i] = sp;
		}

		this.onClick.AddListener(click);
	}

	public void Run()
	{
		foreach(var p in splist)
		{
			p.Run();
		}
	}
	void click()
	{
		foreach(var p in splist)
		{
			if(!p.isClicked)
			{
				p.Click();
				// Only one reel stops per click, and clicks after all three reels have been
				// clicked do nothing.
				break;
			}
		}
	}


	void DoneCheck()
	{
		if(splist[0].isStoped && splist[1].isStoped && splist[2].isStoped)
		{
			rc(new TextureList[]{splist[0].result,splist[1].result,splist[2].result});
			AC.spritefactory.DestroyObject(gameObject,0f);
		}
	}

	protected static TextureList[] GetTypeList(ListType l)
	{
		TextureList[] ret = null;
		switch (l) {
		case ListType.EASY1:
			// TM02 appears twice in this list, so it is drawn with probability 2/5. GAME1 likewise
			// holds DEATH twice, giving it a probability of 2/7.
			ret = new TextureList[]{
				TextureList.TM02,
				TextureList.TM05,
				TextureList.TM08,
				TextureList.DEATH,
				TextureList.TM02
			};
			break;
		case ListType.GAME1:
			ret = new TextureList[]{
				TextureList.DEATH,
				TextureList.ICON_COFFEE,
				TextureList.ICON_CARRY,
				TextureList.ICON_CASHER,
				TextureList.ICON_MOVE,
				TextureList.ICON_MENU,
				TextureList.DEATH
			};
			break;
		}
		return ret;
	}



	public class SlotParts:MonoBehaviour{
		public static SlotParts Create(ListType lt,UnityAction action,int index)
		{
			var o = AC.spritefactory.CreateGameObject(null);
			var ret = o.AddComponent<SlotParts>();
			ret.Initialize(lt,action,index);
			return ret;
		}

		UnityAction action;
		GameObject child;
		public TextureList result{get;private set;}
		public int resultindex;
		void Initialize(ListType lt,UnityAction action, int resultindex)
		{
			this.resultindex = resultindex;

			result = GetTypeList(lt)[resultindex];

			// The 128x128 mask shows one cell of the vertical strip of symbol images built below
			// it.
			AC.spritefactory.CreateMask(new Vector2(128,128),this.gameObject);
			child = AC.spritefactory.CreateGameObject(null);
			child.transform.SetParent(transform);

			child.AddComponent<VerticalLayoutGroup>();
			foreach(var p in GetTypeList(lt))
			{
				var o = AC.spritefactory.CreateImage(p,new Vector2(128,128));
				o.transform.SetParent(child.transform);
				o.GetComponent<RectTransform>().pivot=new Vector2(0.5f,0);
				o.name = p.ToString();
			}

			var childsize = new Vector2(128,128*child.transform.childCount);
			child.GetComponent<RectTransform>().sizeDelta = childsize;
			child.GetComponent<RectTransform>().pivot=new Vector2(0.5f,0);
			child.transform.localPosition=new Vector3(0,-128);
			this.action = action;
			isClicked = false;
			isStoped = false;
		}

		public bool isClicked{get;private set;}
		public bool isStoped{get;private set;}

		protected Vector2 spos,epos,cpos;

		protected int indexout;
		protected float add = 0.1f;
		void Update()
		{
			if(isStoped)
			{
				return;
			}
			// Scrolls the strip down by add*1000 units per second of unscaled time, so it keeps
			// moving when Time.timeScale is 0. add ramps up to 1 before the click and down to 0.1
			// after it.
			cpos.y -= Time.unscaledDeltaTime*add*1000f;

			// The stop target brings the chosen cell into view. Example with 5 symbols and
			// resultindex 2: Click sets indexout to 7, and the target of -832 lies below epos at
			// -640. So the strip first wraps, indexout drops to 2, and the reel then stops at
			// -192.
			if(isClicked && cpos.y <= -indexout*128+64)
			{
				cpos.y = -indexout*128+64;
				isStoped = true;
				action();
			}else if(cpos.y < epos.y)
			{
				if(isClicked)
				{
					indexout -= child.transform.childCount;
				}
				cpos = spos;
			}
			child.transform.localPosition = cpos;
			if(!isClicked)
			{
				add = Mathf.Clamp(add+Time.unscaledDeltaTime,0.1f,1.0f);
			}else
			{
				add = Mathf.Clamp(add-Time.unscaledDeltaTime,0.1f,1.0f);
			}


		}

		public void Run()
		{
			// Before Run, spos and epos stay at zero. Run makes the strip restart at -128 once it
			// passes below -128 times the symbol count.
			spos = new Vector2(0,-128);
			epos = new Vector2(0,-child.transform.childCount*(128));
		}

		public void Click()
		{
			isClicked = true;
			indexout = child.transform.childCount+resultindex;
		}
	}
}
