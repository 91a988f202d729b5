/*
 * Tags a coffee cup image, shown at 60% scale, with its seat index, whether it is late, and the
 * pan and cake textures that go with it. Create builds the image and fills these fields.
 */
using UnityEngine;

public class Coffee : MonoBehaviour {
	
	public int SeatIndex;
	public TextureList pan;
	public TextureList cake;
	public bool isLate;
	
	public static Coffee Create(int seatindex, bool isLate, TextureList pan, TextureList cake){
		GameObject g = AC.spritefactory.CreateImage( TextureList.COFFEECUP, null);
		g.transform.localScale = new Vector2( 0.6f, 0.6f);
		
		Coffee c = g.AddComponent<Coffee>();
		c.Initialize(seatindex, isLate, pan, cake);
		return c;
	}
	
	public void Initialize(int Seat, bool isLate, TextureList pan, TextureList cake){
		SeatIndex = Seat;
		this.pan = pan;
		this.cake = cake;
		this.isLate = isLate;
	}
}
