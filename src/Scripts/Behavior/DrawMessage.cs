/*
 * Shows a text bubble beside its owner for half a second, then fades it out. Initialize builds a
 * box sized to the message under the café's layer4, Update keeps the box at a fixed offset from
 * the owner, and Dispose removes it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace Behavior
{
    public class DrawMessage : Behavior
    {
        private GameObject msg;

        protected override void Initialize (callback func, object[] args)
        {
            base.Initialize (func, args);
            var mess = (string)args [0];
            if (mess.Length == 0) {
                mess = "…";
            }
            // Width grows by 12 units per character: a 5-character message gives w = 72, a 96 by
            // 48 box and a 72 by 18 text area.
            int w = mess.Length * 12 + 12;
            msg = AC.spritefactory.CreateImage (TextureList.JUDGEBOX_BASE, new Vector2 ((w + 24), 48), null);
            msg.transform.SetParent (AC.gamecaffe.layer4);
            var t = AC.spritefactory.CreateCanvasText (new Vector2 (w, 18), mess,12,Color.black);
            t.transform.SetParent (msg.transform);
            t.transform.localPosition = Vector2.zero;
        }

        protected override System.Collections.IEnumerator MainLoop ()
        {
            yield return new WaitForSeconds(0.5f);
            // FadeOut's completion calls this object's DoneCallback, so WaitDone ends when the
            // fade finishes.
            Add(msg, UNITBEHAVIOR.FADEOUT, DoneCallback);
            yield return StartCoroutine (WaitDone ());

        }

        void Update ()
        {
            if (msg != null) {
                msg.transform.localPosition = transform.localPosition + new Vector3 (70, 60);
            }
        }

        public override void Dispose ()
        {
            base.Dispose ();
            Destroy (msg);
        }
    }
}
