/*
 * Runs a patrolling enemy that alternates between idling and firing, can be frozen into an ice
 * block, carried and thrown, and dies by being knocked away, squashed or burned. All mode flags
 * live in an EnemyE10State object. Update runs the same pipeline every frame: wall raycasts, the
 * mode transitions in Check, the three death handlers, and then the frozen or unfrozen physics
 * setup. OnTriggerEnter2D and FixedUpdate only set flags, and the per-frame methods act on them
 * later. Private bools such as checkDie1, checkIce or checkAttack make sure points, spawns and
 * timers fire once per episode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EnemyE10 : MonoBehaviour {

	/// <summary>
	/// Points awarded by Die (the knock-away death); the squash death in Die2 uses the
	/// GameManager's escalating PointDemEnemy instead.
	/// </summary>
	public int PointsToAdd=50;
	
	public AISimpleWalk aiSimpleWalk;
	public ControllerEnemy _controller;
	public Stompable2 stompable;
	public GameObject FireE10;
	/// <summary>
	/// Set in Start from the object tagged Player; FixedUpdate reads its localScale.x as the throw
	/// direction.
	/// </summary>
	Transform player;
	
	public bool attack;
	public bool idle;
	bool checkIdle;
	
	GameObject cloneIce;
	public GameObject CubeIce;
	bool checkIce;
	public GameObject ground;
	bool checkParent;
	public GameObject textPoint;
	/// <summary>
	/// Gate for stomp hits, reopened 0.5 s later by WaitForHeath, so one stomp is counted at most
	/// once per half second.
	/// </summary>
	bool check = true;
	bool checkDie1;
	bool checkDie2;
	/// <summary>
	/// Set by a forward throw; from then on Update adds ThrowForceX as horizontal force on every
	/// frame the controller is airborne.
	/// </summary>
	bool checkaddtest;
	public AudioClip EnemyStomp;
	bool checkAttack;
	bool checkAtt;
	/// <summary>
	/// Sign (+1 or -1) applied to EndValueDie.x in the Die jump; written by the wall raycasts, by
	/// the stomp side on enemy hits and by the player's facing when thrown.
	/// </summary>
	float direction=1;
	GameObject gameObj;
	public Vector2 ThrowForce;
	/// <summary>
	/// Player localScale.x times ThrowForce.x, e.g. facing -1 with ThrowForce.x 3 gives -3.
	/// </summary>
	float ThrowForceX;
	
	public bool hold;
	bool checkHoldDown;
	/// <summary>
	/// True from the moment this block is thrown until it lands; OnTriggerEnter2D reads the same
	/// flag on other enemies to decide whether their frozen block is lethal.
	/// </summary>
	public bool FrozenHold;
	public float HightDie;
	public Vector3 EndValueDie;

    #region Public Properties

    public EnemyE10State EnemyState { get; protected set; }

    #endregion
    
     public LayerMask LayerMask= 0;
    /// <summary>
    /// Death jump tween, kept so Die, which runs every frame, does not restart it while it is
    /// playing.
    /// </summary>
    Sequence myAnim0;
    RaycastHit2D rayCheckRight1;
    RaycastHit2D rayCheckLeft1;
    RaycastHit2D rayCheckRight2;
    RaycastHit2D rayCheckLeft2;
    public float RayLength;
    
    public GameObject Hiteffect;
    public float ThrowForceUp;
    bool HoldUp;
    bool checkBurn;
    public GameObject FireBurn;
	/// <summary>
	/// Layer 12 and tag Enemy are the alive markers; most trigger checks require tag Enemy, so
	/// switching to Untagged on death disables them. The state starts Idle, so the first Check
	/// starts the 4-second idle timer.
	/// </summary>
	void Start () {
		this.gameObject.layer=12;
        this.gameObject.tag="Enemy";
        var go = GameObject.FindGameObjectWithTag("Player");
        if (go == null)
        {
            Debug.LogError("Couldn't find an object with tag 'Player'");
            return;
        
        }
        player = go.transform;
		
        EnemyState = new EnemyE10State();
        EnemyState.Initialize();
        EnemyState.Idle=true;
	
	}

	/// <summary>
	/// The order matters: deaths are processed after Check so a stomp seen this frame applies its
	/// squash in the same frame, and falling below y = -10 removes the object outright.
	/// </summary>
	void Update () {
		if(checkaddtest==true){
			if(!_controller.State.IsGrounded){
			_controller.AddHorizontalForce(ThrowForceX);
		}}
		if(this.transform.position.y<-10){
			Destroy(this.gameObject);
		}
		RaycastCheckDirection();
		Check();
		Die();
		DieBurn();
		
		Die2();
		attack=EnemyState.Attack;
		idle=EnemyState.Idle;
		// While frozen the block leaves layer 12 and cannot be stomped. Until it gets a parent,
		// the ground child is on and gravity is off so it hangs in place. Once it has been
		// parented, checkParent keeps the ground child off for good and the walker's edge and
		// player-range checks stop.
		if(EnemyState.Frozen==true){
			this.gameObject.layer=10;
			stompable.setTeen(false);
			if(checkParent==false){
				
				ground.SetActive(true);
				TurnOffGravity();
				
			}
			
			if(this.gameObject.transform.parent!=null){
				ground.SetActive(false);
				checkParent=true;
				aiSimpleWalk.AvoidFalling=false;
				aiSimpleWalk.CheckRangerPlayer=false;
				
			}
			
		}
		else{
			if(!EnemyState.Die1 && !EnemyState.Die2 && !EnemyState.DieBurn){
				stompable.setTeen(true);
				this.gameObject.layer=12;}
			TurnOnGravity();
			ground.SetActive(false);
			this.gameObject.transform.SetParent(null);
		}
		// Clears any leftover ice cube once the freeze has ended.
		if(EnemyState.Frozen==false){
			if(cloneIce!=null){
				Destroy(cloneIce);
			}
		}
	}
	IEnumerator WaitForHeath(){
		yield return new WaitForSeconds(0.5f);
		check=true;
	}
	/// <summary>
	/// Stomp hits start the squash death. Die1 clears both modes. The empty else-if stops any
	/// further transitions while Die2 or DieBurn is set. Otherwise the idle/attack loop runs: Idle
	/// starts WaitForIdle (4 s), which sets Attack. Attack starts WaitForAttack (0.9 s), which
	/// returns to Idle, and it schedules Fire at 0.4 s. checkAttack, checkIdle and checkAtt limit
	/// each phase to one start, so one cycle is about 4.9 s with one shot. Freezing suppresses both
	/// modes and starts the 6-second thaw timer.
	/// </summary>
	void Check(){
		if(stompable.hit== true && check==true)
		{
			check=false;
			StartCoroutine("WaitForHeath");
			EnemyState.Die2=true;
			if(EnemyStomp!=null)
			{
				PersistentSingleton<SoundsManager>.Instance.PlaySound(EnemyStomp, this.transform.position);
			}
		}

		if(EnemyState.Die1== true){
			EnemyState.Attack=false;
			EnemyState.Idle=false;
			
		}
		else if(EnemyState.Die1== true || EnemyState.Die2== true || EnemyState.DieBurn== true){
			
		}
		else{
			if(EnemyState.Attack==true && checkAttack==false && EnemyState.Frozen==false){
				StartCoroutine("WaitForAttack");
				if(checkAtt==false){
					checkAttack=true;
					checkIdle=false;
					checkAtt=true;
					Invoke("Fire",0.4f);
				}
			}
			if(EnemyState.Frozen==true){
				stompable.setTeen(false);
				EnemyState.Attack=false;
				EnemyState.Idle=false;
				if(checkIce==false){
					Invoke("Ice",0);
					checkIce=true;
					StartCoroutine("WaitForFrozen");
				}
			}
			if(EnemyState.Idle==true && checkIdle==false){
				checkAttack=false;
				checkIdle=true;
				StartCoroutine("WaitForIdle");
			}
		} 
	}
	IEnumerator WaitForIdle(){
		yield return new WaitForSeconds(4);
		EnemyState.Idle=false;
		EnemyState.Attack=true;
	}
	IEnumerator WaitForAttack(){
		yield return new WaitForSeconds(0.9f);
		EnemyState.Attack=false;
		EnemyState.Idle=true;
		checkAtt=false;
	}
	/// <summary>
	/// Thaw: restores tag Enemy and Idle, removes the ice cube and resets every guard so the
	/// idle/attack loop can begin again.
	/// </summary>
	IEnumerator WaitForFrozen(){
		yield return new WaitForSeconds(6);
		EnemyState.Frozen=false;
		this.gameObject.tag="Enemy";
		EnemyState.Idle=true;
		DestroyObject(cloneIce);
		checkIdle=false;
		checkAtt=false;
		checkAttack=false;
		stompable.setTeen(true);
		
		checkIce=false;
		
	}
	/// <summary>
	/// Spawns the FireE10 projectile 1.55 units above the pivot, with a 2-second lifetime passed to
	/// SetTimeDestroy.
	/// </summary>
	public void Fire()
	{
		Vector2 itempPos2 =new Vector2(this.transform.position.x, this.transform.position.y+1.55f);
		GameObject clone2 = Instantiate(FireE10, itempPos2, Quaternion.identity) as GameObject;
		clone2.GetComponent<FireE10>().SetTimeDestroy(2);
		
	}
	/// <summary>
	/// Enemy contacts only count while both objects are tagged Enemy. For each known enemy type, a
	/// dangerous state kills this one through Die1 plus a hit effect. A hit on the left sends it
	/// flying right (direction 1); if both sides are flagged, the right wins. A harmless side
	/// contact flips the walker instead. Enemy1 and EnemyE03IdleBullet are dangerous when RunFast,
	/// RunReady, Spin or thrown frozen; EnemyE00 when RunFast, RunReady or thrown frozen; E01,
	/// E01IdleBullet, E16 and E16IdleBullet when Spin or thrown frozen; every other type listed
	/// only when thrown frozen.
	/// </summary>
	public void OnTriggerEnter2D(Collider2D collider2D)
    {
		if(collider2D.tag =="Enemy" && this.gameObject.tag=="Enemy")
        {
			gameObj=collider2D.gameObject;
			
			if(gameObj.GetComponent<Enemy1>()!=null && collider2D.tag =="Enemy"){
				if(gameObj.GetComponent<Enemy1>().EnemyState.RunFast==true || gameObj.GetComponent<Enemy1>().EnemyState.RunReady==true || gameObj.GetComponent<Enemy1>().EnemyState.Spin==true || (gameObj.GetComponent<Enemy1>().EnemyState.Frozen==true && gameObj.GetComponent<Enemy1>().FrozenHold==true)){
					EnemyState.Die1=true;
					HitDie();
					if(stompable.hitLeft){
						direction=1;
						Debug.Log("left");
					}
					if(stompable.hitRight){
						direction=-1;
						
					}
				}else
				if(stompable.hitLeft==true || stompable.hitRight==true){
					aiSimpleWalk.Flip();
				}
			}
			if(gameObj.GetComponent<EnemyE03IdleBullet>()!=null && collider2D.tag =="Enemy"){
				if(gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunFast==true || gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunReady==true || gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Spin==true || (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Frozen==true && gameObj.GetComponent<EnemyE03IdleBullet>().FrozenHold==true)){
					EnemyState.Die1=true;
					HitDie();
					if(stompable.hitLeft){
						direction=1;
						Debug.Log("left");
					}
					if(stompable.hitRight){
						direction=-1;
						
					}
				}else
				if(stompable.hitLeft==true || stompable.hitRight==true){
					aiSimpleWalk.Flip();
				}
			}
			
			if(gameObj.GetComponent<EnemyE00>()!=null && collider2D.tag =="Enemy"){
				if(gameObj.GetComponent<EnemyE00>().EnemyState.RunFast==true || gameObj.GetComponent<EnemyE00>().EnemyState.RunReady==true || (gameObj.GetComponent<EnemyE00>().EnemyState.Frozen==true && gameObj.GetComponent<EnemyE00>().FrozenHold==true)){
					EnemyState.Die1=true;
					HitDie();
					if(stompable.hitLeft){
						direction=1;
						Debug.Log("left");
					}
					if(stompable.hitRight){
						direction=-1;
						
					}
				}else
				if(stompable.hitLeft==true || stompable.hitRight==true){
					aiSimpleWalk.Flip();
				}
			}
			
			if(gameObj.GetComponent<EnemyE01>()!=null && collider2D.tag =="Enemy"){
				if(gameObj.GetComponent<EnemyE01>().EnemyState.Spin==true || (gameObj.GetComponent<EnemyE01>().EnemyState.Frozen==true && gameObj.GetComponent<EnemyE01>().FrozenHold==true)){
					EnemyState.Die1=true;
					HitDie();
					if(stompable.hitLeft){
						direction=1;
						Debug.Log("left");
					}
					if(stompable.hitRight){
						direction=-1;
						
					}
				}else
				if(stompable.hitLeft==true || stompable.hitRight==true){
					aiSimpleWalk.Flip();
				}
			}
			if(gameObj.GetComponent<EnemyE01IdleBullet>()!=null && collider2D.tag =="Enemy"){
				if(gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Spin==true || (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Frozen==true && gameObj.GetComponent<EnemyE01IdleBullet>().FrozenHold==true)){
					EnemyState.Die1=true;
					HitDie();
					if(stompable.hitLeft){
						direction=1;
						Debug.Log("left");
					}
					if(stompable.hitRight){
						direction=-1;
						
					}
				}else
				if(stompable.hitLeft==true || stompable.hitRight==true){
					aiSimpleWalk.Flip();
				}
			}
			
			
			if(gameObj.GetComponent<EnemyE16>()!=null && collider2D.tag =="Enemy"){
				if(gameObj.GetComponent<EnemyE16>().EnemyState.Spin==true || (gameObj.GetComponent<EnemyE16>().EnemyState.Frozen==true && gameObj.GetComponent<EnemyE16>().FrozenHold==true)){
					EnemyState.Die1=true;
					HitDie();
					if(stompable.hitLeft){
						direction=1;
						
					}
					if(stompable.hitRight){
						direction=-1;
						
					}
				}else
				if(stompable.hitLeft==true || stompable.hitRight==true){
					aiSimpleWalk.Flip();
				}
			}
			if(gameObj.GetComponent<EnemyE16IdleBullet>()!=null && collider2D.tag =="Enemy"){
				if(gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Spin==true || (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Frozen==true && gameObj.GetComponent<EnemyE16IdleBullet>().FrozenHold==true)){
					EnemyState.Die1=true;
					HitDie();
					if(stompable.hitLeft){
						direction=1;
						
					}
					if(stompable.hitRight){
						direction=-1;
						
					}
				}else
				if(stompable.hitLeft==true || stompable.hitRight==true){
					aiSimpleWalk.Flip();
				}
			}
			
			if(gameObj.GetComponent<EnemyE02>()!=null && collider2D.tag =="Enemy"){
				if((gameObj.GetComponent<EnemyE02>().EnemyState.Frozen==true && gameObj.GetComponent<EnemyE02>().FrozenHold==true)){
					EnemyState.Die1=true;
					HitDie();
					if(stompable.hitLeft){
						direction=1;
						
					}
					if(stompable.hitRight){
						direction=-1;
						
					}
				}else
				if(stompable.hitLeft==true || stompable.hitRight==true){
					aiSimpleWalk.Flip();
				}
			}
			if(gameObj.GetComponent<EnemyE02IdleBullet>()!=null && collider2D.tag =="Enemy"){
				if((gameObj.GetComponent<EnemyE02IdleBullet>().EnemyState.Frozen==true && gameObj.GetComponent<EnemyE02IdleBullet>().FrozenHold==true)){
					EnemyState.Die1=true;
					HitDie();
					if(stompable.hitLeft){
						direction=1;
						
					}
					if(stompable.hitRight){
						direction=-1;
						
					}
				}else
				if(stompable.hitLeft==true || stompable.hitRight==true){
					aiSimpleWalk.Flip();
				}
			}
			
			if(gameObj.GetComponent<EnemyE04>()!=null && collider2D.tag =="Enemy"){
				if((gameObj.GetComponent<EnemyE04>().EnemyState.Frozen==true && gameObj.GetComponent<EnemyE04>().FrozenHold==true)){
					EnemyState.Die1=true;
					HitDie();
					if(stompable.hitLeft){
						direction=1;
						
					}
					if(stompable.hitRight){
						direction=-1;
						
					}
				}else
				if(stompable.hitLeft==true || stompable.hitRight==true){
					aiSimpleWalk.Flip();
				}
			}
			
			if(gameObj.GetComponent<EnemyE07>()!=null && collider2D.tag =="Enemy"){
				if((gameObj.GetComponent<EnemyE07>().EnemyState.Frozen==true && gameObj.GetComponent<EnemyE07>().FrozenHold==true)){
					EnemyState.Die1=true;
					HitDie();
					if(stompable.hitLeft){
						direction=1;
						
					}
					if(stompable.hitRight){
						direction=-1;
						
					}
				}else
				if(stompable.hitLeft==true || stompable.hitRight==true){
					aiSimpleWalk.Flip();
				}
			}
			
			
			if(gameObj.GetComponent<EnemyE07B>()!=null && collider2D.tag =="Enemy"){
				if((gameObj.GetComponent<EnemyE07B>().EnemyState.Frozen==true && gameObj.GetComponent<EnemyE07B>().FrozenHold==true)){
					EnemyState.Die1=true;
					HitDie();
					if(stompable.hitLeft){
						direction=1;
						
					}
					if(stompable.hitRight){
						direction=-1;
						
					}
				}else
				if(stompable.hitLeft==true || stompable.hitRight==true){
					aiSimpleWalk.Flip();
				}
			}
			if(gameObj.GetComponent<EnemyE10>()!=null && collider2D.tag =="Enemy"){
				if((gameObj.GetComponent<EnemyE10>().EnemyState.Frozen==true && gameObj.GetComponent<EnemyE10>().FrozenHold==true)){
					EnemyState.Die1=true;
					HitDie();
					if(stompable.hitLeft){
						direction=1;
						
					}
					if(stompable.hitRight){
						direction=-1;
						
					}
				}else
				if(stompable.hitLeft==true || stompable.hitRight==true){
					aiSimpleWalk.Flip();
				}
			}
			if(gameObj.GetComponent<EnemyE11>()!=null && collider2D.tag =="Enemy"){
				if((gameObj.GetComponent<EnemyE11>().EnemyState.Frozen==true && gameObj.GetComponent<EnemyE11>().FrozenHold==true)){
					EnemyState.Die1=true;
					HitDie();
					if(stompable.hitLeft){
						direction=1;
						
					}
					if(stompable.hitRight){
						direction=-1;
						
					}
				}else
				if(stompable.hitLeft==true || stompable.hitRight==true){
					aiSimpleWalk.Flip();
				}
			}
			if(gameObj.GetComponent<EnemyE12>()!=null && collider2D.tag =="Enemy"){
				if((gameObj.GetComponent<EnemyE12>().EnemyState.Frozen==true && gameObj.GetComponent<EnemyE12>().FrozenHold==true)){
					EnemyState.Die1=true;
					HitDie();
					if(stompable.hitLeft){
						direction=1;
						
					}
					if(stompable.hitRight){
						direction=-1;
						
					}
				}else
				if(stompable.hitLeft==true || stompable.hitRight==true){
					aiSimpleWalk.Flip();
				}
			}
			if(gameObj.GetComponent<EnemyE13>()!=null && collider2D.tag =="Enemy"){
				if((gameObj.GetComponent<EnemyE13>().EnemyState.Frozen==true && gameObj.GetComponent<EnemyE13>().FrozenHold==true)){
					EnemyState.Die1=true;
					HitDie();
					if(stompable.hitLeft){
						direction=1;
						
					}
					if(stompable.hitRight){
						direction=-1;
						
					}
				}else
				if(stompable.hitLeft==true || stompable.hitRight==true){
					aiSimpleWalk.Flip();
				}
			}
			if(gameObj.GetComponent<EnemyE14>()!=null && collider2D.tag =="Enemy"){
				if((gameObj.GetComponent<EnemyE14>().EnemyState.Frozen==true && gameObj.GetComponent<EnemyE14>().FrozenHold==true)){
					EnemyState.Die1=true;
					HitDie();
					if(stompable.hitLeft){
						direction=1;
						
					}
					if(stompable.hitRight){
						direction=-1;
						
					}
				}else
				if(stompable.hitLeft==true || stompable.hitRight==true){
					aiSimpleWalk.Flip();
				}
			}
			if(gameObj.GetComponent<EnemyE15>()!=null && collider2D.tag =="Enemy"){
				if((gameObj.GetComponent<EnemyE15>().EnemyState.Frozen==true && gameObj.GetComponent<EnemyE15>().FrozenHold==true)){
					EnemyState.Die1=true;
					HitDie();
					if(stompable.hitLeft){
						direction=1;
						
					}
					if(stompable.hitRight){
						direction=-1;
						
					}
				}else
				if(stompable.hitLeft==true || stompable.hitRight==true){
					aiSimpleWalk.Flip();
				}
			}
        }
        // A Fire projectile kills; an Ice projectile freezes only when the enemy is not already
        // frozen, so repeated ice hits do not restart anything.
        if(collider2D.tag== "ProjectileMain" && this.gameObject.tag=="Enemy"){
			if(collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile=="Fire"){
				EnemyState.Die1=true;
				HitDie();
			}
			if(collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile=="Ice" && EnemyState.Frozen==false){
				EnemyState.Frozen=true;	
			}
		}
		// Kill, KillAll and BrickUp all lead to the knock-away death with a hit effect.
		if(collider2D.tag =="Kill" && this.gameObject.tag=="Enemy"){
			EnemyState.Die1=true;
			HitDie();
		}
		if(collider2D.tag =="KillAll"  || collider2D.tag =="BrickUp"){
			if(this.gameObject.tag=="Enemy"){
				EnemyState.Die1=true;
				HitDie();
			}
		}
		
		// Thung squashes through Die2 without the stomp sound; Boom uses Die1 without the hit
		// effect.
		if(collider2D.tag =="Thung" && this.gameObject.tag=="Enemy"){
			EnemyState.Die2=true;
		}
		if(collider2D.tag =="Boom" && this.gameObject.tag=="Enemy"){
			EnemyState.Die1=true;
		}
		// Disable removes the enemy at once, with no points or effects.
		if(collider2D.tag =="Disable" && this.gameObject.tag=="Enemy"){
			Destroy(this.gameObject);
		}
		// Lava is checked regardless of tag, so it also burns a frozen or dying enemy.
		if(collider2D.tag =="Lava"){
			EnemyState.DieBurn=true;
		}
		
	}
	/// <summary>
	/// The cube is parented first and then moved 0.75 units above the pivot in world space, so it
	/// follows the enemy afterwards.
	/// </summary>
	public void Ice()
	{
		Vector3 itempPos2 =new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);
		cloneIce = Instantiate(CubeIce, itempPos2, Quaternion.identity) as GameObject;
		Vector3 itempPosCube =new Vector3(this.transform.position.x, this.transform.position.y+0.75f, this.transform.position.z);
		cloneIce.transform.SetParent(this.transform);
		cloneIce.transform.position=itempPosCube;
		
	}
	/// <summary>
	/// SetHold triggers a one-shot release here. The block unparents, becomes FrozenHold and takes
	/// its direction and throw force from the player's facing. A forward throw makes the body
	/// dynamic and pushes it, e.g. facing 1 with ThrowForce (4, 8) adds force (400, 100) and sets
	/// the controller's vertical force to 8. An upward throw (HoldUp) sets only the vertical force
	/// ThrowForceUp. hold is then cleared, and checkHoldDown waits for landing, which ends the
	/// freeze and triggers Die1.
	/// </summary>
	private void FixedUpdate(){
		if(hold==true){
			this.gameObject.transform.SetParent(null);
			FrozenHold=true;
			direction=player.transform.localScale.x;
			ThrowForceX=player.transform.localScale.x*ThrowForce.x;
			TurnOnGravity();
			if(HoldUp==false){
				this.GetComponent<Rigidbody2D>().isKinematic=false;
				TurnOnGravity();
				checkaddtest =true;
				Vector2 itempAddForCer = new Vector2(ThrowForceX*100, 100);
				this.GetComponent<Rigidbody2D>().AddForce(itempAddForCer);
				_controller.SetVerticalForce(ThrowForce.y);
			}else
			{
				_controller.SetVerticalForce(ThrowForceUp);
			}
			
			hold=false;
			checkHoldDown=true;
		}
		if(checkHoldDown==true){
			if(_controller.State.IsGrounded){
				FrozenHold=false;
				EnemyState.Frozen=false;
				EnemyState.Die1=true;
			}
		}
	}
	public void SetHold(bool bom){
			hold=bom;
	}
	/// <summary>
	/// Zeroes both the rigidbody and controller gravity and makes the body kinematic so the frozen
	/// block stays where it is.
	/// </summary>
	void TurnOffGravity()
    {
        this.GetComponent<Rigidbody2D>().gravityScale= 0f;
        _controller.Gravity = 0;
        this.GetComponent<Rigidbody2D>().isKinematic=true;
    }
    
    /// <summary>
    /// Restores gravity scale 1 and controller gravity -15. isKinematic is cleared only in the
    /// forward-throw branch of FixedUpdate.
    /// </summary>
    void TurnOnGravity()
    {
        this.GetComponent<Rigidbody2D>().gravityScale= 1f;
        _controller.Gravity = -15f;
    }
    /// <summary>
    /// Squash death. Points are 2 × PointDemEnemy, after which PointDemEnemy doubles and demEnemy
    /// counts up, so consecutive squashes escalate: 100 awards 200, the next 400. The text prefab
    /// is given its value before cloning so the clone shows it. The body is flattened to Y scale
    /// 0.3 and stopped. The coroutine starts again on every frame while Die2 is set, and the first
    /// to finish destroys the object about 1 s after the squash.
    /// </summary>
    void Die2(){
		if(EnemyState.Die2== true){
			this.gameObject.layer=0;
			
			if(checkDie2==false){
				checkDie2=true;
				PersistentSingleton<GameManager>.Instance.AddPoints(2*PersistentSingleton<GameManager>.Instance.PointDemEnemy);
				
				textPoint.GetComponent<MoveText>().SetText(2*PersistentSingleton<GameManager>.Instance.PointDemEnemy);
				Vector3 itempPos2 =new Vector3(this.transform.position.x, this.transform.position.y+0.8f, this.transform.position.z);
				GameObject clone2 = Instantiate(textPoint, itempPos2, Quaternion.identity) as GameObject;
				PersistentSingleton<GameManager>.Instance.demEnemy++;
				PersistentSingleton<GameManager>.Instance.PointDemEnemy*=2;
			}
			
			this.gameObject.tag="Untagged";
			this.transform.localScale= new Vector3(1f,0.3f,1f);
			this.GetComponent<Rigidbody2D>().velocity=new Vector3(0,0,0);
			aiSimpleWalk.SetSpeedRun(0);
			stompable.setTeen(false);
			StartCoroutine("WaitForDie2");
			
		}
	}
	IEnumerator WaitForDie2(){
		yield return new WaitForSeconds(1);
		Destroy(this.gameObject);
	}
	/// <summary>
	/// Knock-away death: awards PointsToAdd once, turns controller collisions off and jumps to an
	/// offset of direction × EndValueDie.x, EndValueDie.y with height HightDie, one hop over 2 s,
	/// ending at z = 0. Example: at x = 5 with direction -1 and EndValueDie (3, -4), it lands at
	/// (2, y - 4). The object is destroyed 2 s later.
	/// </summary>
	void Die(){
		if(EnemyState.Die1== true){
			this.gameObject.layer=0;
			
			if(checkDie1==false){
				checkDie1=true;
				PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);
				textPoint.GetComponent<MoveText>().SetText(PointsToAdd);
				Vector3 itempPos2 =new Vector3(this.transform.position.x, this.transform.position.y+0.8f, this.transform.position.z);
				GameObject clone2 = Instantiate(textPoint, itempPos2, Quaternion.identity) as GameObject;
			}
			
			this.gameObject.tag="Untagged";
			stompable.setTeen(false);
			aiSimpleWalk.AvoidFalling=false;
			
			EnemyState.Idle=false;
			_controller.CollisionsOff();
			Vector3 itempEnd =new Vector3(this.transform.position.x+direction*EndValueDie.x, this.transform.position.y+EndValueDie.y, 0);
			if(myAnim0==null || !myAnim0.IsPlaying()){
				myAnim0=transform.DOJump(itempEnd, HightDie, 1, 2, false);
			}
			StartCoroutine("WaitForDie");
			
		}
	}
	IEnumerator WaitForDie(){
		yield return new WaitForSeconds(2);
		Destroy(this.gameObject);
	}
	/// <summary>
	/// Casts left and right at heights 0.15 and 0.55 against LayerMask. A left hit sets direction 1
	/// and a right hit sets -1, and the right wins when both sides hit.
	/// </summary>
	void RaycastCheckDirection()
    {
		 Vector2 rayRightPos1 = new Vector2(transform.position.x, transform.position.y+0.15f);
		 Vector2 rayLeftPos1 = new Vector2(transform.position.x, transform.position.y+0.15f);
		 rayCheckRight1 = CorgiRayCast(rayRightPos1, Vector2.right, RayLength, LayerMask, true, Color.yellow);
        rayCheckLeft1 = CorgiRayCast(rayLeftPos1, Vector2.left, RayLength, LayerMask, true, Color.yellow);
        
        
        Vector2 rayRightPos2 = new Vector2(transform.position.x, transform.position.y+0.55f);
		 Vector2 rayLeftPos2 = new Vector2(transform.position.x, transform.position.y+0.55f);
		 rayCheckRight2 = CorgiRayCast(rayRightPos2, Vector2.right, RayLength, LayerMask, true, Color.yellow);
        rayCheckLeft2 = CorgiRayCast(rayLeftPos2, Vector2.left, RayLength, LayerMask, true, Color.yellow);
        
        if((rayCheckLeft1 || rayCheckLeft2)==true){
			direction=1;
			
		}
		if((rayCheckRight1 || rayCheckRight2)==true){
			direction=-1;
			
		}
    }
     /// <summary>
     /// Draws the ray with Debug.DrawRay and returns Physics2D.Raycast's first hit, which reads as
     /// true in a bool test only when a collider was hit.
     /// </summary>
     public static RaycastHit2D CorgiRayCast( Vector2 rayOriginPoint,  Vector2 rayDirection,  float rayDistance,  LayerMask mask,  bool debug,  Color color)
    {
        Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
        return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
    }
    /// <summary>
    /// Spawns the hit effect 0.2 units above the pivot and destroys it after 0.5 s.
    /// </summary>
    void HitDie(){
		Vector2 itempPos =new Vector2(transform.position.x, transform.position.y+0.2f);
		GameObject clone = Instantiate(Hiteffect, itempPos, Quaternion.identity) as GameObject;
		
		if (clone != null) {
			Destroy (clone, 0.5f);
		}
	}
	/// <summary>
	/// Chooses the upward-throw branch in FixedUpdate's next release.
	/// </summary>
	public void SetHoldUp(bool x){
		HoldUp=x;
	}
	
	/// <summary>
	/// Reactivates every child and re-enables every Behaviour on the object, this one included.
	/// </summary>
	public void OnBecameVisible ()  {
		this.enabled = true;
		for(int i =0; i<this.gameObject.transform.childCount; i++){
			this.gameObject.transform.GetChild(i).gameObject.SetActive(true);
		}
		foreach (Behaviour component in gameObject.GetComponents<Behaviour>()) {
   			 component.enabled=true;
		} 
       
    }

    /// <summary>
    /// Deactivates every child and disables every Behaviour, so Update, FixedUpdate and pending
    /// Invoke timing stop while the enemy is off screen.
    /// </summary>
    public void OnBecameInvisible () {
        
		for(int i =0; i<this.gameObject.transform.childCount; i++){
			this.gameObject.transform.GetChild(i).gameObject.SetActive(false);
		}
		foreach (Behaviour component in gameObject.GetComponents<Behaviour>()) {
   			 component.enabled=false;
		} 
		
		this.enabled = false;
    }
    /// <summary>
    /// Burn death: untagged and moved to layer 0, FireBurn attached once, and the object destroyed
    /// after 0.5 s; no points are awarded.
    /// </summary>
    void DieBurn(){
		if(EnemyState.DieBurn== true){
			this.gameObject.tag="Untagged";
			this.gameObject.layer=0;
			
			if(checkBurn==false){
				checkBurn=true;
				Vector3 itempPos2 =new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);
				GameObject clone2 = Instantiate(FireBurn, itempPos2, Quaternion.identity) as GameObject;
				clone2.transform.SetParent(this.transform);
				Destroy(this.gameObject, 0.5f);
			}
			
			
			
			
			
			
		}
	}
}
