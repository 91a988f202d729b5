/*
 * Customer character. Initialize fills hp to its maximum and adds a name label 90 units above.
 * Responce hands an order to the skill system on the customer itself.
 */
using UnityEngine;
using UnityEngine.UI;
using data;

public class CustomerBase : Character
{
	CustomerInfoWindow customerinfo;

	public Customer chrdata { get{ return data as Customer; } }

	protected override void Initialize()
	{
		base.Initialize();
		chrdata.hp = chrdata.mhp;

		GameObject name = AC.spritefactory.CreateCanvasText( new Vector2( 128f, 40f), chrdata.chrname, 16 ,Color.black );
		name.AddComponent<Outline>().effectColor = Color.white;
		name.transform.SetParent( transform );
		name.transform.localPosition = new Vector2( 0f , 90f );
	}

	public void Responce( Order order)
	{
		Behavior.Skill.Add( gameObject , order.order , null, new System.Object[]{ order } );
	}

	public void AddIcon( SkillTypes s)
	{
		// Adds a result slot with no worker and no mark; SetIcon and SetWorkCharacter fill the
		// first slot of matching type and do nothing when none matches.
		chrdata.resultlist.Add( new Customer.Result(s, ChrID.EMPTY , TextureList.NONE) );
	}
	public void SetIcon( SkillTypes s, TextureList tl)
	{
		Customer.Result r = chrdata.resultlist.Find( obj => obj.type == s);
		if ( r != null )
			r.res = tl;
	}
	public void SetWorkCharacter( SkillTypes s, ChrID id)
	{
		Customer.Result r = chrdata.resultlist.Find( obj => obj.type == s);
		if ( r != null )
			r.user = id;
	}

	public void CreateCustomerInfoWindow()
	{
		customerinfo = CustomerInfoWindow.Create( chrdata );
		customerinfo.transform.SetParent( AC.gamecaffe.layer5.transform );
		// The window sits 120 right and 80 above the customer in world position, on layer5.
		customerinfo.transform.position = transform.position + new Vector3( 120f, 80f );
	}

	public void DestroyCustomerInfoWindow()
	{
		if ( customerinfo != null )
		AC.spritefactory.DestroyObject( customerinfo.gameObject);
	}
}
