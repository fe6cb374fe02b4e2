/*
 * Owns the player's lives in static fields shared with other scripts, shows the count in this
 * Text, and drives death and respawn. ReduceLife hides Motu, spawns the explosion and sets
 * playDeadAni; FixedUpdate then counts ticks and returns Motu to the checkpoint after 50. It also
 * consumes the Boundry flag and shows an interstitial once six attempts have built up and the ad
 * is ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeNumber : MonoBehaviour {

	private Text life;

	[HideInInspector]
	public static int lifeNumber;

	public static int lifeNumberFixed = 3;

	[HideInInspector]
	public static bool motuDead;

	private GameObject motu;

	[HideInInspector]
	public static bool playDeadAni;

	private int numIncremental;

	public Explode explode;

	private Animator motuAnimator;

	private MusicPlayer musicPlayer;
	private AudioSource audio;

	void Start () {
		lifeNumber = lifeNumberFixed;
		life = GetComponent<Text>();
		life.text = lifeNumber.ToString();

		motu = GameObject.Find("Motu");

		motuAnimator = GameObject.Find("MotuBody").GetComponent<Animator>();

		musicPlayer = FindObjectOfType<MusicPlayer>();
		audio = GetComponent<AudioSource>();
	}

	void FixedUpdate () {
		if(lifeNumber > 0){
			life.text = lifeNumber.ToString();
		}
		else{
			life.text = lifeNumber.ToString();
			// With no lives left, the respawn at 40 ticks runs before the usual one at 50 and also
			// sets motuDead.
			if (numIncremental >= 40){
				SendToCheckPoint();
				motuDead = true;
			} 
		}

		if(PlayerPrefsManager.GetAttemptNum() >=6 && AdManager.Instance.IsReadyInterstitial()){
				PlayerPrefsManager.SetAttemptNum(0);
				AdManager.Instance.ShowInterstitial();
		}

		if(Boundry.readyToReduceLife){
			Boundry.readyToReduceLife = false;
			// The flag is cleared even during the death animation, so touching the edge while
			// already dead costs no second life.
			if(!playDeadAni){
				ReduceLife();
			}
		}

		if(playDeadAni){
			numIncremental ++;
		}

		if(numIncremental >=50){
			SendToCheckPoint();
		}
	}

	public int ReduceLife(){
		PlayerPrefsManager.AddAttemptNum();
		Instantiate(explode, motu.transform.position, Quaternion.identity);
		playDeadAni = true;
		musicPlayer.OutSound(audio);
		motu.SetActive(false);
		return lifeNumber = lifeNumber - 1;
	}

	public void SendToCheckPoint(){
		motu.SetActive(true);
		motu.transform.position = CheckPoint.checkPointLocation;
		Destroy (GameObject.Find("Explode(Clone)"));
		playDeadAni = false;
		numIncremental = 0;
	}
}
