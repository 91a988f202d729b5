/*
 * Base for characters on the map. Create builds the object and its Chrdata, then attaches a
 * MyCharacter, a Tumikko behavior, a DeathCharacter or, for any other id, a CustomerBase. Run
 * places the character at its start chip and starts RunBehavior by name, so subclasses supply the
 * real loop.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using data;
using System.Collections.Generic;

public class Character : Button
{
	protected Unit2 unitObject;
	public static GameObject Create( ChrID id , int lv = 1)
	{
		GameObject g = AC.spritefactory.CreateGameObject();

		global::data.Chrdata.Create( g , id , lv );

		if ( global::data.Chrdata.isMyCharacter( id ) )
			g.AddComponent<MyCharacter>().Initialize();
		else if ( global::data.Chrdata.isTumikko( id ) )
			Behavior.Behavior.Add( g , UNITBEHAVIOR.TUMIKKO );
		else if ( global::data.Chrdata.isDeath( id ) )
			Behavior.Behavior.CreateComponent<Behavior.DeathCharacter>( g );
	    else
			g.AddComponent<CustomerBase>().Initialize();

		return g;
	}

	public void Run()
	{
		SetStart( AC.tablemanager.startPos( data.id));
		StartCoroutine("RunBehavior");
	}
	protected virtual IEnumerator RunBehavior()
	{
		// The base version throws, so calling Run on a class that does not override RunBehavior
		// fails.
		throw new System.Exception();
	}

	public Chrdata data{ get{ return GetComponent<Chrdata>(); } }

	protected virtual void Initialize()
	{
		unitObject = Unit2.Create( data.id);
		gameObject.AddComponent<RectTransform>();
		unitObject.transform.SetParent(transform);
		unitObject.transform.localPosition = Vector2.zero;
		unitObject.transform.localScale = new Vector3( 0.5f , 0.5f , 1f);
	}

	public virtual void SetStart( Vector3 pos)
	{
		transform.localPosition = GameMap.ChipToScreenPoint( pos );
	}
	public Vector2 chippos
	{
		get{ return GameMap.toChip( transform.localPosition );}
	}
}
