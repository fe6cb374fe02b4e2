/*
 * A coin pickup: when MotuBody enters it calls PlayerPrefsManager.SetCoins(1), disables its
 * collider so it is taken once, plays the jump animation and sound, and destroys itself after 30
 * Update frames.
 */
using UnityEngine;

public class Coins : MonoBehaviour {

	private Animator coinAni;
	private CircleCollider2D circle2d;
	private bool animPlaying;
	private int AnimTimer;
	private MusicPlayer musicPlayer;
	private AudioSource audio;

	void Start () {
		circle2d = GetComponent<CircleCollider2D>();
		coinAni = GetComponent<Animator>();
		musicPlayer = FindObjectOfType<MusicPlayer>();
		audio = GetComponent<AudioSource>();
	}
	
	void Update () {
		if(AnimTimer >= 30){
			Destroy(gameObject);
		}
		else if(animPlaying == true ){
			AnimTimer++;
		}
	}

	void OnTriggerEnter2D(Collider2D trigger) {
		if(trigger.gameObject.name == "MotuBody"){
			PlayerPrefsManager.SetCoins(1);
			circle2d.enabled = false;
			coinAni.SetTrigger ("jump");
			musicPlayer.CoinSound(audio);
			animPlaying = true;
		}
	}
}
