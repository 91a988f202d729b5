/*
 * Holds a window's id, size and padding, each pair read from the first two list entries via
 * Convert.ToInt32.
 */
using System;




using System.Collections;


using System.Collections.Generic;






using UnityEngine;




public class WindowInfo{
	public int id;
	public Vector2 windowsize;
	//アンカーからのパディング
	public Vector2 padding;

	public WindowInfo(int id, IList ws, IList pd){
		this.id = id;
		this.windowsize = new Vector2(Convert.ToInt32(ws[0]), Convert.ToInt32(ws[1]));
		this.padding = new Vector2(Convert.ToInt32(pd[0]), Convert.ToInt32(pd[1]));
	}
}
