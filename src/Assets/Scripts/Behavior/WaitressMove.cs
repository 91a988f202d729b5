/*
 * Walks to the Vector3 passed as the first argument, starting in Initialize, and finishes when
 * that move reports done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using data;

namespace Behavior
{
	public class WaitressMove : Waitress
	{
		protected override void Initialize ( callback func, object[] args )
		{
			base.Initialize( func, args );
			Move( (Vector3)args[0] );
		}
		
		protected override IEnumerator	MainLoop ()
		{
			yield return StartCoroutine( WaitDone() );
		}
	}
}
