/*
 * Runs a timed animation or effect as a component. Add or CreateComponent attaches a subclass to a
 * GameObject, creating one when none is given, and passes the completion callback and arguments to
 * Initialize. Unity then runs Start as a coroutine, which waits for Initialize, runs
 * BeforeMainLoop, MainLoop and AfterMainLoop in that order, and finally calls Dispose, which fires
 * the callback and removes the component. Subclasses override the three stages, and isDone is the
 * shared flag that DoneCallback raises and that WaitDone and looping subclasses poll.
 */
using UnityEngine;
using System.Collections;
using System;


namespace Behavior
{
    /// <summary>
    /// iTweenをコルーチン化するクラスです
    /// </summary>
    public class Behavior : MonoBehaviour, IDisposable
    {
        public enum STATUS
        {
            PREPARE,                //!<準備中
            RUN,                    //!<実行中
            EXIT,                   //!<終了中
        }
        /// <summary>
        /// Moves through PREPARE, RUN and EXIT as Start advances; only this class can set it.
        /// </summary>
        public STATUS status { get; private set; }
        /// <summary>
        /// Set by Initialize; Start polls it so that no stage runs before the arguments are read.
        /// </summary>
        protected bool isInitialize;

        public delegate void callback();
        private callback donecallback;
        /// <summary>
        /// Raised by DoneCallback or LoopAction.Exit; subclass loops and WaitDone poll it.
        /// </summary>
        protected bool isDone;

        /// <summary>
        /// Attaches the class named by toClassname(be) and initializes it. The GameObject is
        /// returned, not the component, so callers can add more behaviours to it; for example,
        /// Add(msg, UNITBEHAVIOR.FADEOUT, DoneCallback) attaches FadeOut to msg.
        /// </summary>
        public static GameObject Add(GameObject obj, UNITBEHAVIOR be, callback func = null, params object[] args)
        {
            if (obj == null)
            {
                obj = AC.spritefactory.CreateGameObject(null);
            }
            DestroyConflictObject(obj, be);
            var b = obj.AddComponent(toClassname(be)) as Behavior;
            b.Initialize(func, args);
            return obj;
        }

        /// <summary>
        /// Typed variant that skips the enum mapping, for behaviours such as LeftOut or RightIn
        /// that toClassname has no case for.
        /// </summary>
        public static GameObject CreateComponent<T>(GameObject obj, callback func = null, params object[] args) where T : Behavior
        {
            if (obj == null)
            {
                obj = AC.spritefactory.CreateGameObject(null);
            }
            var b = obj.AddComponent<T>();
            b.Initialize(func, args);
            return obj;
        }

        /// <summary>
        /// Maps each enum value to the class name given to AddComponent. ORDER maps to GetOrder,
        /// SUCCESS to Normal, SUCCESS2 to Good, FAIL to Bad and TUMIKKO to Tumi, and any unlisted
        /// value gives null.
        /// </summary>
        static string toClassname(UNITBEHAVIOR be)
        {
            switch (be)
            {
                case UNITBEHAVIOR.WALK:
                    return "Walk";
                case UNITBEHAVIOR.WALK2:
                    return "Walk2";
                case UNITBEHAVIOR.WALKTUMIKKO:
                    return "WalkTumikko";
                case UNITBEHAVIOR.CARRY:
                    return "Carry";
                case UNITBEHAVIOR.CARRY2:
                    return "Carry2";
                case UNITBEHAVIOR.ORDER:
                    return "GetOrder";
                case UNITBEHAVIOR.SUCCESS:
                    return "Normal";
                case UNITBEHAVIOR.SUCCESS2:
                    return "Good";
                case UNITBEHAVIOR.FAIL:
                    return "Bad";
                case UNITBEHAVIOR.SITDOWN:
                    return "SitDown";
                case UNITBEHAVIOR.STANDUP:
                    return "StandUp";
                case UNITBEHAVIOR.DRINK:
                    return "Drink";
                case UNITBEHAVIOR.BYEBYE:
                    return "ByeBye";
                case UNITBEHAVIOR.FALLDOWN:
                    return "Falldown";
                case UNITBEHAVIOR.CONFUSE:
                    return "Confuse";
                case UNITBEHAVIOR.COLORTRANS:
                    return "ColorTrans";
                case UNITBEHAVIOR.FADEIN:
                    return "FadeIn";
                case UNITBEHAVIOR.FADEOUT:
                    return "FadeOut";
                case UNITBEHAVIOR.POPUP:
                    return "PopUp";
                case UNITBEHAVIOR.DRAWTIMER:
                    return "DrawTimer";
                case UNITBEHAVIOR.DRAWMESSAGE:
                    return "DrawMessage";
                case UNITBEHAVIOR.DRAWRESULT:
                    return "DrawResult";
                case UNITBEHAVIOR.DROPITEM:
                    return "DropItem";
                case UNITBEHAVIOR.DRAWNUMBER:
                    return "DrawNumber";
                case UNITBEHAVIOR.UPBEHAVIOR:
                    return "UpBehavior";
                case UNITBEHAVIOR.CUSTOMEREMITTER:
                    return "CustomerEmitter";
                case UNITBEHAVIOR.CUSTOMERGROUP:
                    return "CustomerGroup";
                case UNITBEHAVIOR.TUMIKKO:
                    return "Tumi";
                case UNITBEHAVIOR.MOVEWALL:
                    return "MoveWall";
                case UNITBEHAVIOR.SHAKEHAND:
                    return "ShakeHand";
                case UNITBEHAVIOR.TUMIKKOOBJECT:
                    return "TumikkoObject";
                default:
                    return null;
            }
        }

