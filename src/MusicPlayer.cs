using UnityEngine;

public class MusicPlayer : MonoBehaviour {

	public AudioSource music;

	public AudioClip selectClip;
	public AudioClip coinClip;
	public AudioClip heartBeatClip;
	public AudioClip outClip;
	public AudioClip jumpingClip;
	public AudioClip bulletClip;

	void Start () {
		music.Play();
	}

	public void StopMusic(){
		music.Stop();
	}

	/// <summary>
	/// Each sound plays once on the source it is given, so it comes from the object that made it.
	/// </summary>
	public void SelectSound(AudioSource audio){
		audio.PlayOneShot(selectClip);
	}

	public void CoinSound(AudioSource audio){
		audio.PlayOneShot(coinClip);
	}

	public void HeartBeatSound(AudioSource audio){
		audio.PlayOneShot(heartBeatClip);
	}

	public void OutSound(AudioSource audio){
		audio.PlayOneShot(outClip);
	}

	public void JumpingSound(AudioSource audio){
		audio.PlayOneShot(jumpingClip);
	}

	public void BulletSound(AudioSource audio){
		audio.PlayOneShot(bulletClip);
	}
}
