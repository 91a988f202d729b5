/*
 * A scrolling log strip. Create builds the window image and a scroll view, and Add appends one
 * text line, 18 pixels high, for each message.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogWindow : MonoBehaviour {

	private GameObject child;

	public static LogWindow Create(){

		GameObject g = AC.spritefactory.CreateGameObject ();
		LogWindow lw = g.AddComponent<LogWindow> ();
		lw.Initialize ();
		return lw;
	}

	private void Initialize(){
		AC.spritefactory.CreateImage(TextureList.LOGWINDOW, gameObject);
		child = AC.spritefactory.CreateGameObject ();
		child.AddComponent<RectTransform>();
		ScrollRect sr = AC.spritefactory.CreateScrollRect (new Vector2(1280f, 128f), child.GetComponent<RectTransform>(), false, true);
		sr.transform.SetParent (transform);
		sr.transform.localPosition = new Vector2 (0f, 16f);
		sr.GetComponent<ScrollRect> ().elasticity = 0f;
		child.transform.SetParent (sr.transform);
		child.AddComponent<VerticalLayoutGroup> ();
	}

	public void Add(string message, Color color=new Color()){

		//初期化されていなかったら白色にする
		if (color.Equals (new Color (0f, 0f, 0f, 0f))) {
			color = Color.white;
		}

		GameObject text = AC.spritefactory.CreateCanvasText (new Vector2 (1200f, 18f), message, 16, color);
		text.GetComponent<Text> ().alignment = TextAnchor.MiddleLeft;
		text.transform.SetParent (child.transform);

		// The content's height grows by 18 per line, and its y is moved to the same value; for
		// example, 5 lines give height 90 and y 90.
		child.GetComponent<RectTransform> ().sizeDelta = new Vector2 (1200f, child.transform.childCount * 18);
		child.transform.localPosition = new Vector2(child.transform.localPosition.x, child.transform.childCount * 18);
	}
}
