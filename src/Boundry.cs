/*
 * Marks the level edge: any named player body part entering the trigger raises a static flag that
 * LifeNumber polls, and any InvisibleBrick entering is destroyed.
 */
using UnityEngine;

public class Boundry : MonoBehaviour {

	[HideInInspector]
	public static bool readyToReduceLife;

	void Start () {
		// The flag is static and outlives scene loads, so it is cleared on Start.
		readyToReduceLife = false;
	}

	void OnTriggerEnter2D(Collider2D trigger) {
		string touchName = trigger.gameObject.name;
		if(touchName == "motu_boot" || touchName == "MotuBody" || touchName == "motu_head" ||
		   touchName == "motu_hand_down" || touchName == "motu_hand_up"){
			readyToReduceLife = true;
		}

		if(trigger.gameObject.GetComponent<InvisibleBrick>()){
			Destroy (trigger.gameObject);
		}
	}
}
