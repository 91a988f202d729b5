/*
 * Builds a character sprite from 11 texture parts plus a muka overlay, with limbs, body and slip
 * parented to the unit root and the four eye variants under the head. Behavior(u) stops running
 * coroutines, resets the pose with STOP, then starts a coroutine on this component named
 * u.ToString(). WALK runs without being awaited, and every other behavior is awaited to its end.
 * iTween drives the muka shake and the color fades.
 */
using UnityEngine;
using System.Collections;

public class Unit2 : MonoBehaviour
{
    protected GameObject[] partslist;
    private UNITBEHAVIOR prevBehavior;
    /// <summary>
    /// Left at 0.25 here; subclasses can read it.
    /// </summary>
    protected float speed = 0.25f;

    public static Unit2 Create(ChrID id)
    {
        GameObject g = AC.spritefactory.CreateGameObject();
        Unit2 unit = g.AddComponent<Unit2>();
        unit.Initialize(id);
        return unit;
    }

    public GameObject body
    {
        // Part indices follow texture order (base + i): 0 head, 1 eye1, 2 body, 3–6 arms and legs,
        // 7–9 eye2–eye4, 10 slip, and 11 the muka overlay.
        get { return partslist[2]; }
    }

    public GameObject head
    {
        get { return partslist[0]; }
    }

    public GameObject rightArm
    {
        get { return partslist[3]; }
    }

    public GameObject leftArm
    {
        get { return partslist[4]; }
    }

    public GameObject rightLeg
    {
        get { return partslist[5]; }
    }

    public GameObject leftLeg
    {
        get { return partslist[6]; }
    }

    public GameObject eye1
    {
        get { return partslist[1]; }
    }

    public GameObject eye2
    {
        get { return partslist[7]; }
    }

    public GameObject eye3
    {
        get { return partslist[8]; }
    }

    public GameObject eye4
    {
        get { return partslist[9]; }
    }

    public GameObject muka
    {
        get { return partslist[11]; }
    }

    public GameObject slip
    {
        get { return partslist[10]; }
    }


    public void Initialize(ChrID id)
    {
        LoadTexure(id);
    }

    public IEnumerator Behavior(UNITBEHAVIOR u)
    {
        // Clears any running behavior before STOP resets the pose.
        StopAllCoroutines();
        yield return StartCoroutine(STOP());
        // Only looping behaviors run unawaited, so this coroutine ends right away for them.
        if(isLoopBehavior(u))
            StartCoroutine(u.ToString());
        else
            yield return StartCoroutine(u.ToString());
    }

    private void LoadTexure(ChrID id)
    {
        TextureList tex = GetBaseTextureList(id);
        partslist = new GameObject[12];

        gameObject.AddComponent<RectTransform>();

		for(int i = 0; i < 11; i++)
		{
			// Enum arithmetic: each part's texture is i steps after the character's base value, so
			// the part textures must follow each other in TextureList.
			partslist[i] = AC.spritefactory.CreateImage(tex + i);
            partslist[i].name = (tex + i).ToString();
            var rect = partslist[i].transform as RectTransform;
            // Moves the image so its rectangle is centred on the parent's origin, whatever its
            // pivot: a 100×50 image with pivot (0,1) goes to (-50, 25).
            rect.anchoredPosition = new Vector2(-rect.sizeDelta.x * (0.5f - rect.pivot.x), -rect.sizeDelta.y * (0.5f - rect.pivot.y));
        }

        // Sibling order decides UI draw order, so the parts listed later (body, then slip) draw
        // over the head and limbs.
        GameObject[] parentbase = new GameObject[] { head, rightArm, rightLeg, leftArm, leftLeg, body, slip };
        foreach (var g in parentbase)
            g.transform.SetParent(transform);

        GameObject[] eyes = new GameObject[] { eye1, eye2,eye3, eye4 };
        foreach (var g in eyes)
            g.transform.SetParent(head.transform);

        // Added after the other parts so it draws on top of them.
        partslist[11] = AC.spritefactory.CreateImage(TextureList.MUKAMUKA);
        partslist[11].transform.SetParent(transform);
        partslist[11].transform.localPosition = Vector2.zero;

        // Only eye1 starts visible, and the slip and muka parts start hidden.
        SetFace(0);
        slip.SetActive(false);
        mukamuka = false;
    }

    TextureList GetBaseTextureList(ChrID id)
    {
        switch(id)
        {
            case ChrID.CHINO:
                return TextureList.M01_00;
            case ChrID.COCOA:
                return TextureList.M02_00;
            case ChrID.RIZE:
                return TextureList.M03_00;
            case ChrID.CUSTOMER_001:
                return TextureList.C01_00;
            case ChrID.CUSTOMER_002:
                return TextureList.C02_00;
            case ChrID.CUSTOMER_003:
                return TextureList.C03_00;
            case ChrID.CUSTOMER_004:
                return TextureList.C04_00;
            case ChrID.CUSTOMER_005:
                return TextureList.C05_00;
            case ChrID.CUSTOMER_006:
                return TextureList.C06_00;
            default:
                return TextureList.NONE;
        }
    }

    public bool mukamuka
    {
        set
        {
            // Stops any running shake before starting a new one, so setting true twice does not
            // stack loops; the shake begins after a 1 s delay.
            muka.SetActive(value);
            iTween.Stop(muka);
            if(value)
            {
                iTween.ShakePosition(muka, iTween.Hash(
                    "amount", new Vector3(10f, 10f),
                    "delay", 1f,
                    "time", 0.2f,
                    "islocal", true,
                    "looptype", iTween.LoopType.loop));
            }
        }
    }

    protected IEnumerator STOP()
    {
        iTween.Stop(gameObject, "rotate", true);
        iTween.Stop(gameObject, "move", true);
        // Puts the unit and every part back to the rest pose and waits one frame, so the next
        // behavior starts from zero.
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
        foreach (var p in partslist)
            p.transform.localEulerAngles = Vector3.zero;
        SetFace(0);

        yield return null;
    }

    public void SetFace(int mode)
    {
        var gb = new GameObject[] { eye1, eye2, eye3, eye4 };
        foreach (var g in gb)
            g.SetActive(false);
        // mode selects eye1 through eye4 (0–3) and hides the other three.
        gb[mode].SetActive(true);
    }

    void OnDestroy()
    {
        iTween.Stop(gameObject, true);
        StopAllCoroutines();
    }

    public void ColorFade(Color e, float time, bool isloop)
    {
        // Fades the unit toward color e over time seconds, repeating when isloop is true.
        iTween.ColorTo(gameObject, iTween.Hash("color", e, "time", time, "looptype", isloop ? iTween.LoopType.loop : iTween.LoopType.none));
    }

    protected virtual bool isLoopBehavior(UNITBEHAVIOR u)
    {
        // Only WALK is treated as looping; subclasses can add others.
        return u == UNITBEHAVIOR.WALK;
    }
}
