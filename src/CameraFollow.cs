/*
 * Smoothly moves the camera toward the target, clamped so the view stays inside the four boundary
 * objects found by name, and stops following while the death animation plays.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	Vector3 velocity = Vector3.zero;

	public float smoothTime = 0.3f;

	float minX;
	float maxX;

	float minY;
	float maxY;

	[SerializeField]
	private GameObject target;

	GameObject boundryBottom;
	GameObject boundryTop;
	GameObject boundryLeft;
	GameObject boundryRight;

	void Start () {
		boundryBottom = GameObject.Find("BoundryBottom");
		boundryTop = GameObject.Find("BoundryTop");
		boundryLeft = GameObject.Find("BoundryLeft");
		boundryRight = GameObject.Find("BoundryRight");

		// The 8.5 and 5 offsets keep the camera centre that far inside the side and top/bottom
		// boundaries; for example BoundryLeft at x=0 gives minX=8.5.
		minX = boundryLeft.transform.position.x +8.5f;
		minY = boundryBottom.transform.position.y +5f;

		maxX = boundryRight.transform.position.x -8.5f;
		maxY = boundryTop.transform.position.y -5f;
	}

	void Update (){
		if(!LifeNumber.playDeadAni){
			Vector3 targetPosition = new Vector3(Mathf.Clamp(
			target.transform.position.x,
			minX,
			maxX),Mathf.Clamp(target.transform.position.y,
			                  minY,maxY),
		    transform.position.z);
			// SmoothDamp keeps its running speed in velocity between frames, so that field must
			// persist.
			transform.position = Vector3.SmoothDamp (transform.position, targetPosition, ref velocity, smoothTime);
		}
	}
}
