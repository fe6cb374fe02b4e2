/*
 * A trigger zone that makes its Shooter fire while MotuBody is inside: entering starts SpawnBullet
 * after timeNum seconds, repeating every repeatRate seconds, and leaving cancels it. Each shot
 * also plays the bullet sound.
 */
using UnityEngine;

public class ShootingArea : MonoBehaviour {

	public Shooter shooter;
	public float repeatRate;
	public float timeNum;
	private MusicPlayer musicPlayer;
	private AudioSource audio;

	void Start () {
		musicPlayer = FindObjectOfType<MusicPlayer>();
		audio = GetComponent<AudioSource>();
	}

	void SpawnBullet(){
		shooter.SpawnBullet();
		musicPlayer.BulletSound(audio);
	}

	void OnTriggerEnter2D(Collider2D trigger) {
		if(trigger.gameObject.name == "MotuBody"){
			InvokeRepeating("SpawnBullet", timeNum, repeatRate);
		}
	}
	
	void OnTriggerExit2D(Collider2D trigger) {
		if(trigger.gameObject.name == "MotuBody"){
			CancelInvoke("SpawnBullet");
		}
	}
}
