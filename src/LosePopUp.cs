/*
 * Shows the pop-up by hiding gameplay objects and controls at Start, and hides it again in
 * EnableAll. Every object is looked up by name in Start, and GameObject.Find returns only active
 * objects, so each must be active then. EnableAll reactivates the hidden objects, destroys the
 * pop-up buttons, titles and this object, and keeps LosePopUpWraper.IsPopUpCreated in step.
 */
using UnityEngine;

public class LosePopUp : MonoBehaviour {

	GameObject motu;
	GameObject leftButton;
	GameObject rightButton;
	GameObject jumpButton;
	GameObject levelObjects;
	GameObject coinsLabel;
	GameObject life;
	GameObject resumeBtn;
	GameObject resumeAgainBtn;

	GameObject playBtn;
	GameObject menuBtn;
	GameObject titlePopUp;
	GameObject totalCoinsTitle;
	GameObject pauseBtn;

	// Use this for initialization
	void Start () {
		motu = GameObject.Find("Motu");
		leftButton = GameObject.Find("LeftButton");
		rightButton = GameObject.Find("RightButton");
		jumpButton = GameObject.Find("JumpButton");
		levelObjects = GameObject.Find("LevelObjects");
		coinsLabel = GameObject.Find("CoinsLabel");
		life = GameObject.Find("Life");
		resumeBtn = GameObject.Find("ResumeBtn");
		resumeAgainBtn = GameObject.Find("ResumeAgainBtn");
		playBtn = GameObject.Find("PlayBtn");
		menuBtn = GameObject.Find("MenuBtn");
		titlePopUp = GameObject.Find("TitlePopUp");
		totalCoinsTitle = GameObject.Find("TotalCoinsTitle");
		pauseBtn = GameObject.Find("PauseBtn");

		DisableAll();
	}

	/// <summary>
	/// Hides only gameplay objects; the pop-up buttons stay visible.
	/// </summary>
	public void DisableAll(){
		motu.SetActive(false);
		leftButton.SetActive(false);
		rightButton.SetActive(false);
		jumpButton.SetActive(false);
		levelObjects.SetActive(false);
		coinsLabel.SetActive(false);
		life.SetActive(false);
		pauseBtn.SetActive(false);

		LosePopUpWraper.IsPopUpCreated = true;
	}

	public void EnableAll(){
		motu.SetActive(true);
		leftButton.SetActive(true);
		rightButton.SetActive(true);
		jumpButton.SetActive(true);
		levelObjects.SetActive(true);
		coinsLabel.SetActive(true);
		life.SetActive(true);
		pauseBtn.SetActive(true);

		Destroy(resumeBtn);
		Destroy(resumeAgainBtn);
		Destroy (playBtn);
		Destroy(menuBtn);
		Destroy (titlePopUp);
		Destroy (totalCoinsTitle);
		
		LosePopUpWraper.IsPopUpCreated = false;


		// Destroys its own GameObject last, so this pop-up is gone once play resumes.
		Destroy(gameObject);
	}
}
