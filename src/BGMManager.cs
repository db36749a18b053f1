using UnityEngine;

public class BGMManager : Singleton<BGMManager> {
	
	public AudioClip[] bgm;
	
	/// <summary>
	/// Plays music clip no; a negative no stops the music.
	/// </summary>
	public void ChangeBGM(int no){
		if(no < 0){
			audio.Stop();
			return;
		}
		audio.clip = bgm[no];
		audio.Play();
	}
}
