/*
 * Waves goodbye: the face changes, then the left arm swings to 100 degrees and back twice, at 0.25
 * s per move, 1 s in all.
 */
using UnityEngine;
using System.Collections;

namespace Behavior
{
    /// <summary>
    /// byebye()
    /// </summary>
    public class ByeBye : UnitMoveAction
    {

        protected override IEnumerator MainLoop()
        {
            SetFace(1);
            // There is no islocal key, so iTween uses world-space angles here.
            iTween.RotateTo(leftArm, iTween.Hash("z", 100f, "time", speed));
            yield return new WaitForSeconds(speed);
            iTween.RotateTo(leftArm, iTween.Hash("z", 0f, "time", speed));
            yield return new WaitForSeconds(speed);
            iTween.RotateTo(leftArm, iTween.Hash("z", 100f, "time", speed));
            yield return new WaitForSeconds(speed);
            iTween.RotateTo(leftArm, iTween.Hash("z", 0f, "time", speed));
            yield return new WaitForSeconds(speed);
        }
    }
}
