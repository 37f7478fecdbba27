/*
 * Drives a boss through timed phases held as flags in an EnemyBossB05State, and counts hits until
 * it dies. Start puts it in a small walking intro form. Update then calls Check, which runs the
 * combat cycle and is skipped during the intro, and StartBoss, which runs the intro and ends it by
 * clearing checkStart once the enlarge phase begins. Each phase block clears competing flags and
 * starts one timer coroutine, guarded by a matching check bool, that later moves to the next
 * phase: Idle, PullReady, Pull, RunReady, RunFast, Shock, Stun, Miniature, StunSmall, IdleSmall,
 * Enlarge, then Idle again. Fire and Kill hits only count in the small forms, and eating an
 * Enemy-tagged object while pulling gives one hit back.
 */
using UnityEngine;
using System.Collections;

public class EnemyBossB05 : MonoBehaviour {
	public ControllerEnemy _controller;
	public Stompable2 stompable;
	public AISimpleWalkB05 aisimpleWalk;
	public GameObject Pull, Push;
	/// <summary>
	/// Hit counter: rises once per accepted hit and falls by one when the boss eats during a pull.
	/// The boss dies when it reaches soLan.
	/// </summary>
	int dem;
	public float speed;
	public GameObject RockFallParent;
	public float Height;
	/// <summary>
	/// With the default of 5, hits one to four call SetHealth(1f) and the fifth hit sets Die.
	/// </summary>
	public int soLan = 5;
	public GameObject Star;
	public Camera _camera;
	public Vector3 shake;
	public GameObject spawmSnakeDie;
	public GameObject EffectSnakeDie;
	public GameObject EnemyE15Boss;
	public Vector2 RangerE15Boss;
	/// <summary>
	/// The phase blocks in Check and StartBoss clear competing flags so that normally one phase is
	/// active; timer coroutines set the next phase.
	/// </summary>
	public EnemyBossB05State EnemyState { get; protected set; }
	/// <summary>
	/// Once-guards: each one stops its phase coroutine from being restarted every frame and is
	/// cleared by that coroutine when it finishes.
	/// </summary>
	bool checkIdle, checkPullReady, checkPull, checkEat,
	checkRunReady,
	checkStun, checkEnlarge, checkMiniature, checkStunSmall, checkSmallIdle, checkShock,
	checkRunFast, checkStart;
	public GameObject playerDie;
	/// <summary>
	/// Run direction, latched from the facing sign during RunReady, read by RunFast and cleared on
	/// wall impact.
	/// </summary>
	bool left, right;
	/// <summary>
	/// Hit cooldown, cleared by WaitForHealth after 2 seconds.
	/// </summary>
	bool checkHit;
	bool checkBossDie;
	public GameObject BienTo;
	public AudioClip soundHit;
	/// <summary>
	/// Pending hit raised by a trigger and consumed on the next Update.
	/// </summary>
	bool hitFire;
	
	GameObject clonePullPush;
	/// <summary>
	/// checkEat2 limits the health refund to one per pull. checkStartBienTo is set when an Item is
	/// touched during the intro. checkHitFire locks out trigger hits for 2 seconds.
	/// </summary>
	bool checkEat2,checkStartBienTo,checkHitFire;
	// Use this for initialization
	void Start(){
		// Starts in the small intro form; checkStart keeps Check inactive until StartBoss reaches
		// Enlarge.
		EnemyState = new EnemyBossB05State ();
		EnemyState.Initialize ();
		EnemyState.IdleSmall = true;
		Pull.SetActive (false);
		Push.SetActive (false);
		checkStart = true;
		// Places BienTo 2 units left of and 7 units above the boss.
		Vector3 transBienTo=new Vector3(transform.position.x-2f,transform.position.y+7f,transform.position.z);
		Instantiate (BienTo,transBienTo , Quaternion.identity);
	}
	
