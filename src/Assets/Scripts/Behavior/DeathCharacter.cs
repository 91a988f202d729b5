/*
 * Runs a wandering character with a figure image and an effect circle sized from its Death data.
 * Until its timer runs out, it keeps queuing MOVE skills toward one of five fixed points chosen at
 * random. MainLoop keeps the timer in destroytime. Kill writes to that same field, which ends the
 * loop early and also selects a red fade before the coroutine finishes. Dispose removes the whole
 * object through the sprite factory.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using data;

namespace Behavior
{
	public class DeathCharacter : Behavior
	{
		public GameObject circle;
		GameObject death;
		protected float destroytime;

		protected data.Death chrdata { get { return GetComponent<data.Death>(); } }
		protected override void	Initialize ( callback func, object[] args )
		{
			base.Initialize( func, args );

			death = AC.spritefactory.CreateImage ( TextureList.DEATH );
			death.transform.SetParent( transform );
			death.transform.localPosition = Vector2.zero;

			// The circle image is square, with both sides taken from chrdata.circle.
			circle = AC.spritefactory.CreateImage ( TextureList.EFFECTCIRCLE , new Vector2( chrdata.circle , chrdata.circle));
			circle.transform.SetParent( transform );
			circle.transform.localPosition = Vector2.zero;
		}

		protected Vector3 Direction()
		{
			Vector3[] dirs = new Vector3[] { new Vector3( 7f , 3f ), new Vector3( 7f , 22f ), new Vector3( 23f , 25f ), new Vector3( 18f , 3f ), new Vector3( 18f , 13f ) };
			return dirs[Random.Range( 0 , dirs.Length )];
		}

		protected Vector2 GetChipPosition( GameObject g )
		{
			return GameMap.toChip( g.transform.localPosition );
		}

		protected override IEnumerator	MainLoop ()
		{
			// isDone starts true, so the first pass of the loop queues a move at once; it is then
			// cleared until set again.
			destroytime = chrdata.destroytime + Time.time;
			isDone = true;
			while( destroytime > Time.time )
			{
				bool isCircle = gameObject.GetComponent<ColorTrans>() != null;
				if ( !isCircle )
				{
					Behavior.Add (gameObject , UNITBEHAVIOR.COLORTRANS , null , new Color( 0f , 0f , 0f, 0.5f ) ,new Color( 1f , 1f , 1f, 0f), 1f );
				}

				if ( isDone )
				{
					Skill.Add( gameObject , SkillTypes.MOVE , DoneCallback , Direction() );
					isDone = false;
				}

				yield return new WaitForSeconds( 0.1f );
			}

			// Only Kill's -100 marker reaches this branch; a timer that simply ran out skips the
			// red fade.
			if ( destroytime == -100f )
			{
				float time = 0.2f;
				float waittime = 0.3f;

				Behavior.Add (gameObject , UNITBEHAVIOR.COLORTRANS , null , Color.red ,new Color( 1f , 1f , 1f, 0f), time );
				yield return new WaitForSeconds( 0.2f + waittime );
			}
		}

		public override void Dispose ()
		{
			base.Dispose ();
			AC.spritefactory.DestroyObject( gameObject );
		}

		public void Kill()
		{
			destroytime = -100f;
		}
	}
}
