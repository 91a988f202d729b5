/*
 * Test scene that places one UpBehavior object for CHINO under the canvas, then loops forever in
 * 0.1 second steps; getname recursively prints the instance ID of every object in a hierarchy that
 * has a MaskableGraphic.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TestScene :GameScene {

	protected override IEnumerator MainLoop()
	{
		GameObject g = Behavior.Behavior.CreateComponent<Behavior.UpBehavior>(null, null, ChrID.CHINO);

		g.transform.SetParent(canvas.transform);
		g.transform.localPosition = new Vector2(0, 0);
		while(true){
			Vector3 pos = new Vector3(6, 4);
			Vector3 wpos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

			yield return new WaitForSeconds(0.1f);
		}
	}

	void getname(GameObject g)
	{
		if (g.GetComponent<MaskableGraphic>() != null)
		{

			print(g.GetInstanceID());
		}

		for(int ip = 0; ip < g.transform.childCount; ip++){
			getname(g.transform.GetChild(ip).gameObject);
		}
	}
}
