using UnityEngine;

public class CheckPoint : MonoBehaviour {

	// Vector3.zero means no checkpoint is stored yet.
	[HideInInspector]
	public static Vector3 checkPointLocation;

	void OnTriggerEnter2D(Collider2D trigger) {
		if(trigger.gameObject.name == "MotuBody"){
			checkPointLocation = transform.position;
		}
	}
}
