/*
 * Drives one enemy through a repeating cycle kept as flags on EnemyState: it moves underground
 * (WalkDigging), surfaces (DigUp), walks on the surface (Walk), sinks (DigDown), and starts over.
 * Each stage is timed by a coroutine that sets the next flag. Update runs the same order every
 * frame: wall raycasts set the knockback direction, Walk and Check start each stage once through
 * the check* latches, then the three death handlers act on Die1, DieBurn and Die2.
 * OnTriggerEnter2D only raises flags, and Update and FixedUpdate turn them into physics, layer,
 * tag and score changes. Freezing attaches an ice block, and a frozen enemy that is thrown becomes
 * Die1 when it lands.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyE07 : MonoBehaviour
{
	/// <summary>
	/// Holds every state flag. Start creates it only when an object tagged Player exists, and it
	/// begins in WalkDigging.
	/// </summary>
	public EnemyE07State EnemyState { get; protected set; }

	public AISimpleWalk aiSimpleWalk;

	public ControllerEnemy _controller;

	/// <summary>
	/// Run speed given to aiSimpleWalk while underground; speedRun is used while walking on the
	/// surface.
	/// </summary>
	public float speedRunDigging;
	public float speedRun;
	private Transform player;
	public Stompable2 stompable;
	private bool checkIce;
	/// <summary>
	/// Ice block instance made by Ice while frozen. Update removes it on the first frame after
	/// Frozen is cleared.
	/// </summary>
	private GameObject cloneIce;
	public GameObject CubeIce;

	/// <summary>
	/// Seconds spent in the underground stage; TimeWalk is the seconds spent walking on the
	/// surface.
	/// </summary>
	[Header("TimeWalk")]
	public float TimeWalkDigging;
	public float TimeWalk;
	/// <summary>
	/// These four copy EnemyState every Update, so setting them by hand changes no behaviour.
	/// </summary>
	public bool walk;
	public bool walkDigging;
	public bool digUp;
	public bool digDown;

	/// <summary>
	/// Enabled while the frozen enemy has no parent, and disabled once it gets a parent or thaws.
	/// </summary>
	public GameObject ground;
	/// <summary>
	/// Set once a frozen enemy has been given a parent. After that, Update stops re-enabling ground
	/// and stops turning gravity off while frozen.
	/// </summary>
	private bool checkParent;
	/// <summary>
	/// Set by a forward throw. While it is set and the enemy is airborne, Update adds ThrowForceX
	/// every frame.
	/// </summary>
	private bool checkaddtest;
	/// <summary>
	/// Each of these four latches stops its stage from restarting its coroutine every frame. The
	/// coroutine that ends a stage, or the next stage, clears it.
	/// </summary>
	private bool checkWalk;
	private bool checkWalkDigging;
	private bool checkDigUp;
	private bool checkDigDown;
	/// <summary>
	/// Set when a thrown enemy lands, so the ice block plays its breaking animation instead of
	/// vanishing at once.
	/// </summary>
	private bool throwDie;
	private bool playClip;

	public AudioClip EnemyStomp;

	public int PointsToAdd = 50;

	/// <summary>
	/// Height of the Die1 death jump. EndValueDie is the landing offset, and its x is multiplied by
	/// direction.
	/// </summary>
	public float HightDie;

	public Vector3 EndValueDie;

	/// <summary>
	/// The Die1 tween is kept so that calling Die1 every frame does not restart a jump that is
	/// still playing.
	/// </summary>
	private Sequence myAnim0;

	/// <summary>
	/// Gate for the stomp sound, reopened 0.5 s later by WaitForHeath so one stomp plays the sound
	/// only once.
	/// </summary>
	private bool check = true;

	public GameObject textPoint;
	

	/// <summary>
	/// Latches that make sure points for Die1 and Die2 are added only once.
	/// </summary>
	private bool checkDie1;

	private bool checkDie2;

	/// <summary>
	/// Two ray heights per side, 0.15 and 0.55 above the pivot, so that low and taller obstacles
	/// both count.
	/// </summary>
	private RaycastHit2D rayCheckRight1;

	private RaycastHit2D rayCheckLeft1;

	private RaycastHit2D rayCheckRight2;

	private RaycastHit2D rayCheckLeft2;

	public LayerMask LayerMask = 0;

	public float RayLength;

	public GameObject Hiteffect;

	/// <summary>
	/// Horizontal sign (+1 or -1) for the Die1 jump. It starts at 0, in which case the jump's x
	/// offset is zero.
	/// </summary>
	private float direction;

	private GameObject gameObj;

	public Vector2 ThrowForce;

	/// <summary>
	/// Player facing times ThrowForce.x. For example, a facing of -1 with ThrowForce.x = 4 gives -4
	/// every airborne frame.
	/// </summary>
	private float ThrowForceX;

	/// <summary>
	/// Set through SetHold. FixedUpdate consumes it once and then clears it.
	/// </summary>
	public bool hold;

	private bool checkHoldDown;

	/// <summary>
	/// True from a throw until landing. Other EnemyE07 instances read it in OnTriggerEnter2D to
	/// decide whether touching this one kills them.
	/// </summary>
	public bool FrozenHold;

	public float ThrowForceUp;

	/// <summary>
	/// Set through SetHoldUp. When true, a throw uses ThrowForceUp alone instead of ThrowForce.y
	/// with a horizontal push.
	/// </summary>
	private bool HoldUp;

	private bool checkBurn;

	public GameObject FireBurn;

	/// <summary>
	/// The tag is set before anything else because every trigger rule checks that this object is
	/// tagged Enemy. Layer 12 is the layer restored whenever the enemy is alive on the surface.
	/// </summary>
	private void Start()
	{
		base.gameObject.tag = "Enemy";
		base.gameObject.layer = 12;
		GameObject gameObject = GameObject.FindGameObjectWithTag("Player");
		if (gameObject == null)
		{
			Debug.LogError("Couldn't find an object with tag 'Player'");
		}
		else
		{
			player = gameObject.transform;
			// EnemyState exists only when a player was found. It starts underground, so the first
			// Walk call begins the dig cycle.
			EnemyState = new EnemyE07State();
			EnemyState.Initialize();
			EnemyState.WalkDigging = true;
		}
	}

	private void Update()
	{
		// Keeps pushing a forward-thrown enemy sideways every frame until it touches ground, which
		// produces the throw arc.
		if (checkaddtest && !_controller.State.IsGrounded)
		{
			_controller.AddHorizontalForce(ThrowForceX);
		}
		// Falling below y = -10 removes the enemy outright, with no score.
		if (base.transform.position.y < -10f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		// The raycast runs first so that Die1's jump uses this frame's direction. Walk and Check
		// run before the death handlers, which then override layer and tag.
		RaycastCheckDirection();
		Walk();
		Check();
		Die1();
		DieBurn();
		Die2();
		walk = EnemyState.Walk;
		walkDigging = EnemyState.WalkDigging;
		digUp = EnemyState.DigUp;
		digDown = EnemyState.DigDown;
		// A stomp forces Die2. Die2 has already run this frame, so the squash happens on the next
		// frame.
		if (stompable.hit)
		{
			EnemyState.Walk = false;
			EnemyState.DigDown = false;
			EnemyState.DigUp = false;
			EnemyState.Die2 = true;
		}
		// Frozen enemies use layer 10 and can't be stomped. Until a parent is attached, ground is
		// enabled and gravity is zeroed so the block hangs in place. Once the enemy is parented,
		// ground is turned off and the AI's fall and range checks stop.
		if (EnemyState.Frozen)
		{
			base.gameObject.layer = 10;
			stompable.setTeen(false);
			if (!checkParent)
			{
				ground.SetActive(true);
				TurnOffGravity();
			}
			if (base.gameObject.transform.parent != null)
			{
				ground.SetActive(false);
				checkParent = true;
				aiSimpleWalk.AvoidFalling = false;
				aiSimpleWalk.CheckRangerPlayer = false;
			}
		}
		else
		{
			// Only a living enemy on the surface becomes stompable again on layer 12. Underground
			// or dying enemies keep the layer their handler set. Any enemy that is not frozen is
			// also unparented every frame.
			if (!EnemyState.WalkDigging && !EnemyState.Die1 && !EnemyState.Die2 && !EnemyState.DieBurn)
			{
				stompable.setTeen(true);
				base.gameObject.layer = 12;
			}
			TurnOnGravity();
			ground.SetActive(false);
			base.gameObject.transform.SetParent(null);
		}
		// Removes the ice block after a thaw. After a throw it is detached and given 0.7 s to play
		// its break animation.
		if (!EnemyState.Frozen && cloneIce != null)
		{
			if (throwDie)
			{
				cloneIce.transform.SetParent(null);
				cloneIce.GetComponentInChildren<tk2dSpriteAnimator>().Play("SmallCubeDie");
				if (!playClip)
				{
					playClip = false;
					UnityEngine.Object.Destroy(cloneIce, 0.7f);
				}
			}
			else
			{
				UnityEngine.Object.Destroy(cloneIce);
			}
		}
		// aiSimpleWalk may only flip the sprite while the enemy is walking on the surface, never
		// while underground, changing stage, frozen or dying.
		if (EnemyState.Die1 || EnemyState.Die2 || EnemyState.Frozen || EnemyState.WalkDigging || EnemyState.DigUp || EnemyState.DigDown || EnemyState.DieBurn)
		{
			aiSimpleWalk.SetCheckFlipEnemy(false);
		}
		else
		{
			aiSimpleWalk.SetCheckFlipEnemy(true);
		}
	}

	/// <summary>
	/// Starts the underground stage once per entry: layer 0, not stompable, digging speed, and the
	/// WaitForWalkDigging timer. The surface walk starts only if no stomp is active.
	/// </summary>
	private void Walk()
	{
		if (EnemyState.Die1 || EnemyState.Die2 || EnemyState.DieBurn)
		{
			return;
		}
		if (EnemyState.WalkDigging && !checkWalkDigging && !EnemyState.Frozen)
		{
			EnemyState.Walk = false;
			EnemyState.DigDown = false;
			EnemyState.DigUp = false;
			checkWalkDigging = true;
			base.gameObject.layer = 0;
			stompable.setTeen(false);
			aiSimpleWalk.SetSpeedRun(speedRunDigging);
			StartCoroutine("WaitForWalkDigging");
		}
		if (EnemyState.Walk && !EnemyState.Frozen && !stompable.hit && !checkWalk)
		{
			aiSimpleWalk.SetSpeedRun(speedRun);
			StartCoroutine("WaitForWalk");
			checkWalk = true;
		}
	}

	/// <summary>
	/// Ends the surface walk after TimeWalk seconds and hands over to DigDown, which Check picks
	/// up.
	/// </summary>
	private IEnumerator WaitForWalk()
	{
		yield return new WaitForSeconds(TimeWalk);
		EnemyState.Walk = false;
		EnemyState.DigDown = true;
	}

	/// <summary>
	/// After TimeWalkDigging seconds, raises DigUp and restores the Enemy tag and layer 12.
	/// checkWalkDigging stays set until WaitForDigDown or WaitForFrozen clears it.
	/// </summary>
	private IEnumerator WaitForWalkDigging()
	{
		yield return new WaitForSeconds(TimeWalkDigging);
		EnemyState.DigUp = true;
		base.gameObject.tag = "Enemy";
		EnemyState.WalkDigging = false;
		base.gameObject.layer = 12;
	}

	private IEnumerator WaitForHeath()
	{
		yield return new WaitForSeconds(0.5f);
		check = true;
	}

	/// <summary>
	/// The stomp sound is handled before the death early return, so a stomp that kills still plays
	/// it.
	/// </summary>
	private void Check()
	{
		if (stompable.hit && check)
		{
			check = false;
			StartCoroutine("WaitForHeath");
			if (EnemyStomp != null)
			{
				PersistentSingleton<SoundsManager>.Instance.PlaySound(EnemyStomp, base.transform.position);
			}
		}
		if (EnemyState.Die1 || EnemyState.Die2 || EnemyState.DieBurn)
		{
			return;
		}
		// Surfacing stops horizontal motion and makes the enemy stompable for the 0.6 s DigUp
		// pause.
		if (EnemyState.DigUp && !EnemyState.Frozen && !checkDigUp)
		{
			checkDigUp = true;
			EnemyState.DigDown = false;
			EnemyState.Walk = false;
			EnemyState.WalkDigging = false;
			stompable.setTeen(true);
			aiSimpleWalk.SetSpeedRun(0f);
			StartCoroutine("WaitForDigUp");
		}
		if (EnemyState.DigDown && !EnemyState.Frozen && !stompable.hit && !checkDigDown)
		{
			checkDigDown = true;
			EnemyState.Walk = false;
			EnemyState.WalkDigging = false;
			EnemyState.DigUp = false;
			aiSimpleWalk.SetSpeedRun(0f);
			StartCoroutine("WaitForDigDown");
		}
		// Freezing clears the movement flags every frame. The motion stop, ice block and 6 s thaw
		// timer happen only once per freeze, through checkIce.
		if (EnemyState.Frozen)
		{
			base.gameObject.layer = 10;
			stompable.setTeen(false);
			EnemyState.Idle = false;
			EnemyState.Walk = false;
			EnemyState.DigUp = false;
			EnemyState.DigDown = false;
			if (!checkIce)
			{
				aiSimpleWalk.SetSpeedRun(0f);
				_controller.SetVerticalForce(0f);
				aiSimpleWalk.SetVerticalSpeed(0f);
				Invoke("Ice", 0f);
				checkIce = true;
				StartCoroutine("WaitForFrozen");
			}
		}
	}

	/// <summary>
	/// The stomp is tested only when the coroutine starts. If stomped, it skips the transition and
	/// just reopens the latch. Otherwise, after 0.6 s it goes back to WalkDigging and clears
	/// checkWalkDigging so that Walk restarts the underground stage.
	/// </summary>
	private IEnumerator WaitForDigDown()
	{
		if (!stompable.hit)
		{
			yield return new WaitForSeconds(0.6f);
			EnemyState.DigDown = false;
			EnemyState.WalkDigging = true;
			checkWalkDigging = false;
		}
		checkDigDown = false;
	}

	/// <summary>
	/// Same pattern as WaitForDigDown: after 0.6 s, DigUp becomes Walk and checkWalk is cleared so
	/// that Walk starts the surface timer.
	/// </summary>
	private IEnumerator WaitForDigUp()
	{
		if (!stompable.hit)
		{
			yield return new WaitForSeconds(0.6f);
			EnemyState.DigUp = false;
			EnemyState.Walk = true;
			checkWalk = false;
		}
		checkDigUp = false;
	}

	/// <summary>
	/// Runs every frame while Die1 is set. Points and the floating score text happen once. The
	/// object is untagged, put on layer 0 and has collisions turned off, so it falls through the
	/// level during its jump.
	/// </summary>
	private void Die1()
	{
		if (EnemyState.Die1)
		{
			base.gameObject.layer = 0;
			if (!checkDie1)
			{
				checkDie1 = true;
				PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);
				textPoint.GetComponent<MoveText>().SetText(PointsToAdd);
				Vector3 position = new Vector3(base.transform.position.x, base.transform.position.y + 0.8f, base.transform.position.z);
				UnityEngine.Object.Instantiate(textPoint, position, Quaternion.identity);
			}
			base.gameObject.tag = "Untagged";
			stompable.setTeen(false);
			aiSimpleWalk.AvoidFalling = false;
			EnemyState.Idle = false;
			_controller.CollisionsOff();

			// Example: a position of (3, 1), a direction of -1 and an EndValueDie of (2, 1.5) give
			// (1, 2.5, 0). DOJump makes one jump of height HightDie over 2 s.
			Vector3 endValue = new Vector3(base.transform.position.x + direction * EndValueDie.x, base.transform.position.y + EndValueDie.y, 0f);

			if ((myAnim0 == null || !myAnim0.IsPlaying()))
			{
				myAnim0 = base.transform.DOJump(endValue, HightDie, 1, 2f);
			}
			// Started every frame Die1 holds; the first one to finish destroys the object 2 s
			// after Die1 was first handled.
			StartCoroutine("WaitForDie");
		}
	}

	private IEnumerator WaitForDie()
	{
		yield return new WaitForSeconds(2f);
		UnityEngine.Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// A hit on the left sets direction to +1, away from the obstacle. Right is tested second, so
	/// it wins when both sides hit. With no hit, direction keeps its last value.
	/// </summary>
	private void RaycastCheckDirection()
	{
		Vector2 rayOriginPoint = new Vector2(base.transform.position.x, base.transform.position.y + 0.15f);
		Vector2 rayOriginPoint2 = new Vector2(base.transform.position.x, base.transform.position.y + 0.55f);
		rayCheckRight1 = CorgiRayCast(rayOriginPoint, Vector2.right, RayLength, LayerMask, debug: true, Color.yellow);
		rayCheckLeft1 = CorgiRayCast(rayOriginPoint, Vector2.left, RayLength, LayerMask, debug: true, Color.yellow);
		rayCheckRight2 = CorgiRayCast(rayOriginPoint2, Vector2.right, RayLength, LayerMask, debug: true, Color.yellow);
		rayCheckLeft2 = CorgiRayCast(rayOriginPoint2, Vector2.left, RayLength, LayerMask, debug: true, Color.yellow);
		if (rayCheckLeft1 || rayCheckLeft2)
		{
			direction = 1f;
		}
		if (rayCheckRight1 || rayCheckRight2)
		{
			direction = -1f;
		}
	}

	/// <summary>
	/// Draws the ray in the scene view for the given length, then returns the first collider on the
	/// mask within rayDistance.
	/// </summary>
	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
	{
		Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
		return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
	}

	/// <summary>
	/// Spawns the hit effect 0.2 above the pivot and destroys it after 0.5 s.
	/// </summary>
	private void HitDie()
	{
		Vector2 pos = new Vector2(base.transform.position.x, base.transform.position.y + 0.2f);
		GameObject gameObject = UnityEngine.Object.Instantiate(Hiteffect, pos, Quaternion.identity) as GameObject;
		if (gameObject != null)
		{
			UnityEngine.Object.Destroy(gameObject, 0.5f);
		}
	}

	/// <summary>
	/// The block is parented to the enemy before being moved 0.75 up, so it follows the enemy from
	/// then on.
	/// </summary>
	public void Ice()
	{
		Vector3 position = base.transform.position;
		cloneIce = (UnityEngine.Object.Instantiate(CubeIce, position, Quaternion.identity) as GameObject);
		Vector3 position2 = new Vector3(base.transform.position.x, base.transform.position.y + 0.75f, base.transform.position.z);
		cloneIce.transform.SetParent(base.transform);
		cloneIce.transform.position = position2;
	}

	/// <summary>
	/// Thaws after 6 s and sends the enemy back underground. It clears checkWalkDigging so that the
	/// underground stage restarts, and clears checkIce so a later freeze works again.
	/// </summary>
	private IEnumerator WaitForFrozen()
	{
		yield return new WaitForSeconds(6f);
		base.gameObject.tag = "Enemy";
		EnemyState.Frozen = false;
		EnemyState.WalkDigging = true;
		checkWalkDigging = false;
		UnityEngine.Object.DestroyObject(cloneIce);
		checkIce = false;
	}

	/// <summary>
	/// Most rules apply only while this object is tagged Enemy (not dying) and is not underground.
	/// Lava applies in any state, and Disable needs only the Enemy tag.
	/// </summary>
	public void OnTriggerEnter2D(Collider2D collider2D)
	{
		if (collider2D.tag == "Enemy" && base.gameObject.tag == "Enemy")
		{
			gameObj = collider2D.gameObject;
			// For each known enemy type, the other enemy kills this one if it is in a dangerous
			// state or was thrown frozen (Frozen and FrozenHold). A side contact that is not
			// deadly makes this enemy turn around instead. Knockback points away from the side
			// that was hit.
			if (gameObj.GetComponent<Enemy1>() != null && collider2D.tag == "Enemy" && !EnemyState.WalkDigging)
			{
				if (gameObj.GetComponent<Enemy1>().EnemyState.RunFast || gameObj.GetComponent<Enemy1>().EnemyState.RunReady || gameObj.GetComponent<Enemy1>().EnemyState.Spin || (gameObj.GetComponent<Enemy1>().EnemyState.Frozen && gameObj.GetComponent<Enemy1>().FrozenHold))
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1f;
						Debug.Log("left");
					}
					if (stompable.hitRight)
					{
						direction = -1f;
					}
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}
			if (gameObj.GetComponent<EnemyE03IdleBullet>() != null && collider2D.tag == "Enemy" && !EnemyState.WalkDigging)
			{
				if (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunFast || gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunReady || gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Spin || (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE03IdleBullet>().FrozenHold))
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1f;
						Debug.Log("left");
					}
					if (stompable.hitRight)
					{
						direction = -1f;
					}
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}
			// For EnemyE00, only RunFast, RunReady or a frozen throw kill; Spin is not checked.
			if (gameObj.GetComponent<EnemyE00>() != null && collider2D.tag == "Enemy" && !EnemyState.WalkDigging)
			{
				if (gameObj.GetComponent<EnemyE00>().EnemyState.RunFast || gameObj.GetComponent<EnemyE00>().EnemyState.RunReady || (gameObj.GetComponent<EnemyE00>().EnemyState.Frozen && gameObj.GetComponent<EnemyE00>().FrozenHold))
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1f;
						Debug.Log("left");
					}
					if (stompable.hitRight)
					{
						direction = -1f;
					}
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}
			// For EnemyE01, its IdleBullet variant and both EnemyE16 types, only Spin or a frozen
			// throw kill.
			if (gameObj.GetComponent<EnemyE01>() != null && collider2D.tag == "Enemy" && !EnemyState.WalkDigging)
			{
				if (gameObj.GetComponent<EnemyE01>().EnemyState.Spin || (gameObj.GetComponent<EnemyE01>().EnemyState.Frozen && gameObj.GetComponent<EnemyE01>().FrozenHold))
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1f;
						Debug.Log("left");
					}
					if (stompable.hitRight)
					{
						direction = -1f;
					}
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}
			if (gameObj.GetComponent<EnemyE01IdleBullet>() != null && collider2D.tag == "Enemy" && !EnemyState.WalkDigging)
			{
				if (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Spin || (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE01IdleBullet>().FrozenHold))
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1f;
						Debug.Log("left");
					}
					if (stompable.hitRight)
					{
						direction = -1f;
					}
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}
			if (gameObj.GetComponent<EnemyE16>() != null && collider2D.tag == "Enemy" && !EnemyState.WalkDigging)
			{
				if (gameObj.GetComponent<EnemyE16>().EnemyState.Spin || (gameObj.GetComponent<EnemyE16>().EnemyState.Frozen && gameObj.GetComponent<EnemyE16>().FrozenHold))
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1f;
					}
					if (stompable.hitRight)
					{
						direction = -1f;
					}
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}
			if (gameObj.GetComponent<EnemyE16IdleBullet>() != null && collider2D.tag == "Enemy" && !EnemyState.WalkDigging)
			{
				if (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Spin || (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE16IdleBullet>().FrozenHold))
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1f;
					}
					if (stompable.hitRight)
					{
						direction = -1f;
					}
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}
			// From here on, each listed type kills only when it arrives as a thrown frozen enemy.
			if (gameObj.GetComponent<EnemyE02>() != null && collider2D.tag == "Enemy" && !EnemyState.WalkDigging)
			{
				if (gameObj.GetComponent<EnemyE02>().EnemyState.Frozen && gameObj.GetComponent<EnemyE02>().FrozenHold)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1f;
					}
					if (stompable.hitRight)
					{
						direction = -1f;
					}
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}
			if (gameObj.GetComponent<EnemyE02IdleBullet>() != null && collider2D.tag == "Enemy" && !EnemyState.WalkDigging)
			{
				if (gameObj.GetComponent<EnemyE02IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE02IdleBullet>().FrozenHold)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1f;
					}
					if (stompable.hitRight)
					{
						direction = -1f;
					}
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}
			if (gameObj.GetComponent<EnemyE04>() != null && collider2D.tag == "Enemy" && !EnemyState.WalkDigging)
			{
				if (gameObj.GetComponent<EnemyE04>().EnemyState.Frozen && gameObj.GetComponent<EnemyE04>().FrozenHold)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1f;
					}
					if (stompable.hitRight)
					{
						direction = -1f;
					}
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}
			if (gameObj.GetComponent<EnemyE07>() != null && collider2D.tag == "Enemy" && !EnemyState.WalkDigging)
			{
				if (gameObj.GetComponent<EnemyE07>().EnemyState.Frozen && gameObj.GetComponent<EnemyE07>().FrozenHold)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1f;
					}
					if (stompable.hitRight)
					{
						direction = -1f;
					}
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}
			if (gameObj.GetComponent<EnemyE07B>() != null && collider2D.tag == "Enemy" && !EnemyState.WalkDigging)
			{
				if (gameObj.GetComponent<EnemyE07B>().EnemyState.Frozen && gameObj.GetComponent<EnemyE07B>().FrozenHold)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1f;
					}
					if (stompable.hitRight)
					{
						direction = -1f;
					}
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}
			if (gameObj.GetComponent<EnemyE10>() != null && collider2D.tag == "Enemy" && !EnemyState.WalkDigging)
			{
				if (gameObj.GetComponent<EnemyE10>().EnemyState.Frozen && gameObj.GetComponent<EnemyE10>().FrozenHold)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1f;
					}
					if (stompable.hitRight)
					{
						direction = -1f;
					}
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}
			if (gameObj.GetComponent<EnemyE11>() != null && collider2D.tag == "Enemy" && !EnemyState.WalkDigging)
			{
				if (gameObj.GetComponent<EnemyE11>().EnemyState.Frozen && gameObj.GetComponent<EnemyE11>().FrozenHold)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1f;
					}
					if (stompable.hitRight)
					{
						direction = -1f;
					}
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}
			if (gameObj.GetComponent<EnemyE12>() != null && collider2D.tag == "Enemy" && !EnemyState.WalkDigging)
			{
				if (gameObj.GetComponent<EnemyE12>().EnemyState.Frozen && gameObj.GetComponent<EnemyE12>().FrozenHold)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1f;
					}
					if (stompable.hitRight)
					{
						direction = -1f;
					}
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}
			if (gameObj.GetComponent<EnemyE13>() != null && collider2D.tag == "Enemy" && !EnemyState.WalkDigging)
			{
				if (gameObj.GetComponent<EnemyE13>().EnemyState.Frozen && gameObj.GetComponent<EnemyE13>().FrozenHold)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1f;
					}
					if (stompable.hitRight)
					{
						direction = -1f;
					}
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}
			if (gameObj.GetComponent<EnemyE14>() != null && collider2D.tag == "Enemy" && !EnemyState.WalkDigging)
			{
				if (gameObj.GetComponent<EnemyE14>().EnemyState.Frozen && gameObj.GetComponent<EnemyE14>().FrozenHold)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1f;
					}
					if (stompable.hitRight)
					{
						direction = -1f;
					}
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}
			if (gameObj.GetComponent<EnemyE15>() != null && collider2D.tag == "Enemy" && !EnemyState.WalkDigging)
			{
				if (gameObj.GetComponent<EnemyE15>().EnemyState.Frozen && gameObj.GetComponent<EnemyE15>().FrozenHold)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1f;
					}
					if (stompable.hitRight)
					{
						direction = -1f;
					}
				}
				else if (stompable.hitLeft || stompable.hitRight)
				{
					aiSimpleWalk.Flip();
				}
			}
		}
		// A ProjectileMain collider is expected to carry ProjectileB. Fire kills through Die1 with
		// a hit effect, and Ice freezes only an enemy that is not already frozen.
		if (collider2D.tag == "ProjectileMain" && base.gameObject.tag == "Enemy" && !EnemyState.WalkDigging)
		{
			if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire" && !EnemyState.WalkDigging)
			{
				EnemyState.Die1 = true;
				HitDie();
			}
			if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice" && !EnemyState.Frozen && !EnemyState.WalkDigging)
			{
				EnemyState.Frozen = true;
			}
		}
		if (collider2D.tag == "Kill" && base.gameObject.tag == "Enemy" && !EnemyState.WalkDigging)
		{
			EnemyState.Die1 = true;
			HitDie();
		}
		if ((collider2D.tag == "KillAll" || collider2D.tag == "BrickUp") && base.gameObject.tag == "Enemy" && !EnemyState.WalkDigging)
		{
			EnemyState.Die1 = true;
			HitDie();
		}
		if (collider2D.tag == "Thung" && !EnemyState.WalkDigging && base.gameObject.tag == "Enemy" && !EnemyState.WalkDigging)
		{
			EnemyState.Die2 = true;
		}
		// Boom kills through Die1 without spawning the hit effect.
		if (collider2D.tag == "Boom" && EnemyState != null && base.gameObject.tag == "Enemy" && !EnemyState.WalkDigging)
		{
			EnemyState.Die1 = true;
		}
		// Removes the enemy at once, skipping every death animation and all scoring.
		if (collider2D.tag == "Disable" && base.gameObject.tag == "Enemy")
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		// Lava burns the enemy whatever its tag or stage, including underground.
		if (collider2D.tag == "Lava")
		{
			EnemyState.DieBurn = true;
		}
	}

	/// <summary>
	/// Zeroes both the rigidbody and controller gravity and makes the body kinematic, so the frozen
	/// block stays in place.
	/// </summary>
	private void TurnOffGravity()
	{
		base.GetComponent<Rigidbody2D>().gravityScale = 0f;
		_controller.Gravity = 0f;
		base.GetComponent<Rigidbody2D>().isKinematic = true;
	}

	/// <summary>
	/// Restores normal gravity: a rigidbody scale of 1 and a controller gravity of -15.
	/// </summary>
	private void TurnOnGravity()
	{
		base.GetComponent<Rigidbody2D>().gravityScale = 1f;
		_controller.Gravity = -15f;
	}

	/// <summary>
	/// Consumes a throw once. It detaches from the holder and copies the player's facing into
	/// direction, so a later Die1 jump continues the throw. A normal throw adds ThrowForce.y and
	/// turns on the sideways push, while an up throw applies only ThrowForceUp.
	/// </summary>
	private void FixedUpdate()
	{
		if (hold)
		{
			base.gameObject.transform.SetParent(null);
			FrozenHold = true;
			direction = player.transform.localScale.x;
			ThrowForceX = player.transform.localScale.x * ThrowForce.x;
			TurnOnGravity();
			if (!HoldUp)
			{
				TurnOnGravity();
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
		// After a throw, each physics step checks for ground. Landing ends the frozen state and
		// turns it into Die1 with the ice-break effect.
		if (checkHoldDown && _controller.State.IsGrounded)
		{
			FrozenHold = false;
			EnemyState.Frozen = false;
			EnemyState.Die1 = true;
			throwDie = true;
		}
	}

	public void SetHold(bool bom)
	{
		hold = bom;
	}

	/// <summary>
	/// Runs every frame while Die2 is set. The score part runs once, and the squash, stop and 1 s
	/// destroy timer are reapplied each frame.
	/// </summary>
	private void Die2()
	{
		if (EnemyState.Die2)
		{
			base.gameObject.layer = 0;
			if (!checkDie2)
			{
				checkDie2 = true;
				// Awards double the current PointDemEnemy, then doubles it. For example, 100
				// awards 200 and leaves 200, so the next Die2 awards 400.
				PersistentSingleton<GameManager>.Instance.AddPoints(PersistentSingleton<GameManager>.Instance.PointDemEnemy * 2);
				textPoint.GetComponent<MoveText>().SetText(PersistentSingleton<GameManager>.Instance.PointDemEnemy * 2);
				Vector3 position = new Vector3(base.transform.position.x, base.transform.position.y + 0.8f, base.transform.position.z);
				UnityEngine.Object.Instantiate(textPoint, position, Quaternion.identity);
				PersistentSingleton<GameManager>.Instance.demEnemy++;
				PersistentSingleton<GameManager>.Instance.PointDemEnemy *= 2;
			}
			base.gameObject.tag = "Untagged";
			base.transform.localScale = new Vector3(1f, 0.3f, 1f);
			base.GetComponent<Rigidbody2D>().velocity = new Vector3(0f, 0f);
			aiSimpleWalk.SetSpeedRun(0f);
			stompable.setTeen(false);
			StartCoroutine("WaitForDie2");
		}
	}

	private IEnumerator WaitForDie2()
	{
		yield return new WaitForSeconds(1f);
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void SetHoldUp(bool x)
	{
		HoldUp = x;
	}

	/// <summary>
	/// Untags the enemy and moves it off its layer. It then attaches one FireBurn effect, which
	/// goes with the enemy when the enemy is destroyed 0.5 s later.
	/// </summary>
	private void DieBurn()
	{
		if (EnemyState.DieBurn)
		{
			base.gameObject.tag = "Untagged";
			base.gameObject.layer = 0;
			if (!checkBurn)
			{
				checkBurn = true;
				Vector3 position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z);
				GameObject gameObject = UnityEngine.Object.Instantiate(FireBurn, position, Quaternion.identity) as GameObject;
				gameObject.transform.SetParent(base.transform);
				UnityEngine.Object.Destroy(base.gameObject, 0.5f);
			}
		}
	}
}
