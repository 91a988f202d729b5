/*
 * Shows text in a window one character at a time. Create sizes a window image from a WindowInfo,
 * and Add queues lines into a buffer. The Draw coroutine places a separate text object for each
 * character at an advancing cursor, waiting speed seconds per step. Clear resets the buffer, the
 * cursor and the child objects.
 */
using System;


using System.Collections;

using UnityEngine;

using UnityEngine.UI;

using System.Text;






public class AdvMsg :MonoBehaviour{

	
	
	Vector2 startpos;
	Vector2 curpos;
	
	StringBuilder sb;
	
	float speed = 0.05f;
	int fontsize = 32;
	


	public static AdvMsg Create(WindowInfo info){
		GameObject g = SpriteFactory.instance.CreateImage(TextureList.WINDOW);
		AdvMsg adv = g.AddComponent<AdvMsg>();
		
		adv .transform.AsRect().sizeDelta = info.windowsize;
		
		adv.Initialize (info);
		return adv;
		
	}
	

	void Initialize(WindowInfo info){
		sb = new StringBuilder();
		
		// This is the top-left text corner measured from the window centre: a 400x200 window with
		// padding (10,10) gives (-200,-100)+(10,10)=(-190,-90), and flipping y gives (-190,90).
		startpos = -info.windowsize /2 + info.padding;
		startpos.y *=-1;
		
		curpos = startpos;
		

	}
	public void Add(string msg){
		sb.Append(msg);
		sb.Append('\n');
		
	}
	
	public IEnumerator Draw(){
		for(int ip = 0; ip < sb.Length; ){
			string tmp = Convert.ToString(sb[ip++]);
			
			if(tmp.Equals("\n")){
				curpos.x = startpos.x;
				curpos.y -= fontsize + 2;

			}else{
				GameObject g = SpriteFactory.instance.CreateCanvasText(new Rect(0, 0, fontsize + 2, fontsize + 2));
				Text t = g.GetComponent<Text>();
				t.fontSize = fontsize;
				t.fontSize = fontsize;
				
				t.text = tmp;
				t.gameObject.transform.parent = this.transform;
				
				g.transform.AsRect().anchoredPosition = curpos;
				
				curpos.x+=fontsize;
			}
			
			
			
			yield return new WaitForSeconds(speed);
		
		}
	}
	
	public void Clear(){
		sb.Length = 0;
		curpos = startpos;
		for(int ip = 0; ip < transform.childCount; ip++){
			SpriteFactory.instance.DestroyObject(transform.GetChild(ip).gameObject);
		}
	}
	
}
