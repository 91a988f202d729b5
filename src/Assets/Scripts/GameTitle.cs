/*
 * Shows the title menu and waits for a choice. Initialize extends the base setup with title music,
 * wallpaper, a sliding character and logo, a version label, four buttons and an emitter. MainLoop
 * polls the mode field each frame until a button callback changes it from MODE_WAIT. The base
 * class then fades out, and Dispose cleans up before loading the menu scene or quitting. The
 * web-page and save-reset buttons leave mode unchanged, so the title stays open after them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameTitle : GameScene
{
    /// <summary>
    /// Written by the button callbacks and read by MainLoop and Dispose. The first click that sets
    /// it to MODE_TRIAL or MODE_EXIT ends the scene.
    /// </summary>
    int mode = MODE_WAIT;

    const int MODE_WAIT      = -1;
    const int MODE_TRIAL     = 0;
    const int MODE_EXIT      = 2;

    protected override void Initialize()
    {
        // The base call comes first because it creates the canvas that every SetParent below
        // relies on.
        base.Initialize();

        MusicMaster.musicmaster.Play((int)BGM.TITLE);

        SetWall();

		var chara = AC.spritefactory.CreateImage (TextureList.CHAR);
		chara.transform.SetParent (this.canvas.transform);
		chara.transform.localScale = new Vector2 (0.5f, 0.5f);
		chara.transform.localPosition = new Vector2(-400.0f , -60.0f);
		// The character starts at local (-400,-60) at half scale. RightIn is given the point
		// (700,-60) and a value of 1.0.
		Behavior.Behavior.CreateComponent<Behavior.RightIn> (chara, null, new Vector3(700.0f, -60.0f), 1.0f);

		var rogo = AC.spritefactory.CreateImage (TextureList.ROGO);
		rogo.transform.SetParent (this.canvas.transform);
		rogo.transform.localPosition = new Vector2(0.0f, 211.0f);
		rogo.transform.localScale = new Vector2 (0.7f, 0.7f);
		// The logo gets the mirrored x of -700 at its own height of 211.
		Behavior.Behavior.CreateComponent<Behavior.RightIn> (rogo, null, new Vector3(-700.0f, 211.0f), 1.0f);

		var v = AC.spritefactory.CreateCanvasText(new Vector2(256,64), "version 1.00", 24, Color.black);
		v.transform.SetParent(this.canvas.transform);
		v.transform.localPosition = new Vector2(-24.0f, -92.0f);

		// The buttons stack 48 units apart at x 24, with y at -144, -192, -240 and -288. The int
		// passed to each callback is ignored.
		var bt1 = MenuMain.SelectButton.Create(0, "体験版" , new Vector2(256,64), (int it)=>{mode = MODE_TRIAL;});
		bt1.transform.parent = this.canvas.transform;
		bt1.transform.localPosition = new Vector2(24.0f, -144.0f);

		// Opens a web page through the operating system shell and leaves mode at MODE_WAIT, so the
		// title keeps running.
		var bt2 = MenuMain.SelectButton.Create(0, "WEBページへ", new Vector2(256, 64), delegate(int it)
			{
				System.Diagnostics.Process.Start("http://studio.example");
			}
		);

		bt2.transform.parent = this.canvas.transform;
		bt2.transform.localPosition = new Vector2(24.0f, -192.0f);

		var bt3 = MenuMain.SelectButton.Create(0, "終了", new Vector2(256, 64), (int it)=>{mode = MODE_EXIT;});
		bt3.transform.parent = this.canvas.transform;
		bt3.transform.localPosition = new Vector2(24.0f, -240.0f);

		// Only opens a confirmation dialog. The mode is unchanged, so the title stays.
		var bt4 = MenuMain.SelectButton.Create(0, "セーブデータ初期化", new Vector2(256, 64), (int it) =>{
				initsave();
			});
		bt4.transform.parent = this.canvas.transform;
		bt4.transform.localPosition = new Vector2(24.0f, -288.0f);

        // The emitter is reparented under this scene object so Dispose can find it again with
        // GetComponentInChildren.
        var bgo = Behavior.Behavior.CreateComponent<Behavior.TumiEmitter>(null, null, new Vector3(4.0f, 1.0f));
        bgo.transform.SetParent(this.transform);
        bgo.transform.localPosition = new Vector2(+4.0f, 0.0f);
    }

	protected override IEnumerator MainLoop()
	{
        // Checks once per frame. Button clicks are handled by the UI between these checks.
        while (mode == MODE_WAIT)
        {
            yield return null;
        }
    }

    void debug()
    {
        AC.House.TippyCount[0] = 99;
        AC.House.TippyCount[1] = 99;
        AC.House.TippyCount[2] = 99;
        AC.House.TippyCount[3] = 99;
        AC.House.heartP = 99999;
        AC.skillmanager.Get(ChrID.HOUSE, SkillTypes.HP)       .lv = 30;
        AC.skillmanager.Get(ChrID.HOUSE, SkillTypes.SP)       .lv = 30;
        AC.skillmanager.Get(ChrID.HOUSE, SkillTypes.ORDER)    .lv = 30;
        AC.skillmanager.Get(ChrID.HOUSE, SkillTypes.CASHER)   .lv = 30;
        AC.skillmanager.Get(ChrID.HOUSE, SkillTypes.CARRYITEM).lv = 30;
        AC.skillmanager.Get(ChrID.HOUSE, SkillTypes.MOVE)     .lv = 30;
        AC.skillmanager.Get(ChrID.HOUSE, SkillTypes.MAKECOFFEE).lv = 30;
        AC.skillmanager.Get(ChrID.HOUSE, SkillTypes.LATE)     .lv = 30;
        AC.skillmanager.Get(ChrID.HOUSE, SkillTypes.TIPPY)    .lv = 30;
        for(int i = 1; i < 11; ++ i)
        {
            AC.House.SetStageClear(i, true);
        }
    }

	/// <summary>
	/// The YESNO message runs the delegate only when yes is clicked. It then resets the save data,
	/// writes it out, and reports the result with an ERROR-type message that has no callback.
	/// </summary>
	void initsave ()
	{
		InfoMessage.Create (InfoMessage.MessageType.YESNO, 
            "初期化しますか？", string.Empty, 
            delegate {
				AC.savedata.Initialize();
				AC.savedata.Save();
				InfoMessage.Create (InfoMessage.MessageType.ERROR, "初期化", "セーブデータを初期化しました");
			}
		);
	}

	protected override void Dispose()
	{
        // The emitter is disposed and its component destroyed before base.Dispose tears down the
        // sprite factory and saves.
        var bgo = gameObject.GetComponentInChildren<Behavior.TumiEmitter>();
        bgo.Dispose();
        Destroy(bgo);
        base.Dispose();
        // Runs after base cleanup. MODE_WAIT cannot reach this point, because MainLoop only ends
        // once mode has changed.
        switch (mode)
        {
            case MODE_TRIAL://trial
                Application.LoadLevel("menu");
                break;
            case 1://blog
                break;
            case MODE_EXIT://end
                Application.Quit();
                break;
        }
    }
}
