/*
 * Walking loop for a unit, also used by Carry. MainLoop repeatedly starts the coroutine named by
 * WalkCoroutine until LoopAction.Exit raises isDone, and each cycle reads walktype afresh, so
 * other code can change the gait between cycles by setting this public field. Walking is a
 * two-step stride, Walking2 adds a hop and a full turn, and DropDown plays a slip and fall.
 * DropDown checks walktype while it runs and leaves through the shared reset when walktype
 * changes.
 */
using UnityEngine;
using System.Collections;

namespace Behavior
{
    /// <summary>
    /// 歩きます
    /// </summary>
    public class Walk : LoopAction
    {
        /// <summary>
        /// 歩き方属性です
        /// </summary>
        public enum WALKTYPE
        {
            NORMAL,                 //!<通常の歩行
            GOOD,                   //!<良い歩行
            BAD,                    //!<悪い歩行
        }
        /// <summary>
        /// Read at the start of every cycle and, for BAD, during DropDown; DropDown sets it back to
        /// NORMAL after a full fall.
        /// </summary>
        public WALKTYPE walktype;

        /// <summary>
        /// 左右移動のスキップ
        /// </summary>
        private bool isSkip;
        protected override IEnumerator MainLoop()
        {
            while (!isDone)
            {
                // The coroutine is started by name, so the names returned by WalkCoroutine must
                // match the method names exactly. A raised isDone ends the loop only after the
                // current cycle finishes.
                yield return StartCoroutine(WalkCoroutine);
            }
        }
        protected override void Initialize(callback func, object[] args)
        {
            base.Initialize(func, args);
            // When given, args[0] must be a bool; it selects Walking2 for a NORMAL walk.
            isSkip = (args.Length > 0 && (bool)args[0]);
        }

        /// <summary>
        /// 引数によって移動方法を変えます
        /// </summary>
        protected string WalkCoroutine
        {
            get
            {
                // isSkip matters only for NORMAL; GOOD falls to the default and walks plainly.
                switch (walktype)
                {
                    case WALKTYPE.NORMAL:
                        if (isSkip) return "Walking2";
                        return "Walking";
                    case WALKTYPE.BAD:
                        return "DropDown";
                    default:
                        return "Walking";
                }
            }
        }
        protected virtual IEnumerator Walking()
        {
            SetFace(0);
            // In the first half-step the right leg goes forward, the left arm back, and head and
            // body lean one way. The second half mirrors this and drops the body 3 units, so one
            // cycle takes 2 × speed, 0.5 s by default.
            iTween.RotateTo(rightLeg, iTween.Hash("z", 5f, "x", 30f, "time", speed, "isLocal", true));
            iTween.RotateTo(leftLeg, iTween.Hash("z", -5f, "x", 0f, "time", speed, "isLocal", true));
            iTween.RotateTo(rightArm, iTween.Hash("z", -5f, "x", 20f, "time", speed, "isLocal", true));
            iTween.RotateTo(leftArm, iTween.Hash("y", 0f, "z", 0f, "time", speed, "isLocal", true));
            iTween.RotateTo(head, iTween.Hash("z", 2f, "time", speed, "isLocal", true));
            iTween.RotateTo(gameObject, iTween.Hash("z", 1f, "time", speed, "isLocal", true));
            iTween.MoveTo(gameObject, iTween.Hash("y", 0f, "time", speed, "islocal", true));
            yield return new WaitForSeconds(speed);
            iTween.RotateTo(rightLeg, iTween.Hash("z", -5f, "x", 0f, "time", speed, "isLocal", true));
            iTween.RotateTo(leftLeg, iTween.Hash("z", 5f, "x", 30f, "time", speed, "isLocal", true));
            iTween.RotateTo(rightArm, iTween.Hash("z", 0f, "x", 0f, "time", speed, "isLocal", true));
            iTween.RotateTo(leftArm, iTween.Hash("y", 30f, "z", -5f, "time", speed, "isLocal", true));
            iTween.RotateTo(head, iTween.Hash("z", -2f, "time", speed, "isLocal", true));
            iTween.RotateTo(gameObject, iTween.Hash("z", -1f, "time", speed, "isLocal", true));
            iTween.MoveTo(gameObject, iTween.Hash("y", -3f, "time", speed, "islocal", true));
            yield return new WaitForSeconds(speed);
        }

