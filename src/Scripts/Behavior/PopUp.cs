/*
 * Bounces the object up from 30 units below its position with a 0.1 s spring tween started in
 * Initialize. iTween's oncomplete sends DoneCallback to the object, and MainLoop polls isDone
 * every 0.1 s until it is raised.
 */
using UnityEngine;
using System.Collections;


namespace Behavior
{
    /// <summary>
    /// 出てきます
    /// </summary>
    public class PopUp : Behavior
    {
        protected override void Initialize(callback func, object[] args)
        {
            base.Initialize(func, args);
            iTween.MoveFrom(this.gameObject, iTween.Hash("y", gameObject.transform.localPosition.y - 30, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.spring, "oncomplete", "DoneCallback", "oncompleteparams", gameObject));
        }

        protected override IEnumerator MainLoop()
        {
            while (!isDone)
            {
                yield return new WaitForSeconds(0.1f);
            }

        }
    }
}
