/*
 * Drives one enemy each frame from the boolean flags in an EnemyE02State, turning them into speeds
 * and gravity on an AISimpleWalk and a ControllerEnemy. Update runs the direction raycasts, then
 * Die, Check, Fly, IdleBullet and Frozen, each reading and setting flags, then handles being
 * frozen, thrown, burning or dying. Check turns Heath into a state: 2 means hopping, 1 means
 * gliding straight with gravity off, and 0 means dying. Trigger contacts with projectiles, tagged
 * hazards and other enemies in attacking or thrown states set Die, Frozen or DieBurn. While frozen
 * it carries an ice cube and can be thrown through SetHold and SetHoldUp; landing after a throw
 * kills it.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
public class EnemyE02IdleBullet : MonoBehaviour
{
	public AISimpleWalk aiSimpeWalk;
	public ControllerEnemy _controller;
	GameObject cloneIce;
	bool checkIce;
	public GameObject CubeIce;
	public float Speed;
	bool checkFlyFrozen;
	public int Heath;
	public Vector2 SpeedJump;
	public int n;
	Transform player;
	public bool idle;
	public bool	fly;
	public bool	sleep;
	public bool	frozen;
	public bool	die;
	bool checkParent;
	public GameObject ground;
	float directionEThrow;
	bool playClip;
	bool throwDie;
	public float HightDie;
	public Vector3 EndValueDie;
	void Start(){
		// Layer 12 is the layer Update restores while the enemy is alive and not frozen; freezing
		// moves it to 10 and death to 0.
		gameObject.layer = 12;
		gameObject.tag = "Enemy";
		GameObject tempPlayer = GameObject.FindGameObjectWithTag("Player");
		if (tempPlayer == null){
			Debug.LogError ("Couldn't find an object with tag 'Player'");
			return;
		}
		player = tempPlayer.transform;
		// The state object is created only after the Player lookup succeeds, so a scene with no
		// Player-tagged object leaves EnemyState unset for every later method.
		EnemyState = new EnemyE02State();
		EnemyState.Initialize ();
	}
	/// <summary>
	/// Holds the death jump tween, so that Die, which runs every frame while dying, starts only one
	/// jump at a time.
	/// </summary>
	DG.Tweening.Sequence myAnim0;
	private float direction;
	bool checkPlay;
	bool checkDie;
	public GameObject textPoint;
	public EnemyE02State EnemyState	{ get; protected set; }
	void Update(){
		// Set by a throw that is not upward. On the first frame the controller reports the enemy
		// airborne, it sets the horizontal speed once. Example: ThrowForceX = 1 × 5 = 5 for a
		// player facing right; a recorded directionEThrow of -1 gives speed 5, and 1 gives -5.
		if(checkaddtest){
			if(!_controller.State.IsGrounded){
				checkaddtest = false;
				if(directionEThrow<0){
					aiSimpeWalk.SetSpeedRun(ThrowForceX);
				}else{
					aiSimpeWalk.SetSpeedRun(-ThrowForceX);
				}
			}
		}
		// Falling below y = -10 removes the enemy outright, with no points or effects.
		if(transform.position.y < -10){
			Destroy(gameObject);
		}
		// Die runs before Check, so a Die flag that Check sets from Heath 0 is acted on in the
		// next frame.
		RaycastCheckDirection ();
		Die ();
		Check ();
		Fly ();
		IdleBullet();
		Frozen();
		// Copies the flags into public fields after this frame's handlers have changed them; these
		// copies are only written here.
		idle = EnemyState.Idle;
		fly = EnemyState.Fly;
		sleep = EnemyState.Sleep;
		frozen = EnemyState.Frozen;
		die = EnemyState.Die;
		// While frozen the enemy sits on layer 10 with gravity off, and the ground object is on
		// unless it is held or has been parented. Once a parent appears, ground is switched off
		// and checkParent stays set, so gravity is no longer cut here. The facing is recorded only
		// while unparented, for a later throw.
		if(EnemyState.Frozen){
			aiSimpeWalk.AvoidFalling = false;
			gameObject.layer = 10;
			if(!checkParent && !holding){
				TurnOffGravity();
				ground.SetActive (true);
			}
			if(gameObject.transform.parent != null){
				ground.SetActive (false);
				checkParent = true;
			}else{
				directionEThrow = transform.localScale.x;
			}
		}else{
			// Layer 12 is restored only if no dying or waking state has claimed another layer;
			// gravity stays off while gliding, and any parent from the frozen phase is dropped.
			if(!EnemyState.Die && !EnemyState.WakeUp && !EnemyState.DieBurn){
				gameObject.layer = 12;
			}
			if(!EnemyState.IdleBullet){
				TurnOnGravity();
			}
			gameObject.transform.SetParent (null);
			ground.SetActive (false);
		}
		// Runs once per SetHold(true): the enemy is detached, marked as held and thrown.
		// ThrowForceX takes the player's facing times ThrowForce.x. HoldUp picks a straight upward
		// throw with ThrowForceUp; otherwise ThrowForce.y is applied and the horizontal speed is
		// added once airborne. checkHoldDown then watches for landing.
		if(hold){
			gameObject.transform.SetParent (null);
			holding = true;
			FrozenHold = true;
			ThrowForceX = player.transform.localScale.x * ThrowForce.x;
			direction = player.transform.localScale.x;
			TurnOnGravity();
			if(!HoldUp){
				checkaddtest = true;
				_controller.SetVerticalForce(ThrowForce.y);
			}else{
				_controller.SetVerticalForce(ThrowForceUp);
			}
			hold = false;
			checkHoldDown = true;
		}
		if(checkHoldDown){
			// Landing after a throw ends the frozen state as a death; throwDie makes the ice cube
			// play its break animation rather than vanish.
			if(_controller.State.IsGrounded){
				holding = false;
				FrozenHold = false;
				EnemyState.Die = true;
				EnemyState.Frozen = false;
				throwDie = true;
			}
		}
		// Once not frozen, the ice cube is either left to break on its own for 0.7 s after a
		// thrown death, or removed at once after a thaw.
		if(!EnemyState.Frozen){
			if(cloneIce != null){
				if(throwDie){
					cloneIce.transform.SetParent (null);
					cloneIce.GetComponentInChildren<tk2dSpriteAnimator>().Play("SmallCubeDie");
					if(!playClip){
						playClip = false;
						Destroy(cloneIce,0.7f);
					}
				}else{
					Destroy (cloneIce);
				}
			}
		}
		if(EnemyState.DieBurn){
			gameObject.tag = "Untagged";
			gameObject.layer = 0;
			// checkBurn latches so the fire effect spawns and the 0.5 s destruction is scheduled
			// only once, although DieBurn stays set every frame.
			if(!checkBurn){
				checkBurn = true;
				Vector3 encesPositionFire = new Vector3(transform.position.x,transform.position.y,transform.position.z);
				GameObject fire = Instantiate (FireBurn, encesPositionFire, Quaternion.identity) as GameObject;
				fire.transform.SetParent (transform);
				Destroy (gameObject, 0.5f);
			}
		}
		// Turning to face a new way is allowed only in the plain moving states; any of these flags
		// freezes the current facing.
		if(EnemyState.Die || EnemyState.Frozen || EnemyState.Sleep 
			|| EnemyState.WakeUp || EnemyState.DieBurn || EnemyState.IdleBullet){
			aiSimpeWalk.SetCheckFlipEnemy(false);
		}else{
			aiSimpeWalk.SetCheckFlipEnemy(true);
		}
	}

	void IdleBullet()
	{
		if(EnemyState.Die || EnemyState.DieBurn){
			return;
		}
		// Gliding keeps the enemy level: gravity off, constant horizontal Speed, and vertical
		// speed and force zeroed each frame so nothing builds up.
		if(EnemyState.IdleBullet && !EnemyState.Frozen)
		{
			TurnOffGravity();
			aiSimpeWalk.SetSpeedRun(Speed);
			aiSimpeWalk.SetVerticalSpeed(0);
			_controller.SetVerticalForce(0f);
		}
	}

	void Frozen()
	{
		if(EnemyState.Die || EnemyState.DieBurn){
			return;
		}
		// Freezing clears the movement flags every frame, so Check or a collision cannot restart
		// flying or gliding until the thaw.
		if(EnemyState.Frozen && !EnemyState.Die)
		{
			EnemyState.Idle = false;
			EnemyState.Fly = false;
			EnemyState.IdleBullet = false;
			TurnOffGravity();
			// checkIce limits this to the first frozen frame: motion stops, the cube is made, and
			// the single 6 s thaw timer starts.
			if (checkIce == false){
				aiSimpeWalk.SetSpeedRun(0f);
				_controller.SetVerticalForce(0f);
				aiSimpeWalk.SetVerticalSpeed(0f);
				Invoke("Ice",0);
				checkIce = true;
				StartCoroutine("WaitForFrozen");
			}
			// Set when ice hits a flying enemy; motion is zeroed once more, so hop speed applied
			// earlier in the frame is cancelled.
			if(checkFlyFrozen){
				checkFlyFrozen = false;
				aiSimpeWalk.SetSpeedRun(0f);
				_controller.SetVerticalForce(0f);
				aiSimpeWalk.SetVerticalSpeed(0f);
			}
		}
	}

	public void Ice()
	{
		Vector3 encesPosition2 = transform.position;
		cloneIce = Instantiate (CubeIce, encesPosition2, Quaternion.identity) as GameObject;
		// The cube is parented first, then moved slightly toward the facing and up. Example: enemy
		// at (2, 1) with scale.x -1 puts it at (1.96, 1.4).
		Vector3 encesPosition = new Vector3(transform.position.x + transform.localScale.x * 0.04f,transform.position.y+0.4f,transform.position.z);
		cloneIce.transform.SetParent (transform);
		cloneIce.transform.position = encesPosition;
	}

	IEnumerator WaitForFrozen()
	{
		// The thaw returns the enemy to Idle and resets checkIce and checkFlyFrozen, so a later
		// ice hit makes a new cube.
		yield return new WaitForSeconds(6f);
		EnemyState.Frozen = false;
		gameObject.tag = "Enemy";
		EnemyState.Idle = true;
		DestroyObject (cloneIce);
		checkIce = false;
		checkFlyFrozen = false;
	}

	void Die()
	{
		if(EnemyState.Die)
		{
			gameObject.layer = 0;
			// checkDie makes the points award and the floating score text happen once, on the
			// first dying frame.
			if(!checkDie){
				checkDie = true;
				PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd); 
				textPoint.GetComponent<MoveText> ().SetText (PointsToAdd);
				Vector3 encesPositionEff = new Vector3(transform.position.x,transform.position.y+0.8f,transform.position.z);
				GameObject round = Instantiate (textPoint, encesPositionEff, Quaternion.identity) as GameObject;
			}
			gameObject.tag = "Untagged";
			aiSimpeWalk.AvoidFalling = false;
			if(EnemyStomp != null && !checkPlay)
			{
				checkPlay = true;
				PersistentSingleton<SoundsManager>.Instance.PlaySound (EnemyStomp, transform.position);
			}
			EnemyState.Fly = false;
			EnemyState.Idle = false;
			_controller.CollisionsOff();
			// The landing point is mirrored by facing. Example: position (2, 1), scale.x -1,
			// EndValueDie (3, -5) gives (-1, -4), reached over 2 s with peak height HightDie.
			Vector3 jumpTo = new Vector3(transform.position.x + transform.localScale.x*(EndValueDie.x), transform.position.y + EndValueDie.y, 0);
			if ((myAnim0 == null || !myAnim0.IsPlaying()))
			{
				myAnim0 = transform.DOJump (jumpTo, HightDie, 1, 2.0f, false);
			}
			// Started again on every dying frame; the earliest of these coroutines finishes first,
			// so the object goes 2 s after death begins.
			StartCoroutine("WaitForDie");
		}
	}
	IEnumerator WaitForDie()
	{
		yield return new WaitForSeconds(2f);
		Destroy (gameObject);
	}
	void RaycastCheckDirection ()
	{
		// Two heights, 0.15 and 0.55 above the pivot, are cast both ways with LayerMask. A hit on
		// the left gives direction 1 and a hit on the right gives -1; the right check runs last,
		// so it wins when both sides hit.
		Vector2 encesPosition = new Vector2(transform.position.x,transform.position.y + 0.15f);
		Vector2 encesPosition0 = new Vector2(transform.position.x,transform.position.y + 0.55f);
		rayCheckRight1 = CorgiRayCast(encesPosition, Vector2.right, RayLength, LayerMask, true, Color.yellow);
		rayCheckLeft1 = CorgiRayCast(encesPosition, Vector2.left, RayLength, LayerMask, true, Color.yellow);
		rayCheckRight2 = CorgiRayCast(encesPosition0, Vector2.right, RayLength, LayerMask, true, Color.yellow);
		rayCheckLeft2 = CorgiRayCast(encesPosition0, Vector2.left, RayLength, LayerMask, true, Color.yellow);
		if(rayCheckLeft1 || rayCheckLeft2)
		{
			direction = 1;
		}
		if(rayCheckRight1 || rayCheckRight2)
		{
			direction = -1;
		}
	}
	RaycastHit2D rayCheckRight1;
	RaycastHit2D rayCheckLeft1;
	RaycastHit2D rayCheckRight2;
	RaycastHit2D rayCheckLeft2;
	public LayerMask PlatformMask = new LayerMask ();

	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask,
		bool debug, Color color)
	{
		Debug.DrawRay(rayOriginPoint, rayDirection*rayDistance, color);
		// The debug ray is drawn on every call. The returned RaycastHit2D counts as true in a
		// condition only when something was hit.
		return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);    
	}
	public float RayLength;
	public GameObject Hiteffect;
	void HitDie ()
	{
		// The pop effect spawns 0.2 above the pivot and is removed after 0.5 s.
		Vector2 posDie = new Vector2(transform.position.x,transform.position.y+0.2f);
		// Lam hieu ung pop len
		GameObject eff = Instantiate (Hiteffect, posDie , Quaternion.identity)as GameObject;
		if(eff != null){
			Destroy (eff, 0.5f);
		}
	}

	public AudioClip EnemyStomp;
	public int PointsToAdd = 50;
	public LayerMask LayerMask = new LayerMask ();
	GameObject gameObj;
	bool check = true;
	IEnumerator WaitForHeath()
	{
		yield return new WaitForSeconds(1f);
		check = true;
	}

	void Check(){
		if(EnemyState.Die){
			return;
		}
		// Heath is checked every frame. Values 2 and 1 are ignored while frozen, while 0 forces
		// death even then. Heath 2 clears Idle but leaves IdleBullet untouched.
		if(Heath == 2 && !EnemyState.Frozen){
			EnemyState.Fly = true;
			EnemyState.Idle = false;
		}
		if(Heath == 1 && !EnemyState.Frozen){
			EnemyState.Fly = false;
			EnemyState.IdleBullet = true;
		}
		if(Heath == 0){
			EnemyState.Die = true;
			EnemyState.Fly = false;
			EnemyState.Idle = false;
			EnemyState.Sleep = false;
		}
	}

	IEnumerator StartWakeUp(){
		// These three coroutines form one wake sequence: Sleep, then WakeUp after 3 s, FullWakeUp
		// 1 s later, then Idle with Heath 1, which Check turns into gliding.
		yield return new WaitForSeconds(3f);
		EnemyState.Sleep = false;
		EnemyState.WakeUp = true;
	}
	IEnumerator StartWakeUpFull(){
		yield return new WaitForSeconds(1f);
		EnemyState.WakeUp = false;
		EnemyState.FullWakeUp = true;
	}
	IEnumerator WaitForFullWakeUp(){
		yield return new WaitForSeconds(1f);
		EnemyState.FullWakeUp = false;
		EnemyState.Idle = true;
		Heath = 1;
	}
	// Bat nhay
	void Fly(){
		if(EnemyState.Die){
			return;
		}
		// While hopping, fall avoidance and the movement range limit are switched off, and
		// SpeedJump is reapplied every frame.
		if(EnemyState.Fly){
			aiSimpeWalk.AvoidFalling = false;
			aiSimpeWalk.checkRangerMove = false;
			aiSimpeWalk.SetSpeedRun(SpeedJump.x);
			aiSimpeWalk.SetVerticalSpeed(SpeedJump.y);
		}
	}

	public void OnTriggerEnter2D(Collider2D collider2D){
		// Another enemy kills this one only while this one is still tagged Enemy, and only if the
		// other is in a state listed for its type: running, spinning, or frozen and thrown
		// (FrozenHold).
		if(collider2D.tag == "Enemy")
		{
			gameObj = collider2D.gameObject;
			if(gameObj.GetComponent<Enemy1>() != null){
				if(collider2D.tag == "Enemy" && gameObject.tag == "Enemy" && (gameObj.GetComponent<Enemy1>().EnemyState.RunFast || gameObj.GetComponent<Enemy1>().EnemyState.RunReady 
					|| gameObj.GetComponent<Enemy1>().EnemyState.Spin || (gameObj.GetComponent<Enemy1>().EnemyState.Frozen && gameObj.GetComponent<Enemy1>().FrozenHold))){
					EnemyState.Die = true;
					HitDie ();
				}
			}
			if(gameObj.GetComponent<EnemyE03IdleBullet>() != null){
				if(collider2D.tag == "Enemy" && gameObject.tag == "Enemy" && (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunFast 
					|| gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunReady || gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Spin || 
					(gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE03IdleBullet>().FrozenHold)))
				{
					EnemyState.Die = true;
					HitDie ();
				}
			}
			if(gameObj.GetComponent<EnemyE00>() != null){
				if(collider2D.tag == "Enemy" && gameObject.tag == "Enemy" && (gameObj.GetComponent<EnemyE00>().EnemyState.RunFast || 
					gameObj.GetComponent<EnemyE00>().EnemyState.RunReady || (gameObj.GetComponent<EnemyE00>().EnemyState.Frozen && gameObj.GetComponent<EnemyE00>().FrozenHold)))
				{
					EnemyState.Die = true;
					HitDie ();
				}
			}
			if(gameObj.GetComponent<EnemyE01>() != null){
				if(collider2D.tag == "Enemy" && gameObject.tag == "Enemy" && (gameObj.GetComponent<EnemyE01>().EnemyState.Spin || (gameObj.GetComponent<EnemyE01>().EnemyState.Frozen && gameObj.GetComponent<EnemyE01>().FrozenHold))){
					EnemyState.Die = true;
					HitDie ();
				}
			}
			if(gameObj.GetComponent<EnemyE01IdleBullet>() != null){
				if(collider2D.tag == "Enemy" && gameObject.tag == "Enemy" && (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Spin || (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE01IdleBullet>().FrozenHold))){
					EnemyState.Die = true;
					HitDie ();
				}
			}
			if(gameObj.GetComponent<EnemyE16>() != null){
				if(collider2D.tag == "Enemy" && gameObject.tag == "Enemy" && (gameObj.GetComponent<EnemyE16>().EnemyState.Spin || (gameObj.GetComponent<EnemyE16>().EnemyState.Frozen && gameObj.GetComponent<EnemyE16>().FrozenHold))){
					EnemyState.Die = true;
					HitDie ();
				}
			}
			if(gameObj.GetComponent<EnemyE16IdleBullet>() != null){
				if(collider2D.tag == "Enemy" && gameObject.tag == "Enemy" && (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Spin || 
					(gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE16IdleBullet>().FrozenHold))){
					EnemyState.Die = true;
					HitDie ();
				}
			}
			if(gameObj.GetComponent<EnemyE02>() != null){
				if(collider2D.tag == "Enemy" && gameObject.tag == "Enemy" && gameObj.GetComponent<EnemyE02>().EnemyState.Frozen && gameObj.GetComponent<EnemyE02>().FrozenHold){
					EnemyState.Die = true;
					HitDie ();
				}
			}
			if(gameObj.GetComponent<EnemyE02IdleBullet>() != null){
				if(collider2D.tag == "Enemy" && gameObject.tag == "Enemy" && gameObj.GetComponent<EnemyE02IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE02IdleBullet>().FrozenHold){
					EnemyState.Die = true;
					HitDie ();
				}
			}
			if(gameObj.GetComponent<EnemyE04>() != null){
				if(collider2D.tag == "Enemy" && gameObject.tag == "Enemy" && gameObj.GetComponent<EnemyE04>().EnemyState.Frozen && gameObj.GetComponent<EnemyE04>().FrozenHold){
					EnemyState.Die = true;
					HitDie ();
				}
			}
			if(gameObj.GetComponent<EnemyE07>() != null){
				if(collider2D.tag == "Enemy" && gameObject.tag == "Enemy" && gameObj.GetComponent<EnemyE07>().EnemyState.Frozen && gameObj.GetComponent<EnemyE07>().FrozenHold){
					EnemyState.Die = true;
					HitDie ();
				}
			}
			if(gameObj.GetComponent<EnemyE07B>() != null){
				if(collider2D.tag == "Enemy" && gameObject.tag == "Enemy" && gameObj.GetComponent<EnemyE07B>().EnemyState.Frozen && gameObj.GetComponent<EnemyE07B>().FrozenHold){
					EnemyState.Die = true;
					HitDie ();
				}
			}
			if(gameObj.GetComponent<EnemyE10>() != null){
				if(collider2D.tag == "Enemy" && gameObject.tag == "Enemy" && gameObj.GetComponent<EnemyE10>().EnemyState.Frozen && gameObj.GetComponent<EnemyE10>().FrozenHold){
					EnemyState.Die = true;
					HitDie ();
				}
			}
			if(gameObj.GetComponent<EnemyE11>() != null){
				if(collider2D.tag == "Enemy" && gameObject.tag == "Enemy" && gameObj.GetComponent<EnemyE11>().EnemyState.Frozen && gameObj.GetComponent<EnemyE11>().FrozenHold){
					EnemyState.Die = true;
					HitDie ();
				}
			}
			if(gameObj.GetComponent<EnemyE12>() != null){
				if(collider2D.tag == "Enemy" && gameObject.tag == "Enemy" && gameObj.GetComponent<EnemyE12>().EnemyState.Frozen && gameObj.GetComponent<EnemyE12>().FrozenHold){
					EnemyState.Die = true;
					HitDie ();
				}
			}
			if(gameObj.GetComponent<EnemyE13>() != null){
				if(collider2D.tag == "Enemy" && gameObject.tag == "Enemy" && gameObj.GetComponent<EnemyE13>().EnemyState.Frozen && gameObj.GetComponent<EnemyE13>().FrozenHold){
					EnemyState.Die = true;
					HitDie ();
				}
			}
			if(gameObj.GetComponent<EnemyE14>() != null){
				if(collider2D.tag == "Enemy" && gameObject.tag == "Enemy" && gameObj.GetComponent<EnemyE14>().EnemyState.Frozen && gameObj.GetComponent<EnemyE14>().FrozenHold){
					EnemyState.Die = true;
					HitDie ();
				}
			}
			if(gameObj.GetComponent<EnemyE15>() != null){
				if(collider2D.tag == "Enemy" && gameObject.tag == "Enemy" && gameObj.GetComponent<EnemyE15>().EnemyState.Frozen && gameObj.GetComponent<EnemyE15>().FrozenHold){
					EnemyState.Die = true;
					HitDie ();
				}
			}
		}
		if(collider2D.tag == "ProjectileMain" && gameObject.tag == "Enemy")
		{
			// Any ProjectileMain contact is expected to carry a ProjectileB. Fire kills; Ice
			// freezes only if not already frozen, and a hopping enemy also stops hopping.
			if(collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire")
			{
				EnemyState.Die = true;
				HitDie ();
			}
			if(collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice" && !EnemyState.Frozen)
			{
				if(EnemyState.Fly){
					checkFlyFrozen = true;
					EnemyState.Fly = false;
				}
				EnemyState.Frozen = true;
			}
		}
		if(collider2D.tag == "Kill" && gameObject.tag == "Enemy")
		{
			EnemyState.Die = true;
			HitDie ();
		}
		if(collider2D.tag == "KillAll" && gameObject.tag == "Enemy")
		{
			EnemyState.Die = true;
			HitDie ();
		}
		if(collider2D.tag == "BrickUp" && gameObject.tag == "Enemy")
		{
			MoveUp ();
		}
		// Thung and Boom kill without the pop effect; Disable removes the object at once; Lava
		// starts the burn death whatever the current tag.
		if(collider2D.tag == "Thung" && gameObject.tag == "Enemy")
		{
			EnemyState.Die = true;
		}
		if(collider2D.tag == "Boom" && gameObject.tag == "Enemy")
		{
			EnemyState.Die = true;
		}
		if(collider2D.tag == "Disable" && gameObject.tag == "Enemy")
		{
			Destroy (gameObject);
		}
		if(collider2D.tag == "Lava")
		{
			EnemyState.DieBurn = true;
		}
	}

	public float ThrowForceUp;
	void TurnOffGravity(){
		GetComponent< Rigidbody2D >().gravityScale =  0f;
		_controller.Gravity = 0f;
		// Both gravity sources are cut, and the body is made kinematic so physics does not move
		// it.
		GetComponent< Rigidbody2D >().isKinematic = true;
	}

	void TurnOnGravity(){
		GetComponent< Rigidbody2D >().gravityScale =  1f;
		// The controller's gravity goes back to -15 and the body's scale to 1; isKinematic is left
		// as it is.
		_controller.Gravity = -15f;
	}

	public void SetHold(bool bom){
		// Only records the request; the throw itself happens in the next Update, which clears hold
		// again.
		hold = bom;
	}
	void MoveUp(){
		// A BrickUp contact pushes the enemy up by 3 through the controller.
		_controller.AddVerticalForce (3f);
	}
	public Vector2 ThrowForce;
	float ThrowForceX;
	public bool hold;
	bool checkHoldDown;
	/// <summary>
	/// Other EnemyE02IdleBullet instances check this in their trigger handler, so a thrown frozen
	/// enemy kills them on contact.
	/// </summary>
	public bool FrozenHold;
	bool holding;
	public void SetHoldUp(bool x){
		HoldUp = x;
	}
	bool HoldUp;
	void DieBurn(){
		if(EnemyState.DieBurn){
			gameObject.tag = "Untagged";
			gameObject.layer = 0;
			if(!checkBurn){
				checkBurn = true;
				Vector3 encesPositionFire = new Vector3(transform.position.x,transform.position.y,transform.position.z);
				GameObject fire = Instantiate (FireBurn, encesPositionFire, Quaternion.identity) as GameObject;
				fire.transform.SetParent (transform);
				Destroy (gameObject, 0.5f);
			}
		}
	}
	bool checkBurn;
	public GameObject FireBurn;
	bool checkaddtest;
}
