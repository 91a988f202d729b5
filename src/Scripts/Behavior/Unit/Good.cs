/*
 * Happy reaction: arms raised, two small hops, a double spin while rising, then arms and body come
 * down. It lasts about 2 s before the inherited 0.25 s reset.
 */
using UnityEngine;
using System.Collections;

namespace Behavior
{
    public class Good : UnitMoveAction
    {

        protected override IEnumerator MainLoop()
        {
            iTween.RotateTo(leftArm, iTween.Hash("z", 90f, "time", speed, "isLocal", true));
            iTween.RotateTo(rightArm, iTween.Hash("z", -90f, "time", speed, "isLocal", true));
            SetFace(1);
            // Each hop takes 0.5 s, up 0.5 units and back.
            iTween.MoveTo(gameObject, iTween.Hash("y", 0.5f, "time", speed, "islocal", true));
            yield return new WaitForSeconds(speed);
            iTween.MoveTo(gameObject, iTween.Hash("y", 0.0f, "time", speed, "islocal", true));
            yield return new WaitForSeconds(speed);
            iTween.MoveTo(gameObject, iTween.Hash("y", 0.5f, "time", speed, "islocal", true));
            yield return new WaitForSeconds(speed);
            iTween.MoveTo(gameObject, iTween.Hash("y", 0.0f, "time", speed, "islocal", true));
            yield return new WaitForSeconds(speed);
            // The -720 degree spin runs over 1 s, covering both the rise and the final descent.
            iTween.RotateAdd(gameObject, iTween.Hash("y", -360f * 2, "time", speed * 4, "isLocal", true));
            iTween.MoveTo(gameObject, iTween.Hash("y", 1f, "time", speed * 2, "islocal", true));
            yield return new WaitForSeconds(speed * 2);
            iTween.RotateTo(leftArm, iTween.Hash("z", 0f, "time", speed, "isLocal", true));
            iTween.RotateTo(rightArm, iTween.Hash("z", -0f, "time", speed, "isLocal", true));

            iTween.MoveTo(gameObject, iTween.Hash("y", 0f, "time", speed * 2, "islocal", true));
            // The neutral face is set before the last 0.5 s wait, while the body is still coming
            // down.
            SetFace(0);
            yield return new WaitForSeconds(speed * 2);
        }
    }
}
