/*
 * Staff character whose RunBehavior loops forever. For each House skill it may use that has
 * pending orders, it starts the skill with the grouped orders. It then polls every 0.1 s until the
 * skill's callback sets isWaitDone. Afterwards it may speak and walks back to its start position
 * the same way. Waitress calls SetResult to judge one order and apply its costs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using data;
using System.Collections.Generic;

/// <summary>
/// 店内の登場人物
/// </summary>
public class MyCharacter : Character
{
	private MyChrdata chrdata { get { return data as MyChrdata; } }
	protected bool isWaitDone = false;
	protected float randommessage = 0f;

	protected override IEnumerator RunBehavior()
	{
		randommessage = Random.Range( 5f , 10f ) + Time.time;

		while ( true )
		{
			foreach( var i in AC.skillmanager.GetList(ChrID.HOUSE ))
			{
				if ( i == null )
					continue;

				if ( !chrdata.GetSkillflag( i.type ) )
					continue;

				List<Order> l = AC.ordermanager.FindGroup( i.type );
				if ( l.Count == 0)
					continue;
				
				isWaitDone = false;

				Behavior.Skill.Add( gameObject , i.type , ()=> { isWaitDone = true; } , l );
				while( !isWaitDone )
					yield return new WaitForSeconds(0.1f);
			}
			if ( randommessage < Time.time )
			{
				// Every 5 to 10 s a message is drawn, the tired one when sp is below 30% of max.
				if ( AC.House.sp / AC.House.msp < 0.3f )
					chrdata.DrawMessage( ChrMessages.TYPE.TIRED );
				else
					chrdata.DrawMessage( ChrMessages.TYPE.RANDOM );
				randommessage =  Random.Range( 5f , 10f ) + Time.time;
			}

			Behavior.Behavior.CreateComponent<Behavior.WaitressMove>( gameObject , ()=> { isWaitDone = true; } ,  AC.tablemanager.startPos( chrdata.id));
			isWaitDone = false;
			while( !isWaitDone )
				yield return new WaitForSeconds(0.1f);
		}
	}
	protected Vector3 Direction()
	{
		Vector3[] dirs = new Vector3[] { new Vector3( 7f , 3f ), new Vector3( 7f , 22f ), new Vector3( 23f , 25f ), new Vector3( 18f , 3f ), new Vector3( 18f , 13f ) };
		return dirs[Random.Range( 0 , dirs.Length )];
	}

	public TextureList SetResult( Order order)
	{
		Customer c = order.customerdata;

		StatusCaliculator.Result t = StatusCaliculator.GetStatus( chrdata , order );

		// dmg1 comes off the customer's hp; the House pays the skill's usesp and dmg2, each also
		// added to its running damage totals.
		c.hp -= t.dmg1;
		float a = ( AC.skillmanager.Get( ChrID.HOUSE, order.order) as BehaviorSkill).usesp;
		AC.House.sp -= a;
		AC.House.bSPDamage += a;
		AC.House.hp -= t.dmg2;
		AC.House.bHPDamage += t.dmg2;

		if ( t.result == TextureList.JUDGEBOX_BATU )
			MusicMaster.musicmaster.SE( 4 );

		if ( t.result == TextureList.JUDGEBOX_MARU )
			MusicMaster.musicmaster.SE( 3 );

		if ( t.result == TextureList.JUDGEBOX_NIJYUMARU )
			MusicMaster.musicmaster.SE( 5 );
		
		AC.gamecaffe.logwindow.Add( "【" + chrdata.chrname + "】" + "は[" + AC.skillmanager.Get( ChrID.HOUSE , order.order).name + "]を実行した" ,default(Color));

		// Command damage scales with dmg2 as a share of max hp, clamped to 1–5: dmg2 20 of 100
		// gives 2, dmg2 5 gives 0.5, raised to 1.
		float offsetsp = Mathf.Clamp( t.dmg2 / AC.House.mhp * 10f , 1f , 5f );
		AC.commandtable.Damage( offsetsp );

		if ( t.isBlack )
			AC.gamecaffe.logwindow.Add( "【" + chrdata.chrname + "】" + "ブラック様効果により能力値ダウン！" ,Color.red);

		AC.gamecaffe.logwindow.Add( "【" + c.chrname + "】" + ((int)t.dmg1).ToString() + "ポイント満足した！" ,default(Color));
		AC.gamecaffe.logwindow.Add( "【" + chrdata.chrname + "】" + ((int)t.dmg2).ToString() + "体力を消費した！" ,default(Color));

		return t.result;
	}
}
