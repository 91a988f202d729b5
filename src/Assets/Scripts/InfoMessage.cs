/*
 * Builds a modal message box as a full-screen Button. The Button's own image is a darkened
 * 1280x768 backdrop; a window image sits centred on it, carrying the caption and either an
 * explanation (ERROR) or yes and no labels (YESNO). Every way of closing goes through Remover,
 * which fades the box out over 0.2 s, destroys it and runs caller. For YESNO, BuildInner moves the
 * callback to caller2 so that only yes runs it. Create is the entry point and attaches the box to
 * a Canvas found in the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

public class InfoMessage : Button
{
	//それぞれのボタンに戻すメソッドを登録するやつ

	class Selectableinfo
	{
		public Selectable sel;
		public bool enable;
		public Selectableinfo(Selectable s)
		{
			sel = s;
			enable = s.enabled;
			sel.enabled = false;
		}

		public void Recover()
		{
			sel.enabled = enable;
		}
	}

	List<Selectableinfo> selinfo;

	/// <summary>
	/// caller runs on every close through Remover. caller2 runs only from the yes label.
	/// </summary>
	protected UnityEngine.Events.UnityAction caller = null;
	protected UnityEngine.Events.UnityAction caller2 = null;

	protected GameObject infobase;


    public enum MessageType
    {
        ERROR,
        YESNO
    }

    /// <summary>
    /// The optional callback is passed to Initialize before the box is returned.
    /// </summary>
    public static InfoMessage Create(MessageType tp, string caption, string explain, UnityEngine.Events.UnityAction call = null)
    {
        var go = AC.spritefactory.CreateGameObject();
        InfoMessage m = go.AddComponent<InfoMessage>();
        m.Initialize(tp, caption, explain, call);
        return m;
    }

    /// <summary>
    /// Initialize reads this once for the window image, and subclasses may override it.
    /// </summary>
    virtual protected TextureList windowtexture
    {
        get{ 
            return TextureList.INFO;
        }
    }

    virtual protected void Initialize(MessageType tp, string caption, string explain, UnityEngine.Events.UnityAction call = null)
    {
        caller = call;

        // The backdrop Image ends up on this object itself, which is why the next line and
        // SetButtonsListener fetch it from this.gameObject.
        AC.spritefactory.CreateImage(TextureList.BASE, new Vector2(1280, 768), this.gameObject);
		// Alpha 192 of 255 leaves the scene behind partly visible.
		this.gameObject.GetComponent<Image>().color = new Color32 (0x38, 0x2d, 0x2c, 192);

		infobase = AC.spritefactory.CreateImage (windowtexture);
		infobase.transform.parent = this.transform;
		infobase.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		// The shadow falls 4 units right and 4 units down.
		infobase.AddComponent<Shadow>().effectDistance = new Vector2 (4.0f, -4.0f);

        BuildInner(caption, explain, tp);

        SetButtonsListener();

        // Needs an active Canvas, such as the one GameScene.Initialize creates. If none exists,
        // parent is null and the next line throws a NullReferenceException.
        Canvas parent = Object.FindObjectOfType<Canvas>();
        this.transform.parent = parent.transform;
        this.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }

    virtual protected void BuildInner(string caption, string explain, MessageType tp)
    {
        var c = AC.spritefactory.CreateCanvasText(new Vector2(448, 64), caption , 64, new Color32(0xd0, 0xa5, 0xa3, 255)).GetComponent<Text>();
        c.rectTransform.parent = infobase.transform;
        c.rectTransform.anchoredPosition = new Vector2(96.0f, 64.0f);
        c.fontStyle = FontStyle.Bold;
        c.gameObject.AddComponent<Outline>().effectColor = new Color32(236, 236, 236, 255);
        c.alignment = TextAnchor.LowerLeft;

        // Only ERROR shows the explain text. YESNO ignores it.
        if (tp == MessageType.ERROR)
        {
			var e = AC.spritefactory.CreateCanvasText(new Vector2(448, 128), explain , 20, new Color32(0x38, 0x2d, 0x2c, 255)).GetComponent<Text>();
			e.rectTransform.parent = infobase.transform;
			e.rectTransform.anchoredPosition = new Vector2(96.0f, -52.0f);
			e.alignment = TextAnchor.UpperLeft;
        }
        else
        {
            // Clearing caller makes Remover run nothing, so a no click or a backdrop click just
            // closes the box. The callback stays reachable only through caller2 on yes.
            caller2 = caller;
            caller = null;

			var e1 = AC.spritefactory.CreateCanvasText(new Vector2(448, 64), "はい" , 36, new Color32(0x38, 0x2d, 0x2c, 255)).GetComponent<Text>();
			e1.rectTransform.parent = infobase.transform;
			e1.rectTransform.anchoredPosition = new Vector2(136.0f, -48.0f);
			e1.alignment = TextAnchor.UpperLeft;
            e1.gameObject.AddComponent<Button>().onClick.AddListener(delegate
               {
                    // The callback runs before Remover, while the box is still visible. The
                    // save-reset dialog uses this to open its follow-up message.
                    if (caller2 != null) caller2();
					Remover();
                });

			var e2 = AC.spritefactory.CreateCanvasText(new Vector2(448, 64), "いいえ" , 36, new Color32(0x38, 0x2d, 0x2c, 255)).GetComponent<Text>();
			e2.rectTransform.parent = infobase.transform;
			e2.rectTransform.anchoredPosition = new Vector2(372.0f, -48.0f);
			e2.alignment = TextAnchor.UpperLeft;
			e2.gameObject.AddComponent<Button>().onClick.AddListener(delegate
                {
					Remover();
                });
        }
    }

    virtual protected void SetButtonsListener()
    {
        // A click that no child Button handles bubbles up to this Button, so clicking the backdrop
        // or the window closes the box.
        this.image = this.gameObject.GetComponent<Image>();
        // With Transition.None, the backdrop does not tint on hover or press.
        this.transition = Transition.None;
        this.onClick.AddListener(Remover);
    }

    virtual protected void Remover()
    {
		// The fade and the delayed destroy both last 0.2 s. The callback below runs immediately
		// rather than after the fade.
		Behavior.ColorTrans.SetAlphaAll(this.gameObject, 0.0f, 0.2f);
		AC.spritefactory.DestroyObject (this.gameObject , 0.2f);
        if(caller != null) caller();
    }
}
