/*
 * Creates sprites and uGUI building blocks, caching each sprite by its TextureList id. GetSprite
 * serves the cache and otherwise calls Create, which loads the texture resource and shapes the
 * sprite with TextureParam settings. The other Create helpers build GameObjects on top of
 * CreateGameObject and CreateImage, adding Image, Text, Mask, layout groups, buttons and scroll
 * areas. Initialize must run before any sprite request because the constructor leaves the cache
 * null. Dispose destroys the cached objects and nulls the cache again, so a disposed factory needs
 * Initialize before reuse.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

[System.SerializableAttribute]
public class SpriteFactory : System.IDisposable{
	private List<GameObject> heartcache;
	[System.Serializable]
	class Objectdata{
		public TextureList id;
		public UnityEngine.Object obj;
		public Objectdata(TextureList id, UnityEngine.Object obj) {
			this.id = id;
			this.obj = obj;
		}
	}

	public SpriteFactory() {
		_list = null;
	}

	/// <summary>
	/// Shared instance created when the class is first used; it still needs Initialize.
	/// </summary>
	public static SpriteFactory instance = new SpriteFactory();

	public void Initialize() {
		_list = new List<Objectdata>();
		heartcache = new List<GameObject>();
		_isDispose = false;
	}

	/// <summary>
	/// Set by OnDispose so that a later Dispose does nothing; Initialize clears it.
	/// </summary>
	private bool _isDispose;  //Dispose呼び出し状態

	/// <summary>
	/// Dispose
	/// </summary>
	public void Dispose() {
		GC.SuppressFinalize(this);
		OnDispose();
	}

	/// <summary>
	/// リソースの開放(継承先でオーバーライドして開放用コードを記述)
	/// </summary>
	protected virtual void OnDispose() {
		// Repeated calls return here, since the first call leaves _list null.
		if (_isDispose) return;
		Debug.Log("** Dispose **");
		foreach(var v in heartcache) { UnityEngine.Object.Destroy(v); }
		heartcache.Clear();
		for(int i = _list.Count - 1; i >= 0; i--){
			UnityEngine.Object.Destroy(_list[i].obj);
		}
		_list.Clear();
		_list = null;
		_isDispose = true;
	}

	//リスト
	private List<Objectdata> _list;

	public Sprite GetSprite(TextureList id) {
		// Linear search by id; every sprite made by Create, fallbacks included, is found here on
		// later calls.
		Objectdata data = _list.Find((obj) => {return (obj.id == id);});
		if(data != null) {
			return data.obj as Sprite;
		}
		return Create(id);
	}

	//生成
	private Sprite Create(TextureList id) {
		Sprite sprite = null;
		try{
			// Instantiates a copy of the loaded texture. The sprite spans its full width and
			// height and takes pivot, pixels per unit, extrude, mesh type and bounds from
			// TextureParam.
			Texture2D texture = UnityEngine.Object.Instantiate(Resources.Load(TextureParam.ResourceName(id))) as Texture2D;
			TextureParam.SpriteParam param = TextureParam.GetParam(id);
			sprite = Sprite.Create(texture, new Rect(0f, 0, texture.width, texture.height), param.pivot, param.pixeltounits, param.extrude, param.meshtype, param.bounds);
		}catch{
			Debug.Log("SpriteFactory error::" + id);
			sprite = Sprite.Create(Texture2D.blackTexture, new Rect(0f,0f,1f,1f), new Vector2(0.5f,0.5f));
		}finally{
			sprite.name = id.ToString();
			_list.Add (new Objectdata(id, sprite));
		}
		return sprite;
	}

	public GameObject CreateSpriteRenderer(TextureList id, GameObject gameobject = null) {
		gameobject = CreateGameObject (gameobject);
		SpriteRenderer renderer = gameobject.AddComponent<SpriteRenderer> ();
		renderer.sprite = GetSprite (id);
		renderer.sortingOrder = 0;
		renderer.sortingLayerName = "Default";
		return gameobject;
	}

	public GameObject CreateImage(TextureList id, GameObject gameobject = null) {
		gameobject = CreateGameObject(gameobject);
		Image image = gameobject.AddComponent<Image>();
		// TextureList.NONE yields an Image with no sprite and its default size, though the pivot
		// is still read from TextureParam for that id.
		if(id != TextureList.NONE) {
			image.sprite = GetSprite(id);
			image.rectTransform.sizeDelta = new Vector2(image.sprite.rect.width, image.sprite.rect.height);
		}
		TextureParam.SpriteParam param = TextureParam.GetParam(id);
		image.rectTransform.pivot = param.pivot;
		// Anchors at the parent's centre and tiles the sprite instead of stretching it.
		image.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		image.rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		image.type = Image.Type.Tiled;
		return gameobject;
	}

	public GameObject CreateImage(TextureList id, Vector2 size, GameObject gameobject = null) {
		gameobject = CreateGameObject(gameobject);
		Image image = gameobject.AddComponent<Image>();
		if(id != TextureList.NONE) {
			image.sprite = GetSprite(id);
			// Unlike the other overload, the given size replaces the sprite's native size.
			image.rectTransform.sizeDelta = size;
		}
		TextureParam.SpriteParam param = TextureParam.GetParam(id);
		image.rectTransform.pivot = param.pivot;
		image.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
		image.rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
		image.type = Image.Type.Tiled;
		return gameobject;
	}

	public GameObject CreateCanvasText(Rect rcText) {
		GameObject objText = UnityEngine.Object.Instantiate(Resources.Load("Font/RuriiroFont")) as GameObject;
		Text text = objText.GetComponent<Text>();
		// Only the rect's width and height are used; its x and y are ignored.
		text.rectTransform.sizeDelta = new Vector2(rcText.width,rcText.height);
		return objText;
	}

	public GameObject CreateCanvasText(Vector2 size, string text, int fontSize, Color color) {
		Text t = CreateCanvasText(new Rect(0, 0, size.x, size.y)).GetComponent<Text>();
		t.fontSize = fontSize;
		t.text = text;
		t.color = color;
		return t.gameObject;
	}

	public LayoutElement AddLayoutElement(GameObject g, Vector2 size) {
		LayoutElement element = g.AddComponent<LayoutElement>();
		element.preferredWidth = size.x;
		element.preferredHeight = size.y;
		return element;
	}

	//ScrollBarPrefabからScrollBarを生成する
	public GameObject CreateScrollBar() {
		return UnityEngine.Object.Instantiate(Resources.Load("Canvas/ScrollBarObject")) as GameObject;
	}

	public GameObject CreateToggle() {
		return UnityEngine.Object.Instantiate(Resources.Load("Canvas/ToggleObject")) as GameObject;
	}

	public GameObject CreateGameObject(GameObject gameobject = null) {
		return CreateGameObject(null, Vector3.zero, gameobject);
	}

	/// <summary>
	/// Reuses the given object or makes a new one, then reparents it (a null parent puts it at the
	/// scene root) and sets its local position.
	/// </summary>
	public GameObject CreateGameObject(Transform parent, Vector3 pos, GameObject gameobject = null) {
		if(gameobject == null) {
			gameobject = new GameObject();
		}
		gameobject.transform.SetParent(parent);
		gameobject.transform.localPosition = pos;
		return gameobject;
	}

	public Mask CreateMask(Vector2 size, GameObject gameObject = null) {
		// The mask shape comes from a BASE image of the given size; with showMaskGraphic false
		// that image is hidden but still clips children.
		gameObject = CreateImage(TextureList.BASE, size, gameObject);
		Mask mask = gameObject.AddComponent<Mask>();
		mask.showMaskGraphic = false;
		return mask;
	}
	public LayoutGroup CreateVerticalLayoutGroup(Vector2 size, float space = 4, GameObject gameobject = null) {
		GameObject g = CreateGameObject(gameobject);
		// A zero size skips adding a RectTransform and leaves sizing to the layout group.
		if(size != Vector2.zero) {
			RectTransform tran = g.AddComponent<RectTransform>();
			tran.sizeDelta = size;
		}
		VerticalLayoutGroup group = g.AddComponent<VerticalLayoutGroup>();
		group.spacing = space;
		return group;
	}

	public LayoutGroup CreateHorizontalLayoutGroup(Vector2 size, float space = 4, GameObject gameobject = null) {
		GameObject g = CreateGameObject(gameobject);
		if(size != Vector2.zero) {
			RectTransform tran = g.AddComponent<RectTransform>();
			tran.sizeDelta = size;
		}
		HorizontalLayoutGroup group = g.AddComponent<HorizontalLayoutGroup>();
		group.spacing = space;
		return group;
	}

	public LayoutGroup CreateGridLayoutGroup(Vector2 size, Vector2 grid, GameObject gameobject = null) {
		GameObject g = CreateGameObject(gameobject);
		if(size != Vector2.zero) {
			RectTransform tran = g.AddComponent<RectTransform>();
			tran.sizeDelta = size;
		}
		GridLayoutGroup group = g.AddComponent<GridLayoutGroup>();
		group.cellSize = grid;
		return group;
	}

	public Button CreateButton(GameObject child, Vector2 size,TextureList tl = TextureList.BUTTON1,float space = 4,GameObject gameobject = null) {
		//childがサイズ指定なしの場合はchildのサイズを使用
		if(size == Vector2.zero && child != null) {
			size = (child.transform as RectTransform).sizeDelta + new Vector2(space,space);
		}
		gameobject = CreateImage(tl, gameobject);
		gameobject.GetComponent<RectTransform>().sizeDelta = size;
		if(child != null) {
			child.transform.parent = gameobject.transform;
		}
		Button button = gameobject.AddComponent<Button>();
		button.image = gameobject.GetComponent<Image>();
		return button;
	}

	public Button CreateSimpleButton(Vector2 size, string text, int fontSize, GameObject gameobject = null) {
		// The label and the button get the same size, so CreateButton uses it as is, without
		// padding.
		Text t = AC.spritefactory.CreateCanvasText(new Rect(0,0,size.x, size.y)).GetComponent<Text>();
		t.text = text;
		t.fontSize = fontSize;
		return CreateButton(t.gameObject, size);
	}

	//スクロールする機能の作成
	public UnityEngine.UI.ScrollRect CreateScrollRect(Vector2 size, RectTransform child, bool hor = false, bool ver = true, GameObject gameObject = null) {
		
		gameObject = CreateGameObject(gameObject);
		// The mask sits on the scroll root so content outside size is clipped; child becomes both
		// the scrolled content and a child of the root.
		CreateMask (size, gameObject);
		UnityEngine.UI.ScrollRect scrollRect = gameObject.AddComponent<UnityEngine.UI.ScrollRect>();
		scrollRect.content = child;
		child.transform.SetParent(gameObject.transform);
		
		if (ver) {
			GameObject verticalScroll = CreateScrollBar ();
			scrollRect.verticalScrollbar = verticalScroll.GetComponent<Scrollbar>();
			
			// The vertical bar is 20 wide and 20 shorter than the area, centred 10 inside the
			// right edge: for a 300 by 200 area it is 20 by 180 at (140, 0).
			verticalScroll.transform.parent = gameObject.transform;
			(verticalScroll.transform as RectTransform).sizeDelta = new Vector2(20.0f, size.y - 20.0f);
			(verticalScroll.transform as RectTransform).anchoredPosition = (Vector2)(new Vector3 ((float)(size.x / 2f - 10.0f), 0.0f));
			scrollRect.verticalScrollbar.direction = Scrollbar.Direction.BottomToTop;
		}
		
		if (hor) {
			GameObject horizonScroll = CreateScrollBar ();
			scrollRect.horizontalScrollbar = horizonScroll.GetComponent<Scrollbar>();
			
			// The horizontal bar does the same along the bottom: for 300 by 200 it is 280 by 20 at
			// (0, -90).
			horizonScroll.transform.parent = gameObject.transform;
			(horizonScroll.transform as RectTransform).sizeDelta = new Vector2(size.x - 20.0f,20.0f);
			(horizonScroll.transform as RectTransform).anchoredPosition = (Vector2)(new Vector3(0.0f ,(float)(-size.y / 2f + 10.0f)));
			scrollRect.horizontalScrollbar.direction = Scrollbar.Direction.LeftToRight;
		}
		return scrollRect;
	}

	public void DestroyObject(GameObject gameobject, float time = 0) {
		// time is the delay in seconds before Unity destroys the object; with 0 it goes after the
		// current update.
		UnityEngine.Object.Destroy (gameobject, time);
	}
}
