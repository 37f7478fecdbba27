/*
 * Walks an enemy back and forth through a ControllerEnemy. Each Update sets a horizontal force of
 * _direction.x times Speed, and on grounded frames a vertical force of SpeedVertical, then runs
 * checks that may call Flip. Flip reverses _direction.x and mirrors localScale.x. It is triggered
 * by walls, a platform edge (with AvoidFalling), something on LayerMaskEnemy ahead, a Brick
 * trigger, or straying rangerMove from the start. Speed and SpeedVertical start at 0 and change
 * only through SetSpeedRun and SetVerticalSpeed, so the enemy stays put until those are called.
 */
using UnityEngine;
using System.Collections;

public class AISimpleWalk : MonoBehaviour
{
	private float Speed;
	public bool AvoidFalling;
	private RaycastHit2D ray;
	private RaycastHit2D rayCheckGround;
	public LayerMask PlatformMask=0;
	public bool GoesRightInitially=true;
	public float RayLength=3f;
	protected ControllerEnemy _controller;
	public Vector2 _direction;
	protected Vector3 _holeDetectionOffset;
	private float _holeDetectionRayLength = 0.8f;
	public float RayLengthEnemy = 0.8f;
	public bool CheckRangerPlayer=false;
	private Vector2 SpeedUp;
	private float jumpSpeedY,jumpSpeedX;
	public bool ranger=false;
	public float rangerMove;
	public bool checkRangerMove=false;
	private Vector3 startPos;
	private float offSetX;
	private float SpeedVertical;
	public bool checkFlipEnemy=false;
	private RaycastHit2D rayEnemy;
	public LayerMask LayerMaskEnemy;
	public bool flip;
	private bool colliBrick=false;

	protected virtual void Awake()
	{
		_controller = GetComponent<ControllerEnemy>();
		_direction = GoesRightInitially ? Vector2.right : -Vector2.right;
		_holeDetectionOffset = new Vector3(0.2f,0.1f,0);
	}

	void Start()
	{
		startPos=transform.position;
		// localScale.x starts at -_direction.x: -1 when going right and 1 when going left. Flip
		// keeps it opposite in sign to the direction.
		transform.localScale = new Vector3(-_direction.x,1, 1);
	}

	protected virtual void Update()
	{
		_controller.movementDirection = _direction.x;
		if(CheckRangerPlayer){
			CheckRanger();
		}
		CheckRangerMove();
		_controller.SetHorizontalForce(_direction.x * Speed);
		// Because this runs on every grounded frame, a nonzero SpeedVertical launches the enemy
		// again each time it lands.
		if (_controller.State.IsGrounded) {
			_controller.SetVerticalForce(SpeedVertical);
		}
		CheckForWalls();
		if (AvoidFalling) // if we want to check for holes
		{
			CheckForHoles();
		}
		// colliBrick is set by OnTriggerEnter2D and cleared inside any Flip, so a Brick trigger
		// causes one flip at the next Update unless another check flipped first.
		if(colliBrick){
			Flip();
		}
		if(checkFlipEnemy){
			CheckEnemyFlip();
		}
	}
	public void SetVerticalSpeed(float speed){
		SpeedVertical=speed;
	}
	public void SetSpeedRun(float speed){
		Speed=speed;
	}
	public void SetSpeedJump(Vector2 speed){
		SpeedUp=speed;
		jumpSpeedY=SpeedUp.y;
		// jumpSpeedX takes the direction at the time of the call. For example, (2, 5) while going
		// left gives jumpSpeedX -2, and a later Flip leaves it as it is.
		jumpSpeedX=SpeedUp.x*_direction.x;
	}
	public void SetCheckFlipEnemy(bool x){
		checkFlipEnemy=x;
	}

	protected virtual void CheckForWalls()
	{
		if ((_direction.x < 0 && _controller.State.IsCollidingLeft) || (_direction.x > 0 && _controller.State.IsCollidingRight))
		{
			Flip();
		}
	}

	protected virtual void CheckForHoles()
	{
		// The ray starts 0.2 ahead and 0.1 up and reaches 0.8 down. If nothing on PlatformMask
		// lies within 0.7 below transform.position, the enemy flips.
		Vector2 rayOriginPoint = new Vector2(transform.position.x + _direction.x*_holeDetectionOffset.x ,transform.position.y+_holeDetectionOffset.y );
		RaycastHit2D rayGround = CorgiRayCast(rayOriginPoint, - Vector2.up,_holeDetectionRayLength,PlatformMask,true,Color.yellow);
		// if we don't see the ground anymore, it's the edge of a platform and we need to flip
		if (!rayGround)
		{
			Flip();
		}
	}
	void CheckEnemyFlip()
	{
		// The ray points up from 0.5 ahead, so only something on LayerMaskEnemy over that point,
		// within RayLengthEnemy, causes a flip.
		Vector2 newVector=new Vector2(transform.position.x+_direction.x*0.5f,transform.position.y+0.1f);
		rayEnemy = CorgiRayCast(newVector, Vector2.up,RayLengthEnemy,LayerMaskEnemy,true,Color.white);
		if(rayEnemy){
			Flip();
		}
	}
	void CheckRanger(){
		Vector2 newVector=new Vector2(transform.position.x,transform.position.y+0.2f);
		// Anything on the "Ground" layer along the same line within RayLength hides the player and
		// clears ranger at once.
		rayCheckGround = CorgiRayCast(newVector, _direction,RayLength,1<<LayerMask.NameToLayer("Ground"),true,Color.yellow);
		if(!rayCheckGround){
			ray = CorgiRayCast(newVector, _direction,RayLength, 1<<LayerMask.NameToLayer("Player") ,true,Color.black);
			if (ray)
			{
				ranger=true;
			}
			else {
				// Each frame without a sighting starts its own 2 s WaitForHit, and each of them
				// clears ranger when it ends.
				StartCoroutine("WaitForHit");
			}
		}else{
			ranger=false;
		}
	}

	IEnumerator WaitForHit(){
		yield return new WaitForSeconds(2f);
		ranger=false;
	}

	public void Flip()
	{
		colliBrick=false;
		_direction.x = -_direction.x;
		transform.localScale=new Vector3(-transform.localScale.x,transform.localScale.y,transform.localScale.z);
	}
	/// <summary>
	/// Draws the ray with Debug.DrawRay, then returns the first hit on mask from Physics2D.Raycast.
	/// </summary>
	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask,bool debug,Color color)
	{
		Debug.DrawRay((Vector3)rayOriginPoint,(Vector3)(rayDirection * rayDistance),color);
		return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance,mask);
	}

	void CheckRangerMove(){
		if(checkRangerMove){
			// offSetX updates only while checkRangerMove is on; when it is off, the last value
			// stays and is still compared below.
			offSetX=Mathf.Abs(transform.position.x-startPos.x);
		}
		// With rangerMove 3 and a start x of 10, reaching x 13.1 gives offSetX 3.1, so the enemy
		// flips, and flip blocks another flip here for 2 s. With rangerMove at 0 and
		// checkRangerMove never on, offSetX stays 0 and this never flips.
		if(offSetX>rangerMove){
			if(!flip){
				Flip();
				flip=true;
				StartCoroutine("WaitForFlip");
			}
		}
	}

	IEnumerator WaitForFlip(){
		yield return new WaitForSeconds(2f);
		flip=false;
	}
	public void SetCheckRangerMove(bool com){
		checkRangerMove=com;
	}
	void OnTriggerEnter2D(Collider2D coll){
		if(coll.tag=="Brick"){
			colliBrick=true;
		}
	}
}
