/*
 * Drives a clickable figure that drops into place, then wanders for a time set by its data, with a
 * pulsing effect circle. MainLoop arms it by setting isStart and starting the destroytime timer.
 * The clicking handler then acts once: it applies the figure's effects to characters and
 * DeathCharacter objects in range. It also sets destroytime to zero, so MainLoop stops at its next
 * check.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using data;

namespace Behavior
{
	public class Tumi : Behavior
	{
		public GameObject circle;
		GameObject tippy;
		protected float destroytime;
		protected bool isStart = false;
		protected override void	Initialize ( callback func, object[] args )
		{
			base.Initialize( func, args );

			tippy = AC.spritefactory.CreateImage( TextureParam.toTextureList( chrdata.id ));
			tippy.transform.SetParent( transform );
			tippy.transform.localPosition = Vector2.zero;
			tippy.transform.localScale = new Vector2( 0.6f , 0.6f);

			Button btn = tippy.AddComponent<Button>();

			btn.image = tippy.GetComponent<Image>();
			btn.onClick.AddListener( clicking );
		}

		protected data.Tumidata chrdata { get { return GetComponent<data.Tumidata>(); } }

		protected Vector3 Direction()
		{
			Vector3[] dirs = new Vector3[] { new Vector3( 7f , 3f ), new Vector3( 7f , 22f ), new Vector3( 23f , 25f ), new Vector3( 23f , 17f ),new Vector3( 18f , 3f ), new Vector3( 18f , 13f ) };
			return dirs[Random.Range( 0 , dirs.Length )];
		}

		protected Vector2 GetChipPosition( GameObject g )
		{
			return GameMap.toChip( g.transform.localPosition );
		}

		protected override IEnumerator	MainLoop ()
		{
			MusicMaster.musicmaster.SE( 18 );
			// MoveFrom starts the object at local y 400 and tweens it back to its placed position
			// over one second.
			iTween.MoveFrom (gameObject , iTween.Hash( "y", 400, "time" , 1f , "islocal" , true));
			yield return StartCoroutine( WaitDone() );

			iTween.ScaleTo( tippy , new Vector3( 1f , 1f ) , 0.2f );
			circle = AC.spritefactory.CreateImage ( TextureList.EFFECTCIRCLE , new Vector2( chrdata.circle , chrdata.circle));
			circle.transform.SetParent( AC.gamecaffe.layer1 );
			circle.transform.localPosition = transform.localPosition;
			iTween.ColorFrom(circle , iTween.Hash( "color", new Color( 1 , 1 , 1 , 0f) , "time" , 1f , "looptype" , iTween.LoopType.pingPong));

			isStart = true;

			// Frees this figure's slot in the table list and takes one from the House counter for
			// its id; any other id changes no counter.
			AC.tablemanager.tippylist[chrdata.posindex] = false;
			destroytime = chrdata.destroytime + Time.time;

			MusicMaster.musicmaster.SE( 15 );
			if ( chrdata.id == ChrID.TIPPY1 )
				AC.House.TippyCount[0] --;
			if ( chrdata.id == ChrID.TIPPY2 )
				AC.House.TippyCount[1] --;
			if ( chrdata.id == ChrID.TIPPY3 )
				AC.House.TippyCount[2] --;
			if ( chrdata.id == ChrID.TIPPY4 )
				AC.House.TippyCount[3] --;

			while( destroytime > Time.time )
			{
				bool isColor = tippy.GetComponent<ColorTrans>() != null;
				float remindtime = destroytime - Time.time;
				// In the last four seconds, a red-to-white transition is added whenever none is
				// running, lasting an eighth of the time left: 3.2 s left gives 0.4 s, so the
				// flashes quicken.
				if ( remindtime < 4f && !isColor )
				{
					Behavior.Add (tippy , UNITBEHAVIOR.COLORTRANS , null , Color.red ,Color.white , remindtime / 8f );
				}

				if ( isDone )
				{
					Skill.Add( gameObject , SkillTypes.MOVE , DoneCallback , Direction() );
					isDone = false;
				}

				yield return new WaitForSeconds( 0.1f );
			}
		}
		public override void Dispose ()
		{
			base.Dispose ();
			AC.spritefactory.DestroyObject( gameObject );
			AC.spritefactory.DestroyObject( circle );
		}

		void clicking()
		{
			// isDone is set before the isStart check, so even an ignored click lets MainLoop queue
			// a new move.
			isDone = true;
			if ( !isStart )
				return;
			isStart = false;

			bool f = false, isHeal = false;
			foreach( var i in GameObject.FindObjectsOfType<Character>() )
			{
				// The squared distance minus 120 squared is compared with the squared half circle:
				// with circle 200 the limit is 10000, so characters up to about 156 units away
				// (24400 squared) pass.
				if ( ( transform.localPosition - i.transform.localPosition ).sqrMagnitude - 120 * 120 <= chrdata.circle * chrdata.circle / 4f )
				{
					if ( i is CustomerBase )
					{
						if ( chrdata.anger != 0 )
						{
							(i.data as data.Customer ).RecoverAngerCount( chrdata.anger * data.Tumidata.adddeatheff() );
							i.data.condition = data.Chrdata.Condition.HEAL;
							f = true;
						}
					}
					if ( i is MyCharacter )
					{
						if ( chrdata.rescue != 0 )
						{
							Waitress w = i.GetComponent<Waitress>();
							if ( w != null && w.Reduce() )
							{
								i.data.condition = data.Chrdata.Condition.HEAL;
								f = true;
							}
						}

						if ( chrdata.hp != 0 )
						{    
							// isHeal makes the House hp and sp gain happen once per click however
							// many characters are in range; each one still gets HEAL.
							if ( !isHeal )
							{
								AC.House.hp += AC.House.mhp * chrdata.hp * data.Tumidata.adddeatheff();
								AC.House.sp += AC.House.msp * chrdata.sp * data.Tumidata.adddeatheff();
							}
							isHeal = true;
							i.data.condition = data.Chrdata.Condition.HEAL;
							f = true;
						}

						if ( chrdata.boost != 0 )
						{
							(i.data as MyChrdata).SetBoost();
							AC.gamecaffe.BoostAnime( i.data.id );
							f = true;
						}
					}
				}
			}

			foreach( var i in GameObject.FindObjectsOfType<DeathCharacter>() )
			{
				// Here the plain squared distance is used, so the reach is exactly half of circle.
				if ( ( transform.localPosition - i.transform.localPosition ).sqrMagnitude <= chrdata.circle * chrdata.circle / 4f )
				{
					if ( chrdata.rescue != 0 )
					{
						i.Kill();
						f = true;
					}
				}
			}

			if ( f )
				MusicMaster.musicmaster.SE( 16 );

			// Zero is never above Time.time, so MainLoop leaves its loop within 0.1 s.
			destroytime = 0f;
		}
	}
}
