/*
 * Plain success reaction: face 1 is held for 0.25 s, then the inherited reset restores face 0.
 */
using UnityEngine;
using System.Collections;

namespace Behavior
{
    public class Normal : UnitMoveAction
    {
        protected override IEnumerator MainLoop()
        {
            SetFace(1);
            yield return new WaitForSeconds(speed);
        }
    }
}
