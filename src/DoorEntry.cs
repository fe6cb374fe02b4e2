/*
 * A level exit: when MotuBody enters, it unlocks the next level and zone if LevelManger reports
 * either available, and sets isLevelComplete.
 */
using UnityEngine;

public class DoorEntry : MonoBehaviour {

	[HideInInspector]
	public bool isLevelComplete;

	void OnTriggerEnter2D(Collider2D trigger) {
		if(trigger.gameObject.name == "MotuBody"){
			int sceneNumber = LevelManger.GetSceneNumber();

			if(LevelManger.IsZoneAvail() || LevelManger.IsLevelAvail()){
				PlayerPrefsManager.UnlockLevel(sceneNumber + 1);
				PlayerPrefsManager.UnlockZone(LevelManger.GetCurrentZoneNum() + 1);
			}

			isLevelComplete = true;
		}
	}

}
