/*
 * Plays a scripted dialogue as a coroutine: it slides in from the right, runs each command from a
 * text resource, then slides out to the left. Each command is a dictionary key naming a coroutine
 * method on this component, started by name with its value as the argument. L appends a line to
 * the AdvFrame on the same object and waits for input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AdvScript : MonoBehaviour {


	private AdvMsg advmsg;
	
	
	protected AdvFrame frame{
		get{
			return GetComponent<AdvFrame>();
		}
	}

	public static AdvScript Create( GameObject g){

		return g.AddComponent<AdvScript>();
	
	}

	public static bool isExist( string scriptname){

		TextAsset ta = Resources.Load(scriptname) as TextAsset;		
		if( ta != null){
			return true;
		}
		return false;
	}


	public IEnumerator Run(string scriptname){

		{

			bool isDone=  false;
			// 右から出てくる
			Behavior.Behavior.CreateComponent<Behavior.RightIn>(gameObject, ()=>{ isDone = true;} );
			while( isDone == false){
				yield return null;
			}
		}

	
		
		TextAsset ta = Resources.Load(scriptname) as TextAsset;		
		if( ta != null){

			var script = LoadTextData.Parse( ta.text);
			int ip = 0;
			while( ip< script.Count){
				// Each entry runs key by key, and each yield waits for that command's coroutine to
				// finish before the next command starts.
				IDictionary dic = (IDictionary) script[ip++];
				
				foreach( string key in dic.Keys){
					
					yield return StartCoroutine( key, dic[key]);
					
				}
			}


		}
			
			
	
		{
			bool isDone=  false;
			// 左へ行ってしまう
			Behavior.Behavior.CreateComponent<Behavior.LeftOut>(gameObject, ()=>{ isDone = true;} );
			while( isDone == false){
			yield return null;
			}
		}
		
	}

	protected IEnumerator L( object d){

		// Expects three strings: the left texture name, the right texture name and the message
		// text.
		IList data = d  as IList;

		TextureList t1 = toTextureList( (string) data[0]);
		TextureList t2 = toTextureList( (string) data[1]);



		frame.Append(AdvLine.Create(t1, t2, (string) data[2]));
		yield return StartCoroutine(WaitCheck());
	}

	protected IEnumerator WaitCheck (){
		bool isDone = false;
		while( isDone == false){
			if( Input.GetMouseButtonDown(0)){
				isDone = true;
			}

			// A held Control key ends the wait on the first frame it is checked, so lines pass at
			// one per frame while it is held.
			if (Input.GetKey (KeyCode.LeftControl) || Input.GetKey (KeyCode.RightControl)) {
				isDone = true;
			}


			yield return null;
		}


	}

	protected TextureList toTextureList( string name){
		if(name == string.Empty){
			return TextureList.NONE;
		}

		try{
			// Names are upper-cased before parsing, and empty or unknown names yield NONE.
			return ( TextureList)System.Enum.Parse(typeof(TextureList), name.ToUpper());
		}
		catch{
			return TextureList.NONE;
		}
	}
	

}
