/*
 * Turns this object each frame to face the scene's DoorEntry, easing toward the target angle by a
 * 5 * deltaTime fraction per frame.
 */
using UnityEngine;

public class DirectionPointer : MonoBehaviour {

	private DoorEntry target;
	
	void Start () {
		target = FindObjectOfType<DoorEntry>();
	}

	void Update () {
		Vector2 direction = (Vector2)target.transform.position - (Vector2)this.transform.position;
		float degrees = Mathf.Atan2(direction.y, direction.x)*Mathf.Rad2Deg;
		Quaternion rotation = Quaternion.AngleAxis(degrees, Vector3.forward);
		transform.rotation = Quaternion.Slerp (transform.rotation, rotation, 5 * Time.deltaTime);
	}
}
