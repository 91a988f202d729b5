/*
 * Repeatedly tilts the object and swings it back until isDone is raised. Each cycle waits
 * sleeptime, rotates to eularAngle in a quarter of furitime and returns to zero in the remaining
 * three quarters.
 */
using UnityEngine;
using System.Collections;

namespace Behavior
{
    public class Furifiri:Behavior
    {
        /// <summary>
        /// 待機する時間
        /// </summary>
        protected float sleeptime = 4;
        /// <summary>
        /// 振る時間
        /// </summary>
        protected float furitime = 1;
        /// <summary>
        /// 傾ける量
        /// </summary>
        protected Vector3 eularAngle = new Vector3(0, 0, -15);

        protected override void Initialize (callback func, object[] args)
        {
            base.Initialize (func, args);
            // Optional args in order are wait time, swing time and tilt angle; any not given keep
            // their defaults.
            if (args.Length >= 1) sleeptime = (float)args[0];
            if (args.Length >= 2) furitime = (float)args[1];
            if (args.Length >= 3) eularAngle = (Vector3)args[2];
        }

        protected override IEnumerator MainLoop ()
        {
            while (isDone==false)
            {
                yield return new WaitForSeconds (sleeptime);
                // With the defaults, each cycle is 4 s still, 0.25 s out and 0.75 s back, 5 s in
                // all.
                iTween.RotateTo (this.gameObject, eularAngle, furitime * 0.25f);
                yield return new WaitForSeconds (furitime * 0.25f);
                iTween.RotateTo (this.gameObject, Vector3.zero, furitime * 0.75f);
                yield return new WaitForSeconds (furitime * 0.75f);
            }
        }
    }
}
