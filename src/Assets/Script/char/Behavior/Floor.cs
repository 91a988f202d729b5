/*
 * Gives its object a 14 by 1 BoxCollider2D so that falling physics bodies have a surface to land
 * on.
 */
namespace Behavior{
		using UnityEngine;
	public class Floor: Behavior {
    	protected override void Initialize( callback func, params object[] args){
        	base.Initialize(func,args);
        	
 			BoxCollider2D bc = gameObject.AddComponent<BoxCollider2D>();
			bc.size = new Vector2( 14, 1);

    	}
	}
}
