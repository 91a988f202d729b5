using UnityEngine;
using data;
using DG.Tweening;

namespace Behavior
{
	public class WaitressOrder  : Waitress
	{
	}
}
