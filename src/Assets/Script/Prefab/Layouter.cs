using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Layouter : MonoBehaviour {

	/// <summary>
	/// Holds the layout group whose children are the items; it is also the ScrollRect content in
	/// ScrollLayouter.
	/// </summary>
	protected GameObject childroot;

	/// <summary>
	/// Creates childroot before calling BuildOption, because the override uses it as scroll
	/// content; the Mask clips items to the given size.
	/// </summary>
	protected void Build<T>(Vector2 size) where T : LayoutGroup{
        childroot = AC.spritefactory.CreateGameObject (null);
		childroot.AddComponent<T>();
        childroot.transform.parent = this.transform;
        childroot.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
        childroot.name = "childroot";
        AC.spritefactory.CreateImage(TextureList.BUTTON1, gameObject);
        (gameObject.transform as RectTransform).sizeDelta = size;
        gameObject.AddComponent<Mask>();
        BuildOption(size);
		
	}
    protected virtual void BuildOption(Vector2 size) { }

    public void UpdateItem()
    {
        // Detaching each child drops childCount, so the loop ends even if DestroyObject removes it
        // later.
        while (childroot.transform.childCount != 0)
        {
            GameObject g = childroot.transform.GetChild(0).gameObject;
            g.transform.parent = null;
            AC.spritefactory.DestroyObject(g, 0f);
        }
		Vector2 viewsize = Vector2.zero;
		// A subclass must override list to return a non-null collection, since foreach over null
		// throws.
		foreach (GameObject item in list)
        {
			viewsize = CaliculateViewsize(item, viewsize);
            item.transform.parent = childroot.transform;
        }
		childroot.GetComponent<RectTransform>().sizeDelta = viewsize;
    }

	/// <summary>
	/// By default the content takes the layouter's own size and ignores the item.
	/// </summary>
	protected virtual Vector2 CaliculateViewsize(GameObject item, Vector2 src)
	{
		return (gameObject.transform as RectTransform).sizeDelta;
	}
    protected virtual IList list { get { return null; } }
}

public class ScrollLayouter : Layouter
{
    protected override void BuildOption(Vector2 size)
    {
        ScrollRect sr = gameObject.AddComponent<ScrollRect>();
        sr.content = childroot.transform as RectTransform;

        // The 20-wide bar spans the full height, centred at size.x/2-10 (140 for width 300).
        GameObject scroll = SpriteFactory.instance.CreateScrollBar();
        sr.verticalScrollbar = scroll.GetComponent<Scrollbar>();
        scroll.transform.parent = this.transform;
        (scroll.transform as RectTransform).sizeDelta = new Vector2(20, size.y);
        (scroll.transform as RectTransform).anchoredPosition = new Vector3(size.x/2-10, 0, 0);
        sr.verticalScrollbar.direction = Scrollbar.Direction.BottomToTop;
    }
    protected override Vector2 CaliculateViewsize(GameObject item, Vector2 src)
    {
        // Width is the widest item and height adds each item's height plus 2, so heights 40 and 60
        // give 104.
        src.x = Mathf.Max(src.x, (item.transform as RectTransform).sizeDelta.x);
        src.y += (item.transform as RectTransform).sizeDelta.y + 2;
        return src;
    }
}
