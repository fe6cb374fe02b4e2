/*
 * A life pickup: when MotuBody enters it adds one to the static life count, disables its collider
 * so it is taken once, plays its animation and heartbeat sound, and destroys itself after 30
 * Update frames.
 */
using UnityEngine;

public class Heart : MonoBehaviour {

	private Animator heartAni;
	private BoxCollider2D box2d;
	private bool animPlaying;
	private int AnimTimer;
	private MusicPlayer musicPlayer;
	private AudioSource audio;

	void Start () {
		box2d = GetComponent<BoxCollider2D>();
		heartAni = GetComponent<Animator>();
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
			LifeNumber.lifeNumber ++;
			box2d.enabled = false;
			heartAni.SetTrigger ("heartTouch");
			musicPlayer.HeartBeatSound(audio);
			animPlaying = true;
		}
	}
}