        /// <summary>
        /// 正面を向いてくるん
        /// </summary>
        protected virtual IEnumerator Walking2()
        {
            SetFace(1);
            iTween.RotateTo(rightLeg, iTween.Hash("z", 5f, "x", 30f, "time", speed, "isLocal", true));
            iTween.RotateTo(leftLeg, iTween.Hash("z", -5f, "x", 0f, "time", speed, "isLocal", true));
            iTween.RotateTo(rightArm, iTween.Hash("z", -5f, "x", 20f, "time", speed, "isLocal", true));
            iTween.RotateTo(leftArm, iTween.Hash("y", 0f, "z", 0f, "time", speed, "isLocal", true));
            iTween.RotateTo(head, iTween.Hash("z", 2f, "time", speed, "isLocal", true));
            iTween.RotateTo(gameObject, iTween.Hash("z", 1f, "time", speed, "isLocal", true));
            // Turns half way around y in speed/2 while rising to 60, then the rest of the way to
            // 360 in the next speed/2, so the unit spins once while hopping. The second half-step
            // brings y rotation and height back to 0.
            iTween.RotateTo(gameObject, iTween.Hash("y", 180, "time", speed / 2, "islocal", true));
            iTween.MoveTo(gameObject, iTween.Hash("y", 60, "time", speed, "islocal", true));
            yield return new WaitForSeconds(speed / 2);
            iTween.RotateTo(gameObject, iTween.Hash("y", 360, "time", speed / 2, "islocal", true));
            yield return new WaitForSeconds(speed / 2);
            iTween.RotateTo(rightLeg, iTween.Hash("z", -5f, "x", 0f, "time", speed, "isLocal", true));
            iTween.RotateTo(leftLeg, iTween.Hash("z", 5f, "x", 30f, "time", speed, "isLocal", true));
            iTween.RotateTo(rightArm, iTween.Hash("z", 0f, "x", 0f, "time", speed, "isLocal", true));
            iTween.RotateTo(leftArm, iTween.Hash("y", 30f, "z", -5f, "time", speed, "isLocal", true));
            iTween.RotateTo(head, iTween.Hash("z", -2f, "time", speed, "isLocal", true));
            iTween.RotateTo(gameObject, iTween.Hash("z", -1f, "time", speed, "isLocal", true));
            iTween.RotateTo(gameObject, iTween.Hash("y", 0f, "time", speed, "islocal", true));
            iTween.MoveTo(gameObject, iTween.Hash("y", 0f, "time", speed, "islocal", true));
            yield return new WaitForSeconds(speed);
        }

        /// <summary>
        /// 滑って転げます。
        /// </summary>
        protected IEnumerator DropDown()
        {
            this.SetFace(2);
            // The fall speeds up as i runs from 1 to 11. The tween time spd drops from 0.19 s to
            // 0.09 s and the body tilt rises from 13 to 43 degrees. Swings per i grow as 1 + i/3
            // with integer division (1, 2, 3 or 4), for 29 swings in all.
            for (int i = 1; i < 12; i++)
            {
                float spd = 0.2f - (i * 0.01f);
                for (int x = 0; x < (1 + i / 3); x++)
                {
                    // Checked before each half-swing. Once walktype is no longer BAD, the pose is
                    // reset and the fall ends without the slip image or the NORMAL reset below.
                    if (walktype != WALKTYPE.BAD)
                    {
                        yield return StartCoroutine(AfterMainLoop());
                        yield break;
                    }
                    iTween.RotateTo(gameObject, iTween.Hash("z", 10 + (i * 3), "time", spd, "islocal", true));
                    iTween.RotateTo(leftArm, iTween.Hash("z", 240, "time", spd, "islocal", true));
                    iTween.RotateTo(rightArm, iTween.Hash("z", 100, "time", spd, "islocal", true));
                    iTween.RotateTo(rightLeg, iTween.Hash("z", 60, "time", spd, "islocal", true));
                    iTween.MoveTo(gameObject, iTween.Hash("y", 20, "time", spd, "islocal", true));

                    yield return new WaitForSeconds(spd);
                    if (walktype != WALKTYPE.BAD)
                    {
                        yield return StartCoroutine(AfterMainLoop());
                        yield break;
                    }
                    iTween.RotateTo(gameObject, iTween.Hash("z", 5 + (i * 3), "time", spd, "islocal", true));
                    iTween.RotateTo(leftArm, iTween.Hash("z", 210, "time", spd, "islocal", true));
                    iTween.RotateTo(rightArm, iTween.Hash("z", 80, "time", spd, "islocal", true));
                    iTween.RotateTo(rightLeg, iTween.Hash("z", 70, "time", spd, "islocal", true));
                    iTween.MoveTo(gameObject, iTween.Hash("y", 0, "time", spd, "islocal", true));
                    yield return new WaitForSeconds(spd);
                }
            }
            // After the swings, the limb sprites are hidden and the slip sprite is shown, placed
            // at the origin, then slid down and to the left while turning 30 degrees.
            slip.SetActive(true);
            body.SetActive(false);
            head.SetActive(false);
            leftArm.SetActive(false);
            leftLeg.SetActive(false);
            rightArm.SetActive(false);
            rightLeg.SetActive(false);
            slip.transform.localPosition = Vector3.zero;
            slip.transform.eulerAngles = Vector3.zero;
            slip.transform.localScale = new Vector2(0.9f, 0.9f);
            iTween.MoveTo(slip, iTween.Hash("x", -100, "y", -80f, "time", 0.2f, "islocal", true));
            iTween.RotateTo(slip, iTween.Hash("z", 30, "time", 0.2f, "islocal", true));
            // The fallen pose lasts 4 s, or less if walktype changes from BAD in the meantime.
            var tt = Time.time + 4.0f;
            while (walktype == WALKTYPE.BAD && tt > Time.time)
            {
                yield return null;
            }
            slip.SetActive(false);
            body.SetActive(true);
            head.SetActive(true);
            leftArm.SetActive(true);
            leftLeg.SetActive(true);
            rightArm.SetActive(true);
            rightLeg.SetActive(true);
            yield return StartCoroutine(AfterMainLoop());
            // Setting NORMAL after the reset makes the next MainLoop cycle walk normally instead
            // of falling again.
            this.walktype = WALKTYPE.NORMAL;
            yield return null;
        }
    }
}
