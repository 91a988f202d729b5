/*
 * Shows a judgement mark over a base box, with sorting orders 50 and 51 keeping the mark on top.
 * It then fades the box out and destroys it.
 */
using UnityEngine;

public class JudgeBox : MonoBehaviour {

    public static JudgeBox Create(TextureList tl) {

        GameObject parent = SpriteFactory.instance.CreateSpriteRenderer (TextureList.JUDGEBOX_BASE);
        parent.renderer.sortingOrder = 50;
        
        GameObject child = SpriteFactory.instance.CreateSpriteRenderer (tl);
        child.transform.parent = parent.transform;
        child.transform.localPosition = Vector3.zero;
        child.renderer.sortingOrder = 51;
        
        return parent.AddComponent<JudgeBox>();
    }
    

    void Start () {
        // The fade starts after 0.5 s and lasts 0.5 s. iTween then calls Completetween by name, so
        // that name must match.
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", 0.5f, 
                                              "delay", 0.5f,
                                              "oncomplete", "Completetween"));

	}
    private void Completetween(){
        SpriteFactory.instance.DestroyObject(gameObject, 0);
            
    }
}
