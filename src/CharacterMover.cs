/*
 * Moves a hovering 2D character. A downward ray sets the gravity scale so the body settles near
 * floatHeight above ground, and horizontal input blends between setting velocity directly near the
 * ground and applying force in the air. Update latches jump presses and releases for FixedUpdate,
 * which consumes and clears them. A jump turns the hover off until it is released near the ground
 * or a close collision happens. Falling below minY returns the body to the position last given to
 * SetLastFlower.
 */
using UnityEngine;

public class CharacterMover : MonoBehaviour {

	public float floatHeight;

	public float groundedMoveSpeed;
	public float airForce;

	public Rigidbody2D body;
	public LayerMask groundLayers;

	private float curJumpCook;
	public float maxJumpCookTime;
	public float jumpBoost;
	public float turboJumpDelay;
	private float lastJumpTime;

	private Vector2 lastFlower;

	private bool forcefieldActive = true;
	private bool jumpPressed;
	private bool jumpHeld;
	private bool jumpReleased;

	public float minY = -200;

	void Update()
	{
		// The |= keeps a press seen in any frame set until FixedUpdate clears it, so a press
		// between physics steps still counts.
		jumpPressed |= Input.GetButtonDown("Jump");
		jumpHeld = Input.GetButton("Jump");
		jumpReleased |= Input.GetButtonUp("Jump");
	}

	void FixedUpdate()
	{

		float groundedness = 0;
		RaycastHit2D groundCheck = Physics2D.Raycast(transform.position, -Vector2.up, floatHeight * 2,groundLayers);
		if(groundCheck)
		{
			// The ray reaches twice floatHeight, so fraction 0.5 (exactly floatHeight up) gives
			// gravity 0. Nearer the ground gravity reverses to push up, e.g. fraction 0.25 gives
			// -0.5.
			body.gravityScale = Mathf.Lerp(-1,1,groundCheck.fraction);
			groundedness = 1-groundCheck.fraction;
		}
		else
		{
			body.gravityScale = 1;
		}

		if(!forcefieldActive)
		{
			groundedness = 0;
			body.gravityScale = 1;
		}

		// Air force is full at groundedness 0 and fades to none at 0.5 and above.
		body.AddForce(new Vector2(Input.GetAxis("Horizontal") * airForce,0) * Mathf.InverseLerp(.5f,0,groundedness));

		Vector2 speedVect = body.velocity;
		if(speedVect.magnitude < groundedMoveSpeed)
		{
			speedVect.x = Input.GetAxis("Horizontal") * groundedMoveSpeed * (1-(curJumpCook / (maxJumpCookTime*2)));

			speedVect = Vector2.Lerp(body.velocity, speedVect,groundedness);
			body.velocity = speedVect;
		}



		if(forcefieldActive && jumpPressed)
		{
			forcefieldActive = false;

			body.gravityScale = -1;
			body.velocity = Vector2.zero;
			body.AddForce(new Vector2(Input.GetAxis("Horizontal") * jumpBoost / 2, jumpBoost));
		}
		
		if(jumpHeld)
		{
			forcefieldActive = false;
		}
		
		// The hover only comes back if the release happens within half of floatHeight above
		// ground.
		if(jumpReleased && Physics2D.Raycast(transform.position,-Vector2.up,floatHeight/2,groundLayers))
		{
			forcefieldActive = true;
		}
		jumpPressed = false;
		jumpReleased = false;

		if(transform.position.y < minY)
		{
			transform.position = lastFlower;
			body.velocity = Vector2.zero;
		}


	}

	public void SetLastFlower(Vector2 positon)
	{
		lastFlower = positon;
	}

	void Start()
	{
		lastFlower = transform.position;
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
	
		if(Physics2D.Raycast(transform.position,-Vector2.up,floatHeight/2,groundLayers))
		{
			forcefieldActive = true;
		}


	}

}
