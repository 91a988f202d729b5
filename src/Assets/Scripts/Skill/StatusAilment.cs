/*
 * Action whose unit is the Unit2 found on this object or its children.
 */
using UnityEngine;

namespace Behavior
{
	public class StatusAilment:Action
	{
		protected override Unit2 unit {
			get {
				return GetComponentInChildren<Unit2>();
			}
		}

	}
}
