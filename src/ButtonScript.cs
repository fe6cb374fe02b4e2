/*
 * A UI hook that plays the select sound on this object's AudioSource and then loads the named
 * scene through LevelManger.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour {
	
	private MusicPlayer musicPlayer;

	void Start () {
		musicPlayer = FindObjectOfType<MusicPlayer>();
	}

	public void LoadLevel(string name){
		AudioSource audio = GetComponent<AudioSource>();
		musicPlayer.SelectSound(audio);
		LevelManger.LoadLevel (name);
	}
}
