/*
 * Builds one message row as a GameObject: a 1000x100 mask with its graphic hidden, up to two
 * portrait images at x -432 and 432, and bold white 32-point text in a 720x80 box at the centre.
 * Create returns the GameObject rather than the component, ready for AdvFrame.Append.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdvLine : MonoBehaviour {


	public static GameObject Create( TextureList t1, TextureList t2, string message){
		GameObject g = AC.spritefactory.CreateGameObject(null);
		AdvLine al = g.AddComponent<AdvLine>();
		al.Initialize( t1, t2, message);
		return g;
	}


	private void Initialize ( TextureList t1, TextureList t2, string message){

		
		// 枠
		Mask mask = AC.spritefactory.CreateMask( new Vector2(1000,100), gameObject);
		mask.showMaskGraphic = false;
		
		// TextureList.NONE leaves that side empty.
		if( t1 != TextureList.NONE){
			GameObject g = AC.spritefactory.CreateImage( t1, null);
			g.transform.SetParent ( transform);
			g.transform.localPosition = new Vector2(-432 , 0);
		}

		if( t2 != TextureList.NONE){
			GameObject g = AC.spritefactory.CreateImage( t2, null);
			g.transform.SetParent ( transform);
			g.transform.localPosition = new Vector2( 432, 0);
		}

		{
			GameObject g = AC.spritefactory.CreateCanvasText(new Vector2(720,80),message, 32, Color.white);
			g.GetComponent<Text>().fontStyle = FontStyle.Bold;
			g.transform.SetParent (transform);
			g.transform.localPosition = Vector2.zero;
		}

	}
	
}
