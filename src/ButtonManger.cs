/*
 * Handles clicks on the pop-up buttons: a click restores normal time, plays the select sound,
 * records which button was pressed and fires the pop-up exit animation. Update then counts frames
 * while that animation plays and, after 40 frames, runs the chosen action: reload the scene, go to
 * the Start menu, load the next scene, buy a continue or just resume. The restart paths reset the
 * attempt count, checkpoint and lives, which are static state shared with LifeNumber, CheckPoint
 * and Motu.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonManger : MonoBehaviour, IPointerClickHandler {

	private Animator popAnimator;
	private bool animPlaying;
	/// <summary>
	/// Counts Update calls, not seconds, so the 40-frame delay depends on frame rate.
	/// </summary>
	private int AnimTimer;

	private bool isPlayBtn;
	private bool isMenuBtn;
	private bool isNextBtn;
	private bool isResumeAgainBtn;
	private bool isResumeBtn;

	private MusicPlayer musicPlayer;
	private AudioSource audio;
	private LosePopUp losePopUp;

	void Start () {
		popAnimator = GameObject.Find ("LosePopUpWraper" ).GetComponent<Animator>();
		musicPlayer = FindObjectOfType<MusicPlayer>();
		audio = GetComponent<AudioSource>();
		losePopUp = FindObjectOfType<LosePopUp>();
	}
	
	// Update is called once per frame
	void Update () {
		// Once AnimTimer reaches 40 it stops advancing, so the matching branch below runs on each
		// later Update.
		if(AnimTimer >= 40 && isPlayBtn){
			ResetLevel();
			LifeNumber.lifeNumber = LifeNumber.lifeNumberFixed;
			AdManager.Instance.ShowInterstitial();
			musicPlayer.StopMusic();
			LevelManger.LoadCurrentScene();
		}
		else if(AnimTimer >= 40 && isMenuBtn){
			ResetLevel();
			LifeNumber.lifeNumber = LifeNumber.lifeNumberFixed;
			AdManager.Instance.ShowInterstitial();
			LevelManger.LoadLevel("Start");
		}
		else if(AnimTimer >= 40 && isNextBtn){
			PlayerPrefsManager.SetAttemptNum(0);
			// Zeroing the checkpoint makes Motu.Start take its placed position in the next scene.
			CheckPoint.checkPointLocation = Vector3.zero;
			AdManager.Instance.ShowInterstitial();
			LevelManger.LoadLevelNum(LevelManger.GetSceneNumber() + 1);
		}else if(AnimTimer >= 40 && isResumeAgainBtn){
			// A continue costs 10 coins, gives back one life and clears motuDead before the pop-up
			// hides.
			LifeNumber.lifeNumber = 1;
			LifeNumber.motuDead = false;
			PlayerPrefsManager.RemoveCoins(10);
			losePopUp.EnableAll();
		}else if(AnimTimer >= 40 && isResumeBtn){
			losePopUp.EnableAll();
		}
		else if (animPlaying == true) {
			AnimTimer ++;
		}
	}

	/// <summary>
	/// Shared by the Play and Menu paths: zero attempts, clear the checkpoint so Motu spawns at the
	/// scene start, and clear the death flag.
	/// </summary>
	void ResetLevel(){
		PlayerPrefsManager.SetAttemptNum(0);
		CheckPoint.checkPointLocation = Vector3.zero;
		LifeNumber.motuDead = false;
	}

	public void OnPointerClick(PointerEventData eventData) {
		if(eventData.selectedObject.name == "PlayBtn"){
			Time.timeScale = 1;
			musicPlayer.SelectSound(audio);
			isPlayBtn = true;
		}
		if(eventData.selectedObject.name == "MenuBtn"){
			Time.timeScale = 1;
			musicPlayer.SelectSound(audio);
			isMenuBtn = true;
		}
		if(eventData.selectedObject.name == "NextBtn"){
			Time.timeScale = 1;
			musicPlayer.SelectSound(audio);
			isNextBtn = true;
		}
		if(eventData.selectedObject.name == "ResumeBtn"){
			Time.timeScale = 1;
			musicPlayer.SelectSound(audio);
			musicPlayer.music.Play();
			isResumeBtn = true;
		}

		if(eventData.selectedObject.name == "ResumeAgainBtn"){
			Time.timeScale = 1;
			musicPlayer.SelectSound(audio);
			musicPlayer.music.Play();
			isResumeAgainBtn = true;
		}

		popAnimator.SetTrigger ("popExit");
		animPlaying = true;
	}
}
