/*
 * Shows a message made of a single texture image, centred on the first Canvas found in the scene.
 * Initialize2 adds the image, attaches the button listeners and then reparents the object.
 * InfoMessage4 is an empty MonoBehaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class InfoMessage3 : InfoMessage {

	public new static InfoMessage Create(TextureList t)
	{
		var o = AC.spritefactory.CreateGameObject(null);
		var ret = o.AddComponent<InfoMessage3>();
		ret.Initialize2(t);
		return ret;
	}

	protected void Initialize2(TextureList t)
	{
		var im = AC.spritefactory.CreateImage(t,null);
		im.transform.SetParent(this.transform);
		im.transform.localPosition = Vector2.zero;
		SetButtonsListener();

		var o = GameObject.FindObjectOfType<Canvas>();
		transform.parent = o.transform;
		transform.localPosition = Vector2.zero;
	}
}

public class InfoMessage4 : MonoBehaviour{

	void Start () {
	
	}
	
	void Update () {
	
	}
}
