/*
 * Lays out the cafe's fixed props on the GameCaffe layers and converts between grid chips and
 * screen positions on an isometric grid. Build needs those layers to exist already.
 * ChipToScreenPoint and toChip share the step sizes ax, ay and the origin bx, by, and toChip
 * solves the first for chip coordinates.
 */
using UnityEngine;

public class GameMap{
	#region マップビルド
	/// <summary>
	/// One chip step along x moves ax across and ay up; one step along y moves ax across and ay
	/// down.
	/// </summary>
	protected static float ax = 25.5f;
	protected static float ay = 13;
	//左下チップ位置
	protected static float bx = -623 - ax * 6 - ax * 3 ;
	/// <summary>
	/// With ax 25.5 and ay 13, this gives bx = -623 - 229.5 = -852.5 and by = -34 - 78 + 39 = -73.
	/// </summary>
	protected static float by = -34 - ay*6 + ay*3;
	//6と3はyが6, xが3
	private class PartsInfo{
		public TextureList tl;
		public Vector2 pos;
		public Transform tr;
		public PartsInfo(TextureList t, Vector2 p, Transform tr){
			tl = t;
			pos = p;
			this.tr = tr;
		}
	}
	/// <summary>
	/// Each part is an image anchored in its layer, and layer1 parts draw over layer0. CHAIR_LEFT2
	/// repeats three CHAIR_LEFT spots on layer1, so a second piece draws above the first.
	/// </summary>
	public static void Build(){
		//床
		PartsInfo[] pl = {
			new PartsInfo(TextureList.FLOOR,new Vector2(  4, -108),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.WALL,new Vector2(  4, 92),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.WALL2,new Vector2( -502, 92),AC.gamecaffe.layer3),
			new PartsInfo(TextureList.SOFA,new Vector2( -183, 112),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.COUNTER,new Vector2( 288, -150),AC.gamecaffe.layer1),
			new PartsInfo(TextureList.PILLAR_LEFT,new Vector2( -358, 116),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.PILLAR_RIGHT,new Vector2( 263, 75),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.HIGH_CHAIR, new Vector2(141,-169),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.HIGH_CHAIR, new Vector2(195,-129),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.HIGH_CHAIR, new Vector2(248,-100),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.HIGH_CHAIR, new Vector2(296,-76),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.HIGH_CHAIR, new Vector2(356,-56),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.CHAIR_RIGHT,new Vector2( -447, -64),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.CHAIR_RIGHT,new Vector2( -271, -150),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.CHAIR_RIGHT,new Vector2( 65, 64),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.CHAIR_LEFT,new Vector2( -323, -138),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.CHAIR_LEFT,new Vector2( -164, -210),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.CHAIR_LEFT,new Vector2( -130, 7),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.CHAIR_LEFT,new Vector2( -77, 45),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.CHAIR_LEFT,new Vector2( -13, 77),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.CHAIR_LEFT,new Vector2( 45, 105),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.CHAIR_LEFT,new Vector2( 162, 16),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.CHAIR_LEFT2,new Vector2( -323, -138),AC.gamecaffe.layer1),
			new PartsInfo(TextureList.CHAIR_LEFT2,new Vector2( -164, -210),AC.gamecaffe.layer1),
			new PartsInfo(TextureList.CHAIR_LEFT2,new Vector2( 162, 16),AC.gamecaffe.layer1),
			new PartsInfo(TextureList.CHAIR_BOTTOM,new Vector2( 9, -6),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.CHAIR_UP,new Vector2( -79, -45),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.TABLE,new Vector2( -408, -98),AC.gamecaffe.layer1),
			new PartsInfo(TextureList.TABLE,new Vector2( -246, -189),AC.gamecaffe.layer1),
			new PartsInfo(TextureList.TABLE,new Vector2( -219, 36),AC.gamecaffe.layer1),
			new PartsInfo(TextureList.TABLE,new Vector2( -60, 113),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.TABLE,new Vector2( 109, 26),AC.gamecaffe.layer1),
			new PartsInfo(TextureList.TABLE,new Vector2( -18, -26),AC.gamecaffe.layer1),
			new PartsInfo(TextureList.PILLAR_CENTER, new Vector2(-16, -100),AC.gamecaffe.layer1),
			new PartsInfo(TextureList.FENCE_A1,new Vector2(-303, 12),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.FENCE_A2,new Vector2(-114, -73),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.FENCE_B1,new Vector2(56, -87),AC.gamecaffe.layer0),
			new PartsInfo(TextureList.FENCE_B2,new Vector2(210, -21),AC.gamecaffe.layer0),
		};

		foreach(PartsInfo p in pl){
			GameObject g = AC.spritefactory.CreateImage(p.tl,null);
			RectTransform rt = g.GetComponent<RectTransform>();
			rt.SetParent(p.tr);
			rt.anchoredPosition = p.pos;
		}

		GameObject logo = AC.spritefactory.CreateImage(TextureList.CAFFELOGO,null);
		logo.transform.SetParent(AC.gamecaffe.layer0);
		logo.transform.localPosition = new Vector2(-416,288);

	}
	#endregion
	#region 座標
	//チップから実際のスクリーン座標
	public static Vector3 ChipToScreenPoint(Vector3 c){
		// Example: chip (0,10) gives x = 255 - 852.5 = -597.5 and y = -130 - 73 = -203. The cast
		// truncates toward zero to (-597,-203), and the offsets then give (-527,-163).
		float x = ax * c.x + ax * c.y + bx;
		float y = ay * c.x - ay * c.y + by;
		return new Vector3((int)x+70,(int)y+40);
	}
	//スクリーン座標からチップを取得
	public static Vector2 toChip(Vector2 s){
		// Removes the offsets added by ChipToScreenPoint before inverting it.
		s.x -= 70;
		s.y -= 40;

		// Solves the two linear equations, where 2*ax*ay is 663. For (-527,-163) the numerators
		// are 6.5 and 6636.5, giving 0.0098 and 10.0098, which truncate back to chip (0,10).
		float x = (s.x * ay + s.y * ax - (bx * ay + by * ax))/(2.0f*ax*ay);
		float y = (s.x * ay - s.y * ax - (bx * ay - by * ax))/(2.0f*ax*ay);

		return new Vector2((int)x,(int)y);
	}
	#endregion
}
