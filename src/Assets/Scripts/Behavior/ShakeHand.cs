/*
 * A moving platform made of MOVEWALL blocks. Initialize places nine blocks at fixed local offsets
 * as children and adds a 10 by 4 trigger box. MainLoop idles until isStart is set and waits 3 or 4
 * seconds. It then keeps running a randomly chosen PatternN coroutine of iTween motion, each
 * followed by another 3 or 4 second pause, until Exit stops iTween and sets isDone.
 */
using System.Collections;
using UnityEngine;

namespace Behavior
{
    public class ShakeHand : Behavior
    {
        /// <summary>
        /// Set by TumikkoGame when play begins; MainLoop waits on it before moving.
        /// </summary>
        public bool isStart = false;

        protected override void Initialize(callback func, params object[] args)
        {
            base.Initialize(func, args);


            Vector2[] pos = new Vector2[]{
			new Vector2(-4.67f, -2.7f),
			new Vector2(-3.38f, -2.7f),
			new Vector2(-2.10f, -2.4f),
			new Vector2(-0.82f, -2.7f),
			new Vector2( 0.46f, -2.7f),
			new Vector2( 0.46f, -2.7f),
			new Vector2( 1.74f, -2.0f),
			new Vector2(-5.93f, -2.0f),
			new Vector2(-7.20f, -1.1f)};

            foreach (var p in pos)
            {
                var obj = Add(null, UNITBEHAVIOR.MOVEWALL);
                obj.transform.SetParent(transform);
                obj.transform.localPosition = p;
            }


            BoxCollider2D bc = gameObject.AddComponent<BoxCollider2D>();
            bc.center = new Vector2(-2.7f, -2.3f);
            bc.size = new Vector2(10, 4);
            bc.isTrigger = true;
        }




        protected override IEnumerator MainLoop()
        {
            while (!isStart)
            {
                yield return null;
            }

            // Integer Random.Range excludes 5, so the pause is 3 or 4 seconds.
            yield return new WaitForSeconds(UnityEngine.Random.Range(3, 5));

            // isDone is only tested between patterns: Exit halts the motion at once, but the
            // current pattern's wait still runs out.
            while (!isDone)
            {
                // Range(1,6) yields 1 to 5, and the coroutine is started by its name string, so
                // renaming Pattern1 to Pattern5 breaks the lookup.
                yield return StartCoroutine("Pattern" + UnityEngine.Random.Range(1, 6));
                yield return new WaitForSeconds(UnityEngine.Random.Range(3, 5));
            }
        }


        public void Exit()
        {
            iTween.Stop(gameObject);
            isDone = true;
        }



        //グラグラ１回
        private IEnumerator Pattern1()
        {
            iTween.ShakePosition(gameObject, iTween.Hash(
                        "x", 1.0f,
                        "y", 0.5f,
                        "time", 2f));
            // Each pattern waits at least as long as its tween, so the next one starts only after
            // this one ends.
            yield return new WaitForSeconds(2);
        }



        private IEnumerator Pattern2()
        {
            iTween.ShakePosition(gameObject, iTween.Hash(
                        "x", 3f,
                        "y", 0f,
                        "time", 3f));
            yield return new WaitForSeconds(3);

        }


        private IEnumerator Pattern5()
        {
            // The start position is captured first so the last move returns exactly to it: up 1,
            // right 4, then back over 3 seconds.
            var pos = gameObject.transform.position;


            iTween.MoveTo(gameObject, pos + new Vector3(0, 1), 0.5f);
            yield return new WaitForSeconds(0.5f);

            iTween.MoveTo(gameObject, pos + new Vector3(4, 1), 0.5f);
            yield return new WaitForSeconds(0.5f);

            iTween.MoveTo(gameObject, pos, 3.0f);
            yield return new WaitForSeconds(3);
        }


        //フルフル
        private IEnumerator Pattern6()
        {
            iTween.ShakePosition(gameObject, iTween.Hash(
                                "x", 3f,
                                "y", 0f,
                                "time", 3f));
            yield return new WaitForSeconds(3);

        }

        //奥
        private IEnumerator Pattern3()
        {
            iTween.RotateTo(gameObject, iTween.Hash(
                "z", 15f,
                "time", 0.5f));

            // Tilts to 15 degrees in 0.5 s, holds until 1 s has passed, then returns to 0 the same
            // way.
            yield return new WaitForSeconds(1.0f);

            iTween.RotateTo(gameObject, iTween.Hash(
                "z", 0f,
                "time", 0.5f));
            yield return new WaitForSeconds(1.0f);

        }


        private IEnumerator Pattern4()
        {
            iTween.RotateTo(gameObject, iTween.Hash(
                "z", -25f,
                "time", 0.5f));

            yield return new WaitForSeconds(1.0f);

            iTween.RotateTo(gameObject, iTween.Hash(
                "z", 0f,
                "time", 0.5f));
            yield return new WaitForSeconds(1.0f);

        }
    }
}
