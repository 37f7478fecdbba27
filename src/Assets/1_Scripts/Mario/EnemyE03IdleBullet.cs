/*
 * Drives one enemy through a set of flags held in an Enemy1State object, with Heath deciding the
 * stage it is in: it starts floating with gravity off, each stomp lowers Heath, and it goes from
 * floating (3) to walking (2) to a sleeping shell (1). From the shell it can be kicked into a
 * spin, carried and thrown, or frozen by ice, and several hazards kill it. Update runs the same
 * steps each frame: throw follow-up, fall-out check, wall raycasts, Idle, IdleBullet, Check, Die
 * and DieBurn. It then sets layer, gravity and parent from the flags. OnTriggerEnter2D and named
 * coroutines only flip flags or Heath, and Check and Die act on them in later frames. Movement
 * goes through aiSimpeWalk and _controller, and hits are read from the stompable component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Most private bools named check… are one-shot guards: each lets a coroutine, spawn or score
/// happen once until something clears it again.
/// </summary>
public class EnemyE03IdleBullet : MonoBehaviour {
	public ControllerEnemy _controller;
	public AISimpleWalk aiSimpeWalk;
	public StompableE03Bullet stompable;
	[Header("0 : die 1 : sleep 2 : idle 3 : idleBullet")]
	public int Heath;
	public float Speed;  
	public float SpeedRun;  
	public float SpeedSpin = 3 ;
	/// <summary>
	/// Sign of the sideways move in the death jump. It is set by the wall raycasts (wall on the
	/// left gives 1, on the right gives -1), by the side of an enemy hit, and by the player's
	/// facing when thrown.
	/// </summary>
	float direction;
	public int PointsToAdd = 50;
	GameObject cloneIce;
	bool checkIce;
	public GameObject CubeIce;
	bool checkSpinFrozen;
	bool checkFlyFrozen;
	public GameObject Hold;
	public GameObject ground;
	Transform player;
	[Header("State")]
	public bool idle;
	public bool die1;
	public bool fly;
	public bool sleep;
	public bool fullWakeUp;
	public bool bullet;
	public bool runReady;
	public bool runFast;
	public bool spin;
	public bool wakeUp;
	public bool idleBullet;
	/// <summary>
	/// Stomp debounce: Check clears it on a counted stomp and WaitForHeath sets it again 0.5 s
	/// later, so one long contact costs at most one Heath point per half second.
	/// </summary>
	bool check = true;
	public bool checkSleep;
	bool touch;
	public int n;
	bool checkParent;
	float directionSpin;
	bool checkaddtest;
	float directionEThrow;
	bool throwDie;
	bool playClip;
	public float speedIdleBullet;
	bool checkWakeUp;
	bool checkFullWakeUp;
	bool checkDie;
	bool check3;
	public AudioClip EnemyStomp;
	bool playClip2;
	GameObject cloneIceRun;
	bool checkFrozenRun;
	/// <summary>
	/// With the default mask of 0 the wall raycasts match no layer, so direction only changes from
	/// them once a mask is set in the inspector.
	/// </summary>
	public LayerMask LayerMask = 0;
	public GameObject CubeIceRun;
	public float HightDie;
	public Vector3 EndValueDie;
	public GameObject textPoint;
	/// <summary>
	/// The running death jump tween; Die keeps it so that a new jump starts only when none is
	/// playing.
	/// </summary>
	Sequence myAnim0;

	RaycastHit2D rayCheckRight1;
	RaycastHit2D rayCheckLeft1;
	RaycastHit2D rayCheckRight2;
	RaycastHit2D rayCheckLeft2;
	public float RayLength;
	public GameObject Hiteffect;
	GameObject gameObj;
	bool checkSpin;
	public Vector2 ThrowForce;
	float ThrowForceX;
	public bool hold;
	bool checkHoldDown;
	public bool FrozenHold;
	public bool holding;
	public float ThrowForceUp;
	bool HoldUp;
	bool checkBurn;
	public GameObject FireBurn;
	public Enemy1State EnemyState { get; protected set; }

    // Use this for initialization
    void Start () {
	// Layer 12 is used while the enemy is active; Update moves it to 10 while asleep or frozen,
	// and Die and DieBurn move it to 0.
	gameObject.layer = 12;
	gameObject.tag = "Enemy";
	GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
	// Without a player the method returns before EnemyState and player are assigned.
	if (playerObj == null) {
		Debug.LogError ("Couldn't find an object with tag 'Player'");
		return;
	}

	player = playerObj.transform;
	EnemyState = new Enemy1State();
	EnemyState.Initialize();
	// The starting stage is floating with gravity off; from the next Check on, the stage comes
	// from Heath.
	EnemyState.IdleBullet = true;
	TurnOffGravity ();
    }
	
	// Update is called once per frame
	void Update ()
	{
		// Second half of a forward throw. checkaddtest is set in the hold branch below, and the
		// sideways speed is applied only once the upward force has lifted the body off the ground.
		// Example: player facing 1 and ThrowForce.x 5 give ThrowForceX 5; a shell that faced -1
		// before pickup gets SetSpeedRun(5), and one that faced 1 gets -5.
		if (checkaddtest && !_controller.State.IsGrounded) {	
			checkaddtest = false;
			if (directionEThrow < 0) {
				Debug.Log ("?????");
				aiSimpeWalk.SetSpeedRun (ThrowForceX);
			} else {
				Debug.Log ("ssssssss");
				aiSimpeWalk.SetSpeedRun (-ThrowForceX);
			}
		}
		// Anything that falls below y = -10 is removed outright, with no score.
		if (this.transform.position.y < -10) {
			Object.Destroy (gameObject);
		}
		// The order matters: the raycasts set direction before Die reads it, and Check runs after
		// Idle and IdleBullet, so a change of stage shows up in movement one frame later.
		RaycastCheckDirection ();
		Idle ();
		IdleBullet ();
		Check ();
		Die ();
		DieBurn ();
		// Copies the flags into public fields so the current stage can be seen in the inspector.
		idle = EnemyState.Idle;
		die1 = EnemyState.Die1;
		fly = EnemyState.Fly;
		sleep = EnemyState.Sleep;
		fullWakeUp = EnemyState.FullWakeUp;
		spin = EnemyState.Spin;
		wakeUp = EnemyState.WakeUp;
		idleBullet = EnemyState.IdleBullet;

		// A sleeping or frozen body either rests in place or is being carried. With no parent and
		// not held, gravity is turned off and the ground object is enabled so it stays put. Its
		// facing is recorded for the next throw.
		if (EnemyState.Sleep|| EnemyState.Frozen)
		{	
			aiSimpeWalk.AvoidFalling = false;
			gameObject.layer = 10;


			if(!checkParent && !holding){
				TurnOffGravity ();
				ground.SetActive (true);
			}
			// A parent is taken to mean it is being carried: the ground object is turned off and
			// stomping is disabled until it is set down.
			if (gameObject.transform.parent != null) {
				ground.SetActive (false);
				checkParent = true;
				stompable.setTeen (false);
			} else {
				directionEThrow = this.transform.localScale.x;
				checkParent = false;	
			}
		}
		else {
			// Active stages restore layer 12 and stomping. Dead or waking bodies keep whatever
			// layer and stomp setting they already have.
			if (!EnemyState.Die1 && !EnemyState.Die2 && !EnemyState.WakeUp && !EnemyState.DieBurn) {
				gameObject.layer = 12;
				stompable.setTeen (true);
			}

			// Any parent is dropped and gravity comes back, except while floating, which keeps it
			// off.
			gameObject.transform.SetParent (null);
			if(!EnemyState.IdleBullet){
				TurnOnGravity ();
			}
			ground.SetActive (false);
		}
		
		// hold is set through SetHold and used up in a single frame. It unparents the body, takes
		// the throw direction from the player's scale, and lifts it with ThrowForce.y, or with
		// ThrowForceUp when SetHoldUp was true. Only a forward throw arms the sideways push at the
		// top of Update.
		if (hold) {
			gameObject.transform.SetParent (null);	
			holding = true;
			FrozenHold = true;
			ThrowForceX = player.transform.localScale.x * ThrowForce.x;
			direction = player.transform.localScale.x;
			TurnOnGravity ();
			if (!HoldUp) {
				checkaddtest = true;
				_controller.SetVerticalForce (ThrowForce.y);
			} else {
				_controller.SetVerticalForce (ThrowForceUp);
			}
			hold = false;
			checkHoldDown = true;
		}
		// Waits for the thrown body to land. A shell turns into a spin with a kinematic body. A
		// frozen one dies and marks throwDie so that its ice cube shatters instead of just
		// vanishing.
		if (checkHoldDown) {
			if (EnemyState.Sleep && _controller.State.IsGrounded) {
				holding = false;
				FrozenHold = false;
				GetComponent<Rigidbody2D> ().isKinematic = true;
				checkHoldDown = false;
				checkaddtest = false;
				EnemyState.Sleep = false;
				EnemyState.Spin = true;
			}
			if (EnemyState.Frozen && _controller.State.IsGrounded) {
				holding = false;
				FrozenHold = false;
				EnemyState.Frozen = false;
				EnemyState.Die1 = true;
				throwDie = true;
			}
		}
		// Once the body is no longer frozen, the ice cube goes. After a throw death it is
		// unparented, plays its shatter animation and is destroyed after 0.7 s; after a thaw it is
		// removed at once.
		if (!EnemyState.Frozen && cloneIce != null) {
			if (throwDie) {
				cloneIce.transform.SetParent (null);
				cloneIce.GetComponentInChildren<tk2dSpriteAnimator> ().Play ("SmallCubeDie");
				if (!playClip) {
					playClip = false;
					Object.Destroy (cloneIce, 0.7f);
				}
			} else {
				Object.Destroy (cloneIce);
			}
		}
		// Automatic flipping by the walker is allowed only when none of these flags is set, which
		// in practice means while walking.
		if (EnemyState.Die1 || EnemyState.Die2 || EnemyState.Spin || EnemyState.Frozen || EnemyState.Sleep ||EnemyState.WakeUp || EnemyState.DieBurn || EnemyState.IdleBullet) {
			aiSimpeWalk.SetCheckFlipEnemy (false);
		} else {	
			aiSimpeWalk.SetCheckFlipEnemy (true);
		}
	}
	/// <summary>
	/// Walking stage. If a stomp hit is reported while walking, it drops straight to a still shell.
	/// Otherwise it re-applies gravity, walk speed and stompability every frame and clears any
	/// wake-up or spin leftovers.
	/// </summary>
	void Idle ()
	{
		if (EnemyState.Die1 || EnemyState.Die2 || EnemyState.DieBurn) {
			return;
		}
		if (EnemyState.Idle && !EnemyState.Frozen) {	

			if(!stompable.hit){	
				Hold.SetActive (false);
				TurnOnGravity ();
				stompable.setTeen (true);
				aiSimpeWalk.SetVerticalSpeed (0);
				aiSimpeWalk.SetSpeedRun (Speed); 
				EnemyState.FullWakeUp = false;
				EnemyState.WakeUp = false;
				EnemyState.Spin = false;
			}else{
				EnemyState.Idle = false;
				EnemyState.Sleep = true;	
				aiSimpeWalk.SetSpeedRun (0);
			}	
		}	
	}
	/// <summary>
	/// Floating stage: it is re-applied every frame, moving at a constant speedIdleBullet with
	/// gravity off, with no edge avoidance and no player range check.
	/// </summary>
	void IdleBullet ()
	{
		if (EnemyState.Die1 || EnemyState.Die2 || EnemyState.DieBurn) {
			return;
		}
		if (EnemyState.IdleBullet && !EnemyState.Frozen) {	

			aiSimpeWalk.AvoidFalling = false;
			aiSimpeWalk.CheckRangerPlayer = false;
			aiSimpeWalk.SetSpeedRun (speedIdleBullet); 
			TurnOffGravity ();
		}	
	}

	/// <summary>
	/// Central move between stages. A counted stomp lowers Heath, and the Heath blocks below act on
	/// it in the same call. Example: floating at 3, one stomp gives 2 and the enemy walks; the next
	/// stomp, at least 0.5 s later, gives 1.
	/// </summary>
	void Check (){
		if (stompable.hit && check && Heath > 1) {
			Heath = Heath - 1;
			check = false;
			StartCoroutine ("WaitForHeath");
			if (EnemyStomp != null) {
				PersistentSingleton<SoundsManager>.Instance.PlaySound(EnemyStomp, transform.position);
			}
		}
		// Dead bodies still count stomps above but make no further changes of stage.
		if (EnemyState.Die1 || EnemyState.Die2) {
			return;
		}
		// While frozen, none of the Heath stages apply, so thawing (WaitForFrozen) sets Heath
		// itself.
		if (Heath == 3 && !EnemyState.Frozen) {
			EnemyState.IdleBullet = true;
			EnemyState.Idle = false;
			EnemyState.Sleep = false;
			EnemyState.Die1 = false;
			EnemyState.Spin = false;
		}
		// checkSleep is set only here, so the Heath 1 block below runs once, after coming down
		// from the walking stage.
		if (Heath == 2 && !EnemyState.Frozen) {
			EnemyState.IdleBullet = false;
			EnemyState.Idle = true;
			EnemyState.Sleep = false;
			EnemyState.Die1 = false;
			checkSleep = true;
			EnemyState.Spin = false;
			EnemyState.FullWakeUp = false;
			EnemyState.WakeUp = false;
		}
		if (Heath == 1 && checkSleep && !EnemyState.Frozen) {
			EnemyState.IdleBullet = false;
			EnemyState.Idle = false;
			EnemyState.Sleep = true;
			EnemyState.Die1 = false;
			checkSleep = false;
			EnemyState.Spin = false;
			StartCoroutine ("WaitForDelay");
			checkSpin = false;
		}
		// A shell pins Heath at 1 and leaves the floating and walking stages. A kick (hitSleep)
		// starts the spin; otherwise the Hold object is shown and the wake-up timer starts once,
		// guarded by check3.
		if (EnemyState.Sleep) {
			gameObject.layer = 10;
			EnemyState.IdleBullet = false;
			EnemyState.Idle = false;
			Heath = 1;

			if (stompable.hitSleep) {
				EnemyState.Sleep = false;
				EnemyState.Spin = true;
			} else {
				Hold.SetActive (true);
				if (!check3 ) {   
					check3 = true;
					StartCoroutine ("StartWakeUp");
				}
			}
		}
		// Stomping a spinning shell (hitSpin) stops it back into a shell. Otherwise it spins at
		// SpeedSpin and returns early, so the wake-up and freeze blocks are skipped that frame.
		if (EnemyState.Spin) {
			if (stompable.hitSpin) {
				EnemyState.Spin = false;
				EnemyState.Sleep = true;
				aiSimpeWalk.SetVerticalSpeed (0);
				aiSimpeWalk.SetSpeedRun (0);
			} else {
				gameObject.transform.SetParent (null);
				Hold.SetActive (false);
				checkSleep = false;
				Heath = 1;
				EnemyState.Die1 = false;
				EnemyState.IdleBullet = false;
				EnemyState.Idle = false;
				EnemyState.Sleep = false;
				EnemyState.FullWakeUp = false;
				EnemyState.WakeUp = false;
				// Turns the spin to match the player's facing saved by SetHold. Example:
				// directionSpin -1 while the walker moves right gives one Flip, and zeroing
				// directionSpin stops it flipping back next frame.
				if (directionSpin < 0) {
					if (aiSimpeWalk._direction.x > 0) {
						directionSpin = 0;
						aiSimpeWalk.Flip ();
					}
				} else if (directionSpin > 0) {
					if (aiSimpeWalk._direction.x < 0) {
						directionSpin = 0;
						aiSimpeWalk.Flip ();
					}	
				}
				aiSimpeWalk.SetSpeedRun (SpeedSpin);
				aiSimpeWalk.AvoidFalling = false;
				return;
			}
		}
		// Waking up: a spin or a stomp overrides it. Otherwise the one-second StartWakeUpFull is
		// started once, guarded by checkWakeUp.
		if (EnemyState.WakeUp) {
			if (EnemyState.Spin) {
				EnemyState.WakeUp = false;
				return;
			} else if (stompable.hit) {
				EnemyState.Spin = true;
				EnemyState.WakeUp = false;
			} else if (!checkWakeUp) {
				checkWakeUp = true;
				EnemyState.FullWakeUp = false;
				StartCoroutine ("StartWakeUpFull");
			}
		}
		// Fully awake but not yet walking: a stomp sends it back to a shell. Otherwise
		// WaitForFullWakeUp is started once.
		if (EnemyState.FullWakeUp) {


			if (stompable.hit) {
				EnemyState.Sleep = true;
				return;
			} else if (!checkFullWakeUp) {
				checkFullWakeUp = true;
				EnemyState.WakeUp = false;
				StartCoroutine ("WaitForFullWakeUp");
			}
		}


		// On its first frozen frame it stops all motion, spawns the ice cube and starts the 6 s
		// thaw; checkIce keeps that from repeating. checkFlyFrozen is set when ice hits a floating
		// enemy and zeroes its motion once more.
		if (EnemyState.Frozen) {	
			stompable.setTeen (false);
			EnemyState.Idle = false;
			EnemyState.IdleBullet = false;
			if (!checkIce) {
				aiSimpeWalk.SetSpeedRun (0);
				_controller.SetVerticalForce (0);
				aiSimpeWalk.SetVerticalSpeed (0);
				Invoke ("Ice", 0);
				checkIce = true;
				StartCoroutine ("WaitForFrozen");
			}
			if (checkFlyFrozen) {
				checkFlyFrozen = false;
				_controller.SetVerticalForce (0);
				aiSimpeWalk.SetSpeedRun (0);
				aiSimpeWalk.SetVerticalSpeed (0);
			}
		}
		// A spinning shell hit by ice keeps sliding at SpeedSpin inside a moving ice block. It
		// dies when it touches a wall on either side, and the block plays its shatter animation
		// and is destroyed after 0.7 s.
		if (EnemyState.FrozenRun && !EnemyState.Die1) {
			stompable.setTeen (false);
			EnemyState.Idle = false;
			EnemyState.Spin = false;
			if (!checkFrozenRun) {
				aiSimpeWalk.SetVerticalSpeed (0);
				aiSimpeWalk.SetSpeedRun (SpeedSpin);
				_controller.SetVerticalForce (0);
				Invoke ("IceRun", 0);
				checkFrozenRun = true;
			}
			if(_controller.State.IsCollidingRight ||  _controller.State.IsCollidingLeft ){
				EnemyState.FrozenRun = false;
				EnemyState.Die1 = true;
				if (cloneIceRun != null) {
					cloneIceRun.transform.SetParent (null);
					if (cloneIceRun != null) {
						cloneIceRun.transform.SetParent (null);
						cloneIceRun.GetComponentInChildren<tk2dSpriteAnimator> ().Play ("SmallCubeDie");
						if (!playClip2) {
							playClip2 = true;
							Object.Destroy (cloneIceRun, 0.7f);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Spawns the sliding ice block as a child, 0.4 up and 0.072 forward by facing, and gives its
	/// MovingPlatforms a speed of -SpeedSpin times the facing. Example: facing 1 with SpeedSpin 3
	/// gives (-3, 0).
	/// </summary>
	public void IceRun ()
	{

		Vector3 pos = transform.position;

		cloneIceRun = Instantiate (CubeIceRun, pos, Quaternion.identity) as GameObject;
		Vector3 taa = new Vector3 (transform.position.x + 0.072f * transform.localScale.x, transform.position.y + 0.4f, transform.position.z);
		cloneIceRun.transform.SetParent (this.transform);
		cloneIceRun.transform.position = taa;
		Vector2 para = new Vector2 (-SpeedSpin * transform.localScale.x, 0f);
		cloneIceRun.GetComponent<MovingPlatforms> ().SetSpeed (para);
	}
	/// <summary>
	/// Spawns the still ice cube 0.4 above the body and parents it so that it follows while
	/// carried.
	/// </summary>
	public void Ice ( ){
			
			Vector3 pos = transform.position;

			cloneIce = Instantiate (CubeIce, pos, Quaternion.identity) as GameObject;
			Vector3 tam = new Vector3(transform.position.x, transform.position.y + 0.4f, transform.position.z);
			cloneIce.transform.SetParent (this.transform);
			cloneIce.transform.position = tam;
	}
	/// <summary>
	/// Thaws after 6 s straight into walking with Heath 2 and restores the Enemy tag. checkIce is
	/// cleared so a later ice hit can freeze it again.
	/// </summary>
	IEnumerator WaitForFrozen()
	{			
		yield return new WaitForSeconds(6);
		tag = "Enemy";
		EnemyState.Frozen = false;
		EnemyState.IdleBullet = false;
		Heath = 2;
		EnemyState.Idle = true;
		checkIce = false;
	}
	/// <summary>
	/// Death. Score and floating text happen once, guarded by checkDie; the value is set on the
	/// textPoint prefab before it is cloned, so the clone shows it. Every frame it also untags the
	/// body, so the trigger checks that need the Enemy tag stop reacting, and turns off controller
	/// collisions.
	/// </summary>
	void Die (){
		if (EnemyState.Die1) {
			if (!checkDie) {
				checkDie = true;
				// update the score
				PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);
				textPoint.GetComponent<MoveText>().SetText(PointsToAdd);
				Vector3 poss = new Vector3(transform.position.x,transform.position.y + 0.8f,transform.position.z);
				GameObject cloneText = Instantiate (textPoint, poss, Quaternion.identity) as GameObject;
			}
			gameObject.layer = 0;
			gameObject.tag = "Untagged";
			aiSimpeWalk.AvoidFalling = false;
			stompable.setTeen (false);
			EnemyState.IdleBullet = false;
			EnemyState.Idle = false;
			EnemyState.Sleep = false;
			EnemyState.Spin = false;
			EnemyState.FullWakeUp = false;
			EnemyState.WakeUp = false;
			_controller.CollisionsOff();
			// The jump target is worked out from the current position. Example: at (10, 3) with
			// direction -1 and EndValueDie (2, -5) the target is (8, -2), reached in one DOJump
			// arc of height HightDie over 2 s.
			Vector3 end = new Vector3(transform.position.x + (direction * (EndValueDie.x)),transform.position.y+ EndValueDie.y,0);
			if ((myAnim0 == null) || ( ! myAnim0.IsPlaying())){
				myAnim0 = transform.DOJump (end, HightDie, 1, 2f);
			}
			// Started again on every frame while dead; the first one to finish destroys the object
			// 2 s after death.
			StartCoroutine ("WaitForDie");
		}
	}

	IEnumerator WaitForDie()
	{			
		yield return new WaitForSeconds(2);
		Object.Destroy (gameObject);
	}
	/// <summary>
	/// Casts left and right from two heights, 0.15 and 0.55 above the pivot. The right-hand check
	/// runs last, so when walls are on both sides direction ends up -1.
	/// </summary>
	void RaycastCheckDirection(){
		Vector2 rayOriginRight1 = new Vector2 (transform.position.x,transform.position.y + 0.15f);
		Vector2 rayOriginRight2 = new Vector2 (transform.position.x,transform.position.y + 0.55f);
		rayCheckRight1 = CorgiRayCast (rayOriginRight1, Vector2.right, RayLength, LayerMask, true, Color.yellow);
		rayCheckLeft1 = CorgiRayCast (rayOriginRight1, Vector2.left, RayLength, LayerMask, true, Color.yellow);
		rayCheckRight2 = CorgiRayCast (rayOriginRight2, Vector2.right, RayLength, LayerMask, true, Color.yellow);
		rayCheckLeft2 = CorgiRayCast (rayOriginRight2, Vector2.left, RayLength, LayerMask, true, Color.yellow);
		if (rayCheckLeft1 || rayCheckLeft2) {
			direction = 1;
		}
		if (rayCheckRight1 || rayCheckRight2) {
			direction = -1;
		}
	}
	/// <summary>
	/// Draws the ray in the scene view, then returns Physics2D.Raycast limited to the given
	/// distance and layer mask.
	/// </summary>
	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask,bool debug,Color color)
	{
		Debug.DrawRay(rayOriginPoint,rayDirection*rayDistance,color);
		return Physics2D.Raycast (rayOriginPoint, rayDirection, rayDistance,mask);
	}
	/// <summary>
	/// Short-lived hit effect 0.2 above the body, removed after 0.5 s.
	/// </summary>
	void HitDie (){
		Vector2 pos = new Vector2 (transform.position.x, transform.position.y + 0.2f) ;

 
		GameObject clone = Instantiate (Hiteffect, pos, Quaternion.identity) as GameObject;
		if (clone != null) {

			Destroy (clone, 0.5f);
		}
	}
	/// <summary>
	/// Shell timer: checks for a kick every 0.1 s for up to 8 s. timeWait is still above zero after
	/// the loop only when the loop broke on a kick, so that case spins and the other wakes up.
	/// </summary>
	IEnumerator StartWakeUp()
	{	
		float timeWait = 8;

		while (timeWait > 0) {

			if (stompable.hitSleep) {
				EnemyState.Sleep = false;
				EnemyState.Spin = true;
				check3 = false;
				break;
			}
			yield return new WaitForSeconds (0.1f);
			timeWait -= 0.1f;
		}
			
		if (timeWait > 0) {
			EnemyState.Spin = true;
			EnemyState.Sleep = false;
			check3 = false;
		} else {
			EnemyState.Sleep = false;
			check3 = false;
			// Clearing checkWakeUp lets Check start StartWakeUpFull for this new wake-up.
			checkWakeUp = false;
			EnemyState.WakeUp = true;
		}

		yield return null;
	}
	/// <summary>
	/// After 1 s of waking, a stomp returns it to a shell; otherwise it moves to fully awake and
	/// re-arms the guard for WaitForFullWakeUp.
	/// </summary>
	IEnumerator StartWakeUpFull()
	{	
		yield return new WaitForSeconds (1f);
		if (stompable.hit) {
			EnemyState.Sleep = true;
		} else {
			EnemyState.WakeUp = false;
			checkFullWakeUp = false;
			EnemyState.FullWakeUp = true;
		}
	}
	/// <summary>
	/// After 1 more second it goes back to walking with Heath 2, unless a stomp sends it back to a
	/// shell.
	/// </summary>
	IEnumerator WaitForFullWakeUp()
	{	yield return new WaitForSeconds (1f);
		if (stompable.hit) {
			EnemyState.FullWakeUp = false;
			EnemyState.Sleep = true;
		} else {
			EnemyState.FullWakeUp = false;
			EnemyState.Idle = true;
			Heath = 2;
		}
	}
	/// <summary>
	/// Re-arms stomp counting 0.5 s after the last counted stomp.
	/// </summary>
	IEnumerator WaitForHeath()
	{	yield return new WaitForSeconds (0.5f);
		check = true;
	}
	/// <summary>
	/// Another enemy touching this one: for each enemy script type checked below, if that enemy is
	/// in a state that hurts (moving fast or spinning for some types, only frozen while thrown for
	/// others), this one dies with a hit effect and takes its death direction from the hit side.
	/// Any other side contact just turns it around.
	/// </summary>
	public void OnTriggerEnter2D (Collider2D collider2D)
	{
		if (collider2D.tag == "Enemy") {
			gameObj = collider2D.gameObject;
			if (gameObj.GetComponent<Enemy1> () != null) {
				if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy") {
					if (gameObj.GetComponent<Enemy1> () .EnemyState.RunFast || gameObj.GetComponent<Enemy1> () .EnemyState.RunReady || gameObj.GetComponent<Enemy1> ().EnemyState.Spin || (gameObj.GetComponent<Enemy1> ().EnemyState.Frozen && gameObj.GetComponent<Enemy1> ().FrozenHold)) {
						EnemyState.Die1 = true;
						HitDie ();
						if (stompable.hitLeft) {
							direction = 1;
							Debug.Log ("left");
						}
						if (stompable.hitRight) {
							direction = -1;
						}
					} else if (stompable.hitLeft || stompable.hitRight) {
						aiSimpeWalk.Flip ();
					}
				} 
			}
			if (gameObj.GetComponent<EnemyE03IdleBullet> () != null) {
				if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy") {
					if (gameObj.GetComponent<EnemyE03IdleBullet> ().EnemyState.RunFast || gameObj.GetComponent<EnemyE03IdleBullet> ().EnemyState.RunReady || gameObj.GetComponent<EnemyE03IdleBullet> ().EnemyState.Spin || (gameObj.GetComponent<EnemyE03IdleBullet> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE03IdleBullet> ().FrozenHold)) {
						EnemyState.Die1 = true;
						HitDie ();
						if (stompable.hitLeft) {
							direction = 1;
							Debug.Log ("left");
						}
						if (stompable.hitRight) {
							direction = -1;
						}
					} else if (stompable.hitLeft || stompable.hitRight) {
						aiSimpeWalk.Flip ();
					}
				}	
			}
			if (gameObj.GetComponent<EnemyE00> () != null) {
				if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy") {
					if (gameObj.GetComponent<EnemyE00> ().EnemyState.RunFast || gameObj.GetComponent<EnemyE00> ().EnemyState.RunReady || (gameObj.GetComponent<EnemyE00> ().EnemyState.Frozen && ( gameObj.GetComponent<EnemyE00> (). FrozenHold))) {
						EnemyState.Die1 = true;
						HitDie ();
						if (stompable.hitLeft) {
							direction = 1;
							Debug.Log ("left");
						}
						if (stompable.hitRight) {
							direction = -1;
						}
					} else if (stompable.hitLeft || stompable.hitRight) {
						aiSimpeWalk.Flip ();
					}
				}
			}
			if (gameObj.GetComponent<EnemyE01> () != null) {
				if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy") {
					if (gameObj.GetComponent<EnemyE01> ().EnemyState.Spin || (gameObj.GetComponent<EnemyE01> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE01> ().FrozenHold)) {
						EnemyState.Die1 = true;
						HitDie ();
						if (stompable.hitLeft) {
							direction = 1;
							Debug.Log ("left");
						}
						if (stompable.hitRight) {
							direction = -1;
						}
					} else if (stompable.hitLeft || stompable.hitRight) {
						aiSimpeWalk.Flip ();
					}
				}
			}
			if (gameObj.GetComponent<EnemyE01IdleBullet> () != null) {
				if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy") {
					if (gameObj.GetComponent<EnemyE01IdleBullet> ().EnemyState.Spin || (gameObj.GetComponent<EnemyE01IdleBullet> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE01IdleBullet> ().FrozenHold)) {
						EnemyState.Die1 = true;
						HitDie ();
						if (stompable.hitLeft) {
							direction = 1;
							Debug.Log ("left");
						}
						if (stompable.hitRight) {
							direction = -1;
						}
					} else if (stompable.hitLeft || stompable.hitRight) {
						aiSimpeWalk.Flip ();
					}
				}
			}
			if (gameObj.GetComponent<EnemyE16> () != null) {
				if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy") {
					if (gameObj.GetComponent<EnemyE16> ().EnemyState.Spin ||  (gameObj.GetComponent<EnemyE16> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE16> ().FrozenHold)) {
						EnemyState.Die1 = true;
						HitDie ();
						if (stompable.hitLeft) {
							direction = 1;
						}
						if (stompable.hitRight) {
							direction = -1;
						}
					} else if (stompable.hitLeft || stompable.hitRight) {
						aiSimpeWalk.Flip ();
					}
				}
			}
			if (gameObj.GetComponent<EnemyE16IdleBullet> () != null) {
				if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy") {
					if (gameObj.GetComponent<EnemyE16IdleBullet> ().EnemyState.Spin ||  (gameObj.GetComponent<EnemyE16IdleBullet> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE16IdleBullet> ().FrozenHold)) {
						EnemyState.Die1 = true;
						HitDie ();
						if (stompable.hitLeft) {
							direction = 1;
						}
						if (stompable.hitRight) {
							direction = -1;
						}
					} else if (stompable.hitLeft || stompable.hitRight) {
						aiSimpeWalk.Flip ();
					}
				}
			}
			if (gameObj.GetComponent<EnemyE02> () != null) {
				if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy") {
					if (gameObj.GetComponent<EnemyE02> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE02> ().FrozenHold) {
						EnemyState.Die1 = true;
						HitDie ();
						if (stompable.hitLeft) {
							direction = 1;
						}
						if (stompable.hitRight) {
							direction = -1;
						}
					} else if (stompable.hitLeft || stompable.hitRight) {
						aiSimpeWalk.Flip ();
					}
				}
			}
			if (gameObj.GetComponent<EnemyE02IdleBullet> () != null) {
				if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy") {
					if (gameObj.GetComponent<EnemyE02IdleBullet> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE02IdleBullet> ().FrozenHold) {
						EnemyState.Die1 = true;
						HitDie ();
						if (stompable.hitLeft) {
							direction = 1;
						}
						if (stompable.hitRight) {
							direction = -1;
						}
					} else if (stompable.hitLeft || stompable.hitRight) {
						aiSimpeWalk.Flip ();
					}
				}
			}
			if (gameObj.GetComponent<EnemyE04> () != null) {
				if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy") {
					if (gameObj.GetComponent<EnemyE04> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE04> ().FrozenHold) {
						EnemyState.Die1 = true;
						HitDie ();
						if (stompable.hitLeft) {
							direction = 1;
						}
						if (stompable.hitRight) {
							direction = -1;
						}
					} else if (stompable.hitLeft || stompable.hitRight) {
						aiSimpeWalk.Flip ();
					}
				}
			}
			if (gameObj.GetComponent<EnemyE07> () != null) {
				if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy") {
					if (gameObj.GetComponent<EnemyE07> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE07> ().FrozenHold) {
						EnemyState.Die1 = true;
						HitDie ();
						if (stompable.hitLeft) {
							direction = 1;
						}
						if (stompable.hitRight) {
							direction = -1;
						}
					} else if (stompable.hitLeft || stompable.hitRight) {
						aiSimpeWalk.Flip ();
					}
				}
			}
			if (gameObj.GetComponent<EnemyE07B> () != null) {
				if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy") {
					if (gameObj.GetComponent<EnemyE07B> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE07B> ().FrozenHold) {
						EnemyState.Die1 = true;
						HitDie ();
						if (stompable.hitLeft) {
							direction = 1;
						}
						if (stompable.hitRight) {
							direction = -1;
						}
					} else if (stompable.hitLeft || stompable.hitRight) {
						aiSimpeWalk.Flip ();
					}
				}
			}
			if (gameObj.GetComponent<EnemyE10> () != null) {
				if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy") {
					if (gameObj.GetComponent<EnemyE10> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE10> ().FrozenHold) {
						EnemyState.Die1 = true;
						HitDie ();
						if (stompable.hitLeft) {
							direction = 1;
						}
						if (stompable.hitRight) {
							direction = -1;
						}
					} else if (stompable.hitLeft || stompable.hitRight) {
						aiSimpeWalk.Flip ();
					}
				}
			}
			if (gameObj.GetComponent<EnemyE11> () != null) {
				if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy") {
					if (gameObj.GetComponent<EnemyE11> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE11> ().FrozenHold) {
						EnemyState.Die1 = true;
						HitDie ();
						if (stompable.hitLeft) {
							direction = 1;
						}
						if (stompable.hitRight) {
							direction = -1;
						}
					} else if (stompable.hitLeft || stompable.hitRight) {
						aiSimpeWalk.Flip ();
					}
				}
			}
			if (gameObj.GetComponent<EnemyE12> () != null) {
				if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy") {
					if (gameObj.GetComponent<EnemyE12> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE12> ().FrozenHold) {
						EnemyState.Die1 = true;
						HitDie ();
						if (stompable.hitLeft) {
							direction = 1;
						}
						if (stompable.hitRight) {
							direction = -1;
						}
					} else if (stompable.hitLeft || stompable.hitRight) {
						aiSimpeWalk.Flip ();
					}
				}
			}
			if (gameObj.GetComponent<EnemyE13> () != null) {
				if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy") {
					if (gameObj.GetComponent<EnemyE13> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE13> ().FrozenHold) {
						EnemyState.Die1 = true;
						HitDie ();
						if (stompable.hitLeft) {
							direction = 1;
						}
						if (stompable.hitRight) {
							direction = -1;
						}
					} else if (stompable.hitLeft || stompable.hitRight) {
						aiSimpeWalk.Flip ();
					}
				}
			}
			if (gameObj.GetComponent<EnemyE14> () != null) {
				if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy") {
					if (gameObj.GetComponent<EnemyE14> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE14> ().FrozenHold) {
						EnemyState.Die1 = true;
						HitDie ();
						if (stompable.hitLeft) {
							direction = 1;
						}
						if (stompable.hitRight) {
							direction = -1;
						}
					} else if (stompable.hitLeft || stompable.hitRight) {
						aiSimpeWalk.Flip ();
					}
				}
			}
			if (gameObj.GetComponent<EnemyE15> () != null) {
				if (collider2D.tag == "Enemy") {
					if (gameObj.GetComponent<EnemyE15> ().EnemyState.Frozen && gameObj.GetComponent<EnemyE15> ().FrozenHold) {
						EnemyState.Die1 = true;
						HitDie ();

						if (stompable.hitLeft) {
							direction = 1;
						}
						if (stompable.hitRight) {
							direction = -1;
						}
					} else if (stompable.hitLeft || stompable.hitRight) {
						aiSimpeWalk.Flip ();
					}
				}
			}
		}
		// Stops a fast-moving body. Because the KillAll branch below also matches BrickUp, the
		// same contact also marks it dead.
		if (collider2D.tag == "BrickUp" && gameObject.tag == "Enemy") {
			if (EnemyState.RunFast || EnemyState.RunReady) {
				EnemyState.RunFast = false;
				EnemyState.RunReady = false;
				EnemyState.Idle = true;
			}
		}
		// A Fire projectile kills. Ice freezes it unless it is already a shell or frozen: a
		// floating enemy also gets its motion zeroed once, and a spinning one turns into the
		// sliding ice block instead.
		if (collider2D.tag == "ProjectileMain" && gameObject.tag == "Enemy") {
			if (collider2D.gameObject.GetComponent<ProjectileB> ().NameProjectile == "Fire") {
				EnemyState.Die1 = true;
				HitDie ();
			}
			if (collider2D.gameObject.GetComponent<ProjectileB> ().NameProjectile == "Ice" && !EnemyState.Sleep && !EnemyState.Frozen && !EnemyState.FrozenRun) {	
				if (EnemyState.IdleBullet) {
					checkFlyFrozen = true;
					EnemyState.IdleBullet = false;
				}
				if (!EnemyState.Spin) {
					EnemyState.Frozen = true;
				} else {
					EnemyState.FrozenRun = true;
					EnemyState.Spin = false;
				}	
			}
		}
		if (collider2D.tag == "Kill" && gameObject.tag == "Enemy") {
			EnemyState.Die1 = true;
			HitDie ();
		}
		if (collider2D.tag == "KillAll" || collider2D.tag == "BrickUp") {
			if (gameObject.tag == "Enemy") {
				EnemyState.Die1 = true;
				HitDie ();
			}
		}
		// These kills skip the hit effect but still go through the Die jump.
		if (collider2D.tag == "Thung" && gameObject.tag == "Enemy") {
			EnemyState.Die1 = true;
		}
		if (collider2D.tag == "Boom" && gameObject.tag == "Enemy") {
			EnemyState.Die1 = true;
		}
		// Removes the object at once, with no score or animation.
		if (collider2D.tag == "Disable" && gameObject.tag == "Enemy") {
			Destroy (gameObject);
		}
		// Lava burns it whatever its tag; DieBurn handles the rest.
		if (collider2D.tag == "Lava") {
			EnemyState.DieBurn = true;
		}
	}
	/// <summary>
	/// Sets checkSpin 0.8 s after the enemy becomes a shell.
	/// </summary>
	IEnumerator WaitForDelay()
		{			
			yield return new WaitForSeconds(0.8f);
			checkSpin = true;	
		}
	/// <summary>
	/// Zeroes gravity on both the rigidbody and the controller and makes the body kinematic, so it
	/// holds its height.
	/// </summary>
	void TurnOffGravity() {
		GetComponent<Rigidbody2D> ().gravityScale = 0;
		_controller.Gravity = 0;
		GetComponent<Rigidbody2D> ().isKinematic = true;
	}
	/// <summary>
	/// Brings back gravity on both the rigidbody and the controller; isKinematic is left as it is.
	/// </summary>
	void TurnOnGravity() {
		GetComponent<Rigidbody2D> ().gravityScale = 1;
		_controller.Gravity = -15;
	}
	/// <summary>
	/// Called by the code that carries the shell. It arms the throw for the next Update and saves
	/// the player's facing so a later spin can be turned to match.
	/// </summary>
	public void SetHold (bool bom)
	{
		hold = bom;
		directionSpin = player.transform.localScale.x;
	}
	/// <summary>
	/// Chooses the throw force: true uses ThrowForceUp, false uses ThrowForce.y followed by the
	/// sideways push.
	/// </summary>
	public void SetHoldUp (bool x)
	{
		HoldUp = x;
	}
	/// <summary>
	/// Burning death: untagged and on layer 0 every frame. The fire effect is spawned once as a
	/// child, and the whole object is destroyed 0.5 s later, fire effect included.
	/// </summary>
	void DieBurn ()
	{
		if (EnemyState.DieBurn) {
			tag = "Untagged";
			gameObject.layer = 0;
			if (!checkBurn) {
				checkBurn = true;
				Vector3 pos = new Vector3 (transform.position.x, transform.position.y, transform.position.z);
				GameObject clone = Instantiate (FireBurn, pos, Quaternion.identity) as GameObject;
				clone.transform.SetParent (this.transform);
				Destroy (gameObject, 0.5f);
			}
		}
	}
}
