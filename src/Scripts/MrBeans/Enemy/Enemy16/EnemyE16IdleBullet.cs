/*
 * Runs one enemy as a state machine whose flags live in an EnemyE16State object created in Start,
 * with the Heath counter choosing the main state: 3 floats without gravity, 2 walks and attacks, 1
 * sleeps and can be sent spinning. Each Update runs the passes Idle, IdleBullet, Check,
 * RaycastCheckDirection, Die and DieBurn in that order, then adjusts layer, gravity, the ground
 * collider and any ice cube to match the flags. Timed changes come from coroutines started by
 * name, and private bool latches make each coroutine or spawn start once per state entry. SetHold
 * and SetHoldUp arm a throw that FixedUpdate applies and then watches until landing.
 * OnTriggerEnter2D turns contact with tagged objects and with other enemies in dangerous states
 * into death, freezing, burning or a flip.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class EnemyE16IdleBullet : MonoBehaviour
{	
    /// <summary>
    /// Character controller used for grounding checks, its Gravity value and direct horizontal and
    /// vertical forces.
    /// </summary>
    public ControllerEnemy _controller;
    /// <summary>
    /// Stomp cooldown latch: cleared when a stomp costs a Heath point and set again by WaitForHeath
    /// 0.5 s later, so a held contact removes at most one point per half second.
    /// </summary>
    private bool check = true;
	/// <summary>
	/// Lets the Heath == 1 branch of Check enter Sleep only once; the Heath == 2 branch sets it
	/// again for the next cycle.
	/// </summary>
	private bool checkSleep = true;
	/// <summary>
	/// Keeps StartWakeUp from being started again on every frame of Sleep; cleared when the
	/// coroutine ends or is stopped.
	/// </summary>
	private bool checkWakeUp;
	/// <summary>
	/// Latch for StartWakeUpFull while in WakeUp, cleared when that coroutine finishes.
	/// </summary>
	private bool checkWakeUpFull;
	/// <summary>
	/// Latch for WaitForFullWakeUp while in FullWakeUp, cleared when that coroutine finishes.
	/// </summary>
	private bool checkFullWakeUp;
	/// <summary>
	/// Score granted once by Die and shown by the spawned point text.
	/// </summary>
	public int PointsToAdd = 50;
    public EnemyE16State EnemyState { get; protected set; }
    public AISimpleWalk aiSimpeWalk;
    public StompableE16Bullet stompable;
    /// <summary>
    /// Read by Check as a state selector: 3 floats (IdleBullet), 2 walks (Idle), 1 sleeps, 0 dies.
    /// </summary>
    public int Heath;
    public float Speed;
    public float SpeedIdleBullet;
    /// <summary>
    /// Horizontal sign (+1 or -1) for the death jump; written by the wall raycasts, by side hits in
    /// triggers and by the player's facing on a throw.
    /// </summary>
    private float direction;
    /// <summary>
    /// Ice cube spawned by Ice and parented to this enemy; Update removes it once Frozen ends.
    /// </summary>
    private GameObject cloneIce;
    /// <summary>
    /// Makes the frozen block spawn the ice cube and start WaitForFrozen only once per freeze; Idle
    /// clears it.
    /// </summary>
    private bool checkIce;
	public GameObject CubeIce;
    public LayerMask LayerMask = 0;
    public GameObject Hold;
	public int n;	
	private bool checkSpinFrozen;
	/// <summary>
	/// Set when an Ice projectile freezes the enemy out of IdleBullet, so the frozen block keeps
	/// gravity at zero and the enemy stays in the air.
	/// </summary>
	private bool checkFlyFrozen;
	/// <summary>
	/// Makes the Attack block fire and start WaitForAttack once per attack; Idle clears it.
	/// </summary>
	private bool checkAttack;
    /// <summary>
    /// Attack cooldown: while true, Idle will not switch to Attack; WaitForIdle clears it 4 s after
    /// an attack begins.
    /// </summary>
    private bool checkAtt;
    /// <summary>
    /// Copied from EnemyState on every Update, so writing these by hand has no lasting effect.
    /// </summary>
    public bool idle;
    public bool fly;
    public bool attack;
    public bool sleep;
    public bool wakeUp;
    public bool fullWakeUp;
    /// <summary>
    /// Child object whose BoxCollider2D Update enables and resizes while the enemy sleeps or is
    /// frozen.
    /// </summary>
    public GameObject ground;
    private Transform player;	
    /// <summary>
    /// Becomes true the first time the enemy is found parented while sleeping or frozen; after that
    /// Update no longer re-enables or resizes the ground collider. Nothing in this class clears it.
    /// </summary>
    private bool checkParent;
    /// <summary>
    /// Set by SetHold to the negated player facing; when negative, the Spin block flips the enemy
    /// once and resets it to 0.
    /// </summary>
    private float directionSpin;
    public float SpeedSpin;
    private bool playClip;
    /// <summary>
    /// Set when a thrown frozen enemy lands, so the ice cube plays its break animation and is
    /// destroyed after a delay instead of at once.
    /// </summary>
    private bool throwDie;
    public GameObject textPoint;
    /// <summary>
    /// Ensures Die grants points and spawns the point text only on the first frame of Die1.
    /// </summary>
    private bool checkDie1;
    /// <summary>
    /// While true, Update pushes the enemy horizontally by ThrowForceX on every airborne frame; set
    /// by a throw and cleared on landing while asleep.
    /// </summary>
    private bool checkaddtest;
    public AudioClip EnemyStomp;
    public GameObject Fire;
    private GameObject cloneFire;

    //Die
    public float HightDie;
    public Vector3 EndValueDie;
    /// <summary>
    /// Death jump tween; Die starts a new one only when there is none or it has stopped playing.
    /// </summary>
    private DG.Tweening.Sequence myAnim0;
    private RaycastHit2D rayCheckRight1;
    private RaycastHit2D rayCheckLeft1;
    private RaycastHit2D rayCheckRight2;
    private RaycastHit2D rayCheckLeft2;
    /// <summary>
    /// Length of each of the four wall-probing rays cast every frame.
    /// </summary>
    public float RayLength;
    public GameObject Hiteffect;
	private bool checkSpin;
	private GameObject gameObj;
    
    /// <summary>
    /// Throw tuning: x is multiplied by the player's facing for the horizontal push, y is the
    /// vertical force of a normal throw.
    /// </summary>
    public Vector2 ThrowForce;
    private float ThrowForceX;
    /// <summary>
    /// Throw request set through SetHold and consumed (reset to false) by the next FixedUpdate.
    /// </summary>
    public bool hold;
    /// <summary>
    /// Set after a throw so FixedUpdate watches for landing; cleared when a sleeping enemy lands.
    /// </summary>
    private bool checkHoldDown;
    /// <summary>
    /// True from a throw until landing; collision code reads this flag on other enemies to decide
    /// whether their frozen body is lethal.
    /// </summary>
    public bool FrozenHold;
    
    /// <summary>
    /// Vertical force used instead of ThrowForce.y when SetHoldUp(true) was called.
    /// </summary>
    public float ThrowForceUp;
    private bool HoldUp;
    /// <summary>
    /// Keeps DieBurn from spawning fire and scheduling destruction more than once.
    /// </summary>
    private bool checkBurn;
    public GameObject FireBurn;

  
    void Start()
    {
        // Layer 12 is the value Update restores while the enemy is awake; 10 is used while
        // sleeping or frozen and 0 once dying.
        gameObject.tag = ("Enemy");
        gameObject.layer = 12;
        GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
        // Without a Player object Start stops here, before EnemyState is created.
        if (playerObj == null)
        {
            Debug.LogError("Couldn't find an object with tag 'Player'");
            return;
        }
        player = playerObj.transform;
        EnemyState = new EnemyE16State();
        EnemyState.Initialize();
        // The enemy always starts in IdleBullet; on the first frame Check replaces this with Idle
        // when Heath is 2 or Sleep when Heath is 1.
        EnemyState.IdleBullet = true;
        TurnOffGravity();
    }

    void Update()
    {

        // Keeps a thrown enemy moving: each airborne frame adds ThrowForceX, for example -4 per
        // frame after a throw to the left with ThrowForce.x = 4.
        if (checkaddtest)
        {
            if (!_controller.State.IsGrounded)
            {
                _controller.AddHorizontalForce(ThrowForceX);
            }
        }

        // Anything that falls below y = -10 is removed outright, with no score.
        if (transform.position.y < -10f)
        {
            Destroy(gameObject);
        }

        // The passes run in this fixed order, so a state Check sets this frame is first seen by
        // Idle and IdleBullet on the next frame.
        Idle();
        IdleBullet();
        Check();
        RaycastCheckDirection();
        Die();
        DieBurn();

        idle = EnemyState.Idle;
        fly = EnemyState.Fly;
        attack = EnemyState.Attack;
        sleep = EnemyState.Sleep;
        wakeUp = EnemyState.WakeUp;
        fullWakeUp = EnemyState.FullWakeUp;

        // Sleeping or frozen: the enemy switches to layer 10 and stops avoiding ledges, and the
        // ground child gets a collider 0.6 tall (offset 0.3) for Sleep or 0.7 tall (offset 0.4)
        // for Frozen.
        if (EnemyState.Sleep || EnemyState.Frozen)
        {
			aiSimpeWalk.AvoidFalling = false;
            gameObject.layer = 10;
            if (!checkParent)
            {
                TurnOffGravity();
                ground.SetActive(true);
                if (EnemyState.Sleep)
                {
                    ground.GetComponent<BoxCollider2D>().size = new Vector2(0.45f, 0.6f);
                    ground.GetComponent<BoxCollider2D>().offset = new Vector2(0.09f, 0.3f);
                }
                if (EnemyState.Frozen)
                {
                    ground.GetComponent<BoxCollider2D>().size = new Vector2(0.45f, 0.7f);
                    ground.GetComponent<BoxCollider2D>().offset = new Vector2(0.09f, 0.4f);
                }
            }
            // Once something has parented the enemy, its ground collider is turned off and
            // checkParent stays true from then on.
            if (gameObject.transform.parent != null)
            {
                ground.SetActive(false);
                checkParent = true;
            }
        }
        else
        {
            // Awake and not dying: back on layer 12 and stompable again; dying states keep layer
            // 0.
            if (!EnemyState.Die1 && !EnemyState.Die2 && !EnemyState.DieBurn)
            {
                gameObject.layer = 12;
                stompable.setTeen(true);
            }
            // Only the floating state keeps gravity off; every other awake state turns gravity on
            // each frame.
            if (EnemyState.IdleBullet)
            {
                TurnOffGravity();
            }
            else
            {
                TurnOnGravity();
            }
            ground.SetActive(false);
            // Any parent picked up while sleeping or frozen is dropped as soon as the enemy is
            // awake.
            gameObject.transform.SetParent(null);
        }
        // Cleanup after a freeze ends: after a throw the cube is detached and plays SmallCubeDie
        // with a 0.7 s delayed destroy, otherwise it is destroyed at once.
        if (!EnemyState.Frozen && cloneIce != null)
        {
            if (throwDie)
            {
                cloneIce.transform.SetParent(null);
                cloneIce.GetComponentInChildren<tk2dSpriteAnimator>().Play("SmallCubeDie");
                if (!playClip)
                {
                    playClip = false;
                    Destroy(cloneIce, 0.7f);
                }
            }
            else
            {
                Destroy(cloneIce);
            }
        }
		// Walking-direction flips stay off while dying, sleeping, frozen or waking.
		if (EnemyState.Die1 || EnemyState.Sleep || EnemyState.Frozen || EnemyState.WakeUp || EnemyState.DieBurn)
        {
            aiSimpeWalk.SetCheckFlipEnemy(false);
        }
        else
        {
            aiSimpeWalk.SetCheckFlipEnemy(true);
        }
    }

    /// <summary>
    /// Walking state. Each frame it restores walking settings; once aiSimpeWalk reports the player
    /// in range and checkAtt is clear, it stops, switches to Attack and starts the 4 s cooldown.
    /// Example: an attack at t = 0 returns to Idle at 0.73 s through WaitForAttack, but the next
    /// attack cannot begin before t = 4 s.
    /// </summary>
    private void Idle()
    {
        if (EnemyState.Die1 || EnemyState.Die2)
        {
            return;
        }
        if (EnemyState.Idle)
        {
            stompable.setTeen(true);
            checkIce = false;
            aiSimpeWalk.SetCheckRangerMove(true);
            aiSimpeWalk.CheckRangerPlayer = true;
            aiSimpeWalk.SetSpeedRun(Speed);
            EnemyState.FullWakeUp = false;
            EnemyState.WakeUp = false;
            EnemyState.Spin = false;
            checkAttack = false;
            if (aiSimpeWalk.ranger)
            {
                if (!checkAtt)
                {
                    EnemyState.Idle = false;
                    EnemyState.Attack = true;
                    checkAtt = true;
                    aiSimpeWalk.SetSpeedRun(0);
                    StartCoroutine("WaitForIdle");
                }
            }
        }
    }

    IEnumerator WaitForIdle()
    {
        yield return new WaitForSeconds(4f);
        checkAtt = false;
    }

    /// <summary>
    /// Floating state: gravity is zeroed and the vertical force reset on every frame, so the enemy
    /// moves only horizontally at SpeedIdleBullet and ignores ledges and player range.
    /// </summary>
    private void IdleBullet()
    {
        if (EnemyState.Die1 || EnemyState.Die2)
        {
            return;
        }
        if (EnemyState.IdleBullet)
        {
            TurnOffGravity();
            _controller.Gravity = 0;
            aiSimpeWalk.AvoidFalling = false;
            aiSimpeWalk.CheckRangerPlayer = false;
            aiSimpeWalk.SetSpeedRun(SpeedIdleBullet);
            _controller.SetVerticalForce(0f);
        }
    }

    /// <summary>
    /// Stomp handling plus Heath-to-state mapping. A stomp costs one point only while Heath &gt; 1
    /// and the enemy is not frozen, so stomps alone never take Heath below 1; at 1 stomps drive
    /// Sleep, Spin and waking instead. Example: Heath 3 stomped becomes 2, and the Heath == 2 block
    /// in the same call switches IdleBullet to Idle.
    /// </summary>
    private void Check()
    {
        if (stompable.hit && check && Heath > 1 && !EnemyState.Frozen)
        {
            Heath = Heath - 1;
            check = false;
            StartCoroutine("WaitForHeath");
            if (EnemyStomp != null)
            PersistentSingleton<SoundsManager>.Instance.PlaySound(EnemyStomp, transform.position);
        }
        // Once dying, no state mapping runs, though the stomp branch above may still have run.
        if (EnemyState.Die1 || EnemyState.Die2)
        {
            return;
        }
        if (Heath == 3 && !EnemyState.Frozen)
        {
            EnemyState.IdleBullet = true;
            EnemyState.Idle = false;
            EnemyState.Sleep = false;
            EnemyState.Die1 = false;
            EnemyState.Spin = false;
        }
        if (Heath == 2 && !EnemyState.Frozen)
        {
            EnemyState.IdleBullet = false;
            EnemyState.Idle = true;
            EnemyState.Sleep = false;
            EnemyState.Die1 = false;
			checkSleep = true;
			EnemyState.Spin = false;
            EnemyState.FullWakeUp = false;
            EnemyState.WakeUp = false;
        }
        // First frame at Heath 1 enters Sleep; WaitForDelay sets checkSpin 0.8 s later, so the
        // stomp that caused sleep cannot also start a spin.
        if (Heath == 1)
        {
            if (checkSleep)
            {
                if (!EnemyState.Frozen)
                {
					EnemyState.IdleBullet = false;
                    EnemyState.Idle = false;
                    EnemyState.Sleep = true;
                    EnemyState.Die1 = false;
					checkSleep = false;
					EnemyState.Spin = false;
                    StartCoroutine("WaitForDelay");
                    checkSpin = false;
                }
            }
        }
        // Heath 0 sets both death flags and returns before any other state block.
        if (Heath == 0)
        {
            EnemyState.Die1 = true;
            EnemyState.Die2 = true;
            EnemyState.IdleBullet = false;
            EnemyState.Idle = false;
            EnemyState.Sleep = false;
            return;
        }
        // While sleeping the enemy stays still at Heath 1. A stomp after the 0.8 s delay cancels
        // the wake-up timer and starts Spin; otherwise Hold is enabled and the 6 s StartWakeUp is
        // started once.
        if (EnemyState.Sleep)
        {
            gameObject.layer = 10;
            Heath = 1;
            aiSimpeWalk.SetSpeedRun(0f);
            aiSimpeWalk.SetVerticalSpeed(0f);
            if (stompable.hitSleep && checkSpin)
            {
                StopCoroutine("StartWakeUp");
                checkWakeUp = false;
                EnemyState.Sleep = false;
                EnemyState.Spin = true;
            }
            else
            {
                Hold.SetActive(true);
                if (!checkWakeUp)
                {
                    checkWakeUp = true;
                    StartCoroutine("StartWakeUp");
                }
            }
        }
        // Spin: a new stomp after the delay puts it back to Sleep. Otherwise it drops any parent,
        // disables Hold and moves at SpeedSpin without ledge avoidance, then returns so the blocks
        // below are skipped this frame.
        if (EnemyState.Spin)
        {
            if (stompable.hitSpin && checkSpin)
            {
                Debug.Log("spin");
                EnemyState.Spin = false;
                EnemyState.Sleep = true;
            }
            else
            {
                gameObject.transform.SetParent(null);
                aiSimpeWalk.SetCheckRangerMove(false);
                Hold.SetActive(false);
                checkSleep = false;
                Heath = 1;
                EnemyState.Die1 = false;
				EnemyState.IdleBullet = false;
                EnemyState.Idle = false;
                EnemyState.Sleep = false;
                EnemyState.FullWakeUp = false;
                EnemyState.WakeUp = false;
                // A negative directionSpin (player facing positive at pickup) flips once and is
                // reset, whichever way the enemy faces; it stays 0 until the next SetHold.
                if (directionSpin < 0)
                {
                    if (transform.localScale.x > 0)
                    {
                        directionSpin = 0f;
                        aiSimpeWalk.Flip();
						Debug.Log("direction <0 && x>0");
                    }
                    else
                    {
                        directionSpin = 0f;
                        aiSimpeWalk.Flip();
                        Debug.Log("direction <0 && x<0");
                    }
                }
                aiSimpeWalk.SetSpeedRun(SpeedSpin);
                aiSimpeWalk.AvoidFalling = false;
                return;
            }
        }
        // WakeUp: a stomp sends it to Spin at once; otherwise StartWakeUpFull moves it to
        // FullWakeUp after 1 s.
        if (EnemyState.WakeUp)
        {
            Hold.SetActive(false);
            if (!stompable.hit && !checkWakeUpFull)
            {
                checkWakeUpFull = true;
                StartCoroutine("StartWakeUpFull");
            }
            else if (stompable.hit)
            {
                EnemyState.Spin = true;
                return;
            }
        }
        // FullWakeUp: a stomp puts it back to Sleep; otherwise WaitForFullWakeUp returns it to
        // Idle with Heath 2 after 1 s.
        if (EnemyState.FullWakeUp)
        {
            Hold.SetActive(false);
            if (!stompable.hit && !checkFullWakeUp)
            {
                checkFullWakeUp = true;
                StartCoroutine("WaitForFullWakeUp");
            }
            else if (stompable.hit)
            {
                EnemyState.Sleep = true;
                return;
            }
        }

        //FrozenIce
        if (EnemyState.Frozen)
        {
            if (!EnemyState.Die1 && !EnemyState.Die2)
            {
                Hold.SetActive(false);
                stompable.setTeen(false);
                EnemyState.Idle = false;
                EnemyState.IdleBullet = false;
                aiSimpeWalk.SetCheckRangerMove(false);
                if (!checkIce)
                {
                    aiSimpeWalk.SetSpeedRun(0);
                    Invoke("Ice", 0);
                    checkIce = true;
                    StartCoroutine("WaitForFrozen");
                }
                if (checkFlyFrozen)
                {
                    GetComponent<Rigidbody2D>().gravityScale = 0;
                    _controller.Gravity = 0;
                }
                if (checkSpinFrozen)
                {
                    aiSimpeWalk.SetSpeedRun(3);
                }
            }
        }
        // Attack: fires one shot and starts the 0.73 s timer back to Idle; setting checkAtt here
        // also blocks a repeat attack until WaitForIdle clears it.
        if (EnemyState.Attack)
        {
            Hold.SetActive(false);
            EnemyState.Idle = false;
            if (!checkAttack)
            {
				checkAtt = true;
                aiSimpeWalk.SetSpeedRun(0f);
                Invoke("FireE16", 0f);
                checkAttack = true;
                StartCoroutine("WaitForAttack");
            }
        }
    }

    IEnumerator WaitForAttack()
    {
        yield return new WaitForSeconds(0.73f);
        EnemyState.Attack = false;
        EnemyState.Idle = true;
    }

    /// <summary>
    /// Spawns the projectile 0.6 above the pivot and 0.8 units against the sign of localScale.x,
    /// for example at x - 0.8 when localScale.x is 1, and passes localScale.x as its direction.
    /// </summary>
    public void FireE16()
    {
        Vector3 _positionInFront = new Vector3(transform.position.x - transform.localScale.x * 0.8f, transform.position.y + 0.6f, transform.position.z);
        cloneFire = Instantiate(Fire, _positionInFront, Quaternion.identity) as GameObject;
        cloneFire.transform.position = new Vector3(transform.position.x - transform.localScale.x * 0.8f, transform.position.y + 0.6f, transform.position.z);
        cloneFire.GetComponent<FireEnemyE16>().SetDirection(transform.localScale.x);
    }

    /// <summary>
    /// Spawns the ice cube and parents it to the enemy 0.4 above the pivot. With positive scale the
    /// x offset is localScale.x * 0.091, with negative scale a fixed -0.091; a zero scale leaves
    /// the cube at the pivot.
    /// </summary>
    public void Ice()
    {
        Vector3 _positionInFront = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        cloneIce = Instantiate(CubeIce, _positionInFront, Quaternion.identity) as GameObject;
        Vector3 _position1 = new Vector3(transform.position.x + transform.localScale.x * 0.091f, transform.position.y + 0.4f, transform.position.z);
        cloneIce.transform.SetParent(transform);
        if (transform.localScale.x > 0)
        {
            cloneIce.transform.position = _position1;
        }
        if (transform.localScale.x < 0)
        {
            cloneIce.transform.position = new Vector3(transform.position.x - 0.091f, transform.position.y + 0.4f, transform.position.z);
        }
    }

    /// <summary>
    /// Thaw after 6 s: frozen ends, the enemy walks again with gravity on and the cube is removed.
    /// </summary>
    IEnumerator WaitForFrozen()
    {
        yield return new WaitForSeconds(6f);
        gameObject.tag = ("Enemy");
        EnemyState.Frozen = false;
        EnemyState.Idle = true;
        TurnOnGravity();
        DestroyObject(cloneIce);
        aiSimpeWalk.SetCheckRangerMove(true);
    }

    /// <summary>
    /// Death by jump. The first Die1 frame grants points and spawns text 0.8 above; every frame it
    /// disables collisions and, if no tween plays, jumps toward position plus (direction *
    /// EndValueDie.x, EndValueDie.y) over 2 s. Example: at (5, 0) with direction 1 and EndValueDie
    /// (2, 1) the target is (7, 1).
    /// </summary>
    private void Die()
    {
        if (EnemyState.Die1)
        {
            if (!checkDie1)
            {
                checkDie1 = true;
                PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);
                textPoint.GetComponent<MoveText>().SetText(PointsToAdd);
                Vector3 _positionPoint = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
                GameObject pointsObj = Instantiate(textPoint, _positionPoint, Quaternion.identity) as GameObject;
            }
            gameObject.layer = 0;
            gameObject.tag = ("Untagged");
            stompable.setTeen(false);
            aiSimpeWalk.AvoidFalling = false;
            EnemyState.IdleBullet = false;
            EnemyState.Idle = false;
            EnemyState.Sleep = false;
            _controller.CollisionsOff();
            Vector3 _end = new Vector3(transform.position.x + direction * EndValueDie.x, transform.position.y + EndValueDie.y, 0f);
            if (myAnim0 == null || !myAnim0.IsPlaying())
            {
                myAnim0 = transform.DOJump(_end, HightDie, 1, 2f);
            }
            // Started on every Die1 frame; the first of these to finish, 2 s after death began,
            // destroys the object.
            StartCoroutine("WaitForDie");
        }
    }

    IEnumerator WaitForDie()
    {
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }

    /// <summary>
    /// Casts rays left and right at heights 0.15 and 0.55. A hit on the left sets direction to 1
    /// and on the right to -1, so the death jump leads away from the wall; with both hit, right
    /// wins, and with none the old value stays.
    /// </summary>
    private void RaycastCheckDirection()
    {
        Vector2 _point1 = new Vector2(transform.position.x, transform.position.y + 0.15f);
        Vector2 _point2 = new Vector2(transform.position.x, transform.position.y + 0.55f);
        rayCheckRight1 = CorgiRayCast(_point1, Vector2.right, RayLength, LayerMask, true, Color.yellow);
        rayCheckLeft1 = CorgiRayCast(_point1, Vector2.left, RayLength, LayerMask, true, Color.yellow);
        rayCheckRight2 = CorgiRayCast(_point2, Vector2.right, RayLength, LayerMask, true, Color.yellow);
        rayCheckLeft2 = CorgiRayCast(_point2, Vector2.left, RayLength, LayerMask, true, Color.yellow);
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
    /// Draws the ray in the scene view and returns the 2D raycast result, which converts to true
    /// only when a collider in the mask was hit.
    /// </summary>
    public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
    {
        Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
        return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
    }

    /// <summary>
    /// Spawns the hit effect 0.2 above the pivot and removes it after 0.5 s.
    /// </summary>
    private void HitDie()
    {
        Vector2 _position = new Vector2(transform.position.x, transform.position.y + 0.2f);
        GameObject b = Instantiate(Hiteffect, _position, Quaternion.identity) as GameObject;
        if (b != null)
        {
            Destroy(b, 0.5f);
        }
    }

    /// <summary>
    /// Ends Sleep after 6 s unless a spin has already started: a stomp held at that moment starts
    /// Spin, otherwise WakeUp. Example full recovery: sleep at 0 s, WakeUp at 6 s, FullWakeUp at 7
    /// s, Idle with Heath 2 at 8 s.
    /// </summary>
    IEnumerator StartWakeUp()
    {
        yield return new WaitForSeconds(6f);
        checkWakeUp = false;
        gameObject.tag = ("Enemy");
        Hold.SetActive(false);
        if (!EnemyState.Spin)
        {
            if (stompable.hit)
            {
                EnemyState.Spin = true;
                EnemyState.Sleep = false;
            }
            else
            {
                EnemyState.Sleep = false;
                EnemyState.WakeUp = true;
            }
        }
    }

    /// <summary>
    /// After 1 s of WakeUp, moves on to FullWakeUp, or back to Sleep if a stomp is held.
    /// </summary>
    IEnumerator StartWakeUpFull()
    {
        yield return new WaitForSeconds(1f);
        checkWakeUpFull = false;
        if (!stompable.hit)
        {
            EnemyState.WakeUp = false;
            EnemyState.FullWakeUp = true;
        }
        else
        {
            EnemyState.Sleep = true;
        }
    }

    /// <summary>
    /// After 1 s of FullWakeUp, Heath 2 returns the enemy to walking; a held stomp sends it back to
    /// Sleep.
    /// </summary>
    IEnumerator WaitForFullWakeUp()
    {
        yield return new WaitForSeconds(1f);
        checkFullWakeUp = false;
        if (!stompable.hit)
        {
            EnemyState.FullWakeUp = false;
            EnemyState.Idle = true;
            Heath = 2;
        }
        else
        {
            EnemyState.FullWakeUp = false;
            EnemyState.Sleep = true;
        }
    }

    IEnumerator WaitForDelay()
    {
        yield return new WaitForSeconds(.8f);
        checkSpin = true;
    }

    IEnumerator WaitForHeath()
    {
        yield return new WaitForSeconds(.5f);
        check = true;
    }

    /// <summary>
    /// Reacts only while still tagged Enemy, so a dying enemy (untagged) ignores all of these
    /// except Lava.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collider2D)
    {
        if (collider2D.tag == "Enemy" && gameObject.tag == ("Enemy"))
        {
            gameObj = collider2D.gameObject;
			// Each known enemy type is tested on its own: if it is in a state that type treats as
			// dangerous, this enemy dies and takes its jump direction from the side stompable
			// reports; otherwise a side contact just flips it. Dangerous states vary: some types
			// count RunFast, RunReady or Spin, and every type counts being frozen while thrown.
			if (gameObj.GetComponent<Enemy1>() != null)
            {
				if (collider2D.tag == "Enemy" && (gameObj.GetComponent<Enemy1>().EnemyState.RunFast || gameObj.GetComponent<Enemy1>().EnemyState.RunReady || gameObj.GetComponent<Enemy1>().EnemyState.Spin || (gameObj.GetComponent<Enemy1>().EnemyState.Frozen && gameObj.GetComponent<Enemy1>().FrozenHold)))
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
					aiSimpeWalk.Flip();
				}
            }
			if (gameObj.GetComponent<EnemyE03IdleBullet>() != null)
            {
				if (collider2D.tag == "Enemy" && (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunFast || gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunReady || gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Spin || (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE03IdleBullet>().FrozenHold)))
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
					aiSimpeWalk.Flip();
				}
            }
			if (gameObj.GetComponent<EnemyE00>() != null)
            {
                if ((collider2D.tag == "Enemy" && (gameObj.GetComponent<EnemyE00>().EnemyState.RunFast || gameObj.GetComponent<EnemyE00>().EnemyState.RunReady || (gameObj.GetComponent<EnemyE00>().EnemyState.Frozen && gameObj.GetComponent<EnemyE00>().FrozenHold))))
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
                        direction = -1;
                    }
                }
                else if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpeWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE01>() != null)
            {
                if (collider2D.tag == "Enemy" && (gameObj.GetComponent<EnemyE01>().EnemyState.Spin || (gameObj.GetComponent<EnemyE01>().EnemyState.Frozen && gameObj.GetComponent<EnemyE01>().FrozenHold)))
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
                        direction = -1;
                    }
                }
                else if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpeWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE01IdleBullet>() != null)
            {
                if (collider2D.tag == "Enemy" && (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Spin || (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE01IdleBullet>().FrozenHold)))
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
                        direction = -1;
                    }
                }
                else if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpeWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE16>() != null)
            {
                if (collider2D.tag == "Enemy" && (gameObj.GetComponent<EnemyE16>().EnemyState.Spin || (gameObj.GetComponent<EnemyE16>().EnemyState.Frozen && gameObj.GetComponent<EnemyE16>().FrozenHold)))
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1f;
                    }
                    if (stompable.hitRight)
                    {
                        direction = -1;
                    }
                }
                else if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpeWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE16IdleBullet>() != null)
            {
                if (collider2D.tag == "Enemy" && (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Spin || (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE16IdleBullet>().FrozenHold)))
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1f;
                    }
                    if (stompable.hitRight)
                    {
                        direction = -1;
                    }
                }
                else if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpeWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE02>() != null)
            {
                if (collider2D.tag == "Enemy" && (gameObj.GetComponent<EnemyE02>().EnemyState.Frozen && gameObj.GetComponent<EnemyE02>().FrozenHold))
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1f;
                    }
                    if (stompable.hitRight)
                    {
                        direction = -1;
                    }
                }
                else if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpeWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE02IdleBullet>() != null)
            {
                if (collider2D.tag == "Enemy" && (gameObj.GetComponent<EnemyE02IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE02IdleBullet>().FrozenHold))
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1f;
                    }
                    if (stompable.hitRight)
                    {
                        direction = -1;
                    }
                }
                else if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpeWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE04>() != null)
            {
                if (collider2D.tag == "Enemy" && (gameObj.GetComponent<EnemyE04>().EnemyState.Frozen && gameObj.GetComponent<EnemyE04>().FrozenHold))
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1f;
                    }
                    if (stompable.hitRight)
                    {
                        direction = -1;
                    }
                }
                else if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpeWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE07>() != null)
            {
                if (collider2D.tag == "Enemy" && (gameObj.GetComponent<EnemyE07>().EnemyState.Frozen && gameObj.GetComponent<EnemyE07>().FrozenHold))
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1f;
                    }
                    if (stompable.hitRight)
                    {
                        direction = -1;
                    }
                }
                else if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpeWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE07B>() != null)
            {
                if (collider2D.tag == "Enemy" && (gameObj.GetComponent<EnemyE07B>().EnemyState.Frozen && gameObj.GetComponent<EnemyE07B>().FrozenHold))
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1f;
                    }
                    if (stompable.hitRight)
                    {
                        direction = -1;
                    }
                }
                else if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpeWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE10>() != null)
            {
                if (collider2D.tag == "Enemy" && (gameObj.GetComponent<EnemyE10>().EnemyState.Frozen && gameObj.GetComponent<EnemyE10>().FrozenHold))
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1f;
                    }
                    if (stompable.hitRight)
                    {
                        direction = -1;
                    }
                }
                else if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpeWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE11>() != null)
            {
                if (collider2D.tag == "Enemy" && (gameObj.GetComponent<EnemyE11>().EnemyState.Frozen && gameObj.GetComponent<EnemyE11>().FrozenHold))
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1f;
                    }
                    if (stompable.hitRight)
                    {
                        direction = -1;
                    }
                }
                else if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpeWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE12>() != null)
            {
                if (collider2D.tag == "Enemy" && (gameObj.GetComponent<EnemyE12>().EnemyState.Frozen && gameObj.GetComponent<EnemyE12>().FrozenHold))
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1f;
                    }
                    if (stompable.hitRight)
                    {
                        direction = -1;
                    }
                }
                else if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpeWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE13>() != null)
            {
                if (collider2D.tag == "Enemy" && (gameObj.GetComponent<EnemyE13>().EnemyState.Frozen && gameObj.GetComponent<EnemyE13>().FrozenHold))
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1f;
                    }
                    if (stompable.hitRight)
                    {
                        direction = -1;
                    }
                }
                else if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpeWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE14>() != null)
            {
                if (collider2D.tag == "Enemy" && (gameObj.GetComponent<EnemyE14>().EnemyState.Frozen && gameObj.GetComponent<EnemyE14>().FrozenHold))
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1f;
                    }
                    if (stompable.hitRight)
                    {
                        direction = -1;
                    }
                }
                else if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpeWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE15>() != null)
            {
                if (collider2D.tag == "Enemy" && (gameObj.GetComponent<EnemyE15>().EnemyState.Frozen && gameObj.GetComponent<EnemyE15>().FrozenHold))
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1f;
                    }
                    if (stompable.hitRight)
                    {
                        direction = -1;
                    }
                }
                else if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpeWalk.Flip();
                }
            }
        }
        // Ice projectiles freeze only an enemy that is not already frozen, sleeping or spinning;
        // freezing from IdleBullet records checkFlyFrozen so it stays airborne.
        if (collider2D.tag == "ProjectileMain" && gameObject.tag == ("Enemy") && collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice" && !EnemyState.Frozen && !EnemyState.Sleep && !EnemyState.Spin)
        {
            if (EnemyState.Spin)
            {
                checkSpinFrozen = true;
                EnemyState.Spin = false;
            }
            if (EnemyState.IdleBullet)
            {
                checkFlyFrozen = true;
                EnemyState.IdleBullet = false;
            }
            EnemyState.Frozen = true;
        }
        // Kill and KillAll cause death with a hit effect, while Thung and Boom below cause death
        // without one.
        if (collider2D.tag == "Kill" && gameObject.tag == ("Enemy"))
        {
            EnemyState.Die1 = true;
            HitDie();
        }
        if (collider2D.tag == "KillAll" && gameObject.tag == ("Enemy"))
        {
            EnemyState.Die1 = true;
            HitDie();
        }
		// A BrickUp trigger pushes the enemy up by a vertical force of 3.
		if (collider2D.tag == "BrickUp" && gameObject.tag == ("Enemy"))
		{
			MoveUp();
		}
        if (collider2D.tag == "Thung" && gameObject.tag == ("Enemy"))
        {
            EnemyState.Die1 = true;
        }
        if (collider2D.tag == "Boom" && gameObject.tag == ("Enemy"))
        {
            EnemyState.Die1 = true;
        }
        if (collider2D.tag == "Disable" && gameObject.tag == ("Enemy"))
        {
            Destroy(gameObject);
        }
        // Lava burns the enemy whatever its tag, so even a dying enemy can switch to DieBurn.
        if (collider2D.tag == "Lava")
        {
            EnemyState.DieBurn = true;
        }
    }

    /// <summary>
    /// Zeroes both Rigidbody2D and controller gravity and makes the body kinematic.
    /// </summary>
    private void TurnOffGravity()
    {
        GetComponent<Rigidbody2D>().gravityScale = 0;
        _controller.Gravity = 0;
        GetComponent<Rigidbody2D>().isKinematic = true;
    }

    /// <summary>
    /// Restores gravity scale 1 and controller gravity -15; it leaves isKinematic as it was, so
    /// only a throw makes the body dynamic again.
    /// </summary>
    private void TurnOnGravity()
    {
        GetComponent<Rigidbody2D>().gravityScale = 1;
        _controller.Gravity = -15;
    }

    /// <summary>
    /// Applies a throw once per SetHold(true). ThrowForceX and direction follow the player's
    /// facing, for example -4 and -1 with scale -1 and ThrowForce.x 4. A normal throw makes the
    /// body dynamic, adds force (ThrowForceX, 100), starts the airborne push and applies
    /// ThrowForce.y; an up throw applies only ThrowForceUp.
    /// </summary>
    private void FixedUpdate()
    {
        if (hold)
        {
            gameObject.transform.SetParent(null);
            ThrowForceX = player.transform.localScale.x * ThrowForce.x;
            direction = player.transform.localScale.x;
            FrozenHold = true;
            TurnOnGravity();
            if (!HoldUp)
            {
                GetComponent<Rigidbody2D>().isKinematic = false;
                Vector2 FrozenHoldPlayer = new Vector2(ThrowForceX, 100);
                GetComponent<Rigidbody2D>().AddForce(FrozenHoldPlayer);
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
        // After a throw, landing decides the outcome: a sleeping enemy becomes kinematic and
        // starts Spin, a frozen one dies and its ice plays the break animation.
        if (checkHoldDown)
        {
            if (EnemyState.Sleep)
            {
                if (_controller.State.IsGrounded)
                {
                    FrozenHold = false;
                    GetComponent<Rigidbody2D>().isKinematic = true;
                    checkHoldDown = false;
                    checkaddtest = false;
                    StopCoroutine("StartWakeUp");
                    checkWakeUp = false;
                    EnemyState.Sleep = false;
                    EnemyState.Spin = true;
                }
            }
            if (EnemyState.Frozen)
            {
                if (_controller.State.IsGrounded)
                {
                    FrozenHold = false;
                    EnemyState.Frozen = false;
                    EnemyState.Die1 = true;
                    throwDie = true;
                }
            }
        }
    }

    /// <summary>
    /// Requests a throw for the next FixedUpdate and records the negated player facing for the Spin
    /// flip.
    /// </summary>
    public void SetHold(bool bom)
    {
        hold = bom;
        directionSpin = -player.transform.localScale.x;
    }

	private void MoveUp()
	{
		_controller.AddVerticalForce(3f);
	}

    /// <summary>
    /// Chooses the upward throw variant for the next throw applied in FixedUpdate.
    /// </summary>
    public void SetHoldUp(bool x)
    {
        HoldUp = x;
    }

    /// <summary>
    /// Lava death: the enemy is untagged and moved to layer 0 each frame, and on the first frame a
    /// parented FireBurn is spawned and the object is destroyed 0.5 s later.
    /// </summary>
    private void DieBurn()
    {
        if (EnemyState.DieBurn)
        {
            gameObject.tag = ("Untagged");
            gameObject.layer = 0;
            if (!checkBurn)
            {
                checkBurn = true;
                Vector3 _position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                GameObject cloneFireBurn = Instantiate(FireBurn, _position, Quaternion.identity) as GameObject;
                cloneFireBurn.transform.SetParent(transform);
                Destroy(gameObject, 0.5f);
            }
        }
    }
}
