/*
 * Drives a 2D platformer player character each physics step: it reads input values pushed in
 * through public setters, casts rays around the body to sense walls, ladders, slopes and holdable
 * objects, and then turns that into forces and state flags on the attached Controller and
 * CharacterState. FixedUpdate runs the sensing methods before the movement methods that read their
 * results. The integer status picks which abilities work (shooting, hovering, spinning, the taller
 * ray set), and Health steps status down on damage. Items, hazards and ladders reach the character
 * through trigger callbacks. Several fall-, burn- and enemy-death paths share one sequence that
 * costs a life, disables collisions and may show an interstitial ad.
 */
using System.Collections;
using UnityEngine;

public class MainCharacter : MonoBehaviour
{
	public bool WallClingingLeft;
	public bool WallClingingRight;
	/// <summary>
	/// Set in Start, so other scripts can reach the most recently started character; it stays null
	/// until then.
	/// </summary>
	public static MainCharacter instance;
	public bool coJumpKick;
	/// <summary>
	/// +1 pushes away from a wall on the left and -1 away from a wall on the right. It keeps its
	/// last value when a wall jump starts with neither side's rays hitting.
	/// </summary>
	public float wallJumpDirection;
	/// <summary>
	/// Ability tier. Start maps 2, 3 and 4 to Health 3, 1 to Health 2 and 0 to Health 1. Status 2
	/// and 4 can shoot, 3 can hover and spin, and any value above 0 adds the upper ray checks.
	/// </summary>
	public int status;
	public enum JumpBehavior
	{
		CanJumpOnGround,
		CanJumpAnywhere,
		CantJump,
		CanJumpAnywhereAnyNumberOfTimes
	}
	/// <summary>
	/// Copied into _platformMaskSave in Start. CollisionsOff zeroes it and CollisionsOn restores
	/// that copy, and CheckCollision's damage rays use its current value.
	/// </summary>
	public LayerMask PlatformMask = (LayerMask)0;
	public BoxCollider2D HeadCollider;
	public CharacterState BehaviorState
	{
		get;
		protected set;
	}
	public int Health = 2;
	protected bool _isFacingRight = true;
	public Vector2 maxVelocity = new Vector2(200f, 200f);
	public int Life = 3;
	[Header("Speed")]
	public float MovementSpeed = 8f;
	public float WalkSpeed = 8f;
	public float RunSpeed = 16f;
	public float RunFastSpeed = 16f;
	public float CrouchSpeed = 4f;
	public float SlopeSpeed = 4f;
	public float LadderSpeed = 2f;
	public float SitSpeed = 12f;
	[Header("Permissions")]
	public bool RunEnabled = true;
	public bool DashEnabled = true;
	public bool JumpEnabled = true;
	public bool CrouchEnabled = true;
	public bool ShootEnabled = true;
	public bool WallJumpEnabled = true;
	public bool WallClingingEnabled = true;
	public bool MeleeAttackEnabled = true;
	[Header("Jump")]
	public float JumpHeight = 3.025f;
	public float JumpMinimumAirTime = 0.1f;
	public bool JumpIsProportionalToThePressTime = true;
	/// <summary>
	/// Scales the single downward push applied on the tick after the jump button is released, so
	/// short presses give lower jumps.
	/// </summary>
	public float JumpButtonReleaseForce = 12f;
	[Header("Walljump")]
	[Space(10f)]
	public float WallJumpForce = 3f;
	/// <summary>
	/// Passed to Controller.SlowFall while clinging; FixedUpdate passes HoverDownSlowFactor or 0 at
	/// other times.
	/// </summary>
	public float WallClingingSlowFactor = 0.6f;
	public float HoverDownSlowFactor = 0.1f;
	[Space(10f)]
	[Header("Dash")]
	public float DashDuration = 0.15f;
	public float DashForce = 5f;
	public float DashCooldown = 2f;
	/// <summary>
	/// Maximum height above StartPos that Fly lifts the character to before it zeroes the vertical
	/// force.
	/// </summary>
	public float HightHover = 8f;
	public float WallJumpY = 2f;
	/// <summary>
	/// 1 while nothing is carried and -1 after HoldUp picks something up. WaitForHoldBottom checks
	/// for -1 to decide whether to drop the object.
	/// </summary>
	public int co = 1;
	public LayerMask LayerMaskWallCling = (LayerMask)0;
	protected float _normalizedHorizontalSpeed;
	/// <summary>
	/// Stores the controller's gravity at the moment GravityActive(false) first zeroes it.
	/// GravityActive(true) restores from this, so a restore done before any such call has nothing
	/// stored to bring back.
	/// </summary>
	public float _originalGravity;
	public float _horizontalMove;
	public float _verticalMove;
	public Controller _controller;
	private bool shoulAttack = true;
	/// <summary>
	/// Shot count. Fire spends one per projectile and CalculatorNumber adds one. Shotting refuses
	/// to fire unless this is above zero.
	/// </summary>
	public int number = 2;
	public bool flip;
	/// <summary>
	/// Updated alongside Health in CheckCollision and set by items. Damage steps 2 or more down to
	/// 1 and 1 down to 0.
	/// </summary>
	public int previousStatus;
	public GameObject KillAll;
	public int numberSpark = 50;
	public LayerMask LayerMask = (LayerMask)0;
	public bool TreeColliding;
	public bool LadderColliding;
	public bool PoleColliding;
	public bool TreeTransferColliding;
	public bool LadderNetColliding;
	protected LayerMask _platformMaskSave;
	[Header("Control Type")]
	public bool SmoothMovement;
	public float FlySpeed;
	protected float _jumpButtonPressTime;
	public bool _jumpButtonPressed;
	protected bool _jumpButtonReleased;
	[Header("Sounds")]
	public AudioClip PlayerDieSfx;
	public AudioClip PlayerShotSfx;
	public AudioClip PlayerJumpSfx;
	public AudioClip MushRoomSfx;
	public GameObject JumpDust;
	public AudioClip soundBleed;
	/// <summary>
	/// Seconds of freeze left. WaitForFrozen resets it to 5 and counts down in whole seconds, and
	/// each jump press while frozen removes 0.4 more.
	/// </summary>
	public float TimeFrozen = 5f;
	/// <summary>
	/// When false, Fly neither restores gravity nor schedules the hover reset once hovering has
	/// ended.
	/// </summary>
	private bool setGravityPlayer = true;
	/// <summary>
	/// CharacterState is created here rather than in Start, so Start and other components can use
	/// BehaviorState from their own Start.
	/// </summary>
	private void Awake ()
	{
		BehaviorState = new CharacterState ();
		_controller = GetComponent<Controller> ();
		BehaviorState.Initialize ();
		BehaviorState.IsDead = false;
		BehaviorState.Burn = false;
	}
	public void Permissions ()
	{

	}
	/// <summary>
	/// Runs after every Awake. It publishes the static instance, reads facing from the sign of the
	/// x scale and derives Health from the inspector status before play begins.
	/// </summary>
	private void Start ()
	{
		gameObject.layer = 9;
		instance = this;
		_isFacingRight = transform.localScale.x > 0f;
		// This saved copy is what CollisionsOn restores. Zeroing PlatformMask before this line
		// would make the zero value permanent.
		_platformMaskSave = PlatformMask;
		BehaviorState.Initialize ();
		BehaviorState.CanJump = true;
		_normalizedHorizontalSpeed = 0f;
		_controller.SetHorizontalForce (0f);
		if (status == 2 || status == 3 || status == 4) {
			Health = 3;
		}
		if (status == 1) {
			Health = 2;
		}
		if (status == 0) {
			Health = 1;
		}
		// The coin counter starts at zero each time the character starts. CalculatorCoin adds to
		// it from there.
		numberCoin = 0;
	}
	/// <summary>
	/// True while the object in objectToHold is within 1.6 units horizontally and 1 unit
	/// vertically. Shotting will not enable shooting while this is true.
	/// </summary>
	public bool stay;
	/// <summary>
	/// Order matters: the ray probes (slope, ladder, hold, wall) run first so that movement,
	/// climbing and clinging act on this tick's hits. Dead or burning characters only have their
	/// horizontal force zeroed here.
	/// </summary>
	private void FixedUpdate ()
	{
		// Falling below FallingRanger kills through the enemy path here, and KillPlayer further
		// down checks the same height.
		if (transform.position.y < FallingRanger && !BehaviorState.IsDead && !BehaviorState.Burn) {
			Debug.Log ("??????????");
			EnemyKillPlayer ();
		}
		if (!BehaviorState.IsDead && !BehaviorState.Burn) {
			if (status == 0) {
				previousStatus = status;
			}
			// Sliding (Sit) and the external Smooth setting both switch HorizontalMovement to
			// eased acceleration instead of a direct speed set.
			if (BehaviorState.Sit || Smooth) {
				SmoothMovement = true;
			} else {
				SmoothMovement = false;
			}
			CHeckDirectionSlope ();
			CheckRayCastLadder ();
			DirectionHold ();
			RaycastWallClinging ();
			HorizontalMovement ();
			VerticalMovement ();
			CheckAnimation ();
			RunFast ();
			CheckSlope ();
			CheckCollision ();
			Fly ();
			Stop ();
			KillPlayer ();
			IdlePlayer ();
			FrozenMainChar ();
			RayCastHitHoldGround ();
			// The spin and slide hit boxes stay active only while MeleeAttacking or Sit.
			// CheckSlope and Spin re-enable them.
			if (!BehaviorState.MeleeAttacking && !BehaviorState.Sit) {
				KillLeft.SetActive (false);
				KillRight.SetActive (false);
			}
			if (_controller.State.IsGrounded) {
				WallClingingLeft = false;
				WallClingingRight = false;
				BehaviorState.HoverUp = false;
				wallJump = false;
			}
			// WallClinging, later in this tick, clears CanShoot whenever the character can move
			// freely. Shotting therefore re-derives it for status 2 and 4 at the moment of a
			// press.
			if (status == 2 || status == 4) {
				BehaviorState.CanShoot = true;
			}
			if (objectToHold != null) {
				if (Mathf.Abs (transform.position.x - objectToHold.transform.position.x) < 1.6f) {
					if (Mathf.Abs (transform.position.y - objectToHold.transform.position.y) < 1f) {
						stay = true;
					} else {
						stay = false;
					}
				} else {
					stay = false;
				}
			} else {
				stay = false;
			}
			ClimbLadder ();
			WallClinging ();
			// Runs once per release. _jumpButtonReleased is cleared at once, so the downward push
			// below is not repeated on later ticks. Example: 12 × -|−30| × 0.02 gives a one-off
			// vertical force of -7.2.
			if (JumpEnabled && _jumpButtonPressTime != 0f && _jumpButtonReleased && !_jumpButtonPressed) {
				_jumpButtonReleased = false;
				if (JumpIsProportionalToThePressTime) {
					_controller.AddForce (new Vector2 (0f, JumpButtonReleaseForce * (0f - Mathf.Abs (_controller.Gravity)) * Time.deltaTime));
				}
			}
		} else {
			_controller.SetHorizontalForce (0f);
		}
		// While carrying, pushing up (vertical input above 0.1) tells whichever enemy type the
		// held object has that it is being held up. The carried object is checked against each
		// listed component type in turn.
		if (BehaviorState.HoldBottom) {
			if (objectToHold != null) {
				if (objectToHold.GetComponent<Enemy1> () != null && _verticalMove > 0.1f) {
					objectToHold.GetComponent<Enemy1> ().SetHoldUp (true);
				}
				if (objectToHold.GetComponent<EnemyE00> () != null && _verticalMove > 0.1f) {
					objectToHold.GetComponent<EnemyE00> ().SetHoldUp (true);
				}
				if (objectToHold.GetComponent<EnemyE01> () != null && _verticalMove > 0.1f) {
					objectToHold.GetComponent<EnemyE01> ().SetHoldUp (true);
				}
				if (objectToHold.GetComponent<EnemyE02> () != null && _verticalMove > 0.1f) {
					objectToHold.GetComponent<EnemyE02> ().SetHoldUp (true);
				}
				if (objectToHold.GetComponent<EnemyE04> () != null && _verticalMove > 0.1f) {
					objectToHold.GetComponent<EnemyE04> ().SetHoldUp (true);
				}
				if (objectToHold.GetComponent<EnemyE07> () != null && _verticalMove > 0.1f) {
					objectToHold.GetComponent<EnemyE07> ().SetHoldUp (true);
				}
				if (objectToHold.GetComponent<EnemyE07B> () != null && _verticalMove > 0.1f) {
					objectToHold.GetComponent<EnemyE07B> ().SetHoldUp (true);
				}
				if (objectToHold.GetComponent<EnemyE10> () != null && _verticalMove > 0.1f) {
					objectToHold.GetComponent<EnemyE10> ().SetHoldUp (true);
				}
				if (objectToHold.GetComponent<EnemyE11> () != null && _verticalMove > 0.1f) {
					objectToHold.GetComponent<EnemyE11> ().SetHoldUp (true);
				}
				if (objectToHold.GetComponent<EnemyE12> () != null && _verticalMove > 0.1f) {
					objectToHold.GetComponent<EnemyE12> ().SetHoldUp (true);
				}
				if (objectToHold.GetComponent<EnemyE16> () != null && _verticalMove > 0.1f) {
					objectToHold.GetComponent<EnemyE16> ().SetHoldUp (true);
				}
				if (objectToHold.GetComponent<EnemyE13> () != null && _verticalMove > 0.1f) {
					objectToHold.GetComponent<EnemyE13> ().SetHoldUp (true);
				}
				if (objectToHold.GetComponent<EnemyE14> () != null && _verticalMove > 0.1f) {
					objectToHold.GetComponent<EnemyE14> ().SetHoldUp (true);
				}
			}
			// Being pressed against something above while standing on a moving platform briefly
			// disables collisions so the character comes off the platform.
			if (_controller.State.IsCollidingAbove && _controller.StandingOn != null && _controller.State.IsGrounded && _controller.StandingOn.layer == LayerMask.NameToLayer ("MovingPlatforms")) {
				StartCoroutine (_controller.DisableCollisions (0.1f));
				_controller.ResetMovingPlatformsGravity ();
			}
		}
		// The trail shows only while sliding or running fast on the ground and not clinging or
		// hovering. Its width is 2 for status above 0 and 1 otherwise.
		if (BehaviorState.Sit || BehaviorState.RunFast) {
			if (!BehaviorState.WallClinging && !BehaviorState.HoverUp && _controller.State.IsGrounded) {
				gameObject.GetComponent<TrailRenderer> ().enabled = true;
				if (status > 0) {
					gameObject.GetComponent<TrailRenderer> ().startWidth = 2f;
					gameObject.GetComponent<TrailRenderer> ().endWidth = 2f;
				} else {
					gameObject.GetComponent<TrailRenderer> ().startWidth = 1f;
					gameObject.GetComponent<TrailRenderer> ().endWidth = 1f;
				}
			} else {
				gameObject.GetComponent<TrailRenderer> ().enabled = false;
			}
		} else {
			gameObject.GetComponent<TrailRenderer> ().enabled = false;
		}
		// Clears the hold state if the carried object was destroyed or taken off this transform by
		// other code, so HoldBottom never refers to an object that is no longer carried.
		if (objectToHold == null || objectToHold.transform.parent == null) {
			BehaviorState.HoldBottom = false;
			co = 1;
			checkHoldUp = false;
		}
		// During the short wall-jump window the sprite is turned to face the direction of the jump
		// push. Example: wallJumpDirection +1 with a negative x scale flips once to face right.
		if (wallJump && wallJumpDirection > 0.1f && !_controller.State.IsGrounded) {
			if (transform.localScale.x < 0f) {
				Flip ();
			}
		} else if (wallJump && wallJumpDirection < -0.1f && !_controller.State.IsGrounded) {
			if (transform.localScale.x > 0f) {
				Flip ();
			}
		}

		// Records the direction of the last fast ground motion as ±0.5. HorizontalMovement uses
		// this while Stop is set to keep a short skid going that way.
		if (_controller.State.IsGrounded) {
			if (_controller.Speed.x > WalkSpeed) {
				directionStop = 0.5f;
			} else if (_controller.Speed.x < -WalkSpeed) {
				directionStop = -0.5f;
			}
		}

		if (_controller.State.IsGrounded) {
			BehaviorState.HoverDown = false;
		}
		// Either applies the hover-down slow fall or clears it. While clinging neither call is
		// made, so the slow factor set by WallClinging is not overwritten.
		if (BehaviorState.HoverDown && !BehaviorState.WallClinging) {
			_controller.SlowFall (HoverDownSlowFactor);
		} else if (!BehaviorState.WallClinging) {
			_controller.SlowFall (0f);
		}
		if (BehaviorState.WallClinging) {
			BehaviorState.HoverDown = false;
			BehaviorState.HoverUp = false;
		}
	}
	public void SetHorizontalMove (float value)
	{
		_horizontalMove = value;
	}
	public virtual void SetVerticalMove (float value)
	{
		_verticalMove = value;
	}
	/// <summary>
	/// Turns the stored horizontal input into a controller force. Input beyond ±0.1 sets direction
	/// and facing, input inside that band stops the character, and Stop substitutes the skid
	/// direction. Example with Stop set after running right: directionStop 0.5 × WalkSpeed 8 gives
	/// a force of 4.
	/// </summary>
	protected void HorizontalMovement ()
	{
		if (!BehaviorState.CanMoveFreely) {
			return;
		}
		if (_horizontalMove > 0.1f && !BehaviorState.Stop) {
			// While carrying, turning around is refused if the ray behind the character
			// (rayHoldGround) hits. The whole method returns, so no force is applied on that tick.
			if (BehaviorState.HoldBottom && rayHoldGround) {
				if (transform.localScale.x < 0f) {
					return;
				}
			}
			// While clinging, input neither changes speed nor flips, so WallClinging keeps the
			// sprite facing the wall.
			if (!BehaviorState.WallClinging) {
				_normalizedHorizontalSpeed = _horizontalMove;
				if (!_isFacingRight) {
					Flip ();
				}
			}
		} else if (_horizontalMove < -0.1f && !BehaviorState.Stop) {
			if (BehaviorState.HoldBottom && rayHoldGround) {
				if (transform.localScale.x > 0f) {
					return;
				}
			}
			if (!BehaviorState.WallClinging) {
				_normalizedHorizontalSpeed = _horizontalMove;
				if (_isFacingRight) {
					Flip ();
				}
			}
		} else if (!BehaviorState.Stop) {
			_normalizedHorizontalSpeed = 0f;
		} else {
			_normalizedHorizontalSpeed = directionStop;
		}
		// The lerp factor is deltaTime times the ground or air acceleration. Example: 0.02 × 15
		// moves 30% of the way from the current speed to the target on each tick.
		float num = (!_controller.State.IsGrounded) ? _controller.SpeedAccelerationInAir : _controller.SpeedAccelerationOnGround;
		if (SmoothMovement) {
			_controller.SetHorizontalForce (Mathf.Lerp (_controller._speed.x, _normalizedHorizontalSpeed * MovementSpeed, Time.deltaTime * num));
		} else if (!wallJump) {
			_controller.SetHorizontalForce (_normalizedHorizontalSpeed * MovementSpeed);
		}
	}
	public void Flip ()
	{
		// Frozen characters keep their facing. _isFacingRight is re-read from the new scale rather
		// than toggled, so it always matches the sprite.
		if (!BehaviorState.Frozen) {
			transform.localScale = new Vector3 (0f - transform.localScale.x, transform.localScale.y, transform.localScale.z);
			_isFacingRight = (transform.localScale.x > 0f);
		}
	}
	/// <summary>
	/// Decides Sit (sliding on a slope), crouch and uncrouch from downward input. MovementSpeed is
	/// changed here, and RunStart, RunStop and CheckSlope change it too.
	/// </summary>
	protected void VerticalMovement ()
	{
		if (!BehaviorState.CanMoveFreely) {
			return;
		}
		if (_verticalMove < -0.1f && _controller.State.IsGrounded) {
			// Sliding needs a nonzero slope angle below the controller's maximum, in either
			// direction, together with downward input while grounded.
			if ((_controller.State.SlopeAngleUp < _controller.MaximumSlopeAngle && _controller.State.SlopeAngleUp > 0f) || (_controller.State.SlopeAngleDown < _controller.MaximumSlopeAngle && _controller.State.SlopeAngleDown > 0f)) {
				BehaviorState.Sit = true;
				MovementSpeed = SitSpeed;
			} else {
				BehaviorState.Sit = false;
			}
		} else {
			BehaviorState.Sit = false;
		}
		// Crouching needs status above 0 and no ladder contact. Jump and run flags are cleared so
		// animations do not mix with the crouch.
		if (_verticalMove < -0.1 && !BehaviorState.WallClinging && CrouchEnabled && !BehaviorState.Sit && status > 0 && !BehaviorState.LadderClimbing && !BehaviorState.LadderColliding) {
			BehaviorState.JumpUp = false;
			BehaviorState.JumpDown = false;
			BehaviorState.Crouching = true;
			MovementSpeed = CrouchSpeed;
			BehaviorState.Running = false;
			BehaviorState.RunFast = false;
		} else if (BehaviorState.Crouching) {
			if (HeadCollider == null)
			{
				BehaviorState.Crouching = false;
				return;
			}
			// Standing up is allowed only when a circle the width of the head collider overlaps
			// nothing in the controller's platform mask. Otherwise the crouch, its slow speed and
			// the jump block are all kept.
			bool flag = Physics2D.OverlapCircle (HeadCollider.transform.position, HeadCollider.size.x / 2f, _controller.PlatformMask);
			if (!flag) {
				if (!BehaviorState.Running) {
					MovementSpeed = WalkSpeed;
				}
				BehaviorState.Crouching = false;
				BehaviorState.CanJump = true;
			} else {
				BehaviorState.RunFast = false;
				BehaviorState.Running = false;
				MovementSpeed = CrouchSpeed;
				BehaviorState.CanJump = false;
			}
		}
	}
	public void RecalculateRays ()
	{
		_controller.SetRaysParameters ();
	}
	/// <summary>
	/// Running starts only on the ground and not while crouching, sliding or already running fast.
	/// If RunFast is already set, RunFastSpeed is applied instead.
	/// </summary>
	public void RunStart ()
	{
		if (!RunEnabled) {
			return;
		}
		if (!BehaviorState.CanMoveFreely) {
			return;
		}
		if (_controller.State.IsGrounded && !BehaviorState.Crouching && !BehaviorState.Sit && !BehaviorState.RunFast) {
			MovementSpeed = RunSpeed;
			BehaviorState.Running = true;
		}
		if (BehaviorState.RunFast && _controller.State.IsGrounded && !BehaviorState.Crouching && !BehaviorState.Sit) {
			MovementSpeed = RunFastSpeed;
		}
	}
	/// <summary>
	/// Also arms the skid: releasing run while running fast on the ground sets Stop, which
	/// HorizontalMovement and Stop() handle for about 0.4 s.
	/// </summary>
	public void RunStop ()
	{
		if (!BehaviorState.CanMoveFreely) {
			return;
		}
		MovementSpeed = WalkSpeed;
		BehaviorState.Running = false;
		checkRunFast = false;
		BehaviorState.HoverUp = false;
		if (BehaviorState.RunFast && _controller.State.IsGrounded) {
			BehaviorState.RunFast = false;
			BehaviorState.Stop = true;
		}
	}
	/// <summary>
	/// Example: with CanJumpOnGround the result is the controller's grounded flag, so a press in
	/// mid-air returns false. CantJump, or any other value, returns false.
	/// </summary>
	public bool JumpAuthorized ()
	{
		if (JumpRestrictions == JumpBehavior.CanJumpAnywhere || JumpRestrictions == JumpBehavior.CanJumpAnywhereAnyNumberOfTimes) {
			return true;
		}
		if (JumpRestrictions == JumpBehavior.CanJumpOnGround) {
			return _controller.State.IsGrounded;
		}
		return false;
	}
	public JumpBehavior JumpRestrictions;
	private Vector3 StartPos;
	private int i;
	private bool wallJump;
	private bool JumpMoving;
	public float VerticalForce;
	private bool checkHoverUp;
	private bool checkTimeHoverUp;
	public float TimeHoverUp;
	public Vector3 posHorizontal;
	private Vector3 pos;
	public bool pressButtonHold;
	public Vector3 posHoverUp;
	private bool checkHoldUp;
	/// <summary>
	/// Each press re-chooses the jump rule: clinging or climbing anything other than a pole allows
	/// air jumps, and everything else needs ground. It then filters out dead, burning and
	/// blocked-above states before choosing between a platform pass-through and a real jump.
	/// </summary>
	public void JumpStart ()
	{
		if (BehaviorState.Frozen) {
			// Each press while frozen shortens the freeze. Example: three presses take 1.2 off, so
			// WaitForFrozen's count of 5 reaches 3.8, 2.8, 1.8, 0.8, -0.2 and the freeze ends
			// after 4 s instead of 5.
			TimeFrozen -= 0.4f;
		}
		if (BehaviorState.WallClinging || (BehaviorState.LadderClimbing && !PoleColliding)) {
			JumpRestrictions = JumpBehavior.CanJumpAnywhere;
		} else {
			JumpRestrictions = JumpBehavior.CanJumpOnGround;
		}
		GravityActive (true);
		checkJump = true;
		if (!JumpEnabled || !JumpAuthorized () || BehaviorState.IsDead || _controller.State.IsCollidingAbove || BehaviorState.Burn) {
			return;
		}
		if (_controller.State.IsGrounded || BehaviorState.LadderClimbing || BehaviorState.WallClinging) {
			BehaviorState.CanJump = true;
		} else {
			BehaviorState.CanJump = false;
		}
		if (BehaviorState.CanJump || JumpRestrictions == JumpBehavior.CanJumpAnywhereAnyNumberOfTimes) {
			// Up input while airborne on a one-way platform nudges the character 0.1 up and
			// disables collisions for 0.1 s so it passes through. The down-platform case nudges
			// 0.1 down for 0.3 s to drop through instead.
			if ((_controller.StandingOn != null) && _verticalMove > 0f && !_controller.State.IsGrounded && _controller.StandingOn.layer == LayerMask.NameToLayer ("OneWayPlatforms")) {
				_controller.transform.position = new Vector2 (transform.position.x, transform.position.y + 0.1f);
				StartCoroutine (_controller.DisableCollisions (0.1f));
				_controller.ResetMovingPlatformsGravity ();
			} else if ((_controller.StandingOn != null) && _verticalMove < 0f && _controller.State.IsGrounded && _controller.StandingOn.layer == LayerMask.NameToLayer ("OneWayDownPlatforms")) {
				_controller.transform.position = new Vector2 (transform.position.x, transform.position.y - 0.1f);
				StartCoroutine (_controller.DisableCollisions (0.3f));
				_controller.ResetMovingPlatformsGravity ();
			} else {
				if (_controller.StandingOn != null && _controller.State.IsGrounded && _controller.StandingOn.layer == LayerMask.NameToLayer ("MovingPlatforms")) {
					StartCoroutine (_controller.DisableCollisions (0.1f));
					_controller.ResetMovingPlatformsGravity ();
				}
				BehaviorState.LadderClimbing = false;
				BehaviorState.CanMoveFreely = true;
				GravityActive (true);
				idlePlayer = false;
				_jumpButtonPressTime = Time.time;
				_jumpButtonPressed = true;
				_jumpButtonReleased = false;
				i++;

				// Launch speed from height: v = √(2·h·|g|). Example: JumpHeight 3.025 and gravity
				// -30 give √181.5 ≈ 13.5.
				_controller.SetVerticalForce (Mathf.Sqrt (2f * JumpHeight * Mathf.Abs (_controller.Gravity)));
				// Dust is placed under the feet on the ground, or beside the clinging side and
				// rotated to lie along the wall.
				if (JumpDust != null) {
					if (_controller.State.IsGrounded) {
						Vector3 position1 = new Vector3 (transform.position.x, transform.position.y - 0.15f, transform.position.z);
						GameObject obj1 = Instantiate (JumpDust, position1, Quaternion.identity) as GameObject;
						Destroy (obj1, 0.4f);
					} else if (WallClingingLeft) {
						Vector3 position2 = new Vector3 (transform.position.x - 0.15f, transform.position.y, transform.position.z);
						GameObject obj2 = Instantiate (JumpDust, position2, Quaternion.Euler (0, 0, 270)) as GameObject;
						Destroy (obj2, 0.4f);
					} else if (WallClingingRight) {
						Vector3 position3 = new Vector3 (transform.position.x + 0.15f, transform.position.y - 0.15f, transform.position.z);
						GameObject obj3 = Instantiate (JumpDust, position3, Quaternion.Euler (0, 0, 90)) as GameObject;
						Destroy (obj3, 0.4f);
					}
				}

				if (PlayerJumpSfx != null) {
					PersistentSingleton<SoundsManager>.Instance.PlaySound (PlayerJumpSfx, transform.position);
				}
				if (BehaviorState.WallClinging) {
					// Status 0 needs only the two lower rays on a side and other statuses also
					// need the upper ray. Left-wall contact pushes right (+1) and right-wall
					// contact pushes left (-1).
					if (rayWallLeft1 && rayWallLeft2 && (status == 0 || rayWallLeft3)) {
						wallJumpDirection = 1f;
					} else if (rayWallRight1 && rayWallRight2 && (status == 0 || rayWallRight3)) {
						wallJumpDirection = -1f;
					}
					if (status != 3) {
						// With WallJumpY 2 the vertical speed equals a normal jump. Status 3
						// multiplies the term under the root by 8, doubling the vertical speed,
						// and also doubles the horizontal push.
						_controller.SetForce (new Vector2 (wallJumpDirection * WallJumpForce, Mathf.Sqrt (WallJumpY * JumpHeight * Mathf.Abs (_controller.Gravity))));
					} else {
						_controller.SetForce (new Vector2 (2f * wallJumpDirection * WallJumpForce, Mathf.Sqrt (8f * WallJumpY * JumpHeight * Mathf.Abs (_controller.Gravity))));
					}
					wallJump = true;
					StartCoroutine ("WaitForWallJump");
					BehaviorState.WallClinging = false;
					WallClingingLeft = false;
					WallClingingRight = false;
				}
			}
		}
	}
	/// <summary>
	/// Ends the wall-jump window after 0.1 s. This lets HorizontalMovement apply input forces again
	/// and stops FixedUpdate's facing correction.
	/// </summary>
	private IEnumerator WaitForWallJump ()
	{
		yield return new WaitForSeconds (0.1f);
		wallJump = false;
	}
	/// <summary>
	/// Marks the release that FixedUpdate turns into the one-off downward push, and ends any hover.
	/// JumpDown and RunFast are cleared only if the character has landed.
	/// </summary>
	public void JumpStop ()
	{
		checkJump = false;
		_jumpButtonPressed = false;
		_jumpButtonReleased = true;
		BehaviorState.JumpUp = false;
		BehaviorState.HoverDown = false;
		BehaviorState.HoverUp = false;
		if (_controller.State.IsGrounded) {
			BehaviorState.JumpDown = false;
			BehaviorState.RunFast = false;
		}
	}
	/// <summary>
	/// Disabling stashes the current gravity only when it is nonzero, so repeated disables do not
	/// overwrite the stored value with 0. Enabling restores only when gravity is currently 0.
	/// </summary>
	public void GravityActive (bool state)
	{
		if (state) {
			if (_controller.Gravity == 0f) {
				_controller.Gravity = _originalGravity;
			}
		} else {
			if (_controller.Gravity != 0f) {
				_originalGravity = _controller.Gravity;
			}
			_controller.Gravity = 0f;
		}
	}
	/// <summary>
	/// Only status 3 can hover down, and only while falling in the air and not hovering up.
	/// FixedUpdate turns the flag into a slow fall and clears it on landing.
	/// </summary>
	public void HoverDown ()
	{
		if (!BehaviorState.CanMoveFreely) {
			return;
		}
		if (BehaviorState.WallClinging) {
			return;
		}
		if (status != 3) {
			return;
		}
		if (BehaviorState.HoverUp) {
			return;
		}
		if (!_controller.State.IsGrounded && !BehaviorState.WallClinging && _controller.State.IsFalling) {
			BehaviorState.HoverDown = true;
		}
	}
	/// <summary>
	/// Hover up starts once per press, needs RunFast and falling, and records StartPos as the base
	/// for the HightHover ceiling. checkHoverUp blocks a restart until WaitForEndHoverUp clears it.
	/// </summary>
	public void HoverUp (bool press)
	{
		if (status != 3) {
			return;
		}
		if (!BehaviorState.CanMoveFreely) {
			return;
		}
		if (BehaviorState.WallClinging) {
			return;
		}
		if (BehaviorState.RunFast) {
			if (press && !checkHoverUp && _controller.State.IsFalling && !BehaviorState.HoverDown) {
				checkHoverUp = true;
				BehaviorState.HoverUp = true;
				StartPos = transform.position;
			}
		} else {
			BehaviorState.HoverUp = false;
		}
	}
	/// <summary>
	/// Called every tick. While hovering it sets FlySpeed and holds VerticalForce until HightHover
	/// is reached, and falling turns gravity back on. After hovering, if allowed, it re-enables
	/// gravity and schedules the hover reset.
	/// </summary>
	public void Fly ()
	{
		if (BehaviorState.HoverUp) {
			MovementSpeed = FlySpeed;
			GravityActive (false);
			if (transform.position.y - StartPos.y < HightHover) {
				_controller.SetVerticalForce (VerticalForce);
			} else {
				_controller.SetVerticalForce (0f);
			}
			if (_controller.State.IsFalling) {
				_controller.AddVerticalForce (0f);
				GravityActive (true);
			}
			// WaitForHoverUp runs once per airborne hover and ends it after TimeHoverUp seconds.
			if (!_controller.State.IsGrounded && !checkTimeHoverUp) {
				checkTimeHoverUp = true;
				StartCoroutine ("WaitForHoverUp");
			}
		} else if (setGravityPlayer) {
			GravityActive (true);
			// This runs on every tick that is not hovering, so several reset timers can be
			// pending. Each one clears checkHoverUp 6 s after it started.
			StartCoroutine ("WaitForEndHoverUp");
		}
	}
	private IEnumerator WaitForEndHoverUp ()
	{
		yield return new WaitForSeconds (6f);
		checkHoverUp = false;
	}
	private IEnumerator WaitForHoverUp ()
	{
		yield return new WaitForSeconds (TimeHoverUp);
		BehaviorState.HoverUp = false;
		checkTimeHoverUp = false;
	}
	/// <summary>
	/// pressButtonHold records the button even when the pickup is refused. A pickup needs a
	/// candidate object, a hit on the forward-up hold ray, no hit on the front ground ray, and the
	/// object within posHorizontal.x horizontally and 1 unit vertically.
	/// </summary>
	public void HoldUp (bool holdUp)
	{
		pressButtonHold = holdUp;
		if (!BehaviorState.CanMoveFreely) {
			return;
		}
		if (!holdUp) {
			return;
		}
		if (objectToHold == null) {
			return;
		}
		if (rayHoldGround2) {
			return;
		}
		if (!rayHold || BehaviorState.HoldBottom) {
			return;
		}
		if (Mathf.Abs (objectToHold.transform.position.x - transform.position.x) > posHorizontal.x || Mathf.Abs (objectToHold.transform.position.y - transform.position.y) > 1f) {
			return;
		}
		if (!(objectToHold == null) && rayHold && !checkHoldUp) {
			checkHoldUp = true;
			BehaviorState.WallClinging = false;
			// Carrying works by parenting. The object moves with this transform at posHoverUp
			// until HoldDown un-parents it or other code does, which FixedUpdate notices.
			objectToHold.transform.SetParent (transform);
			objectToHold.transform.localPosition = posHoverUp;
			BehaviorState.HoldBottom = true;
			co = -1;
			if (objectToHold.transform.parent == null) {
				BehaviorState.HoldBottom = false;
			}
		} else {
			BehaviorState.HoldBottom = false;
		}
	}
	/// <summary>
	/// Five seconds after being started it drops the object if it is still carried (co is -1).
	/// </summary>
	private IEnumerator WaitForHoldBottom ()
	{
		yield return new WaitForSeconds (5f);
		if (co == -1) {
			HoldDown (true);
			BehaviorState.HoldBottom = false;
		}
	}
	/// <summary>
	/// Drops the carried object: it is un-parented and each held-state component found on it is
	/// told it was released. ThrowBottom is then raised for 0.5 s by WaitForThrow, and co goes back
	/// to 1.
	/// </summary>
	public void HoldDown (bool holdDown)
	{
		if (!BehaviorState.CanMoveFreely) {
			return;
		}
		if (!holdDown) {
			return;
		}
		if (objectToHold == null) {
			return;
		}
		BehaviorState.HoldBottom = false;
		objectToHold.transform.SetParent (null);
		WallClingingEnabled = true;
		checkHoldUp = false;
		if (objectToHold.GetComponent<Enemy1> () != null) {
			objectToHold.GetComponent<Enemy1> ().SetHold (true);
		}
		if (objectToHold.GetComponent<EnemyE00> () != null) {
			objectToHold.GetComponent<EnemyE00> ().SetHold (true);
		}
		if (objectToHold.GetComponent<EnemyE01> () != null) {
			objectToHold.GetComponent<EnemyE01> ().SetHold (true);
		}
		if (objectToHold.GetComponent<EnemyE02> () != null) {
			objectToHold.GetComponent<EnemyE02> ().SetHold (true);
		}
		if (objectToHold.GetComponent<EnemyE04> () != null) {
			objectToHold.GetComponent<EnemyE04> ().SetHold (true);
		}
		if (objectToHold.GetComponent<EnemyE06> () != null) {
			objectToHold.GetComponent<EnemyE06> ().SetHold (true);
		}
		if (objectToHold.GetComponent<EnemyE07> () != null) {
			objectToHold.GetComponent<EnemyE07> ().SetHold (true);
		}
		if (objectToHold.GetComponent<EnemyE07B> () != null) {
			objectToHold.GetComponent<EnemyE07B> ().SetHold (true);
		}
		if (objectToHold.GetComponent<EnemyE10> () != null) {
			objectToHold.GetComponent<EnemyE10> ().SetHold (true);
		}
		if (objectToHold.GetComponent<EnemyE11> () != null) {
			objectToHold.GetComponent<EnemyE11> ().SetHold (true);
		}
		if (objectToHold.GetComponent<EnemyE12> () != null) {
			objectToHold.GetComponent<EnemyE12> ().SetHold (true);
		}
		if (objectToHold.GetComponent<EnemyE15> () != null) {
			objectToHold.GetComponent<EnemyE15> ().SetHold (true);
		}
		if (objectToHold.GetComponent<EnemyE16> () != null) {
			objectToHold.GetComponent<EnemyE16> ().SetHold (true);
		}
		if (objectToHold.GetComponent<EnemyE13> () != null) {
			objectToHold.GetComponent<EnemyE13> ().SetHold (true);
		}
		if (objectToHold.GetComponent<EnemyE14> () != null) {
			objectToHold.GetComponent<EnemyE14> ().SetHold (true);
		}
		if (objectToHold.GetComponent<FireBoom> () != null) {
			objectToHold.GetComponent<FireBoom> ().SetHold (true);
		}
		if (objectToHold.GetComponent<EnemyE03IdleBullet> () != null) {
			objectToHold.GetComponent<EnemyE03IdleBullet> ().SetHold (true);
		}
		if (objectToHold.GetComponent<EnemyE01IdleBullet> () != null) {
			objectToHold.GetComponent<EnemyE01IdleBullet> ().SetHold (true);
		}
		BehaviorState.ThrowBottom = true;
		StartCoroutine ("WaitForThrow");
		co = 1;
	}
	/// <summary>
	/// Casts a 1-unit upward ray from half a unit in front of the feet against LayerMaskHold.
	/// HoldUp requires a hit from it.
	/// </summary>
	private void DirectionHold ()
	{
		Vector2 vector = new Vector2 (transform.position.x + transform.localScale.x * 0.5f, transform.position.y - 0.6f);
		rayHold = CorgiRayCast (vector, Vector2.up, 1f, LayerMaskHold, true, Color.green);
	}
	public LayerMask LayerMaskHold;
	public LayerMask LayerMaskGroundHold;
	private RaycastHit2D rayHold;
	private RaycastHit2D rayHoldGround;
	private RaycastHit2D rayHoldGround2;
	private RaycastHit2D rayWallLeft1;
	private RaycastHit2D rayWallLeft2;
	private RaycastHit2D rayWallLeft3;
	private RaycastHit2D rayWallRight1;
	private RaycastHit2D rayWallRight2;
	private RaycastHit2D rayWallRight3;
	private RaycastHit2D rayWallGround;
	public float rayWallGroundLengt;
	public float rayWallLenght;
	private bool checkKill;
	public GameObject FireBurn;
	private bool checkJump;
	public GameObject gameFireFire;
	public GameObject gameFireIce;
	private RaycastHit2D rayCastGroundR;
	private RaycastHit2D rayCastGroundL;
	public LayerMask LayerMaskCheckShotting;
	private bool checkRayCast;
	private GameObject objectToHold;
	private GameObject itemObject;
	public bool checkBurn;
	private GameObject gameObjectIdle;
	private bool idlePlayer;
	public bool eatCheese;
	private float speedTreeTransfer;
	public LayerMask LayerMaskCheckSlope;
	public Vector2 forceSlope;
	private float direction;
	private float directionSlope;
	private bool checkRunFast;
	private float directionStop;
	private bool checkAudioDie;
	public float FallingRanger;
	private bool showAds;
	public int numberCoin;
	private bool holdPlayer;
	public GameObject SmallSpark;
	public GameObject CheeseSpark;
	private float offset;
	/// <summary>
	/// Casts two short upward rays against LayerMaskGroundHold: one 0.8 behind (rayHoldGround),
	/// which blocks turning while carrying, and one 1.2 in front (rayHoldGround2), which blocks
	/// picking up.
	/// </summary>
	private void RayCastHitHoldGround ()
	{
		Vector2 vector = new Vector2 (transform.position.x - transform.localScale.x * 0.8f, transform.position.y);
		Vector2 vector2 = new Vector2 (transform.position.x + transform.localScale.x * 1.2f, transform.position.y);
		rayHoldGround = CorgiRayCast (vector, Vector2.up, 0.6f, LayerMaskGroundHold, true, Color.green);
		rayHoldGround2 = CorgiRayCast (vector2, Vector2.up, 0.6f, LayerMaskGroundHold, true, Color.gray);
	}
	/// <summary>
	/// Casts side rays at three heights and one down ray from the body. The top pair is refreshed
	/// only for status above 0, so at status 0 those fields keep their last hit values.
	/// </summary>
	private void RaycastWallClinging ()
	{
		Vector2 vector = new Vector2 (transform.position.x, transform.position.y - 0.15f);
		Vector2 vector2 = new Vector2 (transform.position.x, transform.position.y + 0.35f);
		Vector2 vector3 = new Vector2 (transform.position.x, transform.position.y + 0.9f);
		rayWallLeft1 = CorgiRayCast (vector, Vector2.left, rayWallLenght, LayerMaskWallCling, true, Color.black);
		rayWallLeft2 = CorgiRayCast (vector2, Vector2.left, rayWallLenght, LayerMaskWallCling, true, Color.black);
		rayWallRight1 = CorgiRayCast (vector, Vector2.right, rayWallLenght, LayerMaskWallCling, true, Color.black);
		rayWallRight2 = CorgiRayCast (vector2, Vector2.right, rayWallLenght, LayerMaskWallCling, true, Color.black);
		rayWallGround = CorgiRayCast (vector, Vector2.down, rayWallGroundLengt, LayerMaskWallCling, true, Color.yellow);
		if (status > 0) {
			rayWallLeft3 = CorgiRayCast (vector3, Vector2.left, rayWallLenght, LayerMaskWallCling, true, Color.black);
			rayWallRight3 = CorgiRayCast (vector3, Vector2.right, rayWallLenght, LayerMaskWallCling, true, Color.black);
		}
	}
	/// <summary>
	/// Cling needs every ray for one side to hit (three above status 0, two at status 0), the
	/// downward ray to miss and the character to be falling. It turns the sprite to face the wall,
	/// records the side, and slows the fall only while vertical speed is negative.
	/// </summary>
	protected void WallClinging ()
	{
		if (!WallClingingEnabled) {
			return;
		}
		// Clears the cling when no side ray hits. This runs before the CanMoveFreely check, so it
		// also applies during ladder climbing or a freeze.
		if (!rayWallLeft1 && !rayWallLeft2 && !rayWallLeft3 && !rayWallRight1 && !rayWallRight2 && !rayWallRight3) {
			BehaviorState.WallClinging = false;
		}
		if (!BehaviorState.CanMoveFreely) {
			return;
		}
		BehaviorState.CanShoot = false;
		if (status > 0) {
			if ((!rayWallGround && rayWallLeft1 && rayWallLeft2 && rayWallLeft3 && _controller.State.IsFalling) || (!rayWallGround && rayWallRight1 && rayWallRight2 && rayWallRight3 && _controller.State.IsFalling)) {
				if (!rayWallGround && rayWallLeft1 && rayWallLeft2 && rayWallLeft3 && _controller.State.IsFalling && transform.localScale.x > 0f) {
					Flip ();
				}
				if (!rayWallGround && rayWallRight1 && rayWallRight2 && rayWallRight3 && _controller.State.IsFalling && transform.localScale.x < 0f) {
					Flip ();
				}
				if (!rayWallGround && rayWallLeft1 && rayWallLeft2 && rayWallLeft3 && _controller.State.IsFalling) {
					WallClingingLeft = true;
					WallClingingRight = false;
				} else if (!rayWallGround && rayWallRight1 && rayWallRight2 && rayWallRight3 && _controller.State.IsFalling) {
					WallClingingLeft = false;
					WallClingingRight = true;
				}
				if (_controller.Speed.y < 0f) {
					BehaviorState.WallClinging = true;
					_controller.SlowFall (WallClingingSlowFactor);
				}
			} else {
				BehaviorState.WallClinging = false;
				WallClingingLeft = false;
				WallClingingRight = false;
				_controller.SlowFall (0f);
			}
		} else if (status == 0) {
			if ((!rayWallGround && rayWallLeft1 && rayWallLeft2 && _controller.State.IsFalling) || (!rayWallGround && rayWallRight1 && rayWallRight2 && _controller.State.IsFalling)) {
				if (!rayWallGround && rayWallLeft1 && rayWallLeft2 && _controller.State.IsFalling && transform.localScale.x > 0f) {
					Flip ();
				}
				if (!rayWallGround && rayWallRight1 && rayWallRight2 && _controller.State.IsFalling && transform.localScale.x < 0f) {
					Flip ();
				}
				if (!rayWallGround && rayWallLeft1 && rayWallLeft2 && _controller.State.IsFalling) {
					WallClingingLeft = true;
					WallClingingRight = false;
				} else if (!rayWallGround && rayWallRight1 && rayWallRight2 && _controller.State.IsFalling) {
					WallClingingLeft = false;
					WallClingingRight = true;
				}
				if (_controller.Speed.y < 0f) {
					BehaviorState.WallClinging = true;
					_controller.SlowFall (WallClingingSlowFactor);
				}
			} else {
				BehaviorState.WallClinging = false;
				WallClingingLeft = false;
				WallClingingRight = false;
				_controller.SlowFall (0f);
			}
		}
	}
	/// <summary>
	/// Input below -0.8 dives straight down. Otherwise a horizontal boost is applied in the facing
	/// direction if the cooldown has passed.
	/// </summary>
	public virtual void Dash ()
	{
		if (!DashEnabled || BehaviorState.IsDead || BehaviorState.Burn) {
			return;
		}
		if (!BehaviorState.CanMoveFreely) {
			return;
		}
		if (_verticalMove > -0.8 && BehaviorState.CanDash) {
			BehaviorState.Dashing = true;
			float num;
			if (_isFacingRight) {
				num = 1f;
			} else {
				num = -1f;
			}
			float boostForceX = num * DashForce;
			BehaviorState.CanDash = false;
			StartCoroutine (Boost (DashDuration, boostForceX, 0f, "dash"));
		}
		if (_verticalMove < -0.8) {
			_controller.CollisionsOn ();
			StartCoroutine (Dive ());
		}
	}
	/// <summary>
	/// Adds the force every frame until boostDuration of frame time has passed, so the total push
	/// grows with frame count. Example: 0.15 s at 60 fps is about 9 pushes of 5. A "dash" then
	/// waits DashCooldown before CanDash returns.
	/// </summary>
	protected virtual IEnumerator Boost (float boostDuration, float boostForceX, float boostForceY, string name)
	{
		float time = 0f;
		while (boostDuration > time) {
			if (boostForceX != 0f) {
				_controller.AddForce (new Vector2 (boostForceX, 0f));
			}
			if (boostForceY != 0f) {
				_controller.AddForce (new Vector2 (0f, boostForceY));
			}
			time += Time.deltaTime;
			yield return 0;
		}
		if (name == "dash") {
			BehaviorState.Dashing = false;
			GravityActive (true);
			yield return new WaitForSeconds (DashCooldown);
			BehaviorState.CanDash = true;
		}
	}
	/// <summary>
	/// Holds the vertical speed at twice |gravity| downward each frame until the controller reports
	/// ground. Example: gravity -30 gives -60.
	/// </summary>
	protected virtual IEnumerator Dive ()
	{
		BehaviorState.Diving = true;
		while (!_controller.State.IsGrounded) {
			_controller.SetVerticalForce (-Mathf.Abs (_controller.Gravity) * 2f);
			yield return 0;
		}
		BehaviorState.Diving = false;
	}
	/// <summary>
	/// Each loop costs two waits. Example: speed 0.1 with 10 loops flickers for 2 s. Burning or
	/// death ends it early, and the sprite is always left at initialColor.
	/// </summary>
	protected virtual IEnumerator Flicker (Color32 initialColor, Color32 flickerColor, float flickerSpeed, int numb)
	{
		if (GetComponentInChildren<tk2dSprite> () != null) {
			int i = 0;
			while (i < numb) {
				if (BehaviorState.Burn || BehaviorState.IsDead) {
					break;
				}
				GetComponentInChildren<tk2dSprite> ().color = initialColor;
				yield return new WaitForSeconds (flickerSpeed);
				GetComponentInChildren<tk2dSprite> ().color = flickerColor;
				yield return new WaitForSeconds (flickerSpeed);
				i++;
			}
			GetComponentInChildren<tk2dSprite> ().color = initialColor;
		}
	}
	/// <summary>
	/// Kill and KillBurn take one Life only once, guarded by checkKill, until RespawnAt clears the
	/// guard.
	/// </summary>
	public virtual void Kill ()
	{
		_controller.CollisionsOff ();
		BehaviorState.CanMoveFreely = false;
		GetComponent<Collider2D> ().enabled = false;
		BehaviorState.IsDead = true;
		_controller.SetForce(new Vector2 (0f, 10f));
		if (!checkKill) {
			Life--;
			checkKill = true;
		}
	}
	/// <summary>
	/// Spawns the fire effect as a child 0.8 below the body, so it follows the falling character.
	/// It is spawned only with the first life loss.
	/// </summary>
	public virtual void KillBurn ()
	{
		gameObject.layer = 0;
		_controller.CollisionsOffAll ();
		BehaviorState.CanMoveFreely = false;
		GetComponent<Collider2D> ().enabled = false;
		BehaviorState.Burn = true;
		_controller.SetForce(new Vector2 (0f, 10f));
		if (!checkKill) {
			Life--;
			checkKill = true;
			if (FireBurn != null) {
				Vector3 position = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
				GameObject gameObject = Instantiate (FireBurn, position, Quaternion.identity) as GameObject;
				gameObject.transform.SetParent (transform);
				gameObject.transform.position = new Vector3 (transform.position.x, transform.position.y - 0.8f, transform.position.z);
			}
		}
	}
	/// <summary>
	/// Two seconds after being started it reloads the current scene, but only if the GameManager
	/// still reports lives above zero.
	/// </summary>
	private IEnumerator WaitForRespawn ()
	{
		yield return new WaitForSeconds (2f);
		if (PersistentSingleton<GameManager>.Instance.Lifes > 0) {
			Application.LoadLevel (Application.loadedLevel);
		}
	}
	/// <summary>
	/// Clears the death and burn flags and the single-life-loss guard, turns colliders and
	/// controller collisions back on and moves to the spawn point. It does nothing when the
	/// GameManager's lives are negative.
	/// </summary>
	public virtual void RespawnAt (Transform spawnPoint)
	{
		if (PersistentSingleton<GameManager>.Instance.Lifes >= 0) {
			if (!_isFacingRight) {
				Flip ();
			}
			checkKill = false;
			if (BehaviorState.IsDead) {
				BehaviorState.IsDead = false;
			}
			if (BehaviorState.Burn) {
				BehaviorState.Burn = false;
			}
			if (!BehaviorState.CanMoveFreely) {
				BehaviorState.CanMoveFreely = true;
			}
			GetComponent<Collider2D> ().enabled = true;
			_controller.CollisionsOn ();
			transform.position = spawnPoint.position;
		}
	}
	public virtual void Disable ()
	{
		base.enabled = false;
		_controller.enabled = false;
		GetComponent<Collider2D> ().enabled = false;
	}
	/// <summary>
	/// Derives the jump-up and jump-down animation flags from the controller's motion. Ground
	/// contact clears both, so a landing always ends the jump animation.
	/// </summary>
	public void CheckAnimation ()
	{
		if (_controller.State.Jumping && !BehaviorState.LadderClimbing && !BehaviorState.Crouching) {
			BehaviorState.JumpUp = true;
			BehaviorState.JumpDown = false;
		}
		if (BehaviorState.JumpUp) {
			BehaviorState.LadderClimbing = false;
		}
		if (_controller.State.IsFalling) {
			// This is true unless colliding on both sides at once, so falling between two walls is
			// the only falling case that keeps JumpDown unchanged.
			if (!_controller.State.IsCollidingLeft || !_controller.State.IsCollidingRight) {
				if (!BehaviorState.Crouching && !BehaviorState.LadderClimbing) {
					BehaviorState.JumpDown = true;
					BehaviorState.JumpUp = false;
				}
			}
		}
		if (_controller.State.IsGrounded) {
			BehaviorState.JumpDown = false;
			BehaviorState.JumpUp = false;
		}
	}
	/// <summary>
	/// Handles the five ladder kinds flagged by triggers and rays. Poles grab in mid-air and slide
	/// down at LadderSpeed, trees and nets climb with vertical input, and transfers add a constant
	/// vertical force. Ground contact or loss of every kind flag releases the climb and restores
	/// gravity.
	/// </summary>
	protected virtual void ClimbLadder ()
	{
		if (BehaviorState.Frozen) {
			return;
		}
		if (BehaviorState.LadderColliding) {
			if (PoleColliding && !_controller.State.IsGrounded) {
				BehaviorState.LadderClimbing = true;
				_controller.CollisionsOn ();
				BehaviorState.CanMoveFreely = false;
				_controller.SetHorizontalForce (0f);
				_controller.SetVerticalForce (0f);
				BehaviorState.LadderClimbingSpeed = 0f;
			}
			// Tree climbing needs vertical input. Horizontal force is zeroed only when input
			// points the way the sprite faces, so pushing away from the trunk still moves.
			if (TreeColliding && Mathf.Abs (_verticalMove) > 0.1 && !BehaviorState.LadderTopColliding) {
				BehaviorState.LadderClimbing = true;
				_controller.CollisionsOn ();
				_controller.SetVerticalForce (0f);
				BehaviorState.LadderClimbingSpeed = 0f;
				if (transform.localScale.x > 0f && _horizontalMove > 0f) {
					_controller.SetHorizontalForce (0f);
				} else if (transform.localScale.x < 0f && _horizontalMove < 0f) {
					_controller.SetHorizontalForce (0f);
				}
			}
			if (TreeTransferColliding && !BehaviorState.LadderTopColliding && !_controller.State.IsGrounded && !_controller.State.IsCollidingAbove) {
				BehaviorState.LadderClimbing = true;
				_controller.CollisionsOn ();
				_controller.AddVerticalForce (speedTreeTransfer);
				BehaviorState.LadderClimbingSpeed = 0f;
			}
			BehaviorState.Crouching = false;
			BehaviorState.CanShoot = false;
			// The generic grab. Plain ladders keep free movement (CanMoveFreely true) and nets
			// lock it, and both zero the current velocity and disable gravity.
			if (Mathf.Abs (_verticalMove) > 0.1 && !BehaviorState.LadderClimbing && !BehaviorState.LadderTopColliding && !BehaviorState.Jetpacking && !BehaviorState.Frozen) {
				BehaviorState.LadderClimbing = true;
				_controller.CollisionsOn ();
				if (LadderColliding) {
					BehaviorState.CanMoveFreely = true;
					_controller.SetHorizontalForce (0f);
					_controller.SetVerticalForce (0f);
				}
				if (LadderNetColliding) {
					BehaviorState.CanMoveFreely = false;
					_controller.SetHorizontalForce (0f);
					_controller.SetVerticalForce (0f);
				}
				BehaviorState.LadderClimbingSpeed = 0f;
				GravityActive (false);
			}
			if (BehaviorState.LadderClimbing) {
				BehaviorState.JumpUp = false;
				BehaviorState.JumpDown = false;
				BehaviorState.RunFast = false;
				BehaviorState.Running = false;
				BehaviorState.Crouching = false;
				BehaviorState.CanShoot = false;
				GravityActive (false);
				if (!BehaviorState.LadderTopColliding) {
					_controller.CollisionsOn ();
				}
				if (PoleColliding) {
					_controller.SetVerticalForce (-LadderSpeed);
					_controller.SetHorizontalForce (0f);
				} else {
					// Climb speed follows input directly. Example: input 0.5 with LadderSpeed 2
					// gives vertical force 1, and LadderClimbingSpeed is set to 0.5.
					_controller.SetVerticalForce (_verticalMove * LadderSpeed);
					BehaviorState.LadderClimbingSpeed = Mathf.Abs (_verticalMove);
					if (TreeTransferColliding) {
						_controller.AddVerticalForce (speedTreeTransfer);
					} else if (LadderNetColliding) {
						// On a net, sideways input moves at twice its value. Example: input -1
						// gives horizontal force -2.
						_controller.SetHorizontalForce (_horizontalMove * 2f);
					} else if (TreeColliding) {
						if (transform.localScale.x > 0f && _horizontalMove > 0f) {
							_controller.SetHorizontalForce (0f);
						} else if (transform.localScale.x < 0f && _horizontalMove < 0f) {
							_controller.SetHorizontalForce (0f);
						}
					}
				}
			}
			if (!BehaviorState.LadderTopColliding) {
				_controller.CollisionsOn ();
			}
			// Ground contact while climbing below a ladder top ends the climb, so climbing down
			// onto the floor releases the character.
			if (BehaviorState.LadderClimbing && _controller.State.IsGrounded && !BehaviorState.LadderTopColliding) {
				BehaviorState.LadderColliding = false;
				BehaviorState.LadderClimbing = false;
				BehaviorState.CanMoveFreely = true;
				BehaviorState.LadderClimbingSpeed = 0f;
				GravityActive (true);
			}
			if (!TreeColliding && !LadderColliding && !LadderNetColliding && !PoleColliding && !TreeTransferColliding) {
				BehaviorState.LadderColliding = false;
				BehaviorState.LadderClimbing = false;
				BehaviorState.CanMoveFreely = true;
				BehaviorState.LadderClimbingSpeed = 0f;
				GravityActive (true);
			}
		}
		// Pressing down while standing on a ladder top drops 0.1 through it with collisions off
		// and starts a climb with gravity disabled.
		if (BehaviorState.LadderTopColliding && _verticalMove < -0.1 && !BehaviorState.LadderClimbing && _controller.State.IsGrounded) {
			_controller.CollisionsOff ();
			transform.position = new Vector2 (transform.position.x, transform.position.y - 0.1f);
			BehaviorState.LadderClimbing = true;
			BehaviorState.CanMoveFreely = false;
			BehaviorState.LadderClimbingSpeed = 0f;
			_controller.SetHorizontalForce (0f);
			_controller.SetVerticalForce (0f);
			GravityActive (false);
		}
	}
	/// <summary>
	/// Status 0 and 3 cannot shoot. A press fails if something on LayerMaskCheckShotting is within
	/// 0.6 in front at chest height, and WaitForAttack enforces 0.1 s between shots.
	/// </summary>
	public void Shotting ()
	{
		BehaviorState.Firing = false;
		if (status == 0 || status == 3 || number < 0) {
			return;
		}
		if (status == 2 || status == 4) {
			if (!stay && !BehaviorState.WallClinging && !BehaviorState.LadderClimbing && !BehaviorState.TreeClimbing && !BehaviorState.Sit && !BehaviorState.Crouching) {
				BehaviorState.CanShoot = true;
			}
		}
		if (!BehaviorState.CanShoot || BehaviorState.IsDead || BehaviorState.Crouching || BehaviorState.Frozen || BehaviorState.Burn) {
			return;
		}
		if ((rayCastGroundR && transform.localScale.x > 0f) || (rayCastGroundL && transform.localScale.x < 0f)) {
			return;
		}
		if (number > 0 && shoulAttack) {
			if (PlayerShotSfx != null) {
				PersistentSingleton<SoundsManager>.Instance.PlaySound (PlayerShotSfx, transform.position);
			}
			BehaviorState.Firing = true;
			shoulAttack = false;
			StartCoroutine ("WaitForAttack");
			Invoke ("Fire", 0f);
		}
	}
	/// <summary>
	/// Refuses to spawn when the controller reports contact on the facing side. The projectile
	/// starts half a scale unit ahead and 0.4 up, and its prefab follows status (2 or 4).
	/// </summary>
	public void Fire ()
	{
		if ((_controller.State.IsCollidingLeft && transform.localScale.x < 0f) || (_controller.State.IsCollidingRight && transform.localScale.x > 0f)) {
			return;
		}
		Vector2 position1 = new Vector2 (transform.position.x + transform.localScale.x * 0.5f, transform.position.y + 0.4f);
		if (number > 0) {
			if (status == 2) {
				Instantiate (gameFireFire, position1, Quaternion.identity);
			}
			if (status == 4) {
				Instantiate (gameFireIce, position1, Quaternion.identity);
			}
			number--;
		}
	}
	/// <summary>
	/// Adds one shot when the flag is true and returns the resulting count either way.
	/// </summary>
	public int CalculatorNumber (bool co)
	{
		if (co) {
			number++;
			co = false;
		}
		return number;
	}
	private IEnumerator WaitForAttack ()
	{
		yield return new WaitForSeconds (0.1f);
		shoulAttack = true;
		BehaviorState.Firing = false;
	}
	/// <summary>
	/// Treats any hit within 0.3 of the body sides, or across a 0.7 span through it, on
	/// PlatformMask as damage. Taller characters (status above 0, not sliding or crouching) also
	/// probe 1 unit up. CollisionsOff zeroes that mask, which stops these hits.
	/// </summary>
	public void CheckCollision ()
	{
		Vector2 vector = new Vector2 (transform.position.x, transform.position.y - 0.2f);
		Vector2 vector2 = new Vector2 (transform.position.x, transform.position.y + 0.35f);
		Vector2 vector3 = new Vector2 (transform.position.x, transform.position.y + 1f);
		Vector2 vector4 = new Vector2 (transform.position.x - 0.4f, transform.position.y);
		Vector2 vector5 = new Vector2 (transform.position.x - 0.4f, transform.position.y + 0.65f);
		RaycastHit2D raycastHit2D = CorgiRayCast (vector, Vector2.right, 0.3f, PlatformMask, true, Color.yellow);
		RaycastHit2D raycastHit2D2 = CorgiRayCast (vector2, Vector2.right, 0.3f, PlatformMask, true, Color.yellow);
		RaycastHit2D raycastHit2D3 = CorgiRayCast (vector, Vector2.left, 0.3f, PlatformMask, true, Color.yellow);
		RaycastHit2D raycastHit2D4 = CorgiRayCast (vector2, Vector2.left, 0.3f, PlatformMask, true, Color.yellow);
		RaycastHit2D raycastHit2D5 = CorgiRayCast (vector4, Vector2.right, 0.7f, PlatformMask, true, Color.yellow);
		if (status > 0 && !BehaviorState.Sit && !BehaviorState.Frozen && !BehaviorState.Crouching && !eatCheese && !neverDie) {
			RaycastHit2D raycastHit2D6 = CorgiRayCast (vector3, Vector2.right, 0.3f, PlatformMask, true, Color.yellow);
			RaycastHit2D raycastHit2D7 = CorgiRayCast (vector3, Vector2.left, 0.3f, PlatformMask, true, Color.yellow);
			RaycastHit2D raycastHit2D8 = CorgiRayCast (vector5, Vector2.right, 0.7f, PlatformMask, true, Color.yellow);
			if (raycastHit2D7 || raycastHit2D6 || raycastHit2D8) {
				// checkRayCast allows one hit per 3-second window (WaitForCheckRayCast). The layer
				// moves to 0 and Delay moves it back to 9 after 0.6 s if still alive.
				if (!checkRayCast) {
					checkRayCast = true;
					Health--;
					BehaviorState.LadderClimbing = false;
					BehaviorState.HoverUp = false;
					BehaviorState.RunFast = false;
					gameObject.layer = 0;
					Invoke ("Delay", 0.6f);
					// Example: Health 3 at status 2 drops to 2, CheckHealth sets status 1 and
					// previousStatus steps from 2 to 1. The next hit brings Health 1 and status 0,
					// and the one after reaches 0 and kills.
					CheckHealth ();
					if (previousStatus >= 2) {
						previousStatus = 1;
					} else if (previousStatus == 1) {
						previousStatus = 0;
					}
					if (Health <= 0) {
						EnemyKillPlayer ();
					} else {
						// Survivors get an upward 10 and a 2-second tint flicker (10 loops of 0.1
						// s twice).
						_controller.SetVerticalForce (10f);
						Color32 initialColor = new Color32 (byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
						Color32 flickerColor = new Color32 (byte.MaxValue, 61, 16, 139);
						float flickerSpeed = 0.1f;
						StartCoroutine (Flicker (initialColor, flickerColor, flickerSpeed, 10));
						if (soundBleed != null) {
							PersistentSingleton<SoundsManager>.Instance.PlaySound (soundBleed, transform.position);
						}
					}
					StartCoroutine ("WaitForCheckRayCast");
				}
			}
		}
		// The body-level rays work the same way but do not skip crouching, so a crouching
		// character can still be hurt by them.
		if (raycastHit2D3 || raycastHit2D4 || raycastHit2D || raycastHit2D2 || raycastHit2D5) {
			if (!checkRayCast && !BehaviorState.Sit && !BehaviorState.Frozen && !eatCheese && !neverDie) {
				checkRayCast = true;
				Health--;
				BehaviorState.LadderClimbing = false;
				gameObject.layer = 0;
				CheckHealth ();
				if (previousStatus >= 2) {
					previousStatus = 1;
				} else if (previousStatus == 1) {
					previousStatus = 0;
				}
				Invoke ("Delay", 0.6f);
				if (Health <= 0) {
					EnemyKillPlayer ();
				} else {
					_controller.SetVerticalForce (10f);
					Color32 initialColor2 = new Color32 (byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
					Color32 flickerColor2 = new Color32 (byte.MaxValue, 61, 16, 139);
					float flickerSpeed2 = 0.1f;
					StartCoroutine (Flicker (initialColor2, flickerColor2, flickerSpeed2, 10));
					if (soundBleed != null) {
						PersistentSingleton<SoundsManager>.Instance.PlaySound (soundBleed, transform.position);
					}
				}
				StartCoroutine ("WaitForCheckRayCast");
			}
		}
	}
	/// <summary>
	/// Restores layer 9 after the short post-hit delay unless the character has died in the
	/// meantime.
	/// </summary>
	private void Delay ()
	{
		if (!BehaviorState.IsDead) {
			gameObject.layer = 9;
		}
	}
	public virtual void CollisionsOn ()
	{
		PlatformMask = _platformMaskSave;
	}
	public virtual void CollisionsOff ()
	{
		PlatformMask = (LayerMask)0;
	}
	/// <summary>
	/// Ends the damage cooldown three seconds after a hit and restores layer 9 again.
	/// </summary>
	private IEnumerator WaitForCheckRayCast ()
	{
		yield return new WaitForSeconds (3f);
		checkRayCast = false;
		gameObject.layer = 9;
	}
	/// <summary>
	/// Dispatches on the collider's tag: items set Health and status and play effects, projectiles
	/// cost one Health, hold and ice tags offer a carry target, ladder tags choose one climb kind,
	/// and lava or a boss tag kill once (checkBurn).
	/// </summary>
	public void OnTriggerEnter2D (Collider2D collider2D)
	{
		if (collider2D.tag == "Item") {
			itemObject = collider2D.gameObject;
			Color32 initialColor = new Color32 (byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			Color32 flickerColor = new Color32 (174, byte.MaxValue, 127, byte.MaxValue);
			float flickerSpeed = 0.1f;
			if (MushRoomSfx != null) {
				PersistentSingleton<SoundsManager>.Instance.PlaySound (MushRoomSfx, transform.position);
			}
			if (itemObject.GetComponent<Item> () != null) {
				if (itemObject.GetComponent<Item> ().CheckItem == "BlueCandy") {
					EatItem (ItemBlueEat);
					StartCoroutine (Flicker (initialColor, flickerColor, flickerSpeed, 10));
					Health = 3;
					status = 4;
				}
				if (itemObject.GetComponent<Item> ().CheckItem == "PurpleCandy") {
					EatItem (ItemRedEat);
					StartCoroutine (Flicker (initialColor, flickerColor, flickerSpeed, 10));
					Health = 3;
					status = 2;
				}
				// Green items only lift status 0 to 1, so they never lower a higher status.
				if (itemObject.GetComponent<Item> ().CheckItem == "GreenCandy" && status < 1) {
					EatItem (ItemGreenEat);
					StartCoroutine (Flicker (initialColor, flickerColor, flickerSpeed, 10));
					Health = 2;
					status = 1;
					previousStatus = 1;
				}
			}
			// GreenLolipop, FlyingLolipop, ItemCheeseCubeIce and ItemGreenLolipopIce carry their
			// own CheckItem strings. An item with several of these components can apply more than
			// one effect on a single touch.
			if (itemObject.GetComponent<GreenLolipop> () != null) {
				if (itemObject.GetComponent<GreenLolipop> ().CheckItem == "GreenLolipop" && status < 1) {
					EatItem (ItemGreenEat);
					StartCoroutine (Flicker (initialColor, flickerColor, flickerSpeed, 10));
					Health = 2;
					status = 1;
					previousStatus = 1;
				}
				if (itemObject.GetComponent<GreenLolipop> ().CheckItem == "FlyingLolipop") {
					EatItem (ItemTealEat);
					StartCoroutine (Flicker (initialColor, flickerColor, flickerSpeed, 20));
					Health = 3;
					status = 3;
					previousStatus = 3;
				}
				if (itemObject.GetComponent<GreenLolipop> ().CheckItem == "HeartLoli") {
					StartCoroutine (Flicker (initialColor, flickerColor, flickerSpeed, 10));
					PersistentSingleton<GameManager>.Instance.AddLifes (1);
				}
				if (itemObject.GetComponent<GreenLolipop> ().CheckItem == "HotChilli") {
					EatItem (ItemRedEat);
					StartCoroutine (Flicker (initialColor, flickerColor, flickerSpeed, 20));
					Health = 3;
					status = 2;
					previousStatus = 2;
				}
				if (itemObject.GetComponent<GreenLolipop> ().CheckItem == "IceCream") {
					EatItem (ItemBlueEat);
					StartCoroutine (Flicker (initialColor, flickerColor, flickerSpeed, 10));
					Health = 3;
					status = 4;
					previousStatus = 4;
				}
			}
			if (itemObject.GetComponent<FlyingLolipop> () != null) {
				if (itemObject.GetComponent<FlyingLolipop> ().CheckItem == "Cheese") {
					// Cheese turns on the KillAll object, zeroes PlatformMask (which also silences
					// the damage rays) and sets eatCheese for 10 s through WaitForCheese, with a
					// spark and flicker show.
					EatItem (ItemYellowEat);
					KillAll.SetActive (true);
					CollisionsOff ();
					initialColor = new Color (255f, 255f, 255f, 255f);
					flickerColor = new Color (255f, 247f, 0f, 255f);
					flickerSpeed = 0.1f;
					eatCheese = true;
					StartCoroutine ("SPark");
					StartCoroutine (Flicker (initialColor, flickerColor, flickerSpeed, 50));
					StartCoroutine ("WaitForCheese");
				}
			}
			if (itemObject.GetComponent<ItemCheeseCubeIce> () != null) {
				if (itemObject.GetComponent<ItemCheeseCubeIce> ().CheckItem == "Cheese") {
					EatItem (ItemYellowEat);
					KillAll.SetActive (true);
					CollisionsOff ();
					initialColor = new Color (255f, 255f, 255f, 255f);
					flickerColor = new Color (255f, 247f, 0f, 255f);
					flickerSpeed = 0.1f;
					eatCheese = true;
					StartCoroutine ("SPark");
					StartCoroutine (Flicker (initialColor, flickerColor, flickerSpeed, 50));
					StartCoroutine ("WaitForCheese");
				}
			}
			if (itemObject.GetComponent<ItemGreenLolipopIce> () != null) {
				if (itemObject.GetComponent<ItemGreenLolipopIce> ().CheckItem == "GreenLolipop" && status < 1) {
					EatItem (ItemGreenEat);
					StartCoroutine (Flicker (initialColor, flickerColor, flickerSpeed, 10));
					Health = 2;
					status = 1;
					previousStatus = 1;
				}
				if (itemObject.GetComponent<ItemGreenLolipopIce> ().CheckItem == "HeartLoli") {
					StartCoroutine (Flicker (initialColor, flickerColor, flickerSpeed, 10));
					PersistentSingleton<GameManager>.Instance.AddLifes (1);
				}
				if (itemObject.GetComponent<ItemGreenLolipopIce> ().CheckItem == "HotChilli") {
					EatItem (ItemRedEat);
					StartCoroutine (Flicker (initialColor, flickerColor, flickerSpeed, 20));
					Health = 3;
					status = 2;
					previousStatus = 2;
				}
				if (itemObject.GetComponent<ItemGreenLolipopIce> ().CheckItem == "FlyingLolipop") {
					EatItem (ItemTealEat);
					StartCoroutine (Flicker (initialColor, flickerColor, flickerSpeed, 20));
					Health = 3;
					status = 3;
					previousStatus = 3;
				}
				if (itemObject.GetComponent<ItemGreenLolipopIce> ().CheckItem == "IceCream") {
					EatItem (ItemBlueEat);
					StartCoroutine (Flicker (initialColor, flickerColor, flickerSpeed, 20));
					Health = 3;
					status = 4;
					previousStatus = 4;
				}
			}
		}
		if (collider2D.tag == "ProjectileEnemy") {
			Color32 initialColor3 = new Color32 (byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			Color32 flickerColor3 = new Color32 (byte.MaxValue, 61, 16, 139);
			float flickerSpeed3 = 0.1f;
			StartCoroutine (Flicker (initialColor3, flickerColor3, flickerSpeed3, 30));
			// Projectile hits have no cooldown, so each projectile trigger entry costs one Health.
			Health--;
			if (Health <= 0) {
				EnemyKillPlayer ();
			}
		}
		if (collider2D.tag == "IceCube" || collider2D.tag == "Hold") {
			// A new carry candidate is taken only while nothing is carried and only if the
			// collider has a parent. The parent object is what gets carried.
			if (!BehaviorState.HoldBottom && collider2D.transform.parent != null) {
				objectToHold = collider2D.transform.parent.gameObject;
			}
		}
		if (collider2D.tag == "Ladder") {
			GameObject gameObject = collider2D.gameObject;
			// Each ladder kind clears the other four flags, so only the most recently entered
			// ladder kind is active.
			if (gameObject.GetComponent<Ladder> ().Name == "Tree") {
				TreeColliding = true;
				LadderColliding = false;
				PoleColliding = false;
				LadderNetColliding = false;
				TreeTransferColliding = false;
			}
			if (gameObject.GetComponent<Ladder> ().Name == "Ladder") {
				TreeColliding = false;
				LadderColliding = true;
				PoleColliding = false;
				LadderNetColliding = false;
				TreeTransferColliding = false;
			}
			if (gameObject.GetComponent<Ladder> ().Name == "Pole") {
				TreeColliding = false;
				LadderColliding = false;
				PoleColliding = true;
				LadderNetColliding = false;
				TreeTransferColliding = false;
			}
			if (gameObject.GetComponent<Ladder> ().Name == "Tree Transfer") {
				TreeColliding = false;
				LadderColliding = false;
				PoleColliding = false;
				LadderNetColliding = false;
				TreeTransferColliding = true;
				// A transfer vine's force becomes the constant vertical force ClimbLadder adds
				// each tick while on it.
				speedTreeTransfer = gameObject.GetComponent<VineTransfer> ().force;
			}
		}
		// Freezing ignores repeat triggers while already frozen and is blocked during the cheese
		// effect. FrozenMainChar does the rest on the next tick.
		if (collider2D.tag == "IceEnemy" && !BehaviorState.Frozen && !eatCheese) {
			BehaviorState.Frozen = true;
			BehaviorState.JumpUp = false;
			BehaviorState.JumpDown = false;
			BehaviorState.CanShoot = false;
		}
		if (collider2D.tag == "IdlePlayer") {
			gameObjectIdle = collider2D.gameObject;
			idlePlayer = true;
		}
		if (collider2D.tag == "Lava" && !neverDie && !checkBurn) {
			BurnPlayer ();
			checkBurn = true;
		}
		if (collider2D.tag == "BossDie" && !neverDie && !checkBurn) {
			DieBoss ();
			checkBurn = true;
		}
	}
	private IEnumerator WaitForThrow ()
	{
		yield return new WaitForSeconds (0.5f);
		BehaviorState.ThrowBottom = false;
	}
	public GameObject KillRight;
	public GameObject KillLeft;
	/// <summary>
	/// Only status 3 can spin. It turns on both side hit boxes at a small upward offset for 0.6 s,
	/// after which FixedUpdate turns them off unless sliding.
	/// </summary>
	public void Spin ()
	{
		if (status != 3) {
			return;
		}
		BehaviorState.MeleeAttacking = true;
		if (BehaviorState.MeleeAttacking) {
			KillRight.SetActive (true);
			KillLeft.SetActive (true);
			KillRight.GetComponent<BoxCollider2D> ().offset = new Vector2 (0f, 0.1f);
			KillLeft.GetComponent<BoxCollider2D> ().offset = new Vector2 (0f, 0.1f);
		}
		StartCoroutine ("WaitForSpin");
	}
	private IEnumerator WaitForSpin ()
	{
		yield return new WaitForSeconds (0.6f);
		BehaviorState.MeleeAttacking = false;
	}
	/// <summary>
	/// Sets directionSlope from 0.8-unit side rays against LayerMaskCheckSlope: a hit on the right
	/// gives -1, a hit on the left gives +1, and neither keeps the old value. It also refreshes the
	/// front rays that Shotting checks.
	/// </summary>
	private void CHeckDirectionSlope ()
	{
		Vector2 vector = new Vector2 (transform.position.x, transform.position.y - 0.3f);
		RaycastHit2D raycastHit2D = CorgiRayCast (vector, Vector2.right, 0.8f, LayerMaskCheckSlope, true, Color.blue);
		RaycastHit2D raycastHit2D2 = CorgiRayCast (vector, Vector2.left, 0.8f, LayerMaskCheckSlope, true, Color.blue);
		Vector2 vector2 = new Vector2 (transform.position.x, transform.position.y + 0.4f);
		rayCastGroundR = CorgiRayCast (vector2, Vector2.right, 0.6f, LayerMaskCheckShotting, true, Color.black);
		rayCastGroundL = CorgiRayCast (vector2, Vector2.left, 0.6f, LayerMaskCheckShotting, true, Color.black);
		if (raycastHit2D) {
			directionSlope = -1f;
		} else if (raycastHit2D2) {
			directionSlope = 1f;
		}
	}
	/// <summary>
	/// On a usable slope, walking speed becomes SlopeSpeed unless sliding or running fast. While
	/// sliding, the character is pushed by forceSlope along directionSlope and the hit boxes are
	/// placed low.
	/// </summary>
	private void CheckSlope ()
	{
		if ((_controller.State.SlopeAngleUp < _controller.MaximumSlopeAngle && _controller.State.SlopeAngleUp > 0f) || (_controller.State.SlopeAngleDown < _controller.MaximumSlopeAngle && _controller.State.SlopeAngleDown > 0f)) {
			if (!BehaviorState.Sit && !BehaviorState.RunFast) {
				MovementSpeed = SlopeSpeed;
				BehaviorState.ClimpSlope = true;
			} else {
				BehaviorState.ClimpSlope = false;
			}
		} else {
			BehaviorState.ClimpSlope = false;
		}
		if (BehaviorState.Sit) {
			// Example: forceSlope (3, 1) with directionSlope -1 adds 1 upward and 3 to the left on
			// each tick of the slide.
			_controller.AddVerticalForce (forceSlope.y);
			_controller.AddHorizontalForce (directionSlope * forceSlope.x);
			if (directionSlope > 0f) {
				if (transform.localScale.x > 0f) {
					KillRight.SetActive (true);
					KillRight.GetComponent<BoxCollider2D> ().offset = new Vector2 (-0.12f, -0.15f);
				} else if (transform.localScale.x < 0f) {
					KillLeft.SetActive (true);
					KillLeft.GetComponent<BoxCollider2D> ().offset = new Vector2 (0.12f, -0.15f);
				}
			} else if (directionSlope < 0f) {
				if (transform.localScale.x > 0f) {
					KillLeft.SetActive (true);
					KillLeft.GetComponent<BoxCollider2D> ().offset = new Vector2 (0.12f, -0.15f);
				} else if (transform.localScale.x < 0f) {
					KillRight.SetActive (true);
					KillRight.GetComponent<BoxCollider2D> ().offset = new Vector2 (-0.12f, -0.15f);
				}
			}
			// The hit box behind the facing side is always turned on during a slide, in addition
			// to the one chosen by slope direction above.
			if (transform.localScale.x > 0f) {
				KillLeft.SetActive (true);
				KillLeft.GetComponent<BoxCollider2D> ().offset = new Vector2 (0.12f, -0.15f);
			} else if (transform.localScale.x < 0f) {
				KillRight.SetActive (true);
				KillRight.GetComponent<BoxCollider2D> ().offset = new Vector2 (-0.12f, -0.15f);
			}
		}
	}
	/// <summary>
	/// Ends the cheese effect 10 s after eating by turning KillAll off, restoring the saved
	/// PlatformMask and clearing eatCheese.
	/// </summary>
	private IEnumerator WaitForCheese ()
	{
		yield return new WaitForSeconds (10f);
		KillAll.SetActive (false);
		CollisionsOn ();
		eatCheese = false;
	}
	/// <summary>
	/// Maps Health to status after damage: 2 gives 1 and 1 gives 0. Health 3 or 0 leaves status
	/// unchanged.
	/// </summary>
	private void CheckHealth ()
	{
		if (Health == 2) {
			status = 1;
		}
		if (Health == 1) {
			status = 0;
		}
	}
	/// <summary>
	/// Draws the ray in the editor's scene view and returns the physics hit. RaycastHit2D converts
	/// to true when a collider was hit, which is how the callers test these results. The debug flag
	/// is not read.
	/// </summary>
	public static RaycastHit2D CorgiRayCast (Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
	{
		Debug.DrawRay (rayOriginPoint, rayDirection * rayDistance, color);
		return Physics2D.Raycast (rayOriginPoint, rayDirection, rayDistance, mask);
	}
	public void SetRunFast (bool x)
	{
		checkRunFast = x;
	}
	/// <summary>
	/// RunFast turns on when SetRunFast has armed it and horizontal input exceeds 0.2, but never
	/// while crouching or sliding. RunStop and other methods clear it.
	/// </summary>
	public void RunFast ()
	{
		if (Mathf.Abs (_horizontalMove) > 0.2f && checkRunFast && !BehaviorState.Crouching && !BehaviorState.Sit) {
			BehaviorState.RunFast = true;
		}
	}
	/// <summary>
	/// Runs every tick, so a coroutine is started on each tick Stop is set. The first one clears
	/// Stop 0.4 s after the skid began.
	/// </summary>
	private void Stop ()
	{
		if (!BehaviorState.CanMoveFreely) {
			return;
		}
		if (BehaviorState.Stop) {
			StartCoroutine ("WaitForStop");
		}
	}
	private IEnumerator WaitForStop ()
	{
		yield return new WaitForSeconds (0.4f);
		BehaviorState.Stop = false;
	}
	/// <summary>
	/// DieBoss, BurnPlayer, KillPlayer and EnemyKillPlayer share one sequence: layer 0,
	/// LevelManager kill, all controller collisions off, collider off, stored player status reset
	/// to 0, an upward pop, one life taken, the ice cube removed, the death sound played once and
	/// at most one interstitial ad per character.
	/// </summary>
	private void DieBoss ()
	{
		BehaviorState.DieBoss = true;
		BehaviorState.IsDead = false;
		gameObject.layer = 0;
		LevelManager.Instance.KillPlayer ();
		_controller.CollisionsOffAll ();
		BehaviorState.CanMoveFreely = false;
		GetComponent<Collider2D> ().enabled = false;
		PlayerPrefs.SetInt ("StatusPlayer", 0);
		_controller.SetForce (new Vector2 (0f, 12f));
		PersistentSingleton<GameManager>.Instance.AddLifes (-1);
		if (cloneIce != null) {
			Destroy (cloneIce);
		}
		if (PlayerDieSfx != null && !checkAudioDie) {
			checkAudioDie = true;
			PersistentSingleton<SoundsManager>.Instance.PlaySound (PlayerDieSfx, transform.position);
		}
		// The ad is shown and the next one requested only once per character instance (showAds),
		// and never when the NoAds preference equals 1.
		if (!showAds && PlayerPrefs.GetInt ("NoAds") != 1) {
			showAds = true;
			GoogleMobileAdsScript.ShowInterstitial ();
			GoogleMobileAdsScript.RequestInterstitial ();
		}
	
	}
	private void BurnPlayer ()
	{
		BehaviorState.Burn = true;
		BehaviorState.IsDead = false;
		gameObject.layer = 0;
		LevelManager.Instance.KillPlayer ();
		_controller.CollisionsOffAll ();
		BehaviorState.CanMoveFreely = false;
		GetComponent<Collider2D> ().enabled = false;
		PlayerPrefs.SetInt ("StatusPlayer", 0);
		_controller.SetForce (new Vector2 (0f, 12f));
		PersistentSingleton<GameManager>.Instance.AddLifes (-1);
		if (cloneIce != null) {
			Destroy (cloneIce);
		}
		if (PlayerDieSfx != null && !checkAudioDie) {
			checkAudioDie = true;
			PersistentSingleton<SoundsManager>.Instance.PlaySound (PlayerDieSfx, transform.position);
		}
		if (!showAds && PlayerPrefs.GetInt ("NoAds") != 1) {
			showAds = true;
			GoogleMobileAdsScript.ShowInterstitial ();
			GoogleMobileAdsScript.RequestInterstitial ();
		}
	}
	/// <summary>
	/// The falling death also applies when IsDead is false, which includes burning, and it is
	/// skipped entirely on a bonus map.
	/// </summary>
	private void KillPlayer ()
	{
		if (transform.position.y < FallingRanger && !BehaviorState.IsDead && !UIManager.Instance.bonusMap) {
			BehaviorState.IsDead = true;
			gameObject.layer = 0;
			LevelManager.Instance.KillPlayer ();
			_controller.CollisionsOffAll ();
			BehaviorState.CanMoveFreely = false;
			GetComponent<Collider2D> ().enabled = false;
			PlayerPrefs.SetInt ("StatusPlayer", 0);
			_controller.SetForce (new Vector2 (0f, 10f));
			if (cloneIce != null) {
				Destroy (cloneIce);
			}
			PersistentSingleton<GameManager>.Instance.AddLifes (-1);
			if (PlayerDieSfx != null && !checkAudioDie) {
				checkAudioDie = true;
				PersistentSingleton<SoundsManager>.Instance.PlaySound (PlayerDieSfx, transform.position);
			}
			if (!showAds && PlayerPrefs.GetInt ("NoAds") != 1) {
				showAds = true;
				GoogleMobileAdsScript.ShowInterstitial ();
				GoogleMobileAdsScript.RequestInterstitial ();
			}
		}
	}
	/// <summary>
	/// On a bonus map a lethal hit does not kill. It shows the timeout UI, stops the character and
	/// the map timer, and resets the stored status.
	/// </summary>
	public void EnemyKillPlayer ()
	{
		if (UIManager.Instance.bonusMap) {
			UIManager.Instance.SetActiveUITimeOut (true);
			PlayerPrefs.SetInt ("StatusPlayer", 0);
			BehaviorState.CanMoveFreely = false;
			_controller.SetHorizontalForce (0f);
			_controller.SetVerticalForce (0f);
			UIManager.Instance.activeTime = false;
			if (!showAds && PlayerPrefs.GetInt ("NoAds") != 1) {
				showAds = true;
				GoogleMobileAdsScript.ShowInterstitial ();
				GoogleMobileAdsScript.RequestInterstitial ();
			}
		} else {
			BehaviorState.IsDead = true;
			gameObject.layer = 0;
			LevelManager.Instance.KillPlayer ();
			_controller.CollisionsOffAll ();
			BehaviorState.CanMoveFreely = false;
			PlayerPrefs.SetInt ("StatusPlayer", 0);
			GetComponent<Collider2D> ().enabled = false;
			_controller.SetForce (new Vector2 (0f, 10f));
			if (cloneIce != null) {
				Destroy (cloneIce);
			}
			PersistentSingleton<GameManager>.Instance.AddLifes (-1);
			if (PlayerDieSfx != null && !checkAudioDie) {
				checkAudioDie = true;
				PersistentSingleton<SoundsManager>.Instance.PlaySound (PlayerDieSfx, transform.position);
			}
			if (!showAds && PlayerPrefs.GetInt ("NoAds") != 1) {
				showAds = true;
				GoogleMobileAdsScript.ShowInterstitial ();
				GoogleMobileAdsScript.RequestInterstitial ();
			}
		}
	}
	public void CalculatorCoin (int i)
	{
		numberCoin += i;
	}
	public void SetHoldPlayer (bool x)
	{
		holdPlayer = x;
	}
	/// <summary>
	/// With CheeseSpark set and status above 0, one large spark is attached once, and small sparks
	/// then spawn at body height rather than 0.4 lower. Each iteration spawns two small sparks 0.15
	/// s apart. Example: numberSpark 50 gives 100 sparks over 15 s unless burning stops it.
	/// </summary>
	private IEnumerator SPark ()
	{
		if (CheeseSpark != null && status > 0 && !checkBurn) {
			Big ();
			offset = 0f;
		} else {
			offset = -0.4f;
		}
		if (SmallSpark != null && !checkBurn) {
			int i = 0;
			while (i < numberSpark) {
				if (BehaviorState.Burn) {
					break;
				}
				Small ();
				yield return new WaitForSeconds (0.15f);
				Small ();
				yield return new WaitForSeconds (0.15f);
				i++;
			}
		}
	}
	/// <summary>
	/// Spawns an unparented spark at the offset chosen by SPark and removes it after 0.75 s.
	/// Nothing is spawned once checkBurn is set.
	/// </summary>
	private void Small ()
	{
		if (checkBurn) {
			return;
		}
		Vector3 position = new Vector3 (transform.position.x, transform.position.y + offset, transform.position.z);
		GameObject gameObject = Instantiate (SmallSpark, position, Quaternion.identity) as GameObject;
		if (gameObject != null) {
			Destroy (gameObject, 0.75f);
		}
	}
	private void Small2 ()
	{
		Vector3 position = transform.position;
		GameObject gameObject = Instantiate (SmallSpark, position, Quaternion.identity) as GameObject;
		Vector3 position2 = new Vector3 (transform.position.x, transform.position.y - 0.46f, transform.position.z);
		gameObject.transform.SetParent (transform);
		gameObject.transform.position = position2;
		if (gameObject != null) {
			Destroy (gameObject, 7f);
		}
	}
	/// <summary>
	/// The large spark is parented to the character 0.45 below its origin, so it follows movement,
	/// and it is removed after 7 s.
	/// </summary>
	private void Big ()
	{
		if (checkBurn) {
			return;
		}
		Vector3 position = transform.position;
		GameObject gameObject = Instantiate (CheeseSpark, position, Quaternion.identity) as GameObject;
		Vector3 position2 = new Vector3 (transform.position.x, transform.position.y - 0.45f, transform.position.z);
		gameObject.transform.SetParent (transform);
		gameObject.transform.position = position2;
		if (gameObject != null) {
			Destroy (gameObject, 7f);
		}
	}
	private RaycastHit2D rayRightLadder1;
	private RaycastHit2D rayRightLadder2;
	private RaycastHit2D rayLeftLadder1;
	private RaycastHit2D rayLeftLadder2;
	private RaycastHit2D rayLeftLadder3;
	private RaycastHit2D rayRightLadder3;
	/// <summary>
	/// Probes 0.35 to each side at two heights, adding a third at 0.75 up when status is above 0
	/// and not crouching or frozen. Any hit sets the net flag and the state's LadderColliding. A
	/// miss clears only the net flag and leaves LadderColliding for ClimbLadder to clear.
	/// </summary>
	private void CheckRayCastLadder ()
	{
		Vector2 rayOriginPoint = new Vector2 (transform.position.x, transform.position.y - 0.25f);
		Vector2 rayOriginPoint2 = new Vector2 (transform.position.x, transform.position.y + 0.25f);
		Vector2 rayOriginPoint3 = new Vector2 (transform.position.x, transform.position.y + 0.75f);
		rayRightLadder1 = CorgiRayCast (rayOriginPoint, Vector2.right, 0.35f, LayerMask, true, Color.gray);
		rayLeftLadder1 = CorgiRayCast (rayOriginPoint, Vector2.left, 0.35f, LayerMask, true, Color.gray);
		rayRightLadder2 = CorgiRayCast (rayOriginPoint2, Vector2.right, 0.35f, LayerMask, true, Color.gray);
		rayLeftLadder2 = CorgiRayCast (rayOriginPoint2, Vector2.left, 0.35f, LayerMask, true, Color.gray);
		if (status > 0 && !BehaviorState.Crouching && !BehaviorState.Frozen) {
			rayRightLadder3 = CorgiRayCast (rayOriginPoint3, Vector2.right, 0.35f, LayerMask, true, Color.gray);
			rayLeftLadder3 = CorgiRayCast (rayOriginPoint3, Vector2.left, 0.35f, LayerMask, true, Color.gray);
			if (rayRightLadder1 || rayRightLadder2 || rayLeftLadder1 || rayLeftLadder2 || rayLeftLadder3 || rayRightLadder3) {
				BehaviorState.LadderColliding = true;
				LadderNetColliding = true;
			} else {
				LadderNetColliding = false;
			}
		} else if (rayRightLadder1 || rayRightLadder2 || rayLeftLadder1 || rayLeftLadder2) {
			BehaviorState.LadderColliding = true;
			LadderNetColliding = true;
		} else {
			LadderNetColliding = false;
		}
	}
	private bool Smooth;
	public void SetSmoothMovement (bool x)
	{
		Smooth = x;
	}
	private bool checkIce;
	private GameObject cloneIce;
	/// <summary>
	/// While frozen, all motion, jumping and shooting are blocked every tick and upward speed is
	/// cut so the character drops. The ice cube and its countdown start only once per freeze,
	/// guarded by checkIce.
	/// </summary>
	private void FrozenMainChar ()
	{
		if (BehaviorState.Frozen) {
			BehaviorState.Running = false;
			BehaviorState.RunFast = false;
			BehaviorState.CanJump = false;
			BehaviorState.LadderClimbing = false;
			JumpEnabled = false;
			BehaviorState.CanShoot = false;
			BehaviorState.CanMoveFreely = false;
			_controller.SetHorizontalForce (0f);
			if (_controller.State.IsGrounded) {
				_controller.SetVerticalForce (0f);
			} else if (_controller.Speed.y > 0f) {
				_controller.SetVerticalForce (0f);
			}
			if (!checkIce) {
				Invoke ("Ice", 0f);
				checkIce = true;
				StartCoroutine ("WaitForFrozen");
			}
		}
	}
	/// <summary>
	/// Counts TimeFrozen down a second at a time, so jump presses that shorten it end the loop
	/// earlier. It then restores control and plays the cube's break animation before removing it
	/// after 0.7 s.
	/// </summary>
	private IEnumerator WaitForFrozen ()
	{
		TimeFrozen = 5f;
		while (TimeFrozen > 0f) {
			yield return new WaitForSeconds (1f);
			TimeFrozen -= 1f;
		}
		BehaviorState.Frozen = false;
		BehaviorState.Idle = true;
		BehaviorState.CanMoveFreely = true;
		BehaviorState.CanShoot = true;
		JumpEnabled = true;
		if (cloneIce != null) {
			cloneIce.transform.SetParent (null);
			cloneIce.GetComponentInChildren<tk2dSpriteAnimator> ().Play ("SmallCubeDie");
			Destroy (cloneIce, 0.7f);
		}
		checkIce = false;
		yield return null;
	}
	[Header("Frozen")]
	public GameObject CubeSmall;
	public GameObject CubeBig;
	private Vector3 vector;
	/// <summary>
	/// The cube is parented to the character so it follows a fall. Status 0 shifts it 0.054 along
	/// the facing direction.
	/// </summary>
	public void Ice ()
	{
		Vector3 position = transform.position;
		cloneIce = (Instantiate (CubeSmall, position, Quaternion.identity) as GameObject);
		if (status > 0) {
			vector = new Vector3 (transform.position.x, transform.position.y + 0.007f, transform.position.z);
		} else {
			vector = new Vector3 (transform.position.x + 0.054f * transform.localScale.x, transform.position.y + 0.007f, transform.position.z);
		}
		cloneIce.transform.SetParent (transform);
		cloneIce.transform.position = vector;
	}
	private bool checkIdlePlayer;
	/// <summary>
	/// On an IdlePlayer trigger the character holds its position and feeds negated horizontal input
	/// to the RollingWood on the trigger's parent, so pressing right drives the wood left. It still
	/// flips and shows the running animation.
	/// </summary>
	public void IdlePlayer ()
	{
		if (idlePlayer) {
			BehaviorState.RunFast = false;
			checkIdlePlayer = true;
			_controller.SetHorizontalForce (0f);
			if (gameObjectIdle != null) {
				gameObjectIdle.transform.parent.GetComponent<RollingWood> ().SetHorizontalMove (-_horizontalMove);
			}
			if (Mathf.Abs (_horizontalMove) > 0.1f) {
				if (_horizontalMove * transform.localScale.x < 0f) {
					Flip ();
				}
				BehaviorState.Running = true;
			}
		}
		// Runs once after idlePlayer is cleared (JumpStart clears it) and restores free movement.
		if (!idlePlayer && checkIdlePlayer) {
			checkIdlePlayer = false;
			BehaviorState.CanMoveFreely = true;
		}
	}
	[Header("EatItem")]
	public GameObject ItemBlueEat;
	public GameObject ItemGreenEat;
	public GameObject ItemYellowEat;
	public GameObject ItemTealEat;
	public GameObject ItemRedEat;
	/// <summary>
	/// Attaches the eat effect to the character and removes it after 0.85 s. The yellow effect at
	/// status 0 sits 0.4 lower.
	/// </summary>
	private void EatItem (GameObject item)
	{
		if (item == ItemYellowEat && status == 0) {
			Vector2 position = new Vector2 (transform.position.x, transform.position.y - 0.4f);
			GameObject gameObject = Instantiate (item, position, Quaternion.identity) as GameObject;
			gameObject.transform.SetParent (transform);
			if (gameObject != null) {
				Destroy (gameObject, 0.85f);
			}
		} else {
			Vector2 position2 = new Vector2 (transform.position.x, transform.position.y);
			GameObject gameObject2 = Instantiate (item, position2, Quaternion.identity) as GameObject;
			gameObject2.transform.SetParent (transform);
			if (gameObject2 != null) {
				Destroy (gameObject2, 0.85f);
			}
		}
	}
	private bool neverDie;
	/// <summary>
	/// When true, CheckCollision damage and lava or boss triggers are ignored. Projectiles and
	/// falling below FallingRanger still apply.
	/// </summary>
	public void SetNeverDie (bool x)
	{
		neverDie = x;
	}
	public void SetGravity (bool x)
	{
		setGravityPlayer = x;
	}
}
