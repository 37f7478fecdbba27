/*
 * Runs one enemy through a repeating idle/attack hop, freezing into an ice cube, being carried and
 * thrown, and three death paths, all driven by flags in an EnemyE11State. Each frame Update casts
 * rays, runs the death handlers, then lets Check turn state flags into movement through
 * AISimpleWalk and start timers, and finally switches physics between frozen and normal and
 * removes a leftover ice cube. Coroutines swap Idle and Attack (2 s idle, then 0.7 s attack) and
 * end a freeze after 6 s. OnTriggerEnter2D sets death or freeze flags from what the enemy touches,
 * while FixedUpdate handles the release that SetHold requests and sets Die1 on landing. EnemyState
 * and player are only assigned when Start finds a Player-tagged object, and Update and FixedUpdate
 * read both.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;

public class EnemyE11 : MonoBehaviour
{
	Sequence myAnim0;
	public AISimpleWalk aiSimpleWalk;

	public ControllerEnemy _controller;
	public Stompable2 stompable;

	/// <summary>
	/// Set to 1 by a left-side hit and to -1 by a right-side hit; when both sides hit in one call,
	/// the right side is checked last and wins.
	/// </summary>
	float direction;

	/// <summary>
	/// Latch so the ice cube spawns and the freeze timer starts only once per freeze; WaitForFrozen
	/// clears it.
	/// </summary>
	bool checkIce;
	/// <summary>
	/// Ice cube instance, parented to this enemy while it is frozen.
	/// </summary>
	GameObject cloneIce;
	public GameObject CubeIce;

	public float speed;

	public Vector2 SpeedAttack;

	/// <summary>
	/// Latches that let each Attack or Idle phase start its movement and coroutine only once; the
	/// matching coroutine clears them.
	/// </summary>
	bool checkAttack;
	bool checkIdle;
	public GameObject ground;

	Transform player;
	/// <summary>
	/// Becomes true once the frozen enemy has a parent; after that Update no longer re-enables
	/// ground or turns gravity off.
	/// </summary>
	bool checkParent;

	public int PointsToAdd = 50;
	/// <summary>
	/// Make sure the points for Die1 and Die2 are awarded only once, even though those handlers run
	/// every frame.
	/// </summary>
	bool checkDie1;
	bool checkDie2;
	public GameObject textPoint;

	public AudioClip EnemyStomp;
	/// <summary>
	/// Allows the stomp sound at most once per 0.5 s window; WaitForHeath sets it back to true.
	/// </summary>
	bool check = true;

	/// <summary>
	/// Height of the Die1 jump; EndValueDie gives its end offset, with x mirrored by localScale.x.
	/// </summary>
	public float HightDie;
	public Vector3 EndValueDie;
	Sequence myAnim1;
	/// <summary>
	/// Results of the four rays cast by RaycastCheck from 0.4 above the pivot; Attack reads them.
	/// </summary>
	RaycastHit2D checkDown;
	RaycastHit2D checkTop;
	RaycastHit2D checkRight;
	RaycastHit2D checkLeft;

	/// <summary>
	/// Side rays at heights 0.15 and 0.55 used by RaycastCheckDirection.
	/// </summary>
	RaycastHit2D rayCheckRight1;
	RaycastHit2D rayCheckLeft1;

	RaycastHit2D rayCheckRight2;
	RaycastHit2D rayCheckLeft2;

	public float RayLength;
	public LayerMask LayerMask = 0;

	public GameObject Hiteffect;

	/// <summary>
	/// Flag set shared by all the handlers; OnTriggerEnter2D on other EnemyE11 instances reads
	/// Frozen from it.
	/// </summary>
	public EnemyE11State EnemyState {get;protected set;}
	GameObject gameObj;
	/// <summary>
	/// Request set through SetHold; the next FixedUpdate uses it once and clears it.
	/// </summary>
	public bool hold;
	/// <summary>
	/// Stays true after a release so FixedUpdate keeps checking for landing.
	/// </summary>
	bool checkHoldDown;
	/// <summary>
	/// True from a release until landing; other EnemyE11 instances that touch this one while it is
	/// also Frozen set their own Die1.
	/// </summary>
	public bool FrozenHold;
	/// <summary>
	/// Marks a death caused by a thrown landing, so Update breaks the ice cube with an animation
	/// instead of destroying it at once.
	/// </summary>
	bool throwDie;
	bool playClip;
	public float ThrowForceUp;
	/// <summary>
	/// Chooses the release style: false tosses forward with a force, true sets an upward vertical
	/// force of ThrowForceUp.
	/// </summary>
	bool HoldUp;
	bool checkBurn;
	public GameObject FireBurn;
	// Use this for initialization
	void Start()
	{
		// OnTriggerEnter2D only reacts while this object is tagged "Enemy".
		gameObject.tag = "Enemy";
		gameObject.layer = 12;

		GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
		if (playerObject == null)
		{
			Debug.LogError("Couldn't find an object with tag 'Player'");
			return;
		}
		player = playerObject.transform;

		// Starting in Idle makes the first Check begin the 2 s idle wait, then the attack cycle.
		EnemyState = new EnemyE11State();
		EnemyState.Initialize();
		EnemyState.Idle = true;


	}

	// Update is called once per frame
	void Update()
	{
		// Rays are cast before Check, so Attack acts on this frame's hits.
		RaycastCheck();
		Die();
		Die2();
		DieBurn();
		Check();
		RaycastCheckDirection();
		// While frozen the enemy uses layer 10 and cannot be stomped; until it gets a parent it
		// stands on the ground object with gravity off, and once parented the ground is turned off
		// and walking checks are disabled.
		if (EnemyState.Frozen)
		{
			gameObject.layer = 10;
			stompable.setTeen(false);
			if(!checkParent)
			{
				ground.SetActive(true);
				TurnOffGravity();
			}
			if(gameObject.transform.parent != null)
			{
				ground.SetActive(false);
				checkParent = true;

				aiSimpleWalk.AvoidFalling = false;
				aiSimpleWalk.CheckRangerPlayer = false;
			}

		}
		else
		{
			// Layer and stompability are restored only when no death flag is set, so this does not
			// undo the layer 0 that the death handlers set earlier in the same frame.
			if(!EnemyState.Die1 && !EnemyState.Die2 && !EnemyState.DieBurn)
			{
				stompable.setTeen(true);
				gameObject.layer = 12;
			}
			// Applied every unfrozen frame; isKinematic, which TurnOffGravity set, is not changed
			// back here.
			TurnOnGravity();
			ground.SetActive(false);
		}
			
		// Flip checks in the walker are enabled only during the attack phase.
		if(EnemyState.Attack)
		{
			aiSimpleWalk.SetCheckFlipEnemy(true);
		}
		else
		{
			aiSimpleWalk.SetCheckFlipEnemy(false);
		}

		// Once the freeze has ended but a cube is still present, a thrown death detaches the cube,
		// plays SmallCubeDie and destroys it after 0.7 s; any other unfreeze removes it at once.
		if(!EnemyState.Frozen)
		{
			if(cloneIce != null)
			{
				if(throwDie)
				{
					cloneIce.transform.SetParent(null);
					cloneIce.GetComponentInChildren<tk2dSpriteAnimator>().Play("SmallCubeDie");
					if(!playClip) 
					{
						playClip = false;
						Destroy(cloneIce,0.7f);
					}
				}
				else
				{
					Destroy(cloneIce);
				}
			}
		}
	}

	IEnumerator WaitForHeath()
	{
		yield return new WaitForSeconds(0.5f);
		check = true;
	}

	void Check()
	{
		// The sound is limited by check, while the lines below apply the stomp on every frame that
		// stompable.hit is set.
		if(stompable.hit && check)
		{
			check = false;
			StartCoroutine("WaitForHeath");
			if(EnemyStomp != null)
			{
				PersistentSingleton<SoundsManager>.Instance.PlaySound(EnemyStomp,transform.position);
			}	
		}
		// A stomp gives the flattening death (Die2) and stops both horizontal and vertical
		// movement.
		if(stompable.hit)
		{
			EnemyState.Die2= true;
			EnemyState.Attack = false;
			EnemyState.Idle = false;

			aiSimpleWalk.SetSpeedRun(0);
			aiSimpleWalk.SetVerticalSpeed(0);
		}

		// The first frozen frame stops movement, schedules Ice to build the cube and starts the 6
		// s thaw timer; checkIce stops these from repeating.
		if(EnemyState.Frozen)
		{
			stompable.setTeen(false);
			EnemyState.Idle = false;
			EnemyState.Attack = false;
			if(!checkIce)
			{
				aiSimpleWalk.SetSpeedRun(0);
				_controller.SetVerticalForce(0);
				Invoke("Ice",0f);
				checkIce = true;
				StartCoroutine("WaitForFrozen");
			}
		}

		// On entering Idle the enemy stops and waits 2 s; example cycle: Idle for 2 s, then Attack
		// for 0.7 s, then back to Idle, so one hop takes about 2.7 s.
		if(EnemyState.Idle && !checkIdle && !stompable.hit)
		{
			checkIdle = true;
			EnemyState.Attack = false;
			aiSimpleWalk.SetSpeedRun(0);
			aiSimpleWalk.SetVerticalSpeed(0);

			StartCoroutine("WaitForIdle");
		}

		// On entering Attack, SpeedAttack.x sets the run speed and SpeedAttack.y sets the upward
		// speed, then Attack adjusts for surroundings.
		if(EnemyState.Attack && !checkAttack && !stompable.hit)
		{
			checkAttack = true;
			aiSimpleWalk.SetSpeedRun(SpeedAttack.x);
			aiSimpleWalk.SetVerticalSpeed(SpeedAttack.y);

			EnemyState.Idle= false;
			Attack();
			StartCoroutine("WaitForAttack");
		}
	}

	IEnumerator WaitForAttack()
	{
		yield return new WaitForSeconds(0.7f);
		EnemyState.Attack= false;
		EnemyState.Idle = true;
		checkAttack = false;
	}

	IEnumerator WaitForIdle()
	{
		yield return new WaitForSeconds(2f);
		EnemyState.Idle = false;
		EnemyState.Attack = true;
		checkIdle = false;
	}

	void Attack()
	{
		// Speeds are applied again only when the downward ray hits something within RayLength.
		if(checkDown)
		{
			aiSimpleWalk.SetSpeedRun(SpeedAttack.x);
			aiSimpleWalk.SetVerticalSpeed(SpeedAttack.y);
		}
		

		// Turns around when a wall is within RayLength to either side at 0.4 above the pivot.
		if(checkRight || checkLeft)
		{
			aiSimpleWalk.Flip();
		}
	}

	void RaycastCheck()
	{
		// All four rays start 0.4 above the pivot, use RayLength and LayerMask, and are drawn in
		// black in the Scene view.
		Vector2 castOrigin = new Vector2(transform.position.x,transform.position.y + 0.4f);

		checkRight = CorgiRayCast(castOrigin, Vector2.right, RayLength, LayerMask, true, Color.black);
		checkLeft = CorgiRayCast(castOrigin, Vector2.left, RayLength, LayerMask, true, Color.black);

		checkTop = CorgiRayCast(castOrigin, Vector2.up, RayLength, LayerMask, true, Color.black);
		checkDown = CorgiRayCast(castOrigin, Vector2.down, RayLength, LayerMask, true, Color.black);
	}

	void Die()
	{
		// Runs every frame while Die1 is set: the one-time block awards PointsToAdd and spawns
		// floating text 0.8 above, and the rest turns off tag, stomp, edge checks and collisions.
		if(EnemyState.Die1)
		{
			gameObject.layer = 0;
			if(!checkDie1)
			{
				checkDie1 = true;

				PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);
				// SetText is applied to the textPoint prefab itself before it is instantiated.
				textPoint.GetComponent<MoveText>().SetText(PointsToAdd);
				Vector3 spawnPosition2 = new Vector3(transform.position.x, transform.position.y + 0.8f,transform.position.z);
				GameObject text = Instantiate(textPoint,spawnPosition2,Quaternion.identity) as GameObject; 
			}

			gameObject.tag = "Untagged";
			stompable.setTeen(false);

			aiSimpleWalk.AvoidFalling = false;


			EnemyState.Idle = false;

			_controller.CollisionsOff();

			// Example: position (5, 2), localScale.x = -1, EndValueDie (2, -3) gives a target of
			// (3, -1).
			Vector3 targetPosition = new Vector3(transform.position.x + transform.localScale.x*EndValueDie.x, transform.position.y + EndValueDie.y, 0);

			// A new jump starts only when none is playing, so repeated frames do not restart the 2
			// s tween.
			if(myAnim1 == null || !myAnim1.IsPlaying())
			{
				myAnim1 = transform.DOJump(targetPosition, HightDie, 1, 2f, false);
			}

			// Started every Die1 frame, but the first coroutine deactivates the object 1 s after
			// Die1 begins, before the 2 s jump ends.
			StartCoroutine("WaitForDie");
		}
	}

	IEnumerator WaitForDie()
	{
		yield return new WaitForSeconds(1f);
		this.gameObject.SetActive(false);
	}

	void RaycastCheckDirection()
	{
		// Each side is tested at two heights, 0.15 and 0.55 above the pivot, so low and high
		// obstacles are both caught.
		Vector2 castOrigin1 = new Vector2(transform.position.x,transform.position.y+0.15f);
		Vector2 castOrigin2 = new Vector2(transform.position.x,transform.position.y+0.55f);
		rayCheckRight1 = CorgiRayCast(castOrigin1, Vector2.right, RayLength, LayerMask, true, Color.yellow);
		rayCheckLeft1 = CorgiRayCast(castOrigin1, Vector2.left, RayLength, LayerMask, true, Color.yellow);

		rayCheckRight2 = CorgiRayCast(castOrigin2, Vector2.right, RayLength, LayerMask, true, Color.yellow);
		rayCheckLeft2 = CorgiRayCast(castOrigin2, Vector2.left, RayLength, LayerMask, true, Color.yellow);

		if(rayCheckLeft1 || rayCheckLeft2)
		{
			direction = 1;
		}
		if(rayCheckRight1 || rayCheckRight2)
		{
			direction = -1;
		}
	}

	/// <summary>
	/// Always draws the ray for debugging and returns the Physics2D hit; a RaycastHit2D is true
	/// when it is used as a bool only if it hit a collider.
	/// </summary>
	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
	{
		Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
		return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
	}
	void HitDie()
	{
		// Spawns the hit effect 0.2 above the pivot and removes it after 0.5 s.
		Vector2 spawnPosition = new Vector2(transform.position.x,transform.position.y + 0.2f);
		GameObject Hit = Instantiate(Hiteffect, spawnPosition, Quaternion.identity) as GameObject; 
		if (Hit != null)
		{
			Destroy(Hit,0.5f);
		}
	}
	public void OnTriggerEnter2D(Collider2D collider2D)
	{
		// Enemy-to-enemy contact counts only while both are tagged "Enemy". Each known enemy type
		// below has its own lethal states; when the other enemy is not lethal but stompable
		// reports a side contact, this one turns around. On death, hitLeft sets direction to 1 and
		// hitRight sets it to -1.
		if(collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
		{
			gameObj = collider2D.gameObject;

			// Enemy1 and EnemyE03IdleBullet are lethal when running fast, getting ready to run,
			// spinning, or frozen and thrown.
			if(gameObj.GetComponent<Enemy1>() != null)
			{
				if(collider2D.tag == "Enemy" &&(gameObj.GetComponent<Enemy1>().EnemyState.RunFast == true 
					|| gameObj.GetComponent<Enemy1>().EnemyState.RunReady == true 
					||  gameObj.GetComponent<Enemy1>().EnemyState.Spin == true 
					||(gameObj.GetComponent<Enemy1>().EnemyState.Frozen == true && gameObj.GetComponent<Enemy1>().FrozenHold == true )))
				{
					EnemyState.Die1 = true;
					HitDie();
					if(stompable.hitLeft)
					{
						direction = 1;
						Debug.Log("left");
					}
					if(stompable.hitRight)
					{
						direction = -1;
					}
				}
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}

			}

			if(gameObj.GetComponent<EnemyE03IdleBullet>() != null)
			{
				if(collider2D.tag == "Enemy" &&(gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunFast == true 
					|| gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunReady == true 
					||  gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Spin == true 
					||(gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE03IdleBullet>().FrozenHold == true )))
				{
					EnemyState.Die1 = true;
					HitDie();
					if(stompable.hitLeft)
					{
						direction = 1;
						Debug.Log("left");
					}
					if(stompable.hitRight)
					{
						direction = -1;
					}
				}
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}

			}
			// EnemyE00 is lethal when running fast, getting ready to run, or frozen and thrown,
			// but not when spinning.
			if(gameObj.GetComponent<EnemyE00>() != null)
			{
				if(collider2D.tag == "Enemy" &&(gameObj.GetComponent<EnemyE00>().EnemyState.RunFast == true 
					|| gameObj.GetComponent<EnemyE00>().EnemyState.RunReady == true 
					|| (gameObj.GetComponent<EnemyE00>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE00>().FrozenHold == true )))
				{
					EnemyState.Die1 = true;
					HitDie();
					if(stompable.hitLeft)
					{
						direction = 1;
						Debug.Log("left");
					}
					if(stompable.hitRight)
					{
						direction = -1;
					}
				}
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}

			}

			// EnemyE01, EnemyE16 and their IdleBullet variants are lethal only when spinning, or
			// frozen and thrown.
			if(gameObj.GetComponent<EnemyE01>() != null)
			{
				if(collider2D.tag == "Enemy" 
					&& (gameObj.GetComponent<EnemyE01>().EnemyState.Spin == true 
						|| (gameObj.GetComponent<EnemyE01>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE01>().FrozenHold == true )))
				{
					EnemyState.Die1 = true;
					HitDie();
					if(stompable.hitLeft)
					{
						direction = 1;
						Debug.Log("left");
					}
					if(stompable.hitRight)
					{
						direction = -1;
					}
				}
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}

			}

			if(gameObj.GetComponent<EnemyE01IdleBullet>() != null)
			{
				if(collider2D.tag == "Enemy" 
					&& (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Spin == true 
						|| (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE01IdleBullet>().FrozenHold == true )))
				{
					EnemyState.Die1 = true;
					HitDie();
					if(stompable.hitLeft)
					{
						direction = 1;
						Debug.Log("left");
					}
					if(stompable.hitRight)
					{
						direction = -1;
					}
				}
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}

			}

			if(gameObj.GetComponent<EnemyE16>() != null)
			{
				if(collider2D.tag == "Enemy" 
					&& (gameObj.GetComponent<EnemyE16>().EnemyState.Spin == true 
						|| (gameObj.GetComponent<EnemyE16>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE16>().FrozenHold == true )))
				{
					EnemyState.Die1 = true;
					HitDie();
					if(stompable.hitLeft)
					{
						direction = 1;
					}
					if(stompable.hitRight)
					{
						direction = -1;
					}
				}
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}

			}
			if(gameObj.GetComponent<EnemyE16IdleBullet>() != null)
			{
				if(collider2D.tag == "Enemy" 
					&& (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Spin == true 
						|| (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE16IdleBullet>().FrozenHold == true )))
				{
					EnemyState.Die1 = true;
					HitDie();
					if(stompable.hitLeft)
					{
						direction = 1;
					}
					if(stompable.hitRight)
					{
						direction = -1;
					}
				}
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}

			}

			// From here on each type is lethal only when it is frozen and thrown (FrozenHold).
			if(gameObj.GetComponent<EnemyE02>() != null)
			{
				if(collider2D.tag == "Enemy" 
					&& ((gameObj.GetComponent<EnemyE02>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE02>().FrozenHold == true )))
				{
					EnemyState.Die1 = true;
					HitDie();
					if(stompable.hitLeft)
					{
						direction = 1;
					}
					if(stompable.hitRight)
					{
						direction = -1;
					}
				}
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}

			}

			if(gameObj.GetComponent<EnemyE02IdleBullet>() != null)
			{
				if(collider2D.tag == "Enemy" 
					&& ((gameObj.GetComponent<EnemyE02IdleBullet>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE02IdleBullet>().FrozenHold == true )))
				{
					EnemyState.Die1 = true;
					HitDie();
					if(stompable.hitLeft)
					{
						direction = 1;
					}
					if(stompable.hitRight)
					{
						direction = -1;
					}
				}
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}

			}
			if(gameObj.GetComponent<EnemyE04>() != null)
			{
				if(collider2D.tag == "Enemy" 
					&& ((gameObj.GetComponent<EnemyE04>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE04>().FrozenHold == true )))
				{
					EnemyState.Die1 = true;
					HitDie();
					if(stompable.hitLeft)
					{
						direction = 1;
					}
					if(stompable.hitRight)
					{
						direction = -1;
					}
				}
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}

			}

			if(gameObj.GetComponent<EnemyE07>() != null)
			{
				if(collider2D.tag == "Enemy" 
					&& ((gameObj.GetComponent<EnemyE07>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE07>().FrozenHold == true )))
				{
					EnemyState.Die1 = true;
					HitDie();
					if(stompable.hitLeft)
					{
						direction = 1;
					}
					if(stompable.hitRight)
					{
						direction = -1;
					}
				}
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}

			}

			if(gameObj.GetComponent<EnemyE07B>() != null)
			{
				if(collider2D.tag == "Enemy" 
					&& ((gameObj.GetComponent<EnemyE07B>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE07B>().FrozenHold == true )))
				{
					EnemyState.Die1 = true;
					HitDie();
					if(stompable.hitLeft)
					{
						direction = 1;
					}
					if(stompable.hitRight)
					{
						direction = -1;
					}
				}
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}

			}

			if(gameObj.GetComponent<EnemyE10>() != null)
			{
				if(collider2D.tag == "Enemy" 
					&& ((gameObj.GetComponent<EnemyE10>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE10>().FrozenHold == true )))
				{
					EnemyState.Die1 = true;
					HitDie();
					if(stompable.hitLeft)
					{
						direction = 1;
					}
					if(stompable.hitRight)
					{
						direction = -1;
					}
				}
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}

			}
			if(gameObj.GetComponent<EnemyE11>() != null)
			{
				if(collider2D.tag == "Enemy" 
					&& ((gameObj.GetComponent<EnemyE11>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE11>().FrozenHold == true )))
				{
					EnemyState.Die1 = true;
					HitDie();
					if(stompable.hitLeft)
					{
						direction = 1;
					}
					if(stompable.hitRight)
					{
						direction = -1;
					}
				}
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}

			}

			if(gameObj.GetComponent<EnemyE12>() != null)
			{
				if(collider2D.tag == "Enemy" 
					&& ((gameObj.GetComponent<EnemyE12>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE12>().FrozenHold == true )))
				{
					EnemyState.Die1 = true;
					HitDie();
					if(stompable.hitLeft)
					{
						direction = 1;
					}
					if(stompable.hitRight)
					{
						direction = -1;
					}
				}
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}

			}

			if(gameObj.GetComponent<EnemyE13>() != null)
			{
				if(collider2D.tag == "Enemy" 
					&& ((gameObj.GetComponent<EnemyE13>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE13>().FrozenHold == true )))
				{
					EnemyState.Die1 = true;
					HitDie();
					if(stompable.hitLeft)
					{
						direction = 1;
					}
					if(stompable.hitRight)
					{
						direction = -1;
					}
				}
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}

			}

			if(gameObj.GetComponent<EnemyE14>() != null)
			{
				if(collider2D.tag == "Enemy" 
					&& ((gameObj.GetComponent<EnemyE14>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE14>().FrozenHold == true )))
				{
					EnemyState.Die1 = true;
					HitDie();
					if(stompable.hitLeft)
					{
						direction = 1;
					}
					if(stompable.hitRight)
					{
						direction = -1;
					}
				}
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}

			}

			if(gameObj.GetComponent<EnemyE15>() != null)
			{
				if(collider2D.tag == "Enemy" 
					&& ((gameObj.GetComponent<EnemyE15>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE15>().FrozenHold == true )))
				{
					EnemyState.Die1 = true;
					HitDie();
					if(stompable.hitLeft)
					{
						direction = 1;
					}
					if(stompable.hitRight)
					{
						direction = -1;
					}
				}
				else if(stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}

			}

		}

		// Player projectiles are told apart by NameProjectile: "Fire" kills at once and "Ice"
		// freezes, unless the enemy is already frozen.
		if(collider2D.tag == "ProjectileMain" && gameObject.tag == "Enemy" 
			&& collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire")
		{
			EnemyState.Die1 = true;
		}
		if(collider2D.tag == "ProjectileMain" && gameObject.tag == "Enemy" 
			&& collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice" && !EnemyState.Frozen)
		{
			EnemyState.Frozen = true;
		}

		// "Kill", "KillAll", "BrickUp" and "Boom" all give the jump-off death.
		if(collider2D.tag == "Kill" && gameObject.tag == "Enemy")
		{
			EnemyState.Die1 = true;
		}

		if((collider2D.tag == "KillAll"||  collider2D.tag == "BrickUp") && gameObject.tag == "Enemy")
		{
			EnemyState.Die1 = true;
		}

		// "Thung" gives the same flattening death as a stomp.
		if(collider2D.tag == "Thung" && gameObject.tag == "Enemy")
		{
			EnemyState.Die2 = true;
		}

		if(collider2D.tag == "Boom" && gameObject.tag == "Enemy")
		{
			EnemyState.Die1 = true;
		}

		// "Disable" removes the enemy at once, without a death animation or points.
		if(collider2D.tag == "Disable" && gameObject.tag == "Enemy")
		{
			Destroy(gameObject);
		}

		// Lava burns the enemy even when its tag is no longer "Enemy".
		if(collider2D.tag == "Lava")
		{
			EnemyState.DieBurn = true;
		}
	}

	IEnumerator WaitForFrozen()
	{
		// After 6 s the enemy thaws back into Idle, can be stomped again and loses its cube;
		// clearing checkIce lets a later freeze build a new cube.
		yield return new WaitForSeconds(6);
		gameObject.tag = "Enemy";
		EnemyState.Frozen = false;
		EnemyState.Idle = true;
		stompable.setTeen(true);
		DestroyObject(cloneIce);
		checkIce = false;
	}

	public void Ice ()
	{
		// The cube is parented and then moved 0.4 up and 0.03 × localScale.x to the side; example:
		// with scale.x = -1 it sits 0.03 to the left.
		Vector3 spawnPosition = transform.position;
		cloneIce = Instantiate(CubeIce, spawnPosition, Quaternion.identity) as GameObject; 
		Vector3 spawnPositionOnEnemyy =
			new Vector3(transform.position.x + transform.localScale.x*0.03f,
				transform.position.y + 0.4f, transform.position.z);
		cloneIce.transform.SetParent(transform);
		cloneIce.transform.position = spawnPositionOnEnemyy;
	}

	void TurnOffGravity()
	{
		// Gravity is turned off both on the Rigidbody2D and in the controller, and the body is
		// made kinematic so the frozen enemy stays where it is.
		GetComponent<Rigidbody2D>().gravityScale = 0;
		_controller.Gravity = 0;
		GetComponent<Rigidbody2D>().isKinematic = true;
	}

	void TurnOnGravity()
	{
		// Gravity comes back as scale 1 on the rigidbody and -15 in the controller.
		GetComponent<Rigidbody2D>().gravityScale = 1;
		_controller.Gravity = - 15;
	}

	void FixedUpdate()
	{
		// Toss force follows the player's facing: localScale.x = 1 gives (100, 300) and -1 gives
		// (-100, 300).
		Vector2 vectorForceRight = new Vector2 (100*player.transform.localScale.x,300);
		// Handles a release once: the enemy is detached from its holder, marked FrozenHold, then
		// tossed forward with gravity or pushed up; clearing hold stops the toss from repeating.
		if(hold)
		{
			gameObject.transform.SetParent(null);
			FrozenHold = true;
			if(!HoldUp)
			{
				TurnOnGravity();
				Debug.Log("aaaa");
				GetComponent<Rigidbody2D>().AddForce(vectorForceRight);
			}
				else
			{
				_controller.SetVerticalForce(ThrowForceUp);
			}
			hold = false;
			checkHoldDown = true;

		}
		// After a release, touching the ground ends the freeze and starts the thrown death, which
		// Update uses to break the cube.
		if(checkHoldDown)
		{
			if(_controller.State.IsGrounded)
			{
				FrozenHold = false;
				EnemyState.Frozen = false;
				EnemyState.Die1 = true;
				throwDie = true;
			}
		}
	}

	public void SetHold(bool bom)
	{
		hold = bom;
	}

	void Die2()
	{
		// Runs every frame while Die2 is set; the one-time block awards PointDemEnemy × 2, counts
		// the kill and doubles PointDemEnemy, so with 100 this kill gives 200 and the next gives
		// 400.
		if(EnemyState.Die2)
		{
			gameObject.layer = 0;
			if(!checkDie2)
			{
				checkDie2 = true;

				PersistentSingleton<GameManager>.Instance.AddPoints(PersistentSingleton<GameManager>.Instance.PointDemEnemy*2);
				textPoint.GetComponent<MoveText>().SetText(PersistentSingleton<GameManager>.Instance.PointDemEnemy*2);
				Vector3 spawnPosition2 = new Vector3(transform.position.x, transform.position.y + 0.8f,transform.position.z);
				GameObject text = Instantiate(textPoint,spawnPosition2,Quaternion.identity) as GameObject; 
				PersistentSingleton<GameManager>.Instance.demEnemy++;
				PersistentSingleton<GameManager>.Instance.PointDemEnemy *= 2;
			}

			gameObject.tag = "Untagged";
			// Squashes the sprite to 30% height and stops all movement for the 2 s before removal.
			transform.localScale = new Vector3(1,0.3f,1);
			GetComponent<Rigidbody2D>().velocity = new Vector3(0,0);
			aiSimpleWalk.SetSpeedRun(0);
			stompable.setTeen(false);
			StartCoroutine("WaitForDie2");
		}
	}

	IEnumerator WaitForDie2()
	{
		yield return new WaitForSeconds(2f);
		Destroy(this.gameObject);
	}

	public void SetHoldUp(bool x)
	{
		HoldUp = x;
	}

	void DieBurn()
	{
		// Tag and layer are cleared every frame; the flame is spawned once as a child and the
		// enemy is destroyed 0.5 s later.
		if(EnemyState.DieBurn)
		{
			gameObject.tag = "Untagged";
			gameObject.layer = 0;
			if(!checkBurn)
			{
				checkBurn = true;
				Vector3 spawnPosition2 = new Vector3(transform.position.x, transform.position.y,transform.position.z);
				GameObject fire = Instantiate(FireBurn,spawnPosition2,Quaternion.identity) as GameObject; 
				fire.transform.SetParent(transform);
				Destroy(gameObject,0.5f);
			}

		}

	}
}
