/*
 * Nods while taking an order: the head tilts to 10 degrees and back twice per pass, 1 s a pass.
 * The isDone flag raised by Exit is checked only between passes.
 */
using UnityEngine;
using System.Collections;

namespace Behavior
{
    public class GetOrder : LoopAction
    {
        protected override System.Collections.IEnumerator MainLoop()
        {
            while (!isDone)
            {
                for (int i = 0; i < 2; i++)
                {
                    iTween.RotateTo(head, iTween.Hash("z", 10f, "time", speed, "isLocal", true));
                    yield return new WaitForSeconds(speed);
                    iTween.RotateTo(head, iTween.Hash("z", 0f, "time", speed, "isLocal", true));
                    yield return new WaitForSeconds(speed);
                }
            }
        }
    }
}
