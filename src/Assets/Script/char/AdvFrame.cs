/*
 * Builds a scrolling message log from a background image and a 1024x620 scroll view whose content
 * object stacks appended rows with a VerticalLayoutGroup. Use Create so that Initialize runs
 * before Append touches child.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdvFrame : MonoBehaviour{

	
	protected GameObject child;

	public static AdvFrame Create(GameObject g){
		AdvFrame af = g.AddComponent<AdvFrame>();
		af.Initialize();
		return af;
	}

	private void Initialize (){

		
		// bg
		AC.spritefactory.CreateImage( TextureList.ADV, gameObject);
		
		// 子
		child = AC.spritefactory.CreateGameObject( null);
		child.AddComponent<VerticalLayoutGroup>();
		child.name = "child";

		// ここでは1024 で固定しとこう
		var scrollrect = AC.spritefactory.CreateScrollRect(new Vector2(1024,   620),child.GetComponent<RectTransform>());
		scrollrect.transform.SetParent( transform);
		scrollrect.transform.localPosition = new Vector2( 4,10);
		// Zero elasticity stops the content from bouncing past its edges.
		scrollrect.GetComponent<ScrollRect>().elasticity = 0;
		
		child.transform.SetParent( scrollrect.transform);
		child.transform.localPosition = Vector2.zero;
	}

	public void Append(GameObject g){
		// Content height grows by each row's height, so 200 plus a 100-high row gives 300. The
		// content's y is then set to that height.
		Vector2 rect = new Vector2(1024, child.GetComponent<RectTransform>().sizeDelta.y + g.GetComponent<RectTransform>().sizeDelta.y);
		child.GetComponent<RectTransform>().sizeDelta = rect;
		g.transform.SetParent( child.transform);
		child.transform.localPosition = new Vector2(child.transform.localPosition.x,rect.y);
	}


}