	// Update is called once per frame
	void Update () {
		// Check runs before StartBoss, so once the intro clears checkStart, the combat cycle
		// starts on the next frame.
		Check ();
		StartBoss ();
		// Stomping and wall checks are enabled only in the small forms and only after the intro.
		if ((EnemyState.IdleSmall || EnemyState.StunSmall) && !checkStart) {
			stompable.setTeen (true);
			aisimpleWalk.SetCheckWalls (true);
		}
		else {
			stompable.setTeen (false);
			aisimpleWalk.SetCheckWalls (false);
		}
		if (stompable.hit || hitFire) {
			// A hit that stays active across frames counts once, because checkHit blocks further
			// hits for 2 seconds.
			if (!checkHit) {
				checkHit = true;
				hitFire = false;
				Color green = new Color32 (255, 255, 255, 255);
				Color red = new Color32 (255, 61, 16, 139);
				float flickerSpeed = 0.05f;
				
				// 18 cycles of two 0.05-second waits flicker for about 1.8 seconds, which ends
				// inside the 2-second cooldown.
				StartCoroutine (Flicker (green, red, flickerSpeed, 18));
				StartCoroutine ("WaitForHealth");
				dem++;
				if (dem < soLan) {
					UIManager.Instance.SetHealth (1f);
				} else {
					EnemyState.Die = true;
					UIManager.Instance.SetActiveUIHeart (false);
					EnemyState.IdleSmall = false;
					EnemyState.Idle = false;
					EnemyState.Pull = false;
					EnemyState.PullReady = false;
					EnemyState.Enlarge = false;
					EnemyState.Miniature = false;
					EnemyState.RunFast = false;
					EnemyState.RunReady = false;
					_controller.SetVerticalForce (0f);
					// Hits after death still reach this branch once the cooldown ends, so this
					// guard keeps the death sequence to one run.
					if (!checkBossDie) {
						checkBossDie = true;
						UIManager.Instance.SetEndLevel (true);
						Instantiate (spawmSnakeDie, transform.position, Quaternion.identity);
						Instantiate (EffectSnakeDie, transform.position, Quaternion.identity);
						PersistentSingleton<GameManager>.Instance.Player.SetNeverDie (true);

						// The 3-second Invoke locks the player and shows stage clear before the
						// 4-second Destroy removes the boss.
						Invoke ("DelayStateClear", 3f);
						if (gameObject != null) {
							Destroy (gameObject, 4f);
						}
						PlayerPrefs.SetInt ("Boss", 4);
					}
				}
			}
		}
		// While pulling, the playerDie object is active, the layer switches to 0 and Pull or Push
		// is shown by facing sign. Every other phase hides them and restores layer 17.
		if (EnemyState.Pull) {
			playerDie.SetActive(true);
			gameObject.layer=0;
			if (transform.localScale.x > 0) {
				Pull.SetActive(true);
			} else {
				Push.SetActive(true);
			}
		} else {
			Pull.SetActive (false);
			Push.SetActive (false);
			playerDie.SetActive(false);
			gameObject.layer=17;
		}
	}
	IEnumerator WaitForHealth(){
		yield return new WaitForSeconds (2f);
		checkHit = false;
	}
	/// <summary>
	/// Freezes the player after the boss dies: jumping, shooting, free movement and running flags
	/// are cleared, horizontal force is zeroed, and the stage-clear UI is shown.
	/// </summary>
	void DelayStateClear(){
		
		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanJump = false;
		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanShoot = false;
		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanMoveFreely = false;
		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Stop = false;
		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Running = false;
		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.RunFast = false;
		PersistentSingleton<GameManager>.Instance.Player.JumpEnabled = false;
		PersistentSingleton<GameManager> .Instance.Player._controller.SetHorizontalForce (0f);
		UIManager.Instance.SetActiveStageClear (true);
	}
	/// <summary>
	/// Intro logic, active only while checkStart is set. The small boss walks at speed 1 until an
	/// Item trigger sets checkStartBienTo, then stops and enters Enlarge.
	/// </summary>
	void StartBoss(){
		if (!checkStart) {
			return;
		}
		if (EnemyState.IdleSmall) {
			GetComponent<BoxCollider2D>().size=new Vector2(0.8f,0.8f);
			GetComponent<BoxCollider2D>().offset=new Vector2(0,0.4f);
			if (!checkStartBienTo) {
				aisimpleWalk.SetSpeedRun (1f);
				EnemyState.Enlarge = false;
				EnemyState.Idle = false;
				EnemyState.Miniature = false;
				EnemyState.Pull = false;
				EnemyState.PullReady = false;
				EnemyState.RunFast = false;
				EnemyState.RunReady = false;
			}else {
				aisimpleWalk.SetSpeedRun (0f);
				checkStartBienTo=false;
				EnemyState.IdleSmall=false;
				EnemyState.Enlarge=true;
			}
		}
		if (EnemyState.Enlarge) {
			EnemyState.Idle = false;
			EnemyState.Miniature = false;
			EnemyState.RunFast = false;
			EnemyState.PullReady = false;
			EnemyState.Pull = false;
			EnemyState.RunReady = false;
			// Clearing checkStart here hands control to Check. checkEnlarge is shared with Check's
			// Enlarge block, so WaitForEnlarge starts only once.
			if (!checkEnlarge) {
				checkEnlarge = true;
				checkStart =false;
				StartCoroutine ("WaitForEnlarge");
			}
		}
	}
	/// <summary>
	/// Combat cycle: blocks run in order, so a flag set by an earlier block or coroutine can be
	/// handled on the same frame. Does nothing after death or during the intro.
	/// </summary>
	void Check(){
		if (EnemyState.Die) {
			return;
		}
		if (checkStart) {
			return;
		}
		if (EnemyState.Idle) {
			// Large collider for the grown form; Miniature and the intro switch back to 0.8 by
			// 0.8.
			GetComponent<BoxCollider2D>().size=new Vector2(2.8f,2.2f);
			GetComponent<BoxCollider2D>().offset=new Vector2(0,1.12f);
			EnemyState.RunFast = false;
			EnemyState.RunReady =false;
			EnemyState.Pull = false;
			EnemyState.PullReady = false;
			aisimpleWalk.SetSpeedRun (0f);
			if (!checkIdle) {
				checkIdle = true;
				StartCoroutine ("WaitForIdle");
			}
		}

		if (EnemyState.PullReady) {
			if (!checkPullReady) {
				checkPullReady = true;
				StartCoroutine("WaitForPullReady");
			}
		}

		if (EnemyState.Pull) {
			EnemyState.Idle = false;
			EnemyState.RunFast = false;
			EnemyState.RunReady =false;
			EnemyState.PullReady = false;
			EnemyState.Enlarge =false;
			EnemyState.Miniature =false;
				
			// checkEat comes from an Enemy trigger. The refund runs once per pull: dem 3 becomes 2
			// and SetHealth(-1) is called, while at dem 0 nothing changes.
			if (checkEat) {
				if (!checkEat2) {
					if(dem>0)
					{dem--;
					checkEat2=true;
					UIManager.Instance.SetHealth(-1);
					}
				}
			}
			
			if (!checkPull) {
				checkPull= true;
				StartCoroutine("WaiForPull");
			}
		}
		if (EnemyState.RunReady) {
			EnemyState.Idle = false;
			EnemyState.Enlarge = false;
			EnemyState.Stun = false;
			EnemyState.Pull = false;
			EnemyState.PullReady = false;
			EnemyState.Miniature=false;
			// Positive scale x means facing right, and the latched direction decides which
			// collision branch RunFast takes.
			if(transform.localScale.x>0)
			{ right=true;
			  left=false;}
			else {right=false;
				left =true;}
			if (!checkRunReady) {
				checkRunReady =true;
				StartCoroutine("WaitForRunReady");
			}
		}
		// Runs at speed until the controller reports a collision on the side that the direction
		// branch checks. The impact then stops the boss, enters Shock and spawns the rock fall.
		if (EnemyState.RunFast) {
			EnemyState.Idle = false;
			EnemyState.RunReady =false;
			EnemyState.Pull = false;
			EnemyState.PullReady = false;
			EnemyState.Enlarge =false;
			EnemyState.Miniature=false;
			if(right)
			{Debug.Log("rightBoss");
			if (!_controller.State.IsCollidingLeft&&!_controller.State.IsCollidingRight) {
				aisimpleWalk.SetSpeedRun(speed);
			}
			else {
				if(_controller.State.IsCollidingLeft)
				{Debug.Log("cham o day?");
					aisimpleWalk.SetSpeedRun(0f);
					EnemyState.Shock=true;
					EnemyState.RunFast = false;
					right=false;
					// Rock fall spawn point is offset against facing and raised by Height. For
					// example, scale x 1 and Height 6 put it 1.4 units left and 6 units up.
					Vector2 FallParent=new Vector2(this.gameObject.transform.position.x-this.gameObject.transform.localScale.x*1.4f,this.gameObject.transform.position.y+Height);
				GameObject rockfallparent=(Instantiate(RockFallParent,FallParent,Quaternion.identity)) as GameObject;
					rockfallparent.GetComponent<RockFallBossParent>().SetLeft(true);
					// Shake and sound play once per run via checkRunFast, which Shock resets. The
					// return ends Check for this frame, so Shock starts on the next one.
					if(!checkRunFast)
					{
						checkRunFast=true;
					if(_camera!=null)
					{
						_camera.GetComponent<CameraTank>().Shake(shake);
					}
					if(soundHit!=null)
					{
						PersistentSingleton<SoundsManager>.Instance.PlaySound(soundHit,transform.position);
					}
					}
					return;
				}
			}
			}
		else if(left)
		{Debug.Log("LeftBoss");
			if (!_controller.State.IsCollidingRight&&!_controller.State.IsCollidingLeft) {
				aisimpleWalk.SetSpeedRun(speed);
			}
				else {
				if(_controller.State.IsCollidingRight)
				{Debug.Log("co cham o day k");
					aisimpleWalk.SetSpeedRun(0f);
					EnemyState.Shock=true;
					EnemyState.RunFast = false;
					left=false;
					Vector2 FallParent=new Vector2(this.gameObject.transform.position.x-this.gameObject.transform.localScale.x*1.4f,this.gameObject.transform.position.y+Height);
					GameObject rockfallparent=(Instantiate(RockFallParent,FallParent,Quaternion.identity)) as GameObject;
					rockfallparent.GetComponent<RockFallBossParent>().SetRight(true);
					if(!checkRunFast)
					{checkRunFast=true;
						// Only this impact branch also spawns EnemyE15Boss, offset from the boss
						// by RangerE15Boss.
						Vector2 E15BossPos=new Vector2(this.gameObject.transform.position.x+RangerE15Boss.x,this.gameObject.transform.position.y+RangerE15Boss.y);
						GameObject e15Boss=(Instantiate(EnemyE15Boss,E15BossPos,Quaternion.identity)) as GameObject;
					if(_camera!=null)
					{
						_camera.GetComponent<CameraTank>().Shake(shake);
					}
					if(soundHit!=null)
					{
						PersistentSingleton<SoundsManager>.Instance.PlaySound(soundHit,transform.position);
					}
					}
					return;
				}
			}
			}
			
		}
		// Shock lasts 0.55 seconds before WaitForShock switches to Stun.
		if (EnemyState.Shock) {
			checkRunFast=false;
			EnemyState.RunFast = false;
			EnemyState.Enlarge = false;
			EnemyState.Idle = false;
			EnemyState.IdleSmall = false;
			EnemyState.Miniature = false;
			EnemyState.Pull = false;
			EnemyState.PullReady = false;
			EnemyState.RunReady = false;
			if(!checkShock)
			{
				checkShock=true;
				StartCoroutine("WaitForShock");
			}
		}
		if (EnemyState.Stun) {
			EnemyState.Enlarge =false;
			EnemyState.RunFast = false;
			EnemyState.Idle = false;
			EnemyState.Pull = false;
			EnemyState.PullReady = false;
			EnemyState.RunFast =false;
			EnemyState.RunReady =false;
			if(!checkStun)
			{
				// Star sits 0.7 units against the facing direction and 2.5 units up, and it lives
				// 1.3 seconds, matching WaitForStun.
				Vector2 sta=new Vector2(this.gameObject.transform.position.x-this.gameObject.transform.localScale.x*0.7f,this.gameObject.transform.position.y+2.5f);
				GameObject sta1=	(Instantiate(Star,sta,Quaternion.identity)) as GameObject;
					if(sta1!=null)
					{
						Destroy(sta1,1.3f);
					}
				checkStun=true;
				StartCoroutine("WaitForStun");
			}
		}
		// Shrinks the collider to the small form for 0.75 seconds, then moves to StunSmall.
		if (EnemyState.Miniature) {
			EnemyState.Enlarge = false;
			EnemyState.Idle = false;
			EnemyState.RunFast = false;
			EnemyState.RunReady = false;
			EnemyState.Pull = false;
			EnemyState.PullReady = false;
			GetComponent<BoxCollider2D>().size=new Vector2(0.8f,0.8f);
			GetComponent<BoxCollider2D>().offset=new Vector2(0,0.4f);
			if (!checkMiniature) {
				checkMiniature =true;
				StartCoroutine("WaitForMiniature");
			}
		}
		// Vulnerable and stopped. The smaller star lasts 2.5 seconds, matching WaitForStunSmall.
		if (EnemyState.StunSmall) {
			aisimpleWalk.SetSpeedRun (0f);
			EnemyState.Enlarge = false;
			EnemyState.Idle = false;
			EnemyState.Miniature = false;
			EnemyState.Pull = false;
			EnemyState.PullReady = false;
			EnemyState.RunFast = false;
			EnemyState.RunReady = false;
			stompable.setTeen (true);
			if (!checkStunSmall) {
				Vector2 star = new Vector2 (gameObject.transform.position.x, gameObject.transform.position.y + 0.8f);
				GameObject sta1 = (Instantiate (Star, star, Quaternion.identity)) as GameObject;
				sta1.transform.localScale=new Vector3(0.7f,0.7f,0.7f);
				if (sta1 != null) {
					Destroy (sta1, 2.5f);
				}
				checkStunSmall = true;
				StartCoroutine ("WaitForStunSmall");
			}
		}
		// Small form walks for 2 seconds, then grows. With StunSmall this gives a 4.5-second
		// window for hits.
		if (EnemyState.IdleSmall) {
			aisimpleWalk.SetSpeedRun (1f);
			EnemyState.Enlarge = false;
			EnemyState.Idle = false;
			EnemyState.Miniature = false;
			EnemyState.Pull = false;
			EnemyState.PullReady = false;
			EnemyState.RunFast = false;
			EnemyState.RunReady = false;
			if (!checkSmallIdle) {
				checkSmallIdle = true;
				StartCoroutine("WaitForIdleSmall");
			}
		}
		// Same block as in StartBoss; the shared checkEnlarge guard stops a second WaitForEnlarge
		// from starting.
		if (EnemyState.Enlarge) {
			EnemyState.Idle = false;
			EnemyState.Miniature = false;
			EnemyState.RunFast = false;
			EnemyState.PullReady = false;
			EnemyState.Pull = false;
			EnemyState.RunReady = false;
			if (!checkEnlarge) {
				checkEnlarge = true;
				StartCoroutine("WaitForEnlarge");
			}
		}
	}
	/// <summary>
	/// Alternates the child sprite between the two colours numb times, waiting flickerSpeed after
	/// each change, then restores the first colour. Does nothing if there is no tk2dSprite child.
	/// </summary>
	protected virtual IEnumerator Flicker(Color32 initialColor, Color32 flickerColor, float flickerSpeed, int numb)
	{	if (GetComponentInChildren<tk2dSprite>() != null) {
			for (int i = 0; i < numb; ++i) {
				GetComponentInChildren<tk2dSprite>().color = initialColor;
				yield return new WaitForSeconds(flickerSpeed);
				GetComponentInChildren<tk2dSprite>().color = flickerColor;
				yield return new WaitForSeconds(flickerSpeed);
			}
			
			GetComponentInChildren<tk2dSprite>().color = initialColor;
		}
	}
	/// <summary>
	/// Timer coroutines: each waits a fixed delay, clears its phase and guard, and sets the next
	/// phase.
	/// </summary>
	IEnumerator WaitForShock(){
		yield return new WaitForSeconds(0.55f);
		EnemyState.Shock = false;
		EnemyState.Stun=true;
		checkShock = false;
	}
	IEnumerator WaitForIdleSmall(){
		yield return new WaitForSeconds(2f);
		EnemyState.IdleSmall = false;
		EnemyState.Enlarge=true;
		checkSmallIdle=false;
	}
	IEnumerator WaitForEnlarge(){
		yield return new WaitForSeconds(0.45f);
		EnemyState.Enlarge = false;
		EnemyState.Idle=true;
		checkEnlarge=false;
	}
	IEnumerator WaitForStunSmall(){
		yield return new WaitForSeconds(2.5f);
		EnemyState.StunSmall = false;
		EnemyState.IdleSmall=true;
		checkStunSmall = false;
	}
	IEnumerator WaitForMiniature(){
		yield return new WaitForSeconds(0.75f);
		EnemyState.Miniature = false;
		EnemyState.StunSmall=true;
		checkMiniature=false;
	}
	IEnumerator WaitForStun(){
		yield return new WaitForSeconds(1.3f);
		EnemyState.Stun = false;
		checkStun=false;
		EnemyState.Miniature=true;
	}
	IEnumerator WaitForRunReady(){
		yield return new WaitForSeconds(0.95f);
		EnemyState.RunReady = false;
		EnemyState.RunFast=true;
		checkRunReady =false;
	}
	/// <summary>
	/// Also resets the eat flags so the next pull can refund a hit again.
	/// </summary>
	IEnumerator WaiForPull(){
		yield return new WaitForSeconds(2.7f);
		EnemyState.Pull = false;
		EnemyState.RunReady = true;
		checkPull = false;
		checkEat= false;
		checkEat2=false;
	}
	IEnumerator WaitForIdle(){
		yield return new WaitForSeconds(0.45f);
		EnemyState.Idle = false;
		EnemyState.PullReady = true;
		checkIdle = false;
	}
	IEnumerator WaitForPullReady(){
		yield return new WaitForSeconds(0.35f);
		EnemyState.PullReady = false;
		checkPullReady = false;
		EnemyState.Pull = true;
	}
	/// <summary>
	/// Draws the ray in the scene view for debugging, then returns the Physics2D raycast result
	/// filtered by mask.
	/// </summary>
	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
	{
		// we trace our ray
		Debug.DrawRay(rayOriginPoint,rayDirection*rayDistance,color);
		// we return the result of this raycast
		return Physics2D.Raycast(rayOriginPoint,rayDirection,rayDistance, (int) mask);
	}
	/// <summary>
	/// Item sets checkStartBienTo during the intro. Enemy marks an eat after the intro.
	/// ProjectileMain and Kill raise hitFire, but only in the small forms and outside the 2-second
	/// lock.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collider){
		if (collider.tag == "Item") {
			if(checkStart)
			{checkStartBienTo=true;}
		}

