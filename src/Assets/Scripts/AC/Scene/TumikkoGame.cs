/*
 * A 20-second throwing minigame scene. Initialize builds walls, a trigger area, a folder for
 * thrown pieces and the shaking hand platform. While time remains, MainLoop throws one piece per
 * 0.1 s tick while the left mouse button is held, and each throw spends one from
 * AC.House.tumicount. At the end it stops the hand, tells every TumikkoObject to exit and waits
 * until the folder is empty. It then converts the t1p–t4p tallies, which the pieces fill, into
 * AC.House.TippyCount, and waits for the result dialog to set isDone.
 */
using Behavior;
using System;

using System.Collections;

using System.Collections.Generic;
using System.Linq;


using System.Text;

using UnityEngine;
using UnityEngine.UI;

public class TumikkoGame : GameScene
{
    private GameObject tumikkofolder;

    /// <summary>
    /// Point tallies raised by TumikkoObject.addPoint when a piece exits; ClearMessage turns them
    /// into counts.
    /// </summary>
    public int t1p = 0;

    public int t2p = 0;

    public int t3p = 0;

    public int t4p = 0;

    /// <summary>
    /// Absolute Time.time at which throwing stops, set 20 seconds after play begins.
    /// </summary>
    protected float gametime = 0f;

    protected bool isDone = false;

    private ShakeHand hand = null;

    protected override IEnumerator MainLoop()
    {
        MusicMaster.musicmaster.Play(0);
        MusicMaster.musicmaster.SE(12);

        yield return StartCoroutine(MessageDraw("ゲームスタート！"));
        //ゲーム動作を始める
        isCanCtrlSkip = false;
        Time.timeScale = 1.0f;

        //main
        MusicMaster.musicmaster.Play(5);
        gametime = 20 + Time.time;

        hand.isStart = true;
        while (gametime > Time.time)
        {
            if (Input.GetMouseButton(0))
            {
                ThrowTumikko();
            }

            yield return new WaitForSeconds(0.1f);
        }
        hand.Exit();

        MusicMaster.musicmaster.Play(0);
        MusicMaster.musicmaster.SE(13);

        yield return StartCoroutine(MessageDraw("終了！"));
        isCanCtrlSkip = true;

        // Returns only once the folder has no children left, before the tallies are converted.
        yield return StartCoroutine(MoveAllTumikko());

        ClearMessage();
        yield return StartCoroutine(WaitDone());
    }

    private IEnumerator WaitDone()
    {
        isDone = false;
        // The loop ends when the dialog callback created in ClearMessage sets isDone.
        while (isDone == false)
        {
            yield return null;
        }
    }

    private IEnumerator MoveAllTumikko()
    {
        //全部動きを止める
        foreach (var obj in FindObjectsOfType<TumikkoObject>())
        {
            // Each Exit is guarded separately so one failure does not stop the rest, and the 0.05
            // s pause staggers the exits.
            try
            {
                if (obj != null)
                {
                    obj.Exit();
                }
            }
            catch (Exception e)
            {
                print(e);
            }
            yield return new WaitForSeconds(0.05f);
        }

        //全部なくなるまでまつ
        while (tumikkofolder.transform.childCount != 0)
        {
            yield return null;
        }
    }

    protected void ClearMessage()
    {
        // Rounds each tally up to whole units of 16 with integer division: 0 stays 0, 1 to 16 give
        // 1, 17 gives 2, and 40 gives (40+15)/16=3.
        t1p += 15;
        t2p += 15;
        t3p += 15;
        t4p += 15;

        t1p /= 16;
        t2p /= 16;
        t3p /= 16;
        t4p /= 16;
        // Each count is capped to 0..99 after adding; t3p feeds index 3 and t4p feeds index 2.
        AC.House.TippyCount[0] = Mathf.Clamp(AC.House.TippyCount[0] + t1p, 0, 99);
        AC.House.TippyCount[1] = Mathf.Clamp(AC.House.TippyCount[1] + t2p, 0, 99);
        AC.House.TippyCount[3] = Mathf.Clamp(AC.House.TippyCount[3] + t3p, 0, 99);
        AC.House.TippyCount[2] = Mathf.Clamp(AC.House.TippyCount[2] + t4p, 0, 99);

        StringBuilder sb = new StringBuilder();
        sb.Append("レッドティッピー ");
        sb.Append(t1p);
        sb.Append("羽");
        sb.AppendLine();
        sb.Append("ブルーティッピー ");
        sb.Append(t2p);
        sb.Append("羽");
        sb.AppendLine();
        sb.Append("イエローティッピー ");
        sb.Append(t4p);
        sb.Append("羽");
        sb.AppendLine();
        sb.Append("グリーンティッピー");
        sb.Append(t3p);
        sb.Append("羽");
        sb.AppendLine();

        // The callback sets isDone, which releases WaitDone and so ends MainLoop.
        InfoMessage.Create(InfoMessage.MessageType.ERROR, "ティッピーGET！", sb.ToString(), () =>
        {
            isDone = true;
        });

        MusicMaster.musicmaster.SE(10);
    }

    protected override void Dispose()
    {
        base.Dispose();
        Application.LoadLevel("menu");

    }

    private void InitHand()
    {
        GameObject handobj = Behavior.Behavior.Add(null, UNITBEHAVIOR.SHAKEHAND);
        handobj.transform.SetParent(transform);
        handobj.transform.localPosition = new Vector2(0.9f, -1.0f);
        hand = handobj.GetComponent<ShakeHand>();

    }

