/*
 * Mirror of LeftOut that enters from the right. It hides the object and its direct children,
 * tweens from movepos to the current place while fading alpha to 1, and keeps the object when
 * done.
 */
using UnityEngine;
using System.Collections;

namespace Behavior
{
    public class RightIn : LeftOut
    {

        protected override void Initialize(callback func, object[] args)
        {
            // These defaults are set before base.Initialize, which then copies the current y into
            // movepos and applies any args.
            movepos = new Vector3(640, 0);
            isDestroy = false;
            SetAlpha(transform, 0);
            foreach (Transform i in this.transform)
            {
                SetAlpha(i, 0);
            }
            base.Initialize(func, args);
        }

        void SetAlpha(Transform t, float a)
        {
            var t2 = t.GetComponent<UnityEngine.UI.MaskableGraphic>();
            t2.color = new Color(t2.color.r, t2.color.g, t2.color.b, a);
        }

        protected override IEnumerator MainLoop()
        {
            iTween.MoveFrom(gameObject, iTween.Hash("position", movepos, "time", movetime, "islocal", true));
            iTween.RotateAdd(gameObject, rotate, movetime);
            ColorTrans.SetAlphaAll(this.gameObject, 1, movetime);
            yield return new WaitForSeconds(movetime);
            this.transform.eulerAngles = Vector3.zero;
            yield return null;
        }
    }
}
