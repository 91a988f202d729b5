/*
 * Angry reaction: the face changes, and the head and the whole unit tilt 10 degrees over 0.5 s.
 * The pose is held until 1 s has passed, then the inherited reset runs.
 */
using UnityEngine;
using System.Collections;

namespace Behavior
{
    /// <summary>
    /// キレます
    /// </summary>
    public class Bad : UnitMoveAction
    {

        protected override IEnumerator MainLoop()
        {
            SetFace(2);
            iTween.RotateTo(head, iTween.Hash("z", 10f, "time", speed * 2, "isLocal", true));
            iTween.RotateTo(gameObject, iTween.Hash("z", 10f, "time", speed * 2, "isLocal", true));
            yield return new WaitForSeconds(speed * 4);
        }
    }
}