        private static void DestroyConflictObject(GameObject obj, UNITBEHAVIOR be)
        {
            switch (be)
            {
                case UNITBEHAVIOR.WALK:
                case UNITBEHAVIOR.WALK2:
                case UNITBEHAVIOR.CARRY:
                case UNITBEHAVIOR.CARRY2:
                case UNITBEHAVIOR.ORDER:
                case UNITBEHAVIOR.SUCCESS:
                case UNITBEHAVIOR.SUCCESS2:
                case UNITBEHAVIOR.FAIL:
                case UNITBEHAVIOR.FALLDOWN:
                    break;
                case UNITBEHAVIOR.DRAWMESSAGE:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 行動開始の初期化を行います
        /// </summary>
        protected virtual void Initialize(callback func, object[] args)
        {
            // Overrides must call this, before or after their own argument parsing, or Start never
            // leaves its wait.
            isInitialize = true;
            donecallback = func;
        }

        /// <summary>
        /// 開始メソッドです。
        /// </summary>
        IEnumerator Start()
        {
            // The poll covers a component whose Initialize has not run yet; through Add or
            // CreateComponent it runs right after AddComponent.
            this.status = STATUS.PREPARE;
            while (isInitialize == false) yield return new WaitForSeconds(0.1f);
            isDone = false;
            yield return StartCoroutine(BeforeMainLoop());
            this.status = STATUS.RUN;
            yield return StartCoroutine(MainLoop());
            yield return StartCoroutine(AfterMainLoop());
            // Dispose fires the callback and calls Destroy, which Unity carries out at the end of
            // the frame, so status still reaches EXIT.
            Dispose();
            this.status = STATUS.EXIT;
            yield return null;
        }

        /// <summary>
        /// コルーチンの中を記述しなさい
        /// </summary>
        protected virtual IEnumerator MainLoop()
        {
            yield return null;
        }

        /// <summary>
        /// 終わった後に実行するコルーチンを記述しなさい
        /// </summary>
        protected virtual IEnumerator AfterMainLoop()
        {
            yield return null;
        }

        protected virtual IEnumerator BeforeMainLoop()
        {
            yield return null;
        }

        /// <summary>
        /// onCompleteを呼ぶ
        /// </summary>
        protected void DoneCallback()
        {
            // Raises isDone only; the callback passed to Add runs later, from Dispose. Passing
            // this method as another behaviour's callback lets one behaviour wait for another to
            // finish.
            isDone = true;
        }

        /// <summary>
        /// 終了メソッドを呼ぶまで待ち続けます
        /// </summary>
        protected IEnumerator WaitDone()
        {
            // Clearing the flag first means only a DoneCallback after this point ends the wait,
            // which is checked every 0.1 s.
            isDone = false;
            while (isDone == false) yield return new WaitForSeconds(0.1f);
        }
        public virtual void Dispose()
        {
            // The callback runs before Destroy, and subclasses that override Dispose call this
            // base first.
            if (donecallback != null) donecallback();
            Destroy(this);
        }
    }
}