		if (collider.tag == "Enemy") {
			if (!checkStart) {
				checkEat = true;
			}
		}

		if (collider.tag == "ProjectileMain") {
			if (EnemyState.IdleSmall || EnemyState.StunSmall) {
				if(!checkHitFire)
				{
				// Only a ProjectileB whose NameProjectile is "Fire" counts as a hit.
				if (collider.gameObject.GetComponent<ProjectileB>() != null) {
					if (collider.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire") {
						hitFire = true;
						checkHitFire = true;
						StartCoroutine ("WaitForHitFire");
					}
				}
			}
			}
		}
		if (collider.tag == "Kill") {
			if (EnemyState.IdleSmall || EnemyState.StunSmall) {
				if (!checkHitFire) {
					checkHitFire = true;
					hitFire = true;
					StartCoroutine ("WaitForHitFire");
				}
			}
		}
	}
	/// <summary>
	/// Releases the trigger-hit lock 2 seconds after the last fire or Kill hit.
	/// </summary>
	IEnumerator WaitForHitFire(){
		yield return new WaitForSeconds (2f);
		checkHitFire = false;
	}
}

/// <summary>
/// Plain flag bag for the boss phases. Nothing here enforces exclusivity; the boss script does that
/// by clearing flags.
/// </summary>
public class EnemyBossB05State
{
	public bool Die { get; set; }

	public bool RunReady { get; set; }
	public bool RunFast { get; set; }
	public bool Idle { get; set; }
	public bool Pull { get; set; }
	public bool PullReady { get; set; }
	public bool Miniature { get; set; }
	public bool Enlarge { get; set; }
	public bool Stun { get; set; }
	public bool StunSmall { get; set; }
	public bool IdleSmall { get; set; }
	public bool Shock { get; set; }
	public bool HitPlayer { get; set; }
	
	/// <summary>
	/// Initializes all state variables to defaults.
	/// </summary>
	public virtual void Initialize()
	{
        Die = false;
		RunReady = false;
		RunFast = false;
		Idle = false;
		Pull = false;
		PullReady = false;
		Miniature = false;
		Enlarge = false;
		Stun = false;
		StunSmall = false;
		IdleSmall = false;
		Shock = false;
		HitPlayer = false;
	}
}
