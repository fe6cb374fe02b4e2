/*
 * Drives an enemy animation: sets the parent Animator's speed at Start and fires its enemy trigger
 * when any named player body part enters.
 */
using UnityEngine;

public class EnemyTrigger : MonoBehaviour {

	private Animator enemyAni;
	
	public float speed = 1;

	void Start () {
		enemyAni = GetComponentInParent<Animator>();
		enemyAni.speed = speed;
	}

	void OnTriggerEnter2D(Collider2D trigger) {
		string touchName = trigger.gameObject.name;
		if(touchName == "motu_boot" || touchName == "MotuBody" || touchName == "motu_head" ||
		   touchName == "motu_hand_down" || touchName == "motu_hand_up"){
			enemyAni.SetTrigger ("enemy");
		}
	}
}
