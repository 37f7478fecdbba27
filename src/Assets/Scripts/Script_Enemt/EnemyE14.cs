/*
 * Runs an enemy that bobs up and down around its spawn height. When the player is in a horizontal
 * window, it waits a second, spawns a fire object, and returns to bobbing a second later. Each
 * Update turns the bob direction in CheckMove, runs the state logic in Check, sets the death-jump
 * direction from wall raycasts, then runs the three death handlers. The EnemyState flags are
 * shared between Update, the timed coroutines, OnTriggerEnter2D and FixedUpdate, and guard
 * booleans keep one-shot work from repeating each frame. Once frozen, the enemy can be thrown
 * through SetHold, and it dies when it lands.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class EnemyE14 : MonoBehaviour
{
	/// <summary>
	/// Multiplied by huong (+1 or -1) and applied each Idle frame as the controller's vertical
	/// force.
	/// </summary>
	public float speedVertical;

	/// <summary>
	/// Largest vertical distance from startPos, up or down, before CheckMove reverses huong.
	/// </summary>
	public float rangerMove;
	public AISimpleWalk aiSimpleWalk;
	public ControllerEnemy _controller;
	public Stompable2 stompable;

	/// <summary>
	/// The attack starts when transform.x minus player.x lies strictly between rangerAttaCkMin and
	/// rangerAttackMax. For example, with min 1 and max 6, an enemy at x 10 and a player at x 6
	/// give 4, which is in range. A player to the right gives a negative value.
	/// </summary>
	public float rangerAttackMax;
	public float rangerAttaCkMin;

	private Transform player;
	private Vector3 startPos;
	/// <summary>
	/// The ice object, parented to this enemy while frozen. Update destroys it as soon as Frozen is
	/// false.
	/// </summary>
	private GameObject cloneIce;
	public bool testAttack;
	/// <summary>
	/// Stays true while WaitForAttack is pending, so Check starts only one attack countdown at a
	/// time.
	/// </summary>
	bool checkAttack;
	bool checkIce;
	public GameObject CubeIce;
	public GameObject FireE14;
	public GameObject ground;

	/// <summary>
	/// One-shot guards so Die and Die2 award points and spawn the point text once, even though they
	/// run every frame while their flag is set.
	/// </summary>
	bool checkDie1;
	bool checkDie2;
	public AudioClip EnemyStomp;
	bool checkFire;
	/// <summary>
	/// Vertical bob sign written by CheckMove and read in the Idle branch of Check.
	/// </summary>
	float huong = 1 ;
	public int PointsToAdd = 50;
	/// <summary>
	/// Gates the stomp sound. It is cleared on a stomp and set again 0.5 s later by WaitForHeath.
	/// </summary>
	bool check = true;
	private GameObject gameObj;
	public GameObject textPoint;
	/// <summary>
	/// Request flag read and cleared by the next FixedUpdate, which turns it into a throw.
	/// </summary>
	public bool hold;
	/// <summary>
	/// Set after a throw so that the first grounded FixedUpdate afterwards kills this enemy.
	/// </summary>
	bool checkHoldDown;
	/// <summary>
	/// True from the throw until landing. OnTriggerEnter2D reads this same field on other enemies,
	/// so a thrown frozen EnemyE14 kills enemies it touches.
	/// </summary>
	public bool FrozenHold;

	/// <summary>
	/// Jump height passed to DOJump in Die. EndValueDie gives the landing offset, and its x is
	/// multiplied by direction.
	/// </summary>
	public float HightDie;
	public Vector3 EndValueDie;
	/// <summary>
	/// Death-jump tween, kept so that Die starts a new jump only when none is playing.
	/// </summary>
	Sequence myAnim0;

	private RaycastHit2D rayCheckRight1;
	private RaycastHit2D rayCheckLeft1;
	private RaycastHit2D rayCheckRight2;
	private RaycastHit2D rayCheckLeft2;
	public float RayLength;
	/// <summary>
	/// Layers hit by the four horizontal rays in RaycastCheckDirection.
	/// </summary>
	public LayerMask LayerMask = 0;
	public GameObject Hiteffect;
	public float ThrowForceUp;
	bool HoldUp;
	bool checkBurn;
	public GameObject FireBurn;
	/// <summary>
	/// Horizontal sign for the death jump, written by the wall rays, by the side of a stomp hit and
	/// by a throw.
	/// </summary>
	float direction = 1;

	public EnemyE14State EnemyState { get; protected set; }

	void Start()
	{
		// OnTriggerEnter2D acts on most tags only while this tag is "Enemy". The death handlers
		// change it to "Untagged", so later triggers are ignored.
		gameObject.tag = "Enemy";
		gameObject.layer = 12;
		GameObject playerobj = GameObject.FindGameObjectWithTag("Player");

		if (playerobj == null)
		{
			Debug.LogError("Couldn't find an object with tag 'Player'");
			return;
		}

		player = playerobj.transform;
		// EnemyState is created only when a player exists, because Check reads player.position
		// every Idle frame.
		EnemyState = new EnemyE14State();
		EnemyState.Initialize();
		EnemyState.Idle = true;
		
		// Anchor height for the bob range in CheckMove.
		startPos = transform.position;

	}
	/// <summary>
	/// Re-arms the stomp sound 0.5 s after a stomp.
	/// </summary>
	IEnumerator WaitForHeath()
	{
		yield return new WaitForSeconds(0.5f);
		check = true;
	}

	void Update()
	{
		// Removes the enemy once it has fallen below y = -10.
		if (transform.position.y < -10)
		{
			Destroy(gameObject);
		}


		// While grounded and still active, the enemy is lifted 0.1 units each frame. CheckMove
		// also sets huong to 1 on ground, so it bobs upward again.
		if (_controller.State.IsGrounded && !EnemyState.Frozen && !EnemyState.Die1 && !EnemyState.Die2)
		{
			transform.position = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);
		}
		// CheckMove runs before Check, so the Idle force uses this frame's huong. The death
		// handlers run after Check, so a Die2 set from a stomp in Check takes effect the same
		// frame.
		CheckMove();
		Check();

		RaycastCheckDirection();
		Die();
		Die2();
		DieBurn();



		// While frozen, the enemy uses layer 10 and cannot be stomped. The ground object is
		// enabled only while it rests unparented. Once reparented, the ground is disabled and
		// gravity is turned off, so it moves with its parent.
		if (EnemyState.Frozen)
		{
			gameObject.layer = 10;
			stompable.setTeen(false);
			if (_controller.State.IsGrounded)
			{
				ground.SetActive(true);
			}
			if (gameObject.transform.parent != null)
			{
				ground.SetActive(false);
				TurnOffGravity();
			}
		}
		else
		{
			// Layer 12 and stompability are restored only if no death flag is set, because the
			// death handlers put the enemy on layer 0.
			if (EnemyState.Die1 == false && EnemyState.Die2 == false && EnemyState.DieBurn == false)
			{
				stompable.setTeen(true);
				gameObject.layer = 12;
			}

			// An enemy that is not frozen always drops the ground object and any parent.
			ground.SetActive(false);
			gameObject.transform.SetParent(null);

		}

		if (EnemyState.Frozen == false)
		{
			if (cloneIce != null)
			{
				Destroy(cloneIce);
			}
		}
	}

	/// <summary>
	/// Flag-driven state step. A death flag ends it early. Otherwise the Frozen, Attack and Idle
	/// branches run in that order.
	/// </summary>
	void Check()
	{
		//Stompable
		if (stompable.hit && check)
		{
			// Die2 is set on every frame the stompable reports a hit. Only the sound is limited to
			// once per 0.5 s window.
			check = false;
			StartCoroutine("WaitForHeath");
			if (EnemyStomp != null)
			{
				PersistentSingleton<SoundsManager>.Instance.PlaySound(EnemyStomp, transform.position);
			}
		}

		if (stompable.hit)
		{
			EnemyState.Die2 = true;
		}


		// Once dead, Attack and Idle are cleared and the movement branches are skipped.
		if (EnemyState.Die1 || EnemyState.Die2 || EnemyState.DieBurn)
		{

			EnemyState.Attack = false;
			EnemyState.Idle = false;
			return;

		}
		// Frozen restores gravity (-15, scale 1) so the block falls. It also stops walking and
		// schedules Ice and the 6 s thaw, once per freeze through checkIce.
		if (EnemyState.Frozen)
		{
			transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			_controller.CollisionsOn();
			_controller.Gravity = -15f;
			_controller.GetComponent<Rigidbody2D>().gravityScale = 1f;
			stompable.setTeen(false);
			EnemyState.Attack = false;
			EnemyState.Idle = false;
			aiSimpleWalk.SetSpeedRun(0f);
			if (!checkIce)
			{
				Invoke("Ice", 0f);
				checkIce = true;
				StartCoroutine("WaitForFrozen");
			}
		}
		// Gravity is zeroed so the enemy hovers while attacking. checkFire makes Fire and the
		// one-second StartOfIdle run once per attack.
		if (EnemyState.Attack)
		{
			_controller.Gravity = 0f;
			_controller.GetComponent<Rigidbody2D>().gravityScale = 0f;
			if (!checkFire)
			{
				aiSimpleWalk.SetVerticalSpeed(0f);
				_controller.SetVerticalForce(0f);
				Invoke("Fire", 0f);
				checkFire = true;
				StartCoroutine("StartOfIdle");
			}

		}
		// This branch comes after Frozen, which clears Idle. Otherwise, an Ice hit while Idle
		// would have Frozen cleared here in the same call.
		if (EnemyState.Idle)
		{
			EnemyState.Frozen = false;
			_controller.Gravity = 0f;
			_controller.GetComponent<Rigidbody2D>().gravityScale = 0f;

			// For example, speedVertical 2 with huong -1 gives a force of -2, so the enemy moves
			// down.
			float speed1 = huong * speedVertical;
			_controller.SetVerticalForce(speed1);

			if (transform.position.x - player.position.x < rangerAttackMax )
			{
				// checkAttack keeps this from starting a new WaitForAttack every frame during the
				// one-second wait.
				if ((transform.position.x - player.position.x > rangerAttaCkMin) && (!checkAttack))
				{
					aiSimpleWalk.SetVerticalSpeed(0f);
					checkAttack = true;
					StartCoroutine("WaitForAttack");
				}
			}
		}
	}



	/// <summary>
	/// Example: with startPos.y 0 and rangerMove 2, the enemy turns down above y 2 or on hitting a
	/// ceiling. It turns up below y -2 or when grounded. Between the limits, huong keeps its last
	/// value.
	/// </summary>
	void CheckMove()
	{
		//move Enemy
		if (transform.position.y - startPos.y > rangerMove || _controller.State.IsCollidingAbove)
		{
			huong = -1;
		}
		else if (startPos.y - transform.position.y > rangerMove || _controller.State.IsGrounded)
		{
			huong = 1;
		}
	}

	/// <summary>
	/// After 6 s, it thaws and resumes Idle, restores the tag and stompability, removes the ice,
	/// and clears checkIce so a later Ice hit can freeze it again.
	/// </summary>
	IEnumerator WaitForFrozen()
	{
		yield return new WaitForSeconds(6);
		gameObject.transform.SetParent(null);
		gameObject.tag = "Enemy";
		EnemyState.Frozen = false;
		EnemyState.Idle = true;
		DestroyObject(cloneIce);
		stompable.setTeen(true);
		checkIce = false;

	}
	/// <summary>
	/// Together with StartOfIdle, this forms the cycle: 1 s wait, then Attack for 1 s, then back to
	/// Idle.
	/// </summary>
	IEnumerator WaitForAttack()
	{
		yield return new WaitForSeconds(1f);
		EnemyState.Attack = true;
		EnemyState.Idle = false;
		checkAttack = false;
	}
	IEnumerator StartOfIdle()
	{
		yield return new WaitForSeconds(1);
		EnemyState.Attack = false;
		EnemyState.Idle = true;
		checkFire = false;
	}

	public void Ice()
	{
		Vector3 pos = transform.position;
		// The ice is parented first and then placed 0.75 units above the enemy's position, so it
		// follows the enemy while attached.
		cloneIce = Instantiate(CubeIce, pos, Quaternion.identity) as GameObject;

		Vector3 newpos = new Vector3(transform.position.x, transform.position.y + 0.75f, transform.position.z);
		cloneIce.transform.SetParent(transform);
		cloneIce.transform.position = newpos;
	}

	public void Fire()
	{
		Vector3 pos = transform.position;
		// The fire object is spawned at the enemy's position with no parent, so it does not follow
		// the enemy.
		Instantiate(FireE14, pos, Quaternion.identity);
	}

	/// <summary>
	/// Contact with enemy types listed below either kills this one with Die1 and a hit effect, or
	/// flips its walk when the stompable reports a side hit. Each type has its own killing states,
	/// and every type has the thrown-frozen case (Frozen with FrozenHold). After that come
	/// projectile and hazard tags.
	/// </summary>
	public void OnTriggerEnter2D(Collider2D collider2D)
	{
		if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
		{
			gameObj = collider2D.gameObject;
			//E0
			if (gameObj.GetComponent<Enemy1>() != null && collider2D.tag == "Enemy")
			{
				// Enemy1 kills on RunFast, RunReady or Spin, or when it is frozen and thrown.
				if (gameObj.GetComponent<Enemy1>().EnemyState.RunFast || gameObj.GetComponent<Enemy1>().EnemyState.RunReady || gameObj.GetComponent<Enemy1>().EnemyState.Spin == true || (gameObj.GetComponent<Enemy1>().EnemyState.Frozen && gameObj.GetComponent<Enemy1>().FrozenHold == true))
				{
					EnemyState.Die1 = true;
					HitDie();
					// A hit on the left sends the death jump to the right (+1) and a hit on the
					// right sends it left. If both are set, the right-hand hit wins because it is
					// checked second.
					if (stompable.hitLeft)
					{
						direction = 1;
						Debug.Log("left");
					}
					if (stompable.hitRight)
					{
						direction = -1;

					}
				}
				else
				{
					// Contact in a harmless state only turns the walker around, and only when a
					// side hit is reported.
					if (stompable.hitLeft || stompable.hitRight)
					{
						aiSimpleWalk.Flip();
					}
				}
			}

			// Enemy03bullet
			if (gameObj.GetComponent<EnemyE03IdleBullet>() != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunFast || gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunReady || gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Spin == true || (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE03IdleBullet>().FrozenHold == true))
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1;
						Debug.Log("left");
					}
					if (stompable.hitRight)
					{
						direction = -1;

					}
				}
				else
				{
					if (stompable.hitLeft || stompable.hitRight)
					{
						aiSimpleWalk.Flip();
					}
				}

			}

			//E00
			if (gameObj.GetComponent<EnemyE00>() != null && collider2D.tag == "Enemy")
			{
				// EnemyE00 kills on running or when thrown while frozen, with no Spin check.
				if (gameObj.GetComponent<EnemyE00>().EnemyState.RunFast == true || gameObj.GetComponent<EnemyE00>().EnemyState.RunReady == true || (gameObj.GetComponent<EnemyE00>().EnemyState.Frozen && gameObj.GetComponent<EnemyE00>().FrozenHold == true))
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1;
						Debug.Log("left");
					}
					if (stompable.hitRight)
					{
						direction = -1;

					}
				}
				else
				{
					if (stompable.hitLeft || stompable.hitRight)
					{
						aiSimpleWalk.Flip();
					}
				}
			}
			//E01
			if (gameObj.GetComponent<EnemyE01>() != null && collider2D.tag == "Enemy")
			{
				// EnemyE01 kills only when spinning or thrown while frozen.
				if (gameObj.GetComponent<EnemyE01>().EnemyState.Spin == true || (gameObj.GetComponent<EnemyE01>().EnemyState.Frozen && gameObj.GetComponent<EnemyE01>().FrozenHold == true))
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1;
						Debug.Log("left");
					}
					if (stompable.hitRight)
					{
						direction = -1;

					}
				}
				else
				{
					if (stompable.hitLeft || stompable.hitRight)
					{
						aiSimpleWalk.Flip();
					}
				}
			}

			//E01Bullet
			if (gameObj.GetComponent<EnemyE01IdleBullet>() != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Spin == true || (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE01IdleBullet>().FrozenHold == true))
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1;
						Debug.Log("left");
					}
					if (stompable.hitRight)
					{
						direction = -1;

					}
				}
				else
				{
					if (stompable.hitLeft || stompable.hitRight)
					{
						aiSimpleWalk.Flip();
					}
				}
			}

			//E16
			if (gameObj.GetComponent<EnemyE16>() != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE16>().EnemyState.Spin == true || (gameObj.GetComponent<EnemyE16>().EnemyState.Frozen && gameObj.GetComponent<EnemyE16>().FrozenHold == true))
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1;

					}
					if (stompable.hitRight)
					{
						direction = -1;
					}
				}
				else
				{
					if (stompable.hitLeft || stompable.hitRight)
					{
						aiSimpleWalk.Flip();
					}
				}
			}

			//E16Bullet
			if (gameObj.GetComponent<EnemyE16IdleBullet>() != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Spin == true || (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE16IdleBullet>().FrozenHold == true))
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft) { direction = 1; }
					if (stompable.hitRight) { direction = -1; }
				}
				else
				{
					if (stompable.hitLeft || stompable.hitRight)
					{
						aiSimpleWalk.Flip();
					}
				}
			}

			//E02
			if (gameObj.GetComponent<EnemyE02>() != null && collider2D.tag == "Enemy")
			{
				// From here on, each type kills only as a thrown frozen block.
				if (gameObj.GetComponent<EnemyE02>().EnemyState.Frozen && gameObj.GetComponent<EnemyE02>().FrozenHold == true)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1;

					}
					if (stompable.hitRight)
					{
						direction = -1;
					}
				}
				else
				{
					if (stompable.hitLeft || stompable.hitRight)
					{
						aiSimpleWalk.Flip();
					}
				}
			}
			// E02Bullet
			if (gameObj.GetComponent<EnemyE02IdleBullet>() != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE02IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE02IdleBullet>().FrozenHold == true)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1;

					}
					if (stompable.hitRight)
					{
						direction = -1;
					}
				}
				else
				{
					if (stompable.hitLeft || stompable.hitRight)
					{
						aiSimpleWalk.Flip();
					}
				}
			}

			//E04
			if (gameObj.GetComponent<EnemyE04>() != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE04>().EnemyState.Frozen && gameObj.GetComponent<EnemyE04>().FrozenHold == true)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1;

					}
					if (stompable.hitRight)
					{
						direction = -1;
					}
				}
				else
				{
					if (stompable.hitLeft || stompable.hitRight)
					{
						aiSimpleWalk.Flip();
					}
				}
			}

			//E07
			if (gameObj.GetComponent<EnemyE07>() != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE07>().EnemyState.Frozen && gameObj.GetComponent<EnemyE07>().FrozenHold == true)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1;
					}
					if (stompable.hitRight)
					{
						direction = -1;
					}
				}
				else
				{
					if (stompable.hitLeft || stompable.hitRight)
					{
						aiSimpleWalk.Flip();
					}
				}
			}

			//E07B
			if (gameObj.GetComponent<EnemyE07B>() != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE07B>().EnemyState.Frozen && gameObj.GetComponent<EnemyE07B>().FrozenHold == true)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1;
					}
					if (stompable.hitRight)
					{
						direction = -1;
					}
				}
				else
				{
					if (stompable.hitLeft || stompable.hitRight)
					{
						aiSimpleWalk.Flip();
					}
				}
			}

			//E010
			if (gameObj.GetComponent<EnemyE10>() != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE10>().EnemyState.Frozen && gameObj.GetComponent<EnemyE10>().FrozenHold == true)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1;
					}
					if (stompable.hitRight)
					{
						direction = -1;
					}
				}
				else
				{
					if (stompable.hitLeft || stompable.hitRight)
					{
						aiSimpleWalk.Flip();
					}
				}
			}

			//E011
			if (gameObj.GetComponent<EnemyE11>() != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE11>().EnemyState.Frozen && gameObj.GetComponent<EnemyE11>().FrozenHold == true)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1;
					}
					if (stompable.hitRight)
					{
						direction = -1;
					}
				}
				else
				{
					if (stompable.hitLeft || stompable.hitRight)
					{
						aiSimpleWalk.Flip();
					}
				}
			}

			//E012
			if (gameObj.GetComponent<EnemyE12>() != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE12>().EnemyState.Frozen && gameObj.GetComponent<EnemyE12>().FrozenHold == true)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1;
					}
					if (stompable.hitRight)
					{
						direction = -1;
					}
				}
				else
				{
					if (stompable.hitLeft || stompable.hitRight)
					{
						aiSimpleWalk.Flip();
					}
				}
			}

			//E013
			if (gameObj.GetComponent<EnemyE13>() != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE13>().EnemyState.Frozen && gameObj.GetComponent<EnemyE13>().FrozenHold == true)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1;
					}
					if (stompable.hitRight)
					{
						direction = -1;
					}
				}
				else
				{
					if (stompable.hitLeft || stompable.hitRight)
					{
						aiSimpleWalk.Flip();
					}
				}
			}

			//E014
			if (gameObj.GetComponent<EnemyE14>() != null && collider2D.tag == "Enemy")
			{
				// This also matches other EnemyE14 instances, whose FrozenHold is set in their
				// FixedUpdate when thrown.
				if (gameObj.GetComponent<EnemyE14>().EnemyState.Frozen && gameObj.GetComponent<EnemyE14>().FrozenHold == true)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1;
					}
					if (stompable.hitRight)
					{
						direction = -1;
					}
				}
				else
				{
					if (stompable.hitLeft || stompable.hitRight)
					{
						aiSimpleWalk.Flip();
					}
				}
			}
			//E15
			if (gameObj.GetComponent<EnemyE15>() != null && collider2D.tag == "Enemy")
			{
				if (gameObj.GetComponent<EnemyE15>().EnemyState.Frozen && gameObj.GetComponent<EnemyE15>().FrozenHold == true)
				{
					EnemyState.Die1 = true;
					HitDie();
					if (stompable.hitLeft)
					{
						direction = 1;
					}
					if (stompable.hitRight)
					{
						direction = -1;
					}
				}
				else
				{
					if (stompable.hitLeft || stompable.hitRight)
					{
						aiSimpleWalk.Flip();
					}
				}
			}
		}
		// Main projectiles are told apart by NameProjectile. "Fire" kills with a hit effect, and
		// "Ice" sets Frozen, which Check then turns into the ice block and the 6 s timer.
		if (collider2D.tag == "ProjectileMain" && gameObject.tag == "Enemy")
		{
			if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire")
			{
				EnemyState.Die1 = true;
				HitDie();
			}
			else if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice")
			{
				if (!EnemyState.Frozen)
				{
					EnemyState.Frozen = true;
				}
			}
		}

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

		// BrickUp and Boom kill with the Die1 jump but without the hit effect.
		if (collider2D.tag == "BrickUp" && gameObject.tag == "Enemy")
		{
			EnemyState.Die1 = true;
		}
		// A "Thung" contact uses the squash death, Die2, with its escalating points.
		if (collider2D.tag == "Thung" && gameObject.tag == "Enemy")
		{
			EnemyState.Die2 = true;
		}
		if (collider2D.tag == "Boom" && gameObject.tag == "Enemy")
		{
			EnemyState.Die1 = true;
		}
		// A "Disable" contact removes the enemy at once, awarding no points.
		if (collider2D.tag == "Disable" && gameObject.tag == "Enemy")
		{
			Destroy(gameObject);
		}

		// Lava has no tag check, so it burns the enemy even after another death has untagged it.
		if (collider2D.tag == "Lava")
		{
			EnemyState.DieBurn = true;

		}
	}

	

	/// <summary>
	/// Used while reparented. Kinematic mode stops physics from moving the body away from its
	/// parent.
	/// </summary>
	void TurnOffGravity()
	{
		GetComponent<Rigidbody2D>().gravityScale = 0f;
		_controller.Gravity = 0f;
		GetComponent<Rigidbody2D>().isKinematic = true;


	}

	/// <summary>
	/// Restores the normal falling values that are set when the enemy is thrown.
	/// </summary>
	void TurnOnGravity()
	{
		GetComponent<Rigidbody2D>().gravityScale = 1f;
		_controller.Gravity = -15f;
		GetComponent<Rigidbody2D>().isKinematic = false;


	}

	void FixedUpdate()
	{

		// The throw direction follows the sign of the player's x scale. For example, a scale x of
		// -1 gives (-100, 200), a throw up and to the left.
		Vector2 force = new Vector2(100 * player.transform.localScale.x, 200);
		if (hold == true)
		{
			gameObject.transform.SetParent(null);
			FrozenHold = true;

			TurnOnGravity();
			if (HoldUp == false)
			{
				// The death-jump direction matches the throw, so the jump after landing continues
				// the same way.
				direction = player.transform.localScale.x;
				GetComponent<Rigidbody2D>().AddForce(force);
			}
			else
			{
				// An upward throw sets the controller's vertical force instead of adding a physics
				// impulse.
				_controller.SetVerticalForce(ThrowForceUp);
			}
			hold = false;
			checkHoldDown = true;
		}

		// The first grounded FixedUpdate after a throw thaws the enemy and sets Die1, so Die plays
		// the death jump.
		if (checkHoldDown == true)
		{
			if (_controller.State.IsGrounded == true)
			{
				FrozenHold = false;
				EnemyState.Frozen = false;
				EnemyState.Die1 = true;

			}
		}
	}

	/// <summary>
	/// Only stores the request. The throw happens in the next FixedUpdate.
	/// </summary>
	public void SetHold(bool bom)
	{
		hold = bom;
	}

	/// <summary>
	/// Runs every frame while Die1 is set. Points and the text are handled once, while collisions
	/// are turned off and the jump is kept going. Example: at x 5 with direction -1 and EndValueDie
	/// (3, -4), the jump targets (2, y - 4) over 2 s.
	/// </summary>
	void Die()
	{
		if (EnemyState.Die1 == true)
		{
			gameObject.layer = 0;


			if (checkDie1 == false)
			{
				checkDie1 = true;
				PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);
				// The value is written to the textPoint object before it is instantiated, then a
				// copy appears 0.8 units above the enemy.
				textPoint.GetComponent<MoveText>().SetText(PointsToAdd);

				Vector3 pos = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
				GameObject text = Instantiate(textPoint, pos, Quaternion.identity) as GameObject;
			}
			gameObject.tag = "Untagged";
			checkIce = false;
			Debug.Log("chet o day");
			aiSimpleWalk.AvoidFalling = false;
			EnemyState.Idle = false;
			_controller.CollisionsOff();


			Vector3 pos1 = new Vector3(transform.position.x + direction * EndValueDie.x, transform.position.y + EndValueDie.y, 0);

			if (myAnim0 == null || !myAnim0.IsPlaying())
			{
				myAnim0 = transform.DOJump(pos1, HightDie, 1, 2f);
			}

			// This is started again on every Die1 frame, and the earliest one destroys the enemy 2
			// s after death began.
			StartCoroutine("WaitForDie");

		}
	}
	IEnumerator WaitForDie()
	{
		yield return new WaitForSeconds(2f);

		Destroy(gameObject);
	}

	/// <summary>
	/// Rays at two heights, 0.15 and 0.55 above the pivot, set the death-jump direction away from a
	/// wall. A wall on the left gives +1. Walls on both sides give -1, because the right-hand check
	/// runs last.
	/// </summary>
	void RaycastCheckDirection()
	{
		Vector2 rayOriginRight1 = new Vector2(transform.position.x, transform.position.y + 0.15f);
		Vector2 rayOriginRight2 = new Vector2(transform.position.x, transform.position.y + 0.55f);

		rayCheckRight1 = CorgiRayCast(rayOriginRight1, Vector2.right, RayLength, LayerMask, true, Color.yellow);
		rayCheckLeft1 = CorgiRayCast(rayOriginRight1, Vector2.left, RayLength, LayerMask, true, Color.yellow);

		rayCheckRight2 = CorgiRayCast(rayOriginRight2, Vector2.right, RayLength, LayerMask, true, Color.yellow);
		rayCheckLeft2 = CorgiRayCast(rayOriginRight2, Vector2.left, RayLength, LayerMask, true, Color.yellow);
		if (rayCheckLeft1 || rayCheckLeft2)
		{
			direction = 1;
		}
		if (rayCheckRight1 || rayCheckRight2)
		{
			direction = -1;
		}
	}

	/// <summary>
	/// Draws the ray for the scene view, then casts. The returned RaycastHit2D converts to true
	/// only when it hit a collider on the mask.
	/// </summary>
	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
	{

		Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
		return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
	}

	/// <summary>
	/// Spawns the hit effect 0.2 units above the enemy and removes it after 0.5 s.
	/// </summary>
	void HitDie()
	{

		Vector2 pos = new Vector2(transform.position.x, transform.position.y + 0.2f);
		GameObject hiteffect = Instantiate(Hiteffect, pos, Quaternion.identity) as GameObject;
		if (hiteffect != null)
		{
			Destroy(hiteffect, 0.5f);
		}

	}

	/// <summary>
	/// Squash death. It awards double PointDemEnemy, then doubles PointDemEnemy. For example, with
	/// PointDemEnemy at 100, this awards 200 and the next squash awards 400. The enemy is flattened
	/// to (1, 0.3), stopped, and destroyed 1 s later.
	/// </summary>
	void Die2()
	{
		if (EnemyState.Die2 == true)
		{
			gameObject.layer = 0;

			if (checkDie2 == false)
			{
				checkDie2 = true;
				PersistentSingleton<GameManager>.Instance.AddPoints(PersistentSingleton<GameManager>.Instance.PointDemEnemy * 2);
				textPoint.GetComponent<MoveText>().SetText(PersistentSingleton<GameManager>.Instance.PointDemEnemy * 2);

				Vector3 pos = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
				GameObject text = Instantiate(textPoint, pos, Quaternion.identity) as GameObject;
				PersistentSingleton<GameManager>.Instance.demEnemy++;
				PersistentSingleton<GameManager>.Instance.PointDemEnemy *= 2;
			}
			gameObject.tag = "Untagged";
			transform.localScale = new Vector3(1f, 0.3f, 1);
			GetComponent<Rigidbody2D>().velocity = new Vector3(0f, 0f);
			aiSimpleWalk.SetSpeedRun(0f);
			stompable.setTeen(false);
			StartCoroutine("WaitForDie2");
		}

	}
	IEnumerator WaitForDie2()
	{
		yield return new WaitForSeconds(1f);

		Destroy(gameObject);
	}

	/// <summary>
	/// Chooses the kind of throw for the next hold. When true, the throw goes straight up with
	/// ThrowForceUp instead of the sideways impulse.
	/// </summary>
	public void SetHoldUp(bool x)
	{
		HoldUp = x;
	}

	/// <summary>
	/// Burn death. The enemy is untagged and put on layer 0 every frame. Only once, a FireBurn
	/// effect is attached as a child, and the enemy is destroyed 0.5 s later.
	/// </summary>
	void DieBurn()
	{
		if (EnemyState.DieBurn == true)
		{
			gameObject.tag = "Untagged";
			gameObject.layer = 0;
			if (checkBurn == false)
			{
				checkBurn = true;


				Vector3 pos22 = new Vector3(transform.position.x, transform.position.y, transform.position.z);
				GameObject clone = Instantiate(FireBurn, pos22, Quaternion.identity) as GameObject;
				clone.transform.SetParent(transform);
				Destroy(gameObject, 0.5f);
			}

		}
	}
	
}
