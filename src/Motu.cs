/*
 * A player controller driven by UI calls: MoveLeft, MoveRight and Jump set flags, the Reset
 * methods clear them, and FixedUpdate turns the flags into Rigidbody2D velocity each physics step.
 * Horizontal speed ramps by slowDownNum per step up to speedMove, ground is found with overlap
 * circles, and animator bools follow velocity and ground state. Start places Motu at the stored
 * checkpoint or records its placed position as the checkpoint.
 */
using UnityEngine;


public class Motu : MonoBehaviour {

	[HideInInspector]
	public Rigidbody2D motuBody;
	
	public float speedMove = 5;
	
	public float jumpForce;
	
	public float groundRadius;
	public float slowDownNum = 0.0435169f;

	public Transform[] groundPoints;

	public LayerMask whatIsGrounded;

	bool faceRight;
	bool isGrounded;
	bool isJump;
	bool isMoveLeftTrigger;
	bool isMoveRightTrigger;

	float maxspeedXLeft;
	float maxspeedXRight;

	private Animator motuAnimator;

	private GameObject directionPointer;
	private GameObject shooter;

	private MusicPlayer musicPlayer;
	private AudioSource audio;

	void Start () {
		// Vector3.zero means no checkpoint, so a level that places Motu at the origin reads as
		// unset.
		if(CheckPoint.checkPointLocation != Vector3.zero){
			this.transform.position = CheckPoint.checkPointLocation;
		}else{
			CheckPoint.checkPointLocation = this.transform.position;
		}

		motuBody = GetComponent<Rigidbody2D>();

		motuAnimator = GameObject.Find("MotuBody").GetComponent<Animator>();

		musicPlayer = FindObjectOfType<MusicPlayer>();
		audio = GetComponent<AudioSource>();

		directionPointer = GameObject.Find ("Pointer");
		shooter = GameObject.Find("Shooter");
	}

	void FixedUpdate () {
		isGrounded = IsGrounded();
		if(isMoveLeftTrigger || isMoveRightTrigger){
			// A held direction with zero velocity while airborne raises gravity to 50 so Motu
			// drops instead of hanging still; otherwise gravity stays 2.
			if(motuBody.velocity == Vector2.zero && !isGrounded){
				motuBody.gravityScale = 50;
			}else{
				motuBody.gravityScale = 2;
			}
		}
		else
		{
			motuBody.gravityScale = 2;
		}
		
		MotuAnimation();

		if(isMoveLeftTrigger){
			// With the default slowDownNum 0.0435169 and speedMove 5, full speed takes about 115
			// steps (5 / 0.0435169 ≈ 114.9); after that the last value is reused.
			if(maxspeedXLeft > -speedMove){
				maxspeedXLeft -= slowDownNum;
				Vector2 moveLeft = new Vector2(maxspeedXLeft, motuBody.velocity.y);
				motuBody.velocity = moveLeft;
			}
			else if(maxspeedXLeft <= -speedMove){
				Vector2 moveLeft = new Vector2(maxspeedXLeft, motuBody.velocity.y);
				motuBody.velocity = moveLeft;
			}

			FlipFace(-.5f);
			FlipDirection(-2f);
		}else if(isMoveRightTrigger){
			if(maxspeedXRight < speedMove)
			{
				maxspeedXRight += slowDownNum;
				Vector2 moveRight = new Vector2(maxspeedXRight, motuBody.velocity.y);
				motuBody.velocity = moveRight;
			}else if(maxspeedXRight >= speedMove){
				Vector2 moveRight = new Vector2(maxspeedXRight, motuBody.velocity.y);
				motuBody.velocity = moveRight;
			}

			FlipFace(.5f);
			FlipDirection(2f);
		}

		if(isJump){
			JumpLoop();
		}
	}

	public void MoveLeft(){
		isMoveLeftTrigger = true;
	}

	public void MoveRight(){
		isMoveRightTrigger = true;
	}

	public void Jump(){
		isJump = true;
	}

	/// <summary>
	/// Runs every physics step while isJump is set, so a jump pressed in the air fires on the first
	/// grounded step unless JumpRest clears it first.
	/// </summary>
	public void JumpLoop(){
		if (isGrounded) {
			motuBody.velocity = new Vector2 (motuBody.velocity.x, jumpForce);
			musicPlayer.JumpingSound(audio);
			isJump = false;
		}
	}

	public void JumpRest(){
		isJump = false;
	}

	public void ResetVelocityLeft(){
		isMoveLeftTrigger = false;
		maxspeedXLeft = 0;
	}

	public void ResetVelocityRight(){
		isMoveRightTrigger = false;
		maxspeedXRight = 0;
	}

	public void ResetMoveAni(){
		if(!isJump){
			motuAnimator.SetBool ("run", false);
			motuAnimator.SetBool ("idle", true);
		}
	}

	/// <summary>
	/// Sets the x scale to the given signed value rather than negating it, so repeated calls in one
	/// direction keep the same facing.
	/// </summary>
	void FlipFace(float scaleVal){
		faceRight = !faceRight;
		Vector3 theScale = transform.localScale;
		theScale.x = scaleVal;
		transform.localScale = theScale;
	}

	void FlipDirection(float scaleVal){
		Vector3 theScale = directionPointer.transform.localScale;
		theScale.x = scaleVal;
		directionPointer.transform.localScale = theScale;
	}

	void MotuAnimation(){
		if(motuBody.velocity.y <= -2.0){
			motuAnimator.SetBool ("jumpDown", true);
		}
		else{
			motuAnimator.SetBool ("jumpDown", false);
		}

		if(isGrounded){
			motuAnimator.SetBool ("groundTouch", true);
			motuAnimator.SetBool ("jumpDown", false);
			motuAnimator.SetBool ("jump", false);
		}

		if(isJump)
		{
			motuAnimator.SetBool ("jump", isJump);
			motuAnimator.SetBool ("groundTouch", false);
		}

		if(isGrounded){
			if(isMoveLeftTrigger || isMoveRightTrigger){
				motuAnimator.SetBool ("run", true);
				motuAnimator.SetBool ("idle", false);
			}
		}
	}

	/// <summary>
	/// Grounded only when not moving up, so the step right after a jump does not count; any
	/// collider on the mask other than Motu itself and the Shooter counts.
	/// </summary>
	public bool IsGrounded(){
		if(motuBody.velocity.y <= 0){
			foreach(Transform groundPoint in groundPoints){
				Collider2D[] colliders = Physics2D.OverlapCircleAll(groundPoint.position, groundRadius, whatIsGrounded);
				for(int i = 0;i < colliders.Length; i++){		
					if(colliders[i].gameObject != gameObject && colliders[i].gameObject != shooter){
						return true;
					}
				}
			}
		}
		return false;
	}
}
