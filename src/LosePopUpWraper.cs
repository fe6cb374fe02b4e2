using UnityEngine;

public class LosePopUpWraper : MonoBehaviour {

	[HideInInspector]
	public static bool IsPopUpCreated;

	public LosePopUp losePopUp;
	public LosePopUp levelPopUp;
	public LosePopUp pausePopUp;

	private DoorEntry door;
	private MusicPlayer musicPlayer;

	void Start () {
		// A static outlives its scene, so each load starts with no pop-up.
		IsPopUpCreated = false;
		door = FindObjectOfType<DoorEntry>();
		musicPlayer = FindObjectOfType<MusicPlayer>();
	}

	void Update () {
		if(LifeNumber.motuDead){
			ShowPopUp(losePopUp);
		}
		else if(door.isLevelComplete){
			ShowPopUp(levelPopUp);
		}
	}

	public void Pause(){
		ShowPopUp(pausePopUp);
	}

	/// <summary>
	/// Shows one pop-up at a time and stops the game behind it; its buttons set time and music going
	/// again.
	/// </summary>
	void ShowPopUp(LosePopUp popUp){
		if(!IsPopUpCreated){
			IsPopUpCreated = true;
			Instantiate(popUp, transform.position, Quaternion.identity);
			Time.timeScale = 0;
			musicPlayer.music.Pause();
		}
	}
}
