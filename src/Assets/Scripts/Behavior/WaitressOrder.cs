/*
 * Adds nothing to Waitress and runs its inherited order sequence unchanged.
 */
using UnityEngine;
using data;

namespace Behavior
{
	public class WaitressOrder  : Waitress
	{
	}
}
