/*
 * A log the player can stand on and roll along; it drives a ControllerEnemy and a MovingPlatforms
 * speed together. Each Update casts rays first, then Check picks idle or rolling from them and
 * from horizontalMove, which external code supplies through SetHorizontalMove. KillEnemy is active
 * while rolling and switched off when idle. Rays against LayerThung also push the log and control
 * its gravity, and a player on top switches its physics layer.
 */
using UnityEngine;

public class RollingWood : MonoBehaviour {
	bool idle;
	bool rolling;

	bool playerOnRolling;
	float horizontalMove;
	public float Speed;
	public ControllerEnemy _controller;
	public MovingPlatforms movingPlatforms;
	public GameObject KillEnemy;
	public float offSet;
	GameObject player;
	public float SpeedSlope;
	public float SpeedIdle;

	RaycastHit2D rayLeft;
	RaycastHit2D rayRight;
	RaycastHit2D rayTop;
	RaycastHit2D rayTop2;
	RaycastHit2D rayTop3;
	RaycastHit2D rayDown;
	RaycastHit2D rayThungR;
	RaycastHit2D rayThungL;

	public float RayLength;
	public LayerMask LayerMaskGround;
	public LayerMask LayerMaskPlayer;
	public float RayLengthRL;
	public LayerMask LayerThung;
	public float LengthT = 0.8f;
	public float offSetT;
	public float LengthThungRL;
	public float offSet2;
	public float offSetY = 0.3f;
	// Use this for initialization
	void Start () {
		KillEnemy.SetActive (false);
		player = GameObject.FindGameObjectWithTag ("Player");
	}
	
	// Update is called once per frame
	void Update () {
		CheckRayCast ();
		Check ();

	}
		
	void Check(){
		if (player == null) {
			return;
		}
		//idle
		if ((!rayTop && !rayTop2 && !rayTop3 || rayRight && horizontalMove > 0 || rayLeft && horizontalMove < 0 || horizontalMove == 0) && !rayDown) {
			KillEnemy.SetActive (false);
			_controller.SetHorizontalForce (0);
			movingPlatforms.SetSpeed (new Vector2 (0, 0));
			rolling = false;
			idle = true;
			GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Idle");
		}
		//run
		else if (horizontalMove > 0 && !rayRight || horizontalMove < 0 && !rayLeft || rayDown  || rayThungL  || rayThungR  ) {
			if (player.GetComponent<MainCharacter> ().BehaviorState.Frozen == false) {
				KillEnemy.SetActive (true);
				rolling = true;
				idle = false;
				GetComponentInChildren<tk2dSpriteAnimator> ().Play ("Rolling");
			}
		}
		// Only the sign of horizontalMove matters; the force is always plus or minus Speed.
		if (rolling) {
			if (horizontalMove > 0 && !rayRight) {
				_controller.SetHorizontalForce (Speed);
				Vector2 speed = new Vector2 (Speed, 0f);
				movingPlatforms.SetSpeed (speed);
			} else if (horizontalMove < 0 && !rayLeft) {
				_controller.SetHorizontalForce (-Speed);
				Vector2 speed = new Vector2 (-Speed, 0f);
				movingPlatforms.SetSpeed (speed);
			}
		}
		// When the rightward bottom ray hits LayerThung, vertical force and gravity are cancelled;
		// without that hit, gravity becomes -5.
		if (rayDown) {
			_controller.SetVerticalForce (0f);
			_controller.Gravity = 0;
		}else if (!rayDown) {
			_controller.Gravity = -5;
		}
		// These run after the rolling block, so a hit on a LayerThung edge ray overrides its force
		// for this frame, and they apply even when idle.
		if (!rayRight && rayThungL ) {
			_controller.SetHorizontalForce (Speed);
			Vector2 speed = new Vector2 (Speed, 0f);
			movingPlatforms.SetSpeed (speed);
		}else if(!rayLeft && rayThungR) {
			_controller.SetHorizontalForce (-Speed);
			Vector2 speed = new Vector2 (-Speed, 0f);
			movingPlatforms.SetSpeed (speed);
		}


	}


	void CheckRayCast(){
		Vector2 rayDownPos = new Vector2 (transform.position.x-offSetT, (transform.position.y-offSetY));
		Vector2 rayRightPos = new Vector2 (transform.position.x + offSet2, (transform.position.y-0.2f));
		Vector2 rayLeftPos = new Vector2 (transform.position.x - offSet2, (transform.position.y-0.2f));
		Vector2 rayTopPos = new Vector2 (transform.position.x , (transform.position.y));
		Vector2 rayTop02 = new Vector2 (transform.position.x +0.35f+offSet , (transform.position.y));
		Vector2 rayTop03 = new Vector2 (transform.position.x -0.35f+offSet , (transform.position.y));
		rayDown = CorgiRayCast (rayDownPos, Vector2.right, LengthT, LayerThung, true, Color.blue);
		rayLeft = CorgiRayCast (rayLeftPos, Vector2.left, RayLengthRL, LayerMaskGround, true, Color.red);
		rayRight = CorgiRayCast (rayRightPos, Vector2.right, RayLengthRL, LayerMaskGround, true, Color.red);
		rayTop = CorgiRayCast (rayTopPos, Vector2.up, RayLength, LayerMaskPlayer, true, Color.red);
		rayTop2 = CorgiRayCast (rayTop02, Vector2.up, RayLength, LayerMaskPlayer, true, Color.red);
		rayTop3 = CorgiRayCast (rayTop03, Vector2.up, RayLength, LayerMaskPlayer, true, Color.red);

		// The edge rays sit 0.05 inside the side ray origins and 0.1 below the offSetY level, and
		// cast upward for LengthThungRL.
		Vector2 rayThungRPos = new Vector2 (transform.position.x+offSet2-0.05f, (transform.position.y-0.1f-offSetY));
		Vector2 rayThungLPos = new Vector2 (transform.position.x-offSet2+0.05f, (transform.position.y-0.1f-offSetY));
		rayThungL = CorgiRayCast (rayThungLPos, Vector2.up, LengthThungRL, LayerThung, true, Color.blue);
		rayThungR = CorgiRayCast (rayThungRPos, Vector2.up, LengthThungRL, LayerThung, true, Color.blue);
		// The object's layer depends on whether any top ray found something on LayerMaskPlayer.
		if (rayTop || rayTop2 || rayTop3) {
			gameObject.layer = 19;
		}else{
			gameObject.layer = 28;
		}
	}

	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask,bool debug,Color color)
	{
		Debug.DrawRay(rayOriginPoint,rayDirection*rayDistance,color);
		return Physics2D.Raycast (rayOriginPoint, rayDirection, rayDistance, mask);
	}

	public void SetPlayerOn(bool x){
		playerOnRolling = x;
	}
	public void SetHorizontalMove(float x){
		horizontalMove = x;
	}

}
