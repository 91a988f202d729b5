/*
 * Base for animations of a jointed unit. Its properties fetch the Unit2 component on each access
 * and expose its body parts, and the default AfterMainLoop tweens the unit back to a neutral pose
 * before the inherited Start sequence disposes the action. Pause and Resume freeze and restart the
 * tweens on this object and its children.
 */
using UnityEngine;
using System.Collections;

namespace Behavior
{
    /// <summary>
    /// モードレスの行動クラスです
    /// </summary>
    public class Action:Behavior
    {
        /// <summary>
        /// Step time in seconds that subclasses use for each tween and wait; at 0.25, a two-phase
        /// move takes 0.5 s.
        /// </summary>
        protected float speed = 0.25f;

        /// <summary>
        /// GetComponentを透過化するプロパティ
        /// </summary>
        protected virtual Unit2 unit { get { return GetComponent<Unit2>(); } }

        /// <summary>
        /// UnitのBodyを透過化するプロパティ
        /// </summary>
        protected GameObject body { get { return unit.body; } }

        /// <summary>
        /// Unitのheadを透過化するプロパティ
        /// </summary>
        protected GameObject head { get { return unit.head; } }
	
	    /// <summary>
	    /// Unitの右腕を透過化するプロパティ
	    /// </summary>
	    protected GameObject rightArm { get { return unit.rightArm; } }

        /// <summary>
        /// Unitの左腕を透過化するプロパティ
        /// </summary>
        protected GameObject leftArm { get { return unit.leftArm; } }

        /// <summary>
        /// Unitの右足を透過化するプロパティ
        /// </summary>
        protected GameObject rightLeg { get { return unit.rightLeg; } }

        /// <summary>
        /// Unitの左足を透過化するプロパティ
        /// </summary>
        protected GameObject leftLeg { get { return unit.leftLeg; } }

        protected GameObject slip { get { return unit.slip; } }

        /// <summary>
        /// 表情変更
        /// </summary>
        /// <param name="mode"></param>
        protected void SetFace(int mode)
        {
            unit.SetFace(mode);
        }

        /// <summary>
        /// もとに戻るサンプルみたいなアクションです
        /// </summary>
        protected override IEnumerator AfterMainLoop()
        {
            // Resets the unit's local position and rotation, then the rotation of body, both arms
            // and both legs, all over speed seconds. It waits that long so the next action starts
            // from the neutral pose.
            iTween.MoveTo(unit.gameObject, iTween.Hash("position", Vector3.zero, "time", speed, "islocal", true));
            iTween.RotateTo(unit.gameObject, Vector3.zero, speed);
            foreach (var item in new[] { body, leftArm, leftLeg, rightArm, rightLeg })
            {
                iTween.RotateTo(item, iTween.Hash("rotation", Vector3.zero, "time", speed, "islocal", true));
            }
            this.SetFace(0);
            yield return new WaitForSeconds(speed);
        }

        /// <summary>
        /// ポーズ
        /// </summary>
        public void Pause()
        {
            // The true flag makes iTween include child objects, so the limb tweens stop too.
            iTween.Pause(gameObject,true);
            StopCoroutine("Start");
        }

        /// <summary>
        /// PAUSE中のResumeメソッド。
        /// </summary>
        public void Resume()
        {
            iTween.Resume(gameObject,true);
            StartCoroutine("Start");
        }
    }
}
