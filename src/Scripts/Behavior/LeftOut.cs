/*
 * Slides the object to movepos while rotating it by rotate and fading its alpha to 0, all over
 * movetime. The whole GameObject is then destroyed unless isDestroy is false.
 */
using UnityEngine;
using System.Collections;

namespace Behavior
{
    /// <summary>
    /// 中央から左へ消えます
    /// </summary>
    public class LeftOut : Behavior
    {
        protected float movetime = 0.5f;
        protected Vector3 movepos = new Vector3(-640, 0);
        /// <summary>
        /// 設定すると回転する。
        /// </summary>
        protected Vector3 rotate = new Vector3(0, 0, 0);

        protected bool isDestroy = true;

        protected override void Initialize(callback func, object[] args)
        {
            base.Initialize(func, args);
            // Copying the current y first keeps the default slide horizontal; a supplied args[0]
            // replaces the whole vector. Each later arg is skipped when null, so callers can pass
            // null to keep a default.
            movepos.y = gameObject.transform.localPosition.y;
            if (args.Length >= 1 && args[0] != null) movepos = (Vector3)args[0];
            if (args.Length >= 2 && args[1] != null) movetime = (float)args[1];
            if (args.Length >= 3 && args[2] != null) rotate = (Vector3)args[2];
            if (args.Length >= 4 && args[3] != null) isDestroy = (bool)args[3];
        }

        protected override IEnumerator MainLoop()
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", movepos, "time", movetime, "islocal", true));
            iTween.RotateAdd(gameObject, rotate, movetime);
            ColorTrans.SetAlphaAll(this.gameObject, 0, movetime);
            yield return new WaitForSeconds(movetime);
        }

        public override void Dispose()
        {
            base.Dispose();
            // Destroys the GameObject, not just this component, after the callback has run.
            if (isDestroy) Destroy(gameObject);
        }
    }
}