    /// <summary>
    /// The trigger box is 18 by 12 world units around this object; a piece leaving it is destroyed
    /// in OnTriggerExit2D.
    /// </summary>
    private void InitDestroyArea()
    {
        BoxCollider2D bc = gameObject.AddComponent<BoxCollider2D>();
        bc.size = new Vector2(18, 12);
        bc.isTrigger = true;
    }

    private void OnTriggerExit2D(Collider2D cd)
    {
        var tumikko = cd.GetComponent<TumikkoObject>();

        if (tumikko != null)
        {
            AC.spritefactory.DestroyObject(tumikko.gameObject, 0);
        }
    }

    private void InitTumikkoFolder()
    {
        // Parent of every thrown piece, so its child count tells MoveAllTumikko when all are gone.
        tumikkofolder = AC.spritefactory.CreateGameObject();
        tumikkofolder.transform.SetParent(this.transform);
        tumikkofolder.transform.localPosition = Vector2.zero;
    }

    protected override void Initialize()
    {
        base.Initialize();

        SetWall();

        InitDestroyArea();

        InitTumikkoFolder();

        InitHand();
    }

    private void ThrowTumikko()
    {
        // Picks a weighted random type, returns without throwing when nothing is in stock, spends
        // one from stock, then launches from (6,-4) toward the mouse's world position.
        TextureList tumikko = randomTumikko;

        if (tumikko == TextureList.NONE)
        {
            return;
        }
        DecTumikko(tumikko);

        var obj = Behavior.Behavior.Add(null, UNITBEHAVIOR.TUMIKKOOBJECT, null, tumikko);
        Vector3 handpos = Camera.main.ScreenToWorldPoint(Input.mousePosition) - new Vector3(6, -4);

        // Force follows vertical distance: |dy|/7 is clamped to 0.6..1.0 and multiplied by 1200,
        // so dy=3.5 gives 720 (clamped up from 0.5) and dy of 7 or more gives 1200; a random
        // factor of 0.9..1.1 is applied when the force is added.
        float forceval = Mathf.Clamp((Mathf.Abs(handpos.y) / 7), 0.6f, 1.0f) * 1200;

        handpos.z = 0;
        // Dividing x by 16 before normalizing makes the throw mostly vertical: (8,4) becomes
        // (0.5,4), about (0.12,0.99) after normalizing.
        handpos.x /= 16.0f;

        handpos.Normalize();

        obj.transform.SetParent(tumikkofolder.transform);
        obj.transform.position = new Vector2(6, -4);
        obj.rigidbody2D.AddForce((Vector2)handpos * forceval * UnityEngine.Random.Range(0.9f, 1.1f));
    }

    private TextureList randomTumikko
    {
        get
        {
            var list = randomList;

            if (list.Count == 0)
            {
                return TextureList.NONE;
            }

            return randomList[UnityEngine.Random.Range(0, list.Count)];
        }
    }

    private int toIndex(TextureList t)
    {
        // The tumicount index is the enum's integer value minus 302.
        return (int)t - 302;
    }

    private bool IsTumikkoEmpty(TextureList t)
    {
        return AC.House.tumicount[toIndex(t)] <= 0;
    }

    private void DecTumikko(TextureList t)
    {
        AC.House.tumicount[toIndex(t)]--;
    }

    private List<TextureList> randomList
    {
        get
        {
            // Builds a weighted pool of the types in stock. TM04, TM07 and TM10 appear three
            // times, TM03, TM06 and TM09 twice, and the rest once. With everything in stock that
            // is 9+6+5=20 entries, so TM04 is picked 3 times in 20.
            var ans = new List<TextureList>();
            if (IsTumikkoEmpty(TextureList.TM04) == false)
            {
                ans.AddRange(new TextureList[] { TextureList.TM04, TextureList.TM04, TextureList.TM04 });
            }

            if (IsTumikkoEmpty(TextureList.TM07) == false)
            {
                ans.AddRange(new TextureList[] { TextureList.TM07, TextureList.TM07, TextureList.TM07 });
            }

            if (IsTumikkoEmpty(TextureList.TM10) == false)
            {
                ans.AddRange(new TextureList[] { TextureList.TM10, TextureList.TM10, TextureList.TM10 });
            }

            if (IsTumikkoEmpty(TextureList.TM03) == false)
            {
                ans.AddRange(new TextureList[] { TextureList.TM03, TextureList.TM03 });

            }

            if (IsTumikkoEmpty(TextureList.TM06) == false)
            {
                ans.AddRange(new TextureList[] { TextureList.TM06, TextureList.TM06 });
            }

            if (IsTumikkoEmpty(TextureList.TM09) == false)
            {
                ans.AddRange(new TextureList[] { TextureList.TM09, TextureList.TM09 });
            }

            if (IsTumikkoEmpty(TextureList.TM02) == false)
            {
                ans.AddRange(new TextureList[] { TextureList.TM02 });

            }

            if (IsTumikkoEmpty(TextureList.TM05) == false)
            {
                ans.AddRange(new TextureList[] { TextureList.TM05 });
            }

            if (IsTumikkoEmpty(TextureList.TM08) == false)
            {
                ans.AddRange(new TextureList[] { TextureList.TM08 });

            }

            if (IsTumikkoEmpty(TextureList.TM01) == false)
            {
                ans.AddRange(new TextureList[] { TextureList.TM01 });
            }

            if (IsTumikkoEmpty(TextureList.TM11) == false)
            {
                ans.AddRange(new TextureList[] { TextureList.TM11 });

            }
            return ans;
        }
    }
}
