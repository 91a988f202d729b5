/*
 * Sipping motion: the head tips to 5 degrees and back three times, at 0.25 s per move, so 1.5 s
 * pass before the pose reset.
 */
using UnityEngine;
using System.Collections;

namespace Behavior
{
    public class Drink : UnitMoveAction
    {
        protected override IEnumerator MainLoop()
        {
            for (int i = 0; i < 3; i++)
            {
                iTween.RotateTo(head, iTween.Hash("z", 5f, "time", speed));
                yield return new WaitForSeconds(speed);
                iTween.RotateTo(head, iTween.Hash("z", 0f, "time", speed));
                yield return new WaitForSeconds(speed);
            }
        }
    }
}
