/*
 * Tints a GameObject through iTween. The component reads a start color, an end color and a
 * duration from args[0..2], snaps to the first color in 0.05 s, then fades to the second; the
 * static helpers tween color or alpha directly.
 */
using UnityEngine;
using System.Collections;

namespace Behavior
{
    /// <summary>
    /// モードレスの行動クラスです
    /// </summary>
    public class ColorTrans : Behavior
    {
        Color c1, c2;
        float time;
        protected override void Initialize(callback func, object[] args)
        {
            base.Initialize(func, args);
            c1 = (Color)args[0];
            c2 = (Color)args[1];
            time = (float)args[2];
        }

        protected override IEnumerator MainLoop()
        {
            SetColorAll(this.gameObject, c1, 0.05f);
            yield return new WaitForSeconds(0.05f);
            // Total run time is 0.05 + time, for example 1.05 s for a time of 1.
            SetColorAll(this.gameObject, c2, time);
            yield return new WaitForSeconds(time);
        }
        /// <summary>
        /// すべてのテクスチャを指定カラーに。
        /// </summary>
        public static void SetColorAll(GameObject g, Color c, float time)
        {
            iTween.ColorTo(g, c, time);
        }

        /// <summary>
        /// すべてのテクスチャのαを指定。
        /// </summary>
        public static void SetAlphaAll(GameObject g, float a, float time = 0)
        {
            iTween.ColorTo(g, iTween.Hash("a", a, "time", time));
        }
    }
}
