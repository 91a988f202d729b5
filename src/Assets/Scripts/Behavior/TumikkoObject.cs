/*
 * A thrown physics piece. Initialize reads its TextureList from args[0] and adds a sprite, a
 * Rigidbody2D and a circle collider with random friction, then sets scale and gravity by size
 * class. MainLoop nudges it sideways at random intervals until Exit sets isDone. It then makes its
 * collider a trigger, plays a sound and credits points to the TumikkoGame tallies through
 * addPoint. Finally it floats and fades a point label on the game's canvas while sending the piece
 * upward and fading it.
 */
using System;
using System.Collections;

using System.Collections.Generic;


using UnityEngine;

namespace Behavior
{
    public class TumikkoObject : Behavior
    {
        public TextureList tumikko;
        private float shaketime = 0;



        protected override void Initialize(callback func, params object[] args)
        {
            base.Initialize(func, args);

            // args[0] must be a TextureList, since the cast throws otherwise.
            tumikko = (TextureList)args[0];

            AC.spritefactory.CreateSpriteRenderer(tumikko, gameObject);

            gameObject.AddComponent<Rigidbody2D>();

            PhysicsMaterial2D pm = new PhysicsMaterial2D();
            pm.friction = UnityEngine.Random.Range(0.2f, 0.3f);

            // Runs after the Rigidbody2D is added because SetScale sets its gravityScale.
            transform.localScale = SetScale(tumikko);

            var cd = gameObject.AddComponent<CircleCollider2D>();
            cd.radius = 0.5f;
            cd.sharedMaterial = pm;
        }

        Vector3 SetScale(TextureList t)
        {


            // Three size classes: small pieces scale 0.7 with gravity 0.7, medium ones 1 with
            // default gravity, large ones 1.25 with gravity 3; any other type gets zero scale.
            switch (t)
            {
                case TextureList.TM01:
                case TextureList.TM02:
                case TextureList.TM05:
                case TextureList.TM08:
                case TextureList.TM10:
                    rigidbody2D.gravityScale = 0.7f;
                    return new Vector3(0.7f, 0.7f);

                case TextureList.TM03:
                case TextureList.TM06:
                case TextureList.TM09:
                    return new Vector3(1, 1);

                case TextureList.TM04:
                case TextureList.TM07:
                case TextureList.TM11:
                    rigidbody2D.gravityScale = 3.0f;
                    return new Vector3(1.25f, 1.25f);

                default://ありえない
                    return Vector3.zero;
            }



        }

        void SetShakeTime()
        {
            // Next nudge happens 3 to 10 seconds from now, stored as an absolute Time.time.
            shaketime = UnityEngine.Random.Range(3f, 10f) + Time.time;
        }

        protected override IEnumerator MainLoop()
        {
            SetShakeTime();
            while (isDone == false)
            {


                if (shaketime < Time.time)
                {
                    // Integer Range gives a sideways push from -200 to 199.
                    rigidbody2D.AddForce(Vector2.right * UnityEngine.Random.Range(-200, 200));
                    SetShakeTime();
                }

                yield return new WaitForSeconds(0.1f);
            }

            //ピックアップ

            collider2D.isTrigger = true;
            MusicMaster.musicmaster.SE(15);
            TumikkoGame tg = FindObjectOfType<TumikkoGame>();

            // Points are credited only after the collider becomes a trigger and the sound has
            // played, once per exit.
            int p = addPoint(tg);

            // The label reads, for example, 5Point, with font size 24 + p*2, so 5 points gives 34
            // and 10 gives 44.
            var pointobj = AC.spritefactory.CreateCanvasText(new Vector2(120, 120), p + "Point", 24 + p * 2, Color.white);

            pointobj.transform.SetParent(tg.canvas.transform);
            pointobj.transform.localPosition = transform.localPosition * 100;

            iTween.MoveTo(pointobj, iTween.Hash(
                "position", pointobj.transform.localPosition + new Vector3(0, 60),
                "islocal", true
                , "time", 1.0f));
            pointobj.SetAlphaAll(0, 1.0f);

            // Rises to y 4.5 while fading to transparent over 0.5 s.
            iTween.MoveTo(gameObject, new Vector2(gameObject.transform.position.x, 4.5f), 0.5f);
            iTween.ColorTo(gameObject, new Color(0, 0, 0, 0), 0.5f);

            yield return new WaitForSeconds(1);
            yield return null;

        }

        int addPoint(TumikkoGame tg)
        {
            var t = tumikko;


            // Each type adds to one tally and returns the same amount: TM01 and TM10 give 1 to
            // t4p; TM02, TM03 and TM04 give 1, 5 and 10 to t1p; TM05 to TM07 do the same for t3p;
            // TM08, TM09 and TM11 for t2p; anything else gives 0.
            switch (t)
            {
                case TextureList.TM01:
                case TextureList.TM10:
                    tg.t4p++;
                    return 1;
                case TextureList.TM02:
                    tg.t1p++;
                    return 1;
                case TextureList.TM03:
                    tg.t1p += 5;
                    return 5;
                case TextureList.TM04:
                    tg.t1p += 10;
                    return 10;
                case TextureList.TM05:
                    //緑
                    tg.t3p++;
                    return 1;

                case TextureList.TM06:
                    //緑
                    tg.t3p += 5;
                    return 5;
                case TextureList.TM07:
                    //緑
                    tg.t3p += 10;
                    return 10;
                case TextureList.TM08:
                    tg.t2p++;
                    return 1;
                case TextureList.TM09:
                    tg.t2p += 5;
                    return 5;
                case TextureList.TM11:
                    tg.t2p += 10;
                    return 10;
                default: //ありえない
                    return 0;
            }



        }

        public override void Dispose()
        {
            base.Dispose();
            // After base cleanup the object is destroyed with no delay.
            AC.spritefactory.DestroyObject(gameObject, 0);
        }

        public void Exit()
        {
            // Only sets the flag; MainLoop sees it within 0.1 s and runs the pickup sequence.
            isDone = true;
        }
    }
}
