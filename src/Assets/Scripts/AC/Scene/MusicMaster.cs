/*
 * Keeps one persistent AudioSource for looping background music and one-shot sound effects. Music
 * is chosen by a 1-based index into list, effects by a 0-based index into selist, and Play(0) only
 * stops the music.
 */
using UnityEngine;

/// <summary>
/// 音楽再生
/// </summary>
public class MusicMaster :MonoBehaviour{
	int playno = 0;

	AudioSource asr;

	public AudioClip[] list;
	public AudioClip[] selist;
	
	private void Awake()
	{

		if (musicmaster.asr == null)
		{
			asr = this.gameObject.AddComponent<AudioSource>();
		}
		DontDestroyOnLoad(this);
	}



	public static MusicMaster musicmaster
	{
		get{
			return FindObjectOfType<MusicMaster>();
			}
	}

	//	BGM再生
	/// <summary>
	/// Play the specified no.
	/// </summary>
	/// <param name="no">音楽ID</param>
	public void Play(int no)
	{
		
		// Asking for the track already recorded in playno does nothing, so the current music is
		// not restarted.
		if (this.playno != no)
		{
			asr.Stop();
			if (no >= 1)
			{
				asr.clip = list[no - 1];
				asr.loop = true;
				asr.Play();
			}
			this.playno = no;
		}
		
	}




	public void SE(int no)
	{
		
		asr.PlayOneShot(selist[no]);
		
	}

	public void RandomDamage(){
		SE(UnityEngine .Random .Range (0,2));
	}

}
