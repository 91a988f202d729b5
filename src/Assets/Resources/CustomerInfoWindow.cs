/*
 * Builds a small info panel for one customer with a hit-point bar, a red anger-timer bar, the
 * customer's name and a row of icons for its result list. Create builds the parts once, and
 * UpdateStatus rebuilds the bars and icons each time it is called.
 */
using data;
using UnityEngine;
using UnityEngine.UI;

public class CustomerInfoWindow : MonoBehaviour{
	public static CustomerInfoWindow Create(Customer c){
		GameObject g = AC.spritefactory.CreateGameObject(null);
		CustomerInfoWindow ciw = g.AddComponent<CustomerInfoWindow>();
		ciw.Initialize(c);
		return ciw;
	}

	Customer customer;
	GameObject bar,bar2,folder;
	private float barp;

	void Initialize(Customer customer){
		this.customer = customer;
		AC.spritefactory.CreateImage(TextureList.CUSTOMERWINDOW,gameObject);

		bar = AC.spritefactory.CreateImage(TextureList.CUSTOMERBAR,null);
		bar.transform.SetParent(transform);
		// A pivot x of 0 makes the x scale grow from the bar's left edge; both bars start at width
		// 0.
		bar.GetComponent<RectTransform>().pivot = new Vector2(0,0.5f);
		bar.transform.localPosition = new Vector3(-32,4);
		bar.transform.localScale = new Vector3(0,1);

		bar2 = AC.spritefactory.CreateImage(TextureList.CUSTOMERBAR,null);
		bar2.GetComponent<Image>().color = Color.red;
		bar2.transform.SetParent(transform);
		bar2.GetComponent<RectTransform>().pivot = new Vector2(0,0.5f);
		bar2.transform.localPosition = new Vector3(-32,12);
		bar2.transform.localScale = new Vector3(0,1);


		GameObject g2 = AC.spritefactory.CreateCanvasText(new Vector2(120, 64), customer.chrname,12,Color.white);
		g2.transform.SetParent(transform);
		g2.GetComponent<Text>().alignment = TextAnchor.UpperLeft;
		g2.AddComponent<Outline>().effectColor = Color.black;
		g2.transform.localPosition = new Vector3(16,2);


		folder = AC.spritefactory.CreateGameObject(null);
		folder.transform.SetParent(transform);
		folder.transform.localPosition = new Vector2(-24,0);

		UpdateStatus();
	}

	private string randomName{
		get{
			string[] list = new string[]{"つのだ☆ひろ","漫☆画太郎","麻原彰交"};
			return list[Random.Range(0,list.Length)];
		}
	}
	public void UpdateStatus(){
		// Walks backwards because unparenting a child shifts the indices of the children after it.
		for(int i = folder.transform.childCount - 1; i >= 0;i--){
			Transform t = folder.transform.GetChild(i);
			t.SetParent(null);
			AC.spritefactory.DestroyObject(t.gameObject,0);
		}



		// Bar width is the share of hit points lost: full hp gives 0 and no hp gives 1.
		barp = customer.hp/customer.mhp;
		bar.transform.localScale = new Vector3(1-barp,1);
		// Reads angercount as a deadline in Time.time and angercountcur as its span. A span of 10
		// with 4 s left gives 1-0.4 = 0.6, and a passed deadline fills the bar.
		float f = 1-Mathf.Clamp01((customer.angercount - Time.time)/customer.angercountcur);
		bar2.transform.localScale = new Vector3(f,1);

		Vector3 p = new Vector3();
		p = new Vector3(-24,-18);
		// Each result takes a 24 px slot running rightwards from (-24,-18). Its type icon, the
		// user's unit and the result image share that spot, and later ones draw on top.
		foreach(Customer.Result r in customer.resultlist){
			GameObject icon = AC.spritefactory.CreateImage(r.type.toTextureList(),new Vector2(24,24),null);
			icon.transform.SetParent(folder.transform);
			icon.transform.localPosition = p;

			if(r.user != ChrID.EMPTY){
				Unit2 u = Unit2.Create(r.user);
				u.transform.SetParent(folder.transform);
				u.transform.localScale = new Vector3(0.06f,0.06f);
				u.transform.localPosition = p;
			}

			if(r.res != TextureList.NONE){
				GameObject g2 = AC.spritefactory.CreateImage(r.res,new Vector2(24,24),null);
				g2.transform.SetParent(folder.transform);
				g2.transform.localPosition = p;
			}
			p.x += 24;
		}
	}
}
