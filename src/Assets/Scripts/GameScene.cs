/*
 * Runs every scene built on this class in a fixed order. Start sets up the scene, fades in from
 * black, runs the subclass's MainLoop until it ends, fades out to black, then calls Dispose.
 * Update applies speed keys and then calls the Updatecore hook every frame. Initialize assigns the
 * shared canvas field, which the fades, MessageDraw and subclasses use to parent their UI, so it
 * has to run before any of them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameScene : MonoBehaviour
{
    /// <summary>
    /// When true, holding left Ctrl runs the game at double speed and left Shift at half speed.
    /// When false, Update never touches Time.timeScale.
    /// </summary>
    public bool isCanCtrlSkip;
    public Canvas canvas;
    public SpriteFactory spritefactory;
    bool isComplete;
    /// <summary>
    /// Holds the overlay from the latest fadein or fadeout. fadein destroys its own overlay, but
    /// fadeout leaves its black image on screen.
    /// </summary>
    Image fadeimage;
    protected GameObject wallpaper;

    /// <summary>
    /// Start returns IEnumerator, so Unity runs it as a coroutine. Each yield on StartCoroutine
    /// waits for the inner routine to end, which makes setup, fade in, main loop, fade out and
    /// cleanup strictly sequential.
    /// </summary>
    IEnumerator Start()
    {
        Initialize();

        // Time.timeScale is global and survives scene loads. Resetting it here stops a 0, 0.5 or 2
        // from another scene carrying over, since a 0 would stall the scaled WaitForSeconds inside
        // the fades.
        Time.timeScale = 1f;

        yield return StartCoroutine("fadein");

        yield return StartCoroutine(MainLoop());

        yield return StartCoroutine("fadeout");

        Dispose();
    }
    /// <summary>
    /// The base version ends at once, so a scene that does not override MainLoop fades in and
    /// straight back out.
    /// </summary>
    protected virtual IEnumerator MainLoop()
    {
        yield break;
    }

    /// <summary>
    /// 壁紙設定、スプライトレンダラーだコレ
    /// </summary>
    protected GameObject SetWall()
    {
        wallpaper = AC.spritefactory.CreateSpriteRenderer(TextureList.WALLPAPER);
        wallpaper.GetComponent<SpriteRenderer>().sortingOrder = -100; //スプライトデフォでorder0なので、中心に0.0
        return wallpaper;
    }

    void Update()
    {
        // A timeScale of 0 means paused. Without this check, releasing the keys would set 1.0 and
        // lift the pause.
        if(isCanCtrlSkip && Time.timeScale != 0.0f) //ポーズ中は操作しない
        {
            // Ctrl is tested first, so it wins when both keys are held.
            if (Input.GetKey(KeyCode.LeftControl))
            {
                Time.timeScale = 2.0f;
            }
            else if (Input.GetKey(KeyCode.LeftShift))
            {
                Time.timeScale = 0.5f;
            }
            else
            {
                // With neither key held the speed returns to 1, so a speed change lasts only while
                // its key is down.
                Time.timeScale = 1.0f;
            }
        }
        // Runs whether or not the speed keys are enabled or the game is paused.
        Updatecore();
    }

    protected virtual void Updatecore()
    {
    }

    /// <summary>
    /// 初期化ルーチン
    /// シーン遷移した最初しか実行されない
    /// </summary>
    protected virtual void Initialize()
    {
        // Gamedata and the sprite factory are initialised before the factory is asked to create
        // any objects below.
        Gamedata.Initialize();
        SpriteFactory.instance.Initialize();

        var CanvasGO = SpriteFactory.instance.CreateGameObject();
        CanvasGO.transform.parent = this.transform;
        CanvasGO.name = "Canvas";
        canvas = CanvasGO.AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        // The GraphicRaycaster plus the EventSystem and input modules below let canvas buttons
        // receive both mouse and touch input.
        CanvasGO.AddComponent<GraphicRaycaster>();

        var event_go = SpriteFactory.instance.CreateGameObject();
        event_go.transform.parent = this.transform;
        event_go.name = "EventSystem";
        event_go.AddComponent<UnityEngine.EventSystems.EventSystem>();
        event_go.AddComponent<UnityEngine.EventSystems.TouchInputModule>();
        event_go.AddComponent<UnityEngine.EventSystems.StandaloneInputModule>();
    }

    /// <summary>
    /// 後片付けルーチン
    /// シーン遷移した最後しか実行されない
    /// </summary>
    protected virtual void Dispose()
    {
        SpriteFactory.instance.Dispose();
        AC.savedata.Save();
        System.GC.Collect();
    }

    protected IEnumerator fadein()
    {
        fadeimage = CreateFadeImage();

        // Fades the new opaque black image to alpha 0 over 0.25 s. Passing true makes the fade
        // ignore Time.timeScale.
        fadeimage.CrossFadeAlpha(0.0f, 0.25f, true);

        yield return new WaitForSeconds(0.25f);

        AC.spritefactory.DestroyObject(fadeimage.gameObject);

        yield return null;
    }
    protected IEnumerator fadeout()
    {
        fadeimage = CreateFadeImage();

        // The new image starts opaque, so its alpha is first dropped to 0 instantly. Without this,
        // the fade to 1 would show no change.
        fadeimage.CrossFadeAlpha(0.0f, 0.0f, false);
        fadeimage.CrossFadeAlpha(1.0f, 0.25f, true);

        yield return new WaitForSeconds(0.25f);
    }

    Image CreateFadeImage()
    {
        var go = AC.spritefactory.CreateImage(TextureList.BASE, new Vector2(1280, 768));
        go.GetComponent<Image>().color = Color.black;
        go.transform.parent = canvas.transform;
        go.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

        return go.GetComponent<Image>();
    }

    /// <summary>
    /// Shows a 128-point white caption centred on the canvas. It starts invisible, grows in from
    /// 1.5x while fading in over 1 s, then rises to local y 60 while fading out over 1 s, and is
    /// destroyed after about 2 s.
    /// </summary>
    protected IEnumerator MessageDraw(string message)
    {
        var g = AC.spritefactory.CreateCanvasText(new Vector2(1280.0f,768.0f), message, 128, Color.white);
        g.AddComponent<Shadow>();
        g.transform.SetParent(canvas.transform);
        g.transform.localPosition = Vector2.zero;

		// Alpha is zeroed before the first rendered frame so the text never flashes at full
		// opacity before the fade-in starts.
		Behavior.ColorTrans.SetAlphaAll (g, 0.0f);

		yield return null;
	
		iTween.ScaleFrom (g, new Vector3 (1.5f, 1.5f), 1.0f);
		Behavior.Behavior.Add (g, UNITBEHAVIOR.FADEIN, null, 1.0f);

        yield return new WaitForSeconds(1.0f);

		iTween.MoveTo (g, iTween.Hash ("position", new Vector3 (0.0f, 60.0f), "time", 1.0f, "islocal", true));
		Behavior.Behavior.Add (g, UNITBEHAVIOR.FADEOUT, null, 1.0f);

        yield return new WaitForSeconds(1.0f);

        AC.spritefactory.DestroyObject(g);

        yield return null;
    }
}
