/*
 * Drops one item with physics. Initialize picks a texture offset from TK01 and a uniform scale,
 * then adds a Rigidbody2D with random gravity and a CircleCollider2D. MainLoop fades the item in
 * and pushes it left and up each second until it falls below y -7. Dispose destroys the object.
 */
namespace Behavior{
	using UnityEngine;
	using System.Collections;
	public class MoveTumi : Behavior {

		protected override void Initialize( callback func, params object[] args){
       		base.Initialize(func,args);
    		
    		TextureList tex = TextureList.TK01 + (int) args[0];
    		// args[1] must be a boxed float, because unboxing to float needs an exact type match.
    		float scale = (float) args[1];



    		gameObject.AddComponent<Rigidbody2D>();
    		rigidbody2D.gravityScale = Random.Range( 0.7f, 2.0f);
			
    		gameObject.AddComponent<CircleCollider2D>();
    		
    		AC.spritefactory.CreateSpriteRenderer( tex, gameObject);

    		transform.localScale = new Vector2(scale, scale);


    	}
		
		protected override IEnumerator MainLoop (){
			CreateComponent<FadeIn>( gameObject);


			while( !isDone){
				// Integer Random.Range excludes its maximum, so these forces are 5 to 9 to the
				// left and 100 to 249 upward.
				rigidbody2D.AddForce( new Vector2(-1,0) * Random.Range(5,10));
				rigidbody2D.AddForce( new Vector2(0,1) * Random.Range(100,250));

				yield return new WaitForSeconds(1.0f);


				if( transform.localPosition.y < -7){
					isDone = true;
				}
			}


		}


		public override void Dispose(){
			base.Dispose();
			Destroy( gameObject);
		}
	}
}
