/*
 * Runs an endless item dropper. A Floor child sits below, and a box sprite moves back and forth
 * between -size.x and size.x over 8 seconds. At random intervals a MoveTumi spawns at the box's
 * current position with a sound. Dispose stops the tween and the spawning coroutine.
 */
namespace Behavior{
	using UnityEngine;
	using System;
	using System.Collections;

	public class TumiEmitter : Behavior{
    
    	private Vector3 size;

    	
    	protected override void Initialize( callback func, params object[] args){
        	base.Initialize(func,args);

        	// args[0] must be a boxed Vector3; only its x is used, as the half-width of the sweep.
        	size = (Vector3) args[0];


        	GameObject f = CreateComponent<Floor>( null);
        	f.transform.SetParent( transform);
        	f.transform.localPosition = new Vector2( 0, -3.8f);
   		}

    	protected override IEnumerator MainLoop(){
        	
        	GameObject box = AC.spritefactory.CreateSpriteRenderer(TextureList.TK04, null);
        	box.transform.SetParent( transform);

        	box.transform.localPosition = new Vector3( -size.x, 0);

        	iTween.MoveTo( box, iTween.Hash(
            	"x", size.x,
            	"time", 8f,
                "looptype", iTween.LoopType.pingPong 
            ));


        	while( true){
            	// The texture offset is 0 to 3 because the integer Range excludes 4. The two nulls
            	// fill the object and callback slots.
            	GameObject g = CreateComponent<MoveTumi>(null, null, UnityEngine.Random.Range(0,4), 0.75f );
            	g.transform.SetParent( transform);
            	g.transform.localPosition = box.transform.localPosition;

				MusicMaster.musicmaster.SE((int)SE.PAN03);

            	// Float Range includes both ends, so the gaps between drops run from 0.3 to 4
            	// seconds.
            	yield return new WaitForSeconds(UnityEngine.Random.Range(0.3f,4));
        	}
        
    	}

    	public override void Dispose(){
			iTween.Stop(gameObject,true);
        	StopAllCoroutines();
        	base.Dispose();
    	}
	}

}
