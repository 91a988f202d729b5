/*
 * Fades the object's alpha from color1st to color2nd over time seconds, taken from args[0] or 0.2
 * by default. FadeOut overrides only these two values.
 */
using UnityEngine;
using System.Collections;

namespace Behavior
{
    public class FadeIn:Effect
    {
        protected float time;
        protected override void Initialize(callback func, object[] args)
        {
            base.Initialize(func, args);
            time = args.Length > 0 ? (float)args[0] : 0.2f;
        }

        protected virtual float color1st { get { return 0; } }

        protected virtual float color2nd { get { return 1; } }

        protected override IEnumerator MainLoop()
        {
            ColorTrans.SetAlphaAll(this.gameObject, color1st, 0);
            // Run time is two frames plus time, about 0.2 s by default.
            yield return null;
            ColorTrans.SetAlphaAll(this.gameObject, color2nd, time);
            yield return null;
            yield return new WaitForSeconds(time);
        }
    }
}
