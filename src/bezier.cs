/*
 * Evaluates a Bezier curve from its control points by repeated linear interpolation and returns
 * only the y of the final point.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bezier曲線を求める
/// </summary>
public class BezierCurve {

	//内部関数
	private static float Inner(List<Vector2> src, float t) {
		//次数下げ
		List<Vector2> dest = new List<Vector2>();
		for (int i = 0; i < src.Count - 1; ++i) {
			float dx = (1.0f - t) * src[i].x + t * src[i + 1].x; //線分の時間位置もLerp
			float dy = (1.0f - t) * src[i].y + t * src[i + 1].y;
			Vector2 p = new Vector2(dx, dy);
			dest.Add(p);
		}
		//すべての計算が終わったら
		if (dest.Count == 1) {
			return dest[0].y;
		} else {
			return Inner(dest, t);
		}
	}

	//ベジエ曲線上の時間tの位置を求める
	public static float Point(List<Vector2> src, float t) {
		// t is clamped between the first and last control x before use. At least two points are
		// needed: (0,0) and (1,1) at t 0.5 give 0.5.
		t = Mathf.Min(Mathf.Max(t, src[0].x), src[src.Count - 1].x);
		return Inner(src, t);
	}
}
