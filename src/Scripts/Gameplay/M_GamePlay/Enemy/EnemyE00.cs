/*
 * Runs one stompable, freezable enemy as a per-frame state machine over the boolean flags in
 * EnemyE00State. Update applies throw forces and takes the enemy out when it falls below y = -10.
 * It then calls RaycastCheckDirection, Check, Idle, Fly and Die in that order, and after that
 * handles the squash, burn and frozen presentation. OnTriggerEnter2D and the public hold setters
 * only raise flags or set fields, which the next Update turns into movement, scoring and
 * destruction. Timed coroutines and Invoke calls clear latches and end states later, so many of
 * the blocks run every frame and are guarded by one-shot bool latches.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class EnemyE00 : MonoBehaviour
{
	public AISimpleWalk aiSimpleWalk;


	public ControllerEnemy _controller;
	private Transform player;
	public Stompable2 stompable;
	public int PointsToAdd = 50;

	/// <summary>
	/// Stomp counter read by Check: 2 makes the enemy hop with SpeedJump, 1 makes it walk, and 0
	/// triggers the Die2 squash.
	/// </summary>
	public int Heath;
	public float SpeedRun;
	public float Speed;

	/// <summary>
	/// Horizontal sign (+1 or -1) for the Die1 jump. It is set from the player's facing on a throw,
	/// from side rays each frame and from the side of an enemy hit.
	/// </summary>
	private float direction;
	public Vector2 SpeedJump;

	/// <summary>
	/// Cooldown gate so one stomp removes only one point of Heath. WaitForHeath reopens it after
	/// 0.5 s.
	/// </summary>
	private bool check = true;
	public EnemyE00State EnemyState { get; protected set; }

	private bool checkIce;
	private GameObject cloneIce;
	public GameObject CubeIce;
	public int n;

	public GameObject ground;
	private bool checkParent;

	public Vector3 EndValueDie;
	/// <summary>
	/// Die1 jump tween, kept so that a new jump is only started once the previous one has stopped
	/// playing.
	/// </summary>
	private Sequence myAnim0;

	protected LayerMask _platformMaskSave;
	public GameObject DesBrick;
	public EnableE00 enableE00;

	public GameObject CubeIceRun;
	public GameObject FireBurn;

	private bool checkBurn;
	/// <summary>
	/// Set by a forward throw. While it is set and the enemy is airborne, Update keeps pushing it
	/// sideways with ThrowForceX.
	/// </summary>
	private bool checkaddtest;

	public LayerMask LayerMask = 0;
	private bool playClip;
	private bool checkFlip;
	private bool checkFrozenRun;
	private GameObject cloneIceRun;

	public AudioClip EnemyStomp;
	private bool playClip2;
	public GameObject textPoint;

	public float HightDie;

	private bool checkDie1;
	private bool checkDie2;

	/// <summary>
	/// Marks a Die1 that came from landing after being thrown while frozen, which makes the ice
	/// cube break with an animation instead of vanishing.
	/// </summary>
	private bool throwDie;

	/// <summary>
	/// Side-ray results. Numbers 1 and 2 are the lower and upper ray heights, not separate
	/// directions.
	/// </summary>
	private RaycastHit2D rayCheckRight1;
	private RaycastHit2D rayCheckLeft1;
	private RaycastHit2D rayCheckRight2;
	private RaycastHit2D rayCheckLeft2;
	public float RayLength;

	public GameObject Hiteffect;

	private GameObject gameObj;
	public Vector2 ThrowForce;
	private float ThrowForceX;
	public bool hold;

	private bool checkHoldDown;
	/// <summary>
	/// Read by other enemies' trigger code: a frozen enemy counts as a thrown weapon only while
	/// this is true.
	/// </summary>
	public bool FrozenHold;

	private bool holding;
	public float ThrowForceUp;

	/// <summary>
	/// Chosen through SetHoldUp before a throw: true throws straight up with ThrowForceUp, false
	/// throws forward with ThrowForce.
	/// </summary>
	private bool HoldUp;


	/// <summary>
	/// Everything after the Player lookup, including creating EnemyState, only runs when an object
	/// tagged "Player" exists.
	/// </summary>
	private void Start()
	{
		// Layer 12 and the "Enemy" tag are the live-enemy markers. Death and freezing switch them
		// away, and most trigger branches require the tag.
		gameObject.layer = 12;
		gameObject.tag = "Enemy";
		var playerObject = GameObject.FindGameObjectWithTag("Player");
		if (playerObject == null)
		{
			Debug.LogError("Couldn't find an object with tag 'Player'");
			return;
		}

		player = playerObject.transform;
		EnemyState = new EnemyE00State();
		EnemyState.Initialize();
		EnemyState.Idle = true;

		_platformMaskSave = _controller.PlatformMask;

		// The EnableE00 component on this object starts disabled and nothing here enables it
		// again.
		GetComponent<EnableE00>().enabled = false;
	}

	private void Update()
	{
		// Sideways carry of a forward throw, applied every airborne frame so it is not lost when
		// the controller updates its own speed.
		if (checkaddtest && !_controller.State.IsGrounded) _controller.SetHorizontalForce(ThrowForceX);

		// Anything that falls below y = -10 is destroyed, whatever its state.
		if (transform.position.y < -10) Destroy(gameObject);

		if (EnemyState.RunFast || EnemyState.RunReady) aiSimpleWalk.checkFlipEnemy = false;
		else aiSimpleWalk.checkFlipEnemy = true;

		// A hold request, set from outside through SetHold, is turned into a throw once and then
		// cleared. Gravity is restored and the enemy is detached from any parent first.
		if (hold)
		{
			gameObject.transform.SetParent(null);
			holding = true;
			FrozenHold = true;
			// Throw direction follows the player's facing. For example, localScale.x = -1 and
			// ThrowForce.x = 6 give a horizontal force of -6.
			ThrowForceX = player.transform.localScale.x * ThrowForce.x;
			direction = player.transform.localScale.x;
			TurnOnGravity();
			if (!HoldUp)
			{
				checkaddtest = true;
				_controller.SetVerticalForce(ThrowForce.y);
			}
			else
			{
				_controller.SetVerticalForce(ThrowForceUp);
			}

			hold = false;
			checkHoldDown = true;
		}

		// After a throw, a frozen enemy that touches ground turns the landing into a Die1 death
		// and marks throwDie for the ice break.
		if (checkHoldDown)
			if (EnemyState.Frozen)
				if (_controller.State.IsGrounded)
				{
					holding = false;
					FrozenHold = false;
					checkHoldDown = false;

					EnemyState.Frozen = false;
					EnemyState.Die1 = true;
					throwDie = true;
				}

		// Direction must be updated before Die uses it for the jump target, and Check must set the
		// state flags before Idle, Fly and Die read them.
		RaycastCheckDirection();
		Check();
		Idle();
		Fly();
		Die();

		// Squash death. The block runs every frame while Die2 is set, but the points are awarded
		// only once through checkDie2.
		if (EnemyState.Die2)
		{
			DesBrick.SetActive(false);
			tag = "Untagged";
			gameObject.layer = 0;
			if (!checkDie2)
			{
				checkDie2 = true;
				// Each squash doubles the reward for the next one. With PointDemEnemy = 100 this
				// adds 200 points and sets PointDemEnemy to 200, so the next squash is worth 400.
				PersistentSingleton<GameManager>.Instance.AddPoints(PersistentSingleton<GameManager>.Instance.PointDemEnemy * 2);
				// The text is set on the textPoint object before it is cloned, 0.8 units above the
				// enemy.
				textPoint.GetComponent<MoveText>().SetText(PersistentSingleton<GameManager>.Instance.PointDemEnemy * 2);
				var pos = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);

				var clone = Instantiate(textPoint, pos, Quaternion.identity) as GameObject;

				PersistentSingleton<GameManager>.Instance.demEnemy++;
				PersistentSingleton<GameManager>.Instance.PointDemEnemy *= 2;
			}


			// Flattened look. A WaitForDie2 coroutine starts each frame, and the first one to
			// finish destroys the object 0.5 s after Die2 was first seen.
			transform.localScale = new Vector3(1f, 0.3f, 1f);
			aiSimpleWalk.SetSpeedRun(0);
			stompable.setTeen(false);
			StartCoroutine("WaitForDie2");
			_controller.State.IsCollidingAbove = false;
			_controller.State.IsCollidingRight = false;
			_controller.State.IsCollidingLeft = false;
		}

		// Lava death: a fire effect is attached as a child once, and the enemy is destroyed after
		// 0.5 s, which removes the effect with it.
		if (EnemyState.DieBurn)
		{
			tag = "Untagged";
			gameObject.layer = 0;
			if (!checkBurn)
			{
				checkBurn = true;
				var pos = new Vector3(transform.position.x, transform.position.y, transform.position.z);

				var clone = Instantiate(FireBurn, pos, Quaternion.identity) as GameObject;
				clone.transform.SetParent(transform);
				Destroy(gameObject, 0.5f);
			}
		}

		// While frozen, the enemy is on layer 10 and cannot be stomped. Gravity is off and the
		// ground object is active unless the enemy has been parented or is being held.
		if (EnemyState.Frozen || EnemyState.FrozenRun)
		{
			aiSimpleWalk.AvoidFalling = false;
			gameObject.layer = 10;
			stompable.setTeen(false);

			if (!checkParent && !holding)
			{
				TurnOffGravity();
				ground.SetActive(true);
			}

			// Once something parents the frozen enemy, checkParent latches, so the gravity-off
			// step above no longer runs even after the enemy is detached.
			if (gameObject.transform.parent != null)
			{
				ground.SetActive(false);
				checkParent = true;
				aiSimpleWalk.AvoidFalling = false;
				aiSimpleWalk.CheckRangerPlayer = false;
			}
		}
		else
		{
			// A dying enemy keeps layer 0 and stays unstompable. Only a live enemy gets layer 12
			// and stomping back.
			if (!EnemyState.Die1 && !EnemyState.Die2 && !EnemyState.DieBurn)
			{
				gameObject.layer = 12;
				stompable.setTeen(true);
			}

			TurnOnGravity();

			ground.SetActive(false);
			gameObject.transform.SetParent(null);
		}

		// Removing the attached ice cube after the freeze ends. After a throw death it is
		// detached, plays its break animation and is destroyed after 0.7 s. Otherwise it is
		// destroyed at once.
		if (!EnemyState.Frozen)
			if (cloneIce != null)
			{
				if (throwDie)
				{
					cloneIce.transform.SetParent(null);
					cloneIce.GetComponentInChildren<tk2dSpriteAnimator>().Play("SmallCubeDie");
					if (!playClip)
					{
						playClip = true;
						Destroy(cloneIce, 0.7f);
					}
				}
				else
				{
					Destroy(cloneIce);
				}
			}

		// Auto-flip is off while charging, dying or frozen.
		if (EnemyState.RunReady || EnemyState.RunFast || EnemyState.Die1 || EnemyState.Die2 || EnemyState.Frozen)
			aiSimpleWalk.SetCheckFlipEnemy(false);
		else aiSimpleWalk.SetCheckFlipEnemy(true);

		// The trail shows only during the fast charge or a frozen slide.
		if (EnemyState.RunFast || EnemyState.FrozenRun)
			gameObject.GetComponent<TrailRenderer>().enabled = true;
		else gameObject.GetComponent<TrailRenderer>().enabled = false;
	}

	private IEnumerator WaitForDie2()
	{
		yield return new WaitForSeconds(0.5f);
		Destroy(gameObject);
	}

	/// <summary>
	/// Turns stomps, Heath and freeze flags into state changes. It runs once per frame before Idle,
	/// Fly and Die.
	/// </summary>
	private void Check()
	{
		// A stomp counts only while the gate is open and Heath is positive, so Heath never goes
		// below 0.
		if (stompable.hit && check && Heath > 0)
		{
			Heath--;
			check = false;
			StartCoroutine("WaitForHeath");

			if (EnemyStomp != null)
				PersistentSingleton<SoundsManager>.Instance.PlaySound(EnemyStomp, transform.position);
		}

		// Once any death flag is set, the Heath-to-state mapping below stops, so a death cannot be
		// undone by it.
		if (EnemyState.Die1 || EnemyState.Die2 || EnemyState.DieBurn)
			return;
		// Worked example: Heath 2 means IdleFly. A stomp drops Heath to 1, so the next branch
		// switches to walking Idle. A stomp at least 0.5 s later drops it to 0, which sets Die2.
		if (Heath == 2 && !EnemyState.Frozen && !stompable.hit)
		{
			EnemyState.IdleFly = true;
		}

		if (Heath == 1 && !EnemyState.RunFast && !EnemyState.RunReady && !EnemyState.Frozen)
		{
			EnemyState.Idle = true;
			EnemyState.IdleFly = false;
		}

		if (Heath == 0) EnemyState.Die2 = true;

		// During a charge, hitting a side wall flips once. checkFlip blocks repeat flips for 0.1
		// s, and WaitForFlip returns the enemy to Idle after 1 s.
		if (EnemyState.RunFast || EnemyState.RunReady)
			if (!EnemyState.FrozenRun)
			{
				aiSimpleWalk.AvoidFalling = false;
				DesBrick.SetActive(true);
				if (_controller.State.IsCollidingLeft || _controller.State.IsCollidingRight)
					if (!checkFlip)
					{
						checkFlip = true;
						Invoke("DelayFlip", 0.1f);

						aiSimpleWalk.Flip();
						StartCoroutine("WaitForFlip");
					}
			}

		// Freezing clears every movement state. The first frame stops all motion, attaches the ice
		// cube through Ice and starts the 6 s thaw timer, guarded by checkIce.
		if (EnemyState.Frozen)
		{
			stompable.setTeen(false);
			EnemyState.RunFast = false;
			EnemyState.RunReady = false;
			EnemyState.Idle = false;
			EnemyState.IdleFly = false;
			if (!checkIce)
			{
				aiSimpleWalk.SetVerticalSpeed(0);
				aiSimpleWalk.SetSpeedRun(0);
				_controller.SetVerticalForce(0);
				Invoke("Ice", 0f);
				checkIce = true;
				StartCoroutine("WaitForFrozen");
			}
		}

		// A frozen slide keeps charge speed inside a moving ice block, and it breaks into Die1 on
		// its first side collision.
		if (EnemyState.FrozenRun)
			if (!EnemyState.Die1)
			{
				stompable.setTeen(false);
				EnemyState.RunFast = false;
				EnemyState.RunReady = false;
				EnemyState.Idle = false;
				EnemyState.IdleFly = false;

				DesBrick.SetActive(false);
				if (!checkFrozenRun)
				{
					aiSimpleWalk.SetVerticalSpeed(0);
					aiSimpleWalk.SetSpeedRun(SpeedRun);
					_controller.SetVerticalForce(0);
					Invoke("IceRun", 0f);
					checkFrozenRun = true;
				}

				// On a wall hit the slide ends in Die1, and its ice block detaches, plays the
				// break animation and is destroyed once after 0.7 s.
				if (_controller.State.IsCollidingRight || _controller.State.IsCollidingLeft)
				{
					EnemyState.FrozenRun = false;
					EnemyState.Die1 = true;

					if (cloneIceRun != null)
					{
						cloneIceRun.transform.SetParent(null);
						cloneIceRun.GetComponentInChildren<tk2dSpriteAnimator>().Play("SmallCubeDie");
						if (!playClip2)
						{
							playClip2 = true;
							Destroy(cloneIceRun, 0.7f);
						}
					}
				}
			}
	}

	private void DelayFlip()
	{
		checkFlip = false;
	}

	/// <summary>
	/// Ends a charge 1 s after a wall flip, hides DesBrick and goes back to walking Idle.
	/// </summary>
	private IEnumerator WaitForFlip()
	{
		yield return new WaitForSeconds(1f);
		DesBrick.SetActive(false);
		EnemyState.RunFast = false;
		EnemyState.RunReady = false;
		EnemyState.Idle = true;
	}

	private IEnumerator WaitForHeath()
	{
		yield return new WaitForSeconds(.5f);
		check = true;
	}

	/// <summary>
	/// Thrown-off death. Points are added once, and a single arc of height HightDie over 2 s is
	/// played toward an offset set by direction and EndValueDie.
	/// </summary>
	private void Die()
	{
		if (EnemyState.Die1)
		{
			DesBrick.SetActive(false);
			_controller.CollisionsOff();
			if (!checkDie1)
			{
				checkDie1 = true;
				PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);
				textPoint.GetComponent<MoveText>().SetText(PointsToAdd);
				var pos = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);

				var clone = Instantiate(textPoint, pos, Quaternion.identity) as GameObject;
			}

			// The target is computed from the current position each frame, but it only takes
			// effect when a new tween starts. For example, x = 3, direction = -1 and EndValueDie =
			// (2, -4) give a target of (1, y - 4).
			var target = new Vector3(transform.position.x + direction * EndValueDie.x,
				transform.position.y + EndValueDie.y, 0);


			EnemyState.RunFast = false;
			EnemyState.RunReady = false;
			gameObject.layer = 0;
			gameObject.tag = "Untagged";
			aiSimpleWalk.AvoidFalling = false;
			stompable.setTeen(false);
			EnemyState.IdleFly = false;
			if (myAnim0 == null || !myAnim0.IsPlaying())
				myAnim0 = transform.DOJump(target, HightDie, 1, 2f);
			EnemyState.Idle = false;
			// Started every frame while Die1 holds, so the object is destroyed 2 s after the first
			// frame of Die1.
			StartCoroutine("WaitForDie");
		}
	}

	private IEnumerator WaitForDie()
	{
		yield return new WaitForSeconds(2f);
		Destroy(gameObject);
	}

	/// <summary>
	/// Casts short rays both ways at 0.15 and 0.55 units above the pivot. An obstacle on one side
	/// sets the death direction to point away from it.
	/// </summary>
	private void RaycastCheckDirection()
	{
		var rayOriginRight = new Vector2(transform.position.x, transform.position.y + 0.15f);
		var rayOriginLeft = new Vector2(transform.position.x, transform.position.y + 0.55f);


		rayCheckRight1 = CorgiRayCast(rayOriginRight, Vector2.right, RayLength, LayerMask, true, Color.yellow);
		rayCheckLeft1 = CorgiRayCast(rayOriginRight, -Vector2.right, RayLength, LayerMask, true, Color.yellow);
		rayCheckRight2 = CorgiRayCast(rayOriginLeft, Vector2.right, RayLength, LayerMask, true, Color.yellow);
		rayCheckLeft2 = CorgiRayCast(rayOriginLeft, -Vector2.right, RayLength, LayerMask, true, Color.yellow);


		if (rayCheckLeft1 || rayCheckLeft2) direction = 1;

		// The right check runs last, so when both sides are hit the direction is -1.
		if (rayCheckRight1 || rayCheckRight2) direction = -1;
	}

	/// <summary>
	/// Draws the ray in the Scene view and returns the first Physics2D hit within rayDistance on
	/// the given mask. The RaycastHit2D result tests true only when a collider was hit.
	/// </summary>
	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance,
		LayerMask mask, bool debug, Color color)
	{
		Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);

		return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
	}

	/// <summary>
	/// Walking state: moves at Speed and checks the player range. When aiSimpleWalk.ranger is set,
	/// it stops, enters RunReady and starts the 1 s wind-up to the fast charge.
	/// </summary>
	private void Idle()
	{
		if (EnemyState.Die1 || EnemyState.Die2) return;
		if (EnemyState.Idle)
			if (!EnemyState.Frozen)
			{
				aiSimpleWalk.CheckRangerPlayer = true;
				DesBrick.SetActive(false);
				aiSimpleWalk.SetVerticalSpeed(0);
				aiSimpleWalk.SetSpeedRun(Speed);
				if (aiSimpleWalk.ranger)
				{
					EnemyState.Idle = false;
					EnemyState.RunReady = true;
					aiSimpleWalk.SetSpeedRun(0);
					StartCoroutine("StartOfRunFast");
				}
			}
	}

	/// <summary>
	/// The charge only starts if the enemy was not frozen during the 1 s wind-up.
	/// </summary>
	private IEnumerator StartOfRunFast()
	{
		yield return new WaitForSeconds(1f);
		if (!EnemyState.Frozen)
		{
			EnemyState.RunReady = false;
			EnemyState.RunFast = true;
			aiSimpleWalk.SetSpeedRun(SpeedRun);
			aiSimpleWalk.AvoidFalling = false;
		}
	}

	/// <summary>
	/// Hopping state used at Heath 2: range checks and fall avoidance are off, and motion comes
	/// from SpeedJump.
	/// </summary>
	private void Fly()
	{
		if (EnemyState.Die1 || EnemyState.Die2) return;


		if (EnemyState.IdleFly)
			if (!EnemyState.Frozen)
			{
				aiSimpleWalk.CheckRangerPlayer = false;
				aiSimpleWalk.AvoidFalling = false;
				aiSimpleWalk.SetSpeedRun(SpeedJump.x);
				aiSimpleWalk.SetVerticalSpeed(SpeedJump.y);
			}
	}

	/// <summary>
	/// Spawns the hit effect 0.2 units above the enemy and removes it after 0.5 s.
	/// </summary>
	private void HitDie()
	{
		var pos = new Vector2(transform.position.x, transform.position.y + 0.2f);
		var clone = Instantiate(Hiteffect, pos, Quaternion.identity) as GameObject;
		if (clone != null) Destroy(clone, 0.5f);
	}

	/// <summary>
	/// Contact rules. Most branches need this object to still be tagged "Enemy", so an enemy that
	/// is dying or already untagged by death ignores them. Brick and Lava do not check the tag.
	/// </summary>
	public void OnTriggerEnter2D(Collider2D collider2D)
	{
		// For each known enemy type, this enemy dies if the other one is dangerous. Otherwise it
		// just turns around when the stomp sensor reports a side hit.
		if (collider2D.tag == "Enemy")
		{
			gameObj = collider2D.gameObject;
			if (gameObj.GetComponent<Enemy1>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
			{
				// && binds tighter than ||, so a frozen enemy is only dangerous while it is also
				// held or thrown (FrozenHold).
				if (gameObj.GetComponent<Enemy1>().EnemyState.RunFast ||
				    gameObj.GetComponent<Enemy1>().EnemyState.RunReady ||
				    gameObj.GetComponent<Enemy1>().EnemyState.Spin ||
				    gameObj.GetComponent<Enemy1>().EnemyState.Frozen && gameObj.GetComponent<Enemy1>().FrozenHold)
				{
					EnemyState.Die1 = true;
					HitDie();
					// hitLeft sends the death jump to +1 and hitRight to -1. When both are set,
					// hitRight wins.
					if (stompable.hitLeft)
					{
						direction = 1;

						Debug.Log("left");
					}

					if (stompable.hitRight) direction = -1;
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}


			if (gameObj.GetComponent<EnemyE03IdleBullet>() != null && collider2D.tag == "Enemy" &&
			    gameObject.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunFast ||
				    gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunReady ||
				    gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Spin ||
				    gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Frozen &&
				    gameObj.GetComponent<EnemyE03IdleBullet>().FrozenHold)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1;
						Debug.Log("left");
					}

					if (stompable.hitRight) direction = -1;
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}


			// The same rule for another EnemyE00, which is dangerous while charging or held
			// frozen, but never through Spin.
			if (gameObj.GetComponent<EnemyE00>() != null && gameObj.tag == "Enemy" && gameObject.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE00>().EnemyState.RunFast ||
				    gameObj.GetComponent<EnemyE00>().EnemyState.RunReady ||
				    gameObj.GetComponent<EnemyE00>().EnemyState.Frozen && gameObj.GetComponent<EnemyE00>().FrozenHold)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1;
						Debug.Log("left");
					}

					if (stompable.hitRight) direction = -1;
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}


			// These types are dangerous only while spinning or held frozen.
			if (gameObj.GetComponent<EnemyE01>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE01>().EnemyState.Spin ||
				    gameObj.GetComponent<EnemyE01>().EnemyState.Frozen && gameObj.GetComponent<EnemyE01>().FrozenHold )
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1;
						Debug.Log("left");
					}

					if (stompable.hitRight) direction = -1;
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}

			if (gameObj.GetComponent<EnemyE01IdleBullet>() != null && collider2D.tag == "Enemy" &&
			    gameObject.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Spin ||
				    gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Frozen &&
				    gameObj.GetComponent<EnemyE01IdleBullet>().FrozenHold  )
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1;
						Debug.Log("left");
					}

					if (stompable.hitRight) direction = -1;
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}


			if (gameObj.GetComponent<EnemyE16>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE16>().EnemyState.Spin ||
				    gameObj.GetComponent<EnemyE16>().EnemyState.Frozen && gameObj.GetComponent<EnemyE16>().FrozenHold  )
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft) direction = 1;

					if (stompable.hitRight) direction = -1;
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}


			if (gameObj.GetComponent<EnemyE16IdleBullet>() != null && collider2D.tag == "Enemy" &&
			    gameObject.tag == "Enemy")
			{
				Debug.Log(gameObject.name);
				if (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Spin ||
				    gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Frozen &&
				    gameObj.GetComponent<EnemyE16IdleBullet>().FrozenHold   )
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft) direction = 1;

					if (stompable.hitRight) direction = -1;
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}

			// From here on, each listed type is dangerous only while it is held frozen.
			if (gameObj.GetComponent<EnemyE02>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE02>().EnemyState.Frozen && gameObj.GetComponent<EnemyE02>().FrozenHold   )
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft) direction = 1;

					if (stompable.hitRight) direction = -1;
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}


			if (gameObj.GetComponent<EnemyE02IdleBullet>() != null && collider2D.tag == "Enemy" &&
			    gameObject.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE02IdleBullet>().EnemyState.Frozen &&
				    gameObj.GetComponent<EnemyE02IdleBullet>().FrozenHold   )
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft) direction = 1;

					if (stompable.hitRight) direction = -1;
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}

			if (gameObj.GetComponent<EnemyE04>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE04>().EnemyState.Frozen && gameObj.GetComponent<EnemyE04>().FrozenHold   )
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft) direction = 1;

					if (stompable.hitRight) direction = -1;
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}

			if (gameObj.GetComponent<EnemyE07>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE07>().EnemyState.Frozen && gameObj.GetComponent<EnemyE07>().FrozenHold   )
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft) direction = 1;

					if (stompable.hitRight) direction = -1;
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}

			if (gameObj.GetComponent<EnemyE07B>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE07B>().EnemyState.Frozen && gameObj.GetComponent<EnemyE07B>().FrozenHold   )
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft) direction = 1;

					if (stompable.hitRight) direction = -1;
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}


			if (gameObj.GetComponent<EnemyE10>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE10>().EnemyState.Frozen && gameObj.GetComponent<EnemyE10>().FrozenHold   )
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft) direction = 1;

					if (stompable.hitRight) direction = -1;
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}


			if (gameObj.GetComponent<EnemyE11>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE11>().EnemyState.Frozen && gameObj.GetComponent<EnemyE11>().FrozenHold   )
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft) direction = 1;

					if (stompable.hitRight) direction = -1;
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}


			if (gameObj.GetComponent<EnemyE12>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE12>().EnemyState.Frozen && gameObj.GetComponent<EnemyE12>().FrozenHold   )
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft) direction = 1;

					if (stompable.hitRight) direction = -1;
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}


			if (gameObj.GetComponent<EnemyE13>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE13>().EnemyState.Frozen && gameObj.GetComponent<EnemyE13>().FrozenHold   )
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft) direction = 1;

					if (stompable.hitRight) direction = -1;
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}


			if (gameObj.GetComponent<EnemyE14>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE14>().EnemyState.Frozen && gameObj.GetComponent<EnemyE14>().FrozenHold   )
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft) direction = 1;

					if (stompable.hitRight) direction = -1;
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}


			if (gameObj.GetComponent<EnemyE15>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE15>().EnemyState.Frozen && gameObj.GetComponent<EnemyE15>().FrozenHold   )
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft) direction = 1;

					if (stompable.hitRight) direction = -1;
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}
		}


		// Touching a brick cancels a charge or wind-up and returns the enemy to Idle.
		if (collider2D.tag == "Brick")
			if (EnemyState.RunFast || EnemyState.RunReady)
			{
				EnemyState.RunFast = false;
				EnemyState.RunReady = false;
				EnemyState.Idle = true;
			}

		// Fire kills any unfrozen enemy. Ice freezes a calm enemy in place, or turns a charge into
		// a frozen slide. An enemy that is already frozen ignores both.
		if (collider2D.tag == "ProjectileMain" && gameObject.tag == "Enemy")
		{
			if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire")
				if (!EnemyState.Frozen && !EnemyState.FrozenRun)
				{
					EnemyState.Die1 = true;
					HitDie();
				}

			if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice")
				if (!EnemyState.Frozen && !EnemyState.FrozenRun)
				{
					if (!EnemyState.RunFast && !EnemyState.RunReady && !EnemyState.Die1 && !EnemyState.Die2)
					{
						EnemyState.Frozen = true;
					}
					else if (EnemyState.RunFast || EnemyState.RunReady)
					{
						EnemyState.RunFast = false;
						EnemyState.RunReady = false;
						EnemyState.FrozenRun = true;
					}
				}
		}


		// Kill and KillAll both give Die1 with the hit effect. BrickUp and Boom give Die1 without
		// it.
		if (collider2D.tag == "Kill" && gameObject.tag == "Enemy")
		{
			EnemyState.Die1 = true;
			HitDie();
		}

		if (collider2D.tag == "KillAll" && gameObject.tag == "Enemy")
		{
			EnemyState.Die1 = true;
			HitDie();
		}


		if (collider2D.tag == "BrickUp" && gameObject.tag == "Enemy") EnemyState.Die1 = true;

		// This tag causes the squash death, so it also gets the doubling reward from Update.
		if (collider2D.tag == "Thung" && gameObject.tag == "Enemy") EnemyState.Die2 = true;

		if (collider2D.tag == "Boom" && gameObject.tag == "Enemy") EnemyState.Die1 = true;

		// Removed at once, with no score and no effect.
		if (collider2D.tag == "Disable" && gameObject.tag == "Enemy") Destroy(gameObject);

		// Lava is checked whatever the tag, so even an enemy that is already dying can switch to
		// the burn.
		if (collider2D.tag == "Lava") EnemyState.DieBurn = true;
	}


	/// <summary>
	/// Thaws 6 s after a freeze: the enemy goes back to Idle, can be stomped again, and the ice
	/// cube is removed. checkIce is cleared so a later freeze can attach a new cube.
	/// </summary>
	private IEnumerator WaitForFrozen()
	{
		yield return new WaitForSeconds(6f);
		gameObject.tag = "Enemy";
		EnemyState.Frozen = false;
		EnemyState.Idle = true;
		stompable.setTeen(true);
		checkIce = false;
		DestroyObject(cloneIce);
	}

	/// <summary>
	/// Attaches the sliding ice block just above the enemy, offset toward its facing. The block
	/// gets a horizontal speed of -SpeedRun times the facing, so with scale.x = 1 and SpeedRun = 4
	/// it gets (-4, 0).
	/// </summary>
	public void IceRun()
	{
		var pos = transform.position;
		cloneIceRun = Instantiate(CubeIceRun, pos, Quaternion.identity) as GameObject;
		var target = new Vector3(transform.position.x + 0.072f * transform.localScale.x,transform.position.y +0.4f,transform.position.z);

		cloneIceRun.transform.SetParent(transform);
		cloneIceRun.transform.position = target;
		var v1 = new Vector2(-SpeedRun * transform.localScale.x, 0);
		cloneIceRun.GetComponent<MovingPlatforms>().SetSpeed(v1);
	}

	/// <summary>
	/// Attaches the standing ice cube at the same offset as IceRun, but with no speed, because the
	/// frozen enemy does not move.
	/// </summary>
	public void Ice()
	{
		var pos = transform.position;
		cloneIce = Instantiate(CubeIce, pos, Quaternion.identity) as GameObject;
		var target = new Vector3(transform.position.x + 0.072f * transform.localScale.x,transform.position.y + 0.4f,transform.position.z);

		cloneIce.transform.SetParent(transform);
		cloneIce.transform.position = target;
	}

	/// <summary>
	/// Called from outside to request a throw. Update reads the flag on its next run and clears it.
	/// </summary>
	public void SetHold(bool bom)
	{
		hold = bom;
	}

	/// <summary>
	/// Used while frozen on its own: gravity is zeroed on both the Rigidbody2D and the controller,
	/// and the body is made kinematic.
	/// </summary>
	private void TurnOffGravity()
	{
		GetComponent<Rigidbody2D>().gravityScale = 0;
		_controller.Gravity = 0;
		 GetComponent<Rigidbody2D>().isKinematic = true;
	}

	/// <summary>
	/// Sets the Rigidbody2D gravity scale back to 1 and the controller gravity to -15. Update calls
	/// this on every frame the enemy is not frozen.
	/// </summary>
	private void TurnOnGravity()
	{
		GetComponent<Rigidbody2D>().gravityScale = 1;
		_controller.Gravity = -15;
	}

	/// <summary>
	/// Should be set before SetHold, because Update reads it in the same frame that the throw is
	/// applied.
	/// </summary>
	public void SetHoldUp(bool x)
	{
		HoldUp = x;
	}
}
