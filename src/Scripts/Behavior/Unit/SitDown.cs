/*
 * Bends both legs to -90 degrees and lowers the unit 20 units over 0.5 s.
 */
using UnityEngine;
using System.Collections;

namespace Behavior
{
    public class SitDown : UnitMoveAction
    {

        protected override IEnumerator MainLoop()
        {
            iTween.RotateTo(leftLeg, iTween.Hash("z", -90f, "time", speed * 2, "islocal", true));
            iTween.RotateTo(rightLeg, iTween.Hash("z", -90f, "time", speed * 2, "islocal", true));
            iTween.MoveTo(gameObject, iTween.Hash("y", -20f, "time", speed * 2, "islocal", true));
            yield return new WaitForSeconds(speed * 2);
        }

        /// <summary>
        /// Left empty so the seated pose is kept; the default reset would stand the unit up.
        /// </summary>
        protected override IEnumerator AfterMainLoop()
        {
            yield return null;
        }
    }
}
