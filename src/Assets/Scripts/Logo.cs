/*
 * Plays the intro, sliding logo images in and fading them out. Dispose then loads the title scene.
 */
using UnityEngine;
using System.Collections;

public class Logo : GameScene
{
    protected override IEnumerator MainLoop()
    {
        // Even i enter from -800 and odd i from +800. Each targets x = -400 + 80i, so i 0 lands at
        // -400 and i 7 at 160. With the 0.2 s stagger, the last one starts at 1.4 s.
        for (int i = 0; i < 8; ++i)
        {
            var logogo = AC.spritefactory.CreateImage(TextureList.LOGOMAKES + i);
            logogo.transform.SetParent(this.canvas.transform);
            logogo.transform.localPosition = new Vector2(i % 2 == 0 ? -800.0f : 800.0f, 0.0f);
            iTween.MoveTo(logogo, iTween.Hash("position", new Vector3(-400.0f + i * 80.0f,0.0f), "time", 1.0f, "islocal", true));
            yield return new WaitForSeconds(0.2f);
        }

        var logo = AC.spritefactory.CreateImage(TextureList.IXVILOR);
        logo.transform.SetParent(this.canvas.transform);
        logo.transform.localPosition = new Vector2(800.0f , 0.0f);

        iTween.MoveTo(logo, iTween.Hash("position", new Vector3(340.0f, 0.0f), "time", 1.0f, "islocal", true));

        yield return new WaitForSeconds(1.0f);

        foreach (Transform child in this.canvas.transform)
        {
            logo.transform.SetParent(this.canvas.transform);
            // Tweens every canvas child to transparent white over 1 s. The wait below lets the
            // tween finish before the base fade-out.
            iTween.ColorTo(child.gameObject, new Color(1.0f, 1.0f, 1.0f, 0.0f), 1.0f);
        }
        
        yield return new WaitForSeconds(1.0f);
    }

    protected override void Dispose()
    {
        base.Dispose();
        // The title scene loads only after the base class has disposed the sprite factory and
        // saved.
        Application.LoadLevel("title");
    }
}
