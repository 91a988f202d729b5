/*
 * Wall block that adds the WALLBLOCK sprite and a solid 1.28 by 1.28 box collider to its object.
 */
using UnityEngine;

namespace Behavior{
	public class MoveWall:Behavior{


		protected override void Initialize(callback func, params object[] args)
		{
			base.Initialize(func, args);

			AC.spritefactory.CreateSpriteRenderer(TextureList.WALLBLOCK, gameObject);


			var cd = gameObject.AddComponent<BoxCollider2D>();
			cd.size = new Vector2(1.28f, 1.28f);

		}
	}
}
