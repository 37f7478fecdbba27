/*
 * Drives one stompable enemy through a flag-based state machine kept in an Enemy1State: a health
 * of 3 makes it fly, 2 makes it walk and charge, and 1 puts it to sleep, from where stomps,
 * throws, ice shots and hazards move it on to spinning, freezing or dying. Each frame Update runs
 * the raycast, death, idle, fly, check and burn steps in that order. It then copies the state
 * flags into the public inspector bools and sets layer, gravity, parenting and trail from them.
 * Timed transitions run as coroutines started and stopped by name, each guarded by a bool latch so
 * it is not started again while pending. Other objects steer the enemy through SetHold, SetHoldUp
 * and trigger contacts, which only set flags that the next Update acts on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Enemy1 : MonoBehaviour
{

	/// <summary>
	/// Current state flags; several can be true at once, and each step below both reads and clears
	/// them. The setter is protected, but other Enemy1 instances read the flags in OnTriggerEnter2D
	/// to decide whether their contact is deadly.
	/// </summary>
	public Enemy1State EnemyState { get; protected set; }

    public ControllerEnemy _controller;
    public AISimpleWalk aiSimpeWalk;
    public Stompable stompable;

    /// <summary>
    /// Read by Check every frame: 3 forces Fly, 2 forces Idle, and 1 enters Sleep once checkSleep
    /// is armed. A stomp lowers it by one only while it is above 1, and the Sleep and Spin branches
    /// pin it back to 1.
    /// </summary>
    [Header("0 : die 1 : sleep 2 : idle 3 : fly")]
    public int Heath;

    public float Speed;
    /// <summary>
    /// While flying, x is passed as the run speed and y as the vertical speed on every frame.
    /// </summary>
    public Vector2 SpeedJump;
    /// <summary>
    /// Run speed used for the charge (RunFast) and for the frozen run.
    /// </summary>
    public float SpeedRun;
    /// <summary>
    /// Sign of the death jump's horizontal offset. The raycasts set it to +1 when blocked on the
    /// left and -1 when blocked on the right, hit sides set it the same way, and a throw sets it to
    /// the player's facing.
    /// </summary>
    float direction = 0;

    /// <summary>
    /// Latch for the one-time freeze setup (ice cube spawn plus the 6 s thaw timer); WaitForFrozen
    /// clears it.
    /// </summary>
    bool checkIce;

    /// <summary>
    /// Ice cube from Ice, parented to this enemy. Update removes it once Frozen clears: after a
    /// thrown frozen landing (throwDie) it plays its break animation and is destroyed 0.7 s later,
    /// otherwise it is destroyed at once.
    /// </summary>
    GameObject cloneIce;
    public GameObject CubeIce;

    /// <summary>
    /// Latches the one-time FrozenRun setup (run speed and ice-run cube spawn).
    /// </summary>
    bool checkFrozenRun;
    /// <summary>
    /// Set when an ice shot hits a flying enemy, so the freeze setup also zeroes gravity and the
    /// enemy stays where it was hit.
    /// </summary>
    bool checkFlyFrozen;

    /// <summary>
    /// Shown while sleeping and hidden again when idle or spinning.
    /// </summary>
    public GameObject Hold;
    /// <summary>
    /// Enabled on the first sleeping or frozen frame when unparented and not held; disabled while
    /// parented and in every active state.
    /// </summary>
    public GameObject ground;

    /// <summary>
    /// Transform of the object tagged Player, found in Start; its localScale.x supplies the facing
    /// for throws and spin direction.
    /// </summary>
    Transform player;

    public float speedIdleBullet;

    public GameObject CubeIceRun;
    /// <summary>
    /// Ice cube spawned by IceRun during FrozenRun; it breaks and is destroyed when the frozen run
    /// hits a wall.
    /// </summary>
    GameObject cloneIceRun;

    /// <summary>
    /// Inspector copies of EnemyState, overwritten at the end of each Update step, so writing them
    /// does not change the state.
    /// </summary>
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
    /// Not a mirror: armed when Heath 2 forces Idle, it lets Heath 1 enter Sleep once, and is then
    /// cleared.
    /// </summary>
    public bool checkSleep;

    bool touch;
    public int n;
    /// <summary>
    /// Latched true on the first sleeping or frozen frame; only while it is still false does Update
    /// switch gravity off and enable ground.
    /// </summary>
    bool checkParent;
    /// <summary>
    /// Player facing captured by SetHold; a spin flips the walker once to match it, then zeroes it
    /// so no further flips happen.
    /// </summary>
    float directionSpin;
    /// <summary>
    /// Armed by a side throw; on the first frame the body is no longer grounded, the horizontal
    /// throw speed is applied and the flag is cleared.
    /// </summary>
    bool checkaddtest;
    /// <summary>
    /// This enemy's own localScale.x, recorded while it sleeps unparented; its sign picks the sign
    /// of the horizontal throw speed.
    /// </summary>
    float directionEThrow;

    /// <summary>
    /// Played at the enemy's position on each health-reducing stomp, if assigned.
    /// </summary>
    public AudioClip EnemyStomp;
    /// <summary>
    /// Ensures the ice-run cube's delayed destroy is scheduled only once.
    /// </summary>
    bool playClip2;

    /// <summary>
    /// Jump height of the death arc passed to DOJump.
    /// </summary>
    public float HightDie;
    /// <summary>
    /// End offset of the death arc; x is multiplied by direction, y is added as is, and z is forced
    /// to 0.
    /// </summary>
    public Vector3 EndValueDie;
    /// <summary>
    /// Handle of the death tween, kept so DOJump is not restarted while it is still playing.
    /// </summary>
    Sequence myAnim0;

    /// <summary>
    /// Prefab whose MoveText receives the awarded points before a copy is spawned above the enemy.
    /// </summary>
    public GameObject textPoint;

    public int PointsToAdd = 50;
    /// <summary>
    /// Ensures the death points are awarded only once.
    /// </summary>
    bool checkDie1;

    /// <summary>
    /// Wall probes on both sides at two heights, refreshed each frame by RaycastCheckDirection.
    /// </summary>
    RaycastHit2D rayCheckRight1;
    RaycastHit2D rayCheckLeft1;
    RaycastHit2D rayCheckRight2;
    RaycastHit2D rayCheckLeft2;

    public LayerMask LayerMask;
    public float RayLength;
    public GameObject Hiteffect;

    /// <summary>
    /// Latch so StartWakeUp runs only once per sleep; cleared when that coroutine ends or a stomp
    /// starts a spin.
    /// </summary>
    bool check3;
    /// <summary>
    /// Latch for StartWakeUpFull; cleared when it fires or is stopped.
    /// </summary>
    bool checkWakeUpFull;
    /// <summary>
    /// Latch for WaitForFullWakeUp; cleared when it fires or is stopped.
    /// </summary>
    bool checkFullWakeUp;

    /// <summary>
    /// Finds the player, creates fresh state starting in Sleep, and forces layer 12 and the Enemy
    /// tag. With no Player object it returns first, leaving player and EnemyState unset.
    /// </summary>
    void Start()
    {
        GameObject player2 = GameObject.FindGameObjectWithTag("Player");
        if (player2 == null)
        {
            Debug.LogError("Couldn't find an object with tag 'Player'");
            return;
        }
        player = player2.transform;

        EnemyState = new Enemy1State();
        EnemyState.Initialize();
        // Only a starting value: on the first Check a Heath of 3 switches to Fly and 2 to Idle,
        // while 1 or any other value keeps Sleep and pins Heath to 1.
        EnemyState.Sleep = true;

        gameObject.layer = 12;
        gameObject.tag = "Enemy";
    }


    /// <summary>
    /// Last enemy object that entered this trigger.
    /// </summary>
    GameObject gameObj;

    /// <summary>
    /// Stomp debounce: cleared by a health-reducing stomp and set again 0.5 s later by
    /// WaitForHeath, so a stomp that stays reported across several frames costs one point.
    /// </summary>
    bool check = true;

    /// <summary>
    /// Set 0.8 s after Heath 1 enters Sleep (WaitForDelay) and cleared at that entry. While false,
    /// a stomp cannot start a spin and a frozen enemy stays still; while true, a stomp stops a
    /// spin, and a frozen enemy slides at SpeedSpin.
    /// </summary>
    bool checkSpin;
    /// <summary>
    /// Speed for spinning and for a frozen slide; it is also the speed given to the ice-run cube's
    /// MovingPlatforms.
    /// </summary>
    public float SpeedSpin = 5f;

    /// <summary>
    /// Ensures the frozen ice cube's delayed destroy is scheduled only once.
    /// </summary>
    bool playClip;

    /// <summary>
    /// Per-frame driver. The state steps run first, so flags set by triggers or coroutines since
    /// the last frame are acted on before the mirrors, layer, gravity and hold handling are
    /// applied.
    /// </summary>
    void Update()
    {

        // Deferred horizontal throw speed with the opposite sign to directionEThrow. Example:
        // player scale 1 and ThrowForce.x 8 give ThrowForceX 8; a stored scale of -1 then passes
        // 8, a stored scale of 1 passes -8.
        if (checkaddtest && _controller.State.IsGrounded == false)
        {
            checkaddtest = false;
           
            if (directionEThrow < 0)
            {
                aiSimpeWalk.SetSpeedRun(ThrowForceX);
            }
            else
            {
                aiSimpeWalk.SetSpeedRun(-ThrowForceX);
            }
        }

        // Anything that falls below y -10 is destroyed outright.
        if (transform.position.y < -10.0f)
        {
            Destroy(gameObject);
        }

        // Die runs before Idle, Fly and Check, and those three return early on any death flag, so
        // a kill set by a trigger last frame stops all other behaviour.
        RaycastCheckDirection();
        Die();
        Idle();
        Fly();
        Check();
        DieBurn();

        idle = EnemyState.Idle;
        die1 = EnemyState.Die1;
        fly = EnemyState.Fly;
        sleep = EnemyState.Sleep;
        fullWakeUp = EnemyState.FullWakeUp;
        bullet = EnemyState.Bullet;
        runFast = EnemyState.RunFast;
        runReady = EnemyState.RunReady;
        spin = EnemyState.Spin;
        wakeUp = EnemyState.WakeUp;
        idleBullet = EnemyState.IdleBullet;



        // Sleeping or frozen enemies move to layer 10 and stop avoiding edges. When parented they
        // hide ground and switch stompable off; when unparented they record their facing for a
        // later throw.
        if (EnemyState.Sleep == true ||
            EnemyState.Frozen == true ||
            EnemyState.FrozenRun == true)
        {
            aiSimpeWalk.AvoidFalling = false;
            gameObject.layer = 10;

            if (checkParent == false && holding == false)
            {
                TurnOffGravity();
                ground.SetActive(true);
            }

            if (gameObject.transform.parent != null)
            {
                ground.SetActive(false);
                checkParent = true;
                stompable.setTeen(false);
            }
            else
            {
                directionEThrow = transform.localScale.x;
                checkParent = true;
            }
        }
        else
        {
            // Active enemies get layer 12 and stompable back unless they are dying, waking or in a
            // frozen run. In every case they are detached from any parent and get gravity back.
            if (EnemyState.Die1 == false &&
                EnemyState.Die2 == false &&
                EnemyState.WakeUp == false &&
                EnemyState.FrozenRun == false &&
                EnemyState.DieBurn == false)
            {
                gameObject.layer = 12;
                stompable.setTeen(true);
            }
            gameObject.transform.SetParent(null);
            TurnOnGravity();
            ground.SetActive(false);
        }

        // hold is set through SetHold and consumed here as a release. The enemy detaches, is
        // marked as held and FrozenHold, takes the player's facing, and gets gravity back plus a
        // vertical force. Side throws defer the horizontal speed through checkaddtest; up throws
        // use ThrowForceUp.
        if (hold == true)
        {
			gameObject.transform.SetParent(null);
            holding = true;
            FrozenHold = true;
            ThrowForceX = player.transform.localScale.x * ThrowForce.x;
            direction = player.transform.localScale.x;

            TurnOnGravity();
            if (HoldUp == false)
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


        // After a throw, the first grounded frame settles it: a sleeping shell becomes a kinematic
        // Spin, while a frozen body dies and sets throwDie so its ice plays the break animation.
        if (checkHoldDown == true)
        {
            if (EnemyState.Sleep == true && _controller.State.IsGrounded == true)
            {
                holding = false;
                FrozenHold = false;
                GetComponent<Rigidbody2D>().isKinematic = true;
                checkHoldDown = false;
                checkaddtest = false;
                EnemyState.Sleep = false;
                EnemyState.Spin = true;
            }
            if (EnemyState.Frozen == true && _controller.State.IsGrounded == true)
            {
                holding = false;
                FrozenHold = false;
                EnemyState.Frozen = false;
                EnemyState.Die1 = true;
                throwDie = true;
            }
        }

        // Ice cube cleanup once the freeze has ended by thaw, slide or throw.
        if (EnemyState.Frozen == false && cloneIce != null)
        {
            if (throwDie == true)
            {
                
                cloneIce.transform.SetParent(null);
                cloneIce.GetComponentInChildren<tk2dSpriteAnimator>().Play("SmallCubeDie");
                if (playClip == false)
                {
                    playClip = true;
                    Destroy(cloneIce,0.7f);
                }
                
            }
            else
            {
                Destroy(cloneIce);
            }
        }

        // The walker may only flip itself in plain idle or flight; every listed state suppresses
        // it.
        if (EnemyState.Die1 == true ||
            EnemyState.Die2 == true ||
            EnemyState.Spin == true ||
            EnemyState.Frozen == true ||
            EnemyState.Sleep == true ||
            EnemyState.WakeUp == true ||
            EnemyState.RunFast == true ||
            EnemyState.RunReady == true ||
            EnemyState.DieBurn == true)
        {
            aiSimpeWalk.SetCheckFlipEnemy(false);
        }
        else
        {
            aiSimpeWalk.SetCheckFlipEnemy(true);
        }

        // The trail shows only while charging or sliding frozen.
        if (EnemyState.RunFast == true || EnemyState.FrozenRun == true)
        {
            gameObject.GetComponent<TrailRenderer>().enabled = true;
        }
        else
        {
            gameObject.GetComponent<TrailRenderer>().enabled = false;
        }

    }


    /// <summary>
    /// Walks while Idle and not frozen. When the walker reports ranger, it stops, switches to
    /// RunReady and starts StartOfRunFast. A stomp reported while idle sends it straight to Sleep
    /// instead.
    /// </summary>
    void Idle()
    {
        if (EnemyState.Die1 == true ||
            EnemyState.Die2 == true ||
            EnemyState.DieBurn == true)
        {
            return;
        }

        if (EnemyState.Idle == true && EnemyState.Frozen == false)
        {
            if (stompable.hit == false)
            {
                Hold.SetActive(false);
                TurnOnGravity();
                stompable.setTeen(true);
                aiSimpeWalk.SetVerticalSpeed(0);
                aiSimpeWalk.SetSpeedRun(Speed);

                EnemyState.FullWakeUp = false;
                EnemyState.WakeUp = false;
                EnemyState.Spin = false;

                if (aiSimpeWalk.ranger == true)
                {
                    EnemyState.Idle = false;
                    EnemyState.RunReady = true;
                    aiSimpeWalk.SetSpeedRun(0);

                    // Idle is cleared before this line, so the branch cannot start a second charge
                    // timer on later frames.
                    StartCoroutine("StartOfRunFast");
                }

            }
            else
            {
                EnemyState.Idle = false;
                EnemyState.Sleep = true;
                aiSimpeWalk.SetSpeedRun(0);
            }
        }
    }
    /// <summary>
    /// Charges at SpeedRun after a 1 s wind-up, but only if the enemy was not frozen in the
    /// meantime.
    /// </summary>
    IEnumerator StartOfRunFast()
    {
        yield return new WaitForSeconds(1f);
        if (EnemyState.Frozen == false)
        {
            EnemyState.RunReady = false;
            EnemyState.RunFast = true;
            aiSimpeWalk.SetSpeedRun(SpeedRun);
            aiSimpeWalk.AvoidFalling = false;
        }
    }
    /// <summary>
    /// Re-applies flight speeds every frame and turns off edge avoidance and the range check, so a
    /// flyer never starts a charge.
    /// </summary>
    void Fly()
    {
        if (EnemyState.Die1 == true ||
            EnemyState.Die2 == true ||
            EnemyState.DieBurn == true)
        {
            return;
        }

        if (EnemyState.Fly == true)
        {
            aiSimpeWalk.AvoidFalling = false;
            aiSimpeWalk.CheckRangerPlayer = false;
            aiSimpeWalk.SetSpeedRun(SpeedJump.x);
            aiSimpeWalk.SetVerticalSpeed(SpeedJump.y);
        }
    }



    /// <summary>
    /// Main transition step: it maps Heath to a base state, then runs the sleep, spin, wake, charge
    /// and freeze branches in order. The spin branch and some stomp cases return early, which skips
    /// the later branches for that frame.
    /// </summary>
    void Check()
    {
        // Only values above 1 are decremented, so stomps alone never take Heath below 1. Example:
        // a stomp takes 3 to 2, and a second stomp at least 0.5 s later takes 2 to 1.
        if (stompable.hit == true && check == true && Heath > 1)
        {
            Heath--;
            check = false;

            StartCoroutine("WaitForHeath");
            if (EnemyStomp != null)
            {
                PersistentSingleton<SoundsManager>.Instance.PlaySound(EnemyStomp, transform.position);
            }
        }
        // The stomp count above still runs for a dying enemy; everything below does not.
        if (EnemyState.Die1 == true ||
            EnemyState.Die2 == true ||
            EnemyState.DieBurn == true)
        {
            return;
        }

        // Fly is reasserted every frame at full health unless frozen or in IdleBullet.
        if (Heath == 3)
        {
            if (EnemyState.Frozen == false && EnemyState.IdleBullet==false)
            {
                EnemyState.Fly = true;
                EnemyState.Idle = false;
                EnemyState.Sleep = false;
                EnemyState.Die1 = false;
                EnemyState.Spin = false;
            }
        }
        // Idle is reasserted every frame unless charging or frozen, and checkSleep is armed for
        // the next drop to 1.
        if (Heath == 2)
        {
            if (EnemyState.RunFast == false &&
                EnemyState.RunReady == false &&
                EnemyState.Frozen == false)
            {
                EnemyState.Fly = false;
                EnemyState.Idle = true;
                EnemyState.Sleep = false;
                EnemyState.Die1 = false;
                checkSleep = true;
                EnemyState.Spin = false;
                EnemyState.FullWakeUp = false;
                EnemyState.WakeUp = false;
            }
        }

        // Enters Sleep once per armed checkSleep and blocks spinning until WaitForDelay sets
        // checkSpin 0.8 s later.
        if (Heath == 1)
        {
            if (checkSleep == true)
            {
                if (EnemyState.Frozen == false)
                {
                    EnemyState.Fly = false;
                    EnemyState.Idle = false;
                    EnemyState.Sleep = true;
                    EnemyState.Die1 = false;
                    checkSleep = false;

                    StartCoroutine("WaitForDelay");
                    checkSpin = false;
                }
            }
        }
        
        // Sleep pins Heath to 1. After the delay a hitSleep stomp turns it into a spin; otherwise
        // Hold is shown and the 8 s wake timer starts once.
        if (EnemyState.Sleep == true && EnemyState.Die1 == false)
        {

            gameObject.layer = 10;
            Heath = 1;

            if (stompable.hitSleep == true && checkSpin == true)
            {
                EnemyState.Sleep = false;
                EnemyState.Spin = true;
                check3 = false;
            }
            else
            {
                Hold.SetActive(true);
                if (check3 == false)
                {
                    check3 = true;
                    StartCoroutine("StartWakeUp");
                } 
            }
        }


        // While checkSpin is set, a hitSpin stomp stops the spin back into Sleep. Otherwise it
        // keeps spinning at SpeedSpin with other states cleared. Example: directionSpin -1 with
        // walker direction.x 1 flips once and zeroes directionSpin, so later frames do not flip
        // again.
        if (EnemyState.Spin == true && EnemyState.Die1 == false)
        {
            if (stompable.hitSpin == true && checkSpin == true)
            {

                EnemyState.Spin = false;
                EnemyState.Sleep = true;
                aiSimpeWalk.SetVerticalSpeed(0);
                aiSimpeWalk.SetSpeedRun(0);
            }
            else
            {
                gameObject.transform.SetParent(null);
                Hold.SetActive(false);
                checkSleep = false;
                Heath = 1;
                EnemyState.Die1 = false;
                EnemyState.Fly = false;
                EnemyState.Idle = false;
                EnemyState.Sleep = false;
                EnemyState.FullWakeUp = false;
                EnemyState.WakeUp = false;
                if (directionSpin < 0)
                {
                    if (aiSimpeWalk._direction.x > 0)
                    {
                        directionSpin = 0;
                        aiSimpeWalk.Flip();
                    }
                }
                else if (directionSpin > 0)
                {
                    if (aiSimpeWalk._direction.x < 0)
                    {
                        directionSpin = 0;
                        aiSimpeWalk.Flip();
                    }
                }

                aiSimpeWalk.SetSpeedRun(SpeedSpin);
                aiSimpeWalk.AvoidFalling = false;
                return;
            }
        }


        // From WakeUp, an active spin or a stomp cancels the full-wake timer; otherwise
        // StartWakeUpFull is started once.
        if (EnemyState.WakeUp == true && EnemyState.Frozen == false &&
            EnemyState.Die1 == false)
        {

            if (EnemyState.Spin == true)
            {
                StopCoroutine("StartWakeUpFull");
                checkWakeUpFull = false;
                EnemyState.WakeUp = false;
                return;
            }
            else
            {
                if (stompable.hit == true)
                {
                    StopCoroutine("StartWakeUpFull");
                    checkWakeUpFull = false;
                    EnemyState.Spin = true;
                    EnemyState.WakeUp = false;
                }
                else if (checkWakeUpFull == false)
                {
                    checkWakeUpFull = true;
                    StartCoroutine("StartWakeUpFull");

                }
            }
        }

        // A stomp during FullWakeUp cancels its timer and returns to Sleep; otherwise
        // WaitForFullWakeUp is started once.
        if (EnemyState.FullWakeUp == true && EnemyState.Die1 == false)
        {

            if (stompable.hit == true)
            {
                StopCoroutine("WaitForFullWakeUp");
                checkFullWakeUp = false;
                EnemyState.FullWakeUp = false;
                EnemyState.Sleep = true;
                return;
            }
            else if (checkFullWakeUp == false)
            {
                checkFullWakeUp = true;
                StartCoroutine("WaitForFullWakeUp");
            }

        }
        // While charging, vertical speed is held at zero. WaitForRunfast starts on each frame of
        // side contact, and every instance ends the charge 1 s after it starts.
        if (EnemyState.RunFast == true || EnemyState.RunReady == true)
        {
            if (EnemyState.Frozen == false)
            {
                aiSimpeWalk.SetVerticalSpeed(0);
                if (_controller.State.IsCollidingLeft == true || _controller.State.IsCollidingRight == true)
                {
                    StartCoroutine("WaitForRunfast");
                }
            }
        }

        // Freezing clears motion states and switches stompable off. The first frozen frame stops
        // it, spawns the ice cube, starts the 6 s thaw and, for a flyer, zeroes gravity. Once
        // checkSpin is set it slides instead and dies on side contact.
        if (EnemyState.Frozen == true && EnemyState.Die1 == false)
        {
            stompable.setTeen(false);
            EnemyState.Idle = false;
            EnemyState.Fly = false;
            EnemyState.RunReady = false;
            EnemyState.RunFast = false;
            EnemyState.Spin = false;



            if (checkIce == false && checkSpin == false)
            {
                aiSimpeWalk.SetSpeedRun(0);
                _controller.SetVerticalForce(0);
                aiSimpeWalk.SetVerticalSpeed(0);
                Invoke("Ice", 0.0f);
                checkIce = true;
                StartCoroutine("WaitForFrozen");

                if (checkFlyFrozen == true)
                {
                    checkFlyFrozen = false;
                    GetComponent<Rigidbody2D>().gravityScale = 0;
                    _controller.Gravity = 0;
                }
            }
            else if (checkSpin == true)
            {
                aiSimpeWalk.SetSpeedRun(SpeedSpin);
                
                if (_controller.State.IsCollidingLeft == true || _controller.State.IsCollidingRight == true)
                {
                    EnemyState.Die1 = true;
                    EnemyState.Frozen = false;
                }
            }
        }

        // A frozen run keeps charging at SpeedRun with the ice-run cube attached. On any side
        // contact it dies, and the cube is detached, plays its break animation and is destroyed
        // 0.7 s later.
        if (EnemyState.FrozenRun == true && EnemyState.Die1 == false)
        {
            stompable.setTeen(false);
            EnemyState.RunFast = false;
            EnemyState.RunReady = false;
            EnemyState.Frozen = false;
            EnemyState.Idle = false;
            EnemyState.WakeUp = false;
            EnemyState.FullWakeUp = false;
            aiSimpeWalk.SetCheckFlipEnemy(false);

            if (checkFrozenRun == false)
            {
                aiSimpeWalk.SetVerticalSpeed(0);
                aiSimpeWalk.SetSpeedRun(SpeedRun);
                _controller.SetVerticalForce(0);
                checkFrozenRun = true;
                Invoke("IceRun", 0.0f);
            }
            if (_controller.State.IsCollidingRight == true || _controller.State.IsCollidingLeft == true)
            {
                EnemyState.FrozenRun = false;
                EnemyState.Die1 = true;
                if (cloneIceRun != null)
                {
                    cloneIceRun.transform.SetParent(null);
                    if (cloneIceRun != null)
                    {
                        cloneIceRun.GetComponentInChildren<tk2dSpriteAnimator>().Play("SmallCubeDie");
                        if (playClip2 == false)
                        {
                            playClip2 = true;
                            Destroy(cloneIceRun,0.7f);
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Ends a charge 1 s after a wall contact, returning to Idle.
    /// </summary>
    IEnumerator WaitForRunfast()
    {
        yield return new WaitForSeconds(1f);
        EnemyState.RunFast = false;
        EnemyState.RunReady = false;
        EnemyState.Idle = true;

    }

    /// <summary>
    /// Spawns the ice-run cube, parents it, then places it 0.4 up and 0.04 times the facing
    /// sideways. Example: localScale.x -1 puts it 0.04 to the left. The cube is given a speed of
    /// (SpeedSpin, 0).
    /// </summary>
    public void IceRun()
    {
        Vector3 pos = transform.position;
        cloneIceRun = Instantiate(CubeIceRun, pos, Quaternion.identity) as GameObject;
        Vector3 pos2 = new Vector3(transform.position.x + transform.localScale.x * 0.04f, transform.position.y + 0.4f, transform.position.z);
        cloneIceRun.transform.SetParent(transform);
        cloneIceRun.transform.position = pos2;
        Debug.Log("fuck");
        Vector2 speed = new Vector2(SpeedSpin, 0);

        cloneIceRun.GetComponent<MovingPlatforms>().SetSpeed(speed);

    }


    /// <summary>
    /// Spawns the freeze cube, parents it and offsets it like IceRun, with no speed.
    /// </summary>
    public void Ice()
    {
        Vector3 pos = transform.position;
        cloneIce = Instantiate(CubeIce, pos, Quaternion.identity) as GameObject;

        Vector3 pos2 = new Vector3(transform.position.x + transform.localScale.x * 0.04f, transform.position.y + 0.4f, transform.position.z);
        cloneIce.transform.SetParent(transform);
        cloneIce.transform.position = pos2;
    }


    /// <summary>
    /// Thaws after 6 s: the Enemy tag returns, the state goes back to Idle, the cube is destroyed
    /// and the latches are reset.
    /// </summary>
    IEnumerator WaitForFrozen()
    {
        yield return new WaitForSeconds(6f);
        gameObject.tag = "Enemy";
        EnemyState.Frozen = false;
        EnemyState.Idle = true;
        DestroyObject(cloneIce);
        checkIce = false;
        checkFlyFrozen = false;
    }

    IEnumerator WaitForFlip()
    {
        yield return new WaitForSeconds(1f);
    }


    /// <summary>
    /// While Die1 is set it untags the enemy and sets layer 0, so tag-checked triggers and other
    /// enemies' contact checks ignore it. Points are awarded once. It stops all movement states and
    /// collisions, runs a 2 s jump arc and schedules destruction.
    /// </summary>
    void Die()
    {
        if (EnemyState.Die1 == true)
        {
            gameObject.layer = 0;

            gameObject.tag = "Untagged";
            if (checkDie1 == false)
            {
                checkDie1 = true;
                PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);
                textPoint.GetComponent<MoveText>().SetText(PointsToAdd);
                Vector3 posPoint = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
                GameObject cl = Instantiate(textPoint, posPoint, Quaternion.identity) as GameObject;
            }

            aiSimpeWalk.AvoidFalling = false;
            EnemyState.Fly = false;
            EnemyState.Idle = false;
            EnemyState.Sleep = false;
            EnemyState.RunFast = false;
            EnemyState.Spin = false;
            stompable.setTeen( false );
            _controller.CollisionsOff();
            // Example: direction -1 and EndValueDie (3, -5) end the arc 3 to the left and 5 below
            // the current position.
            Vector3 posEnd = new Vector3(transform.position.x + direction * EndValueDie.x,
            transform.position.y + EndValueDie.y, 0);
      
            if (myAnim0 == null || myAnim0.IsPlaying() == false)
            {
                myAnim0 = transform.DOJump(posEnd, HightDie, 1, 2);
            }
            // This is started on every dying frame; the first instance destroys the object 2 s
            // after death began.
            StartCoroutine("WaitForDie");

        }

    }

    /// <summary>
    /// Removes the enemy once the 2 s death arc has finished.
    /// </summary>
    IEnumerator WaitForDie()
    {
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }


    /// <summary>
    /// Casts rays at +0.15 and +0.55 above the position on each side. The right side is tested
    /// last, so it wins when both sides are blocked.
    /// </summary>
    void RaycastCheckDirection()
    {
        Vector2 originup = new Vector3(transform.position.x, transform.position.y + 0.15f, 0f);
        Vector2 originBot = new Vector3(transform.position.x, transform.position.y + 0.55f, 0f);
        rayCheckRight1 = CorgiRayCast(originup, Vector2.right, RayLength, LayerMask, true, Color.yellow);
        rayCheckLeft1 = CorgiRayCast(originup, Vector2.left, RayLength, LayerMask, true, Color.yellow);
        rayCheckRight2 = CorgiRayCast(originBot, Vector2.right, RayLength, LayerMask, true, Color.yellow);
        rayCheckLeft2 = CorgiRayCast(originBot, Vector2.left, RayLength, LayerMask, true, Color.yellow);

     
        // RaycastHit2D converts to true when a collider was hit.
        if (rayCheckLeft1 == true || rayCheckLeft2 == true)
        {
              direction = 1;
        }

        if (rayCheckRight1 == true || rayCheckRight2 == true)
        {
            direction = -1;
        }
    }

    /// <summary>
    /// Draws the ray whatever the debug flag is, then returns the Physics2D hit.
    /// </summary>
    public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
    {
            Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
        return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
    }


    /// <summary>
    /// Spawns the hit effect 0.2 above the enemy and removes it after 0.5 s.
    /// </summary>
    void HitDie()
    {
        Vector2 originup = new Vector3(transform.position.x, transform.position.y + 0.2f, 0f);
        GameObject clEnemy = Instantiate(Hiteffect, originup, Quaternion.identity) as GameObject;
        if (clEnemy != null)
        {
            Destroy(clEnemy, 0.5f);
        }
    }


    /// <summary>
    /// Polls hitSleep every 0.1 s for about 8 s. A stomp breaks out into Spin; letting the time run
    /// out moves on to WakeUp.
    /// </summary>
    IEnumerator StartWakeUp()
    {
        float timeWait = 8f;
        while (timeWait > 0)
        {
            if (stompable.hitSleep == true)
            {
                EnemyState.Sleep = false;
                EnemyState.Spin = true;
                check3 = false;
                break;
            }
            yield return new WaitForSeconds(0.1f);
            timeWait -= 0.1f;
        }

        // Time still left means the loop ended early on a stomp.
        if (timeWait > 0)
        {
            EnemyState.Spin = true;
            EnemyState.Sleep = false;
            check3 = false;

        }
        else
        {
            EnemyState.Sleep = false;
            EnemyState.WakeUp = true;
            check3 = false;
        }
        yield return null;
    }

    /// <summary>
    /// One second into WakeUp, a stomp reported at that moment sets Sleep; otherwise WakeUp gives
    /// way to FullWakeUp.
    /// </summary>
    IEnumerator StartWakeUpFull()
    {
        yield return new WaitForSeconds(1f);
        checkWakeUpFull = false;
        if (stompable.hit == true)
        {
            EnemyState.Sleep = true;
        } 
        else
        {
            EnemyState.WakeUp = false;
            EnemyState.FullWakeUp = true;
        }
    }


    /// <summary>
    /// One second into FullWakeUp, a stomp returns it to Sleep; otherwise it goes to Idle with
    /// Heath 2, so Check keeps it walking.
    /// </summary>
    IEnumerator WaitForFullWakeUp()
    {
        yield return new WaitForSeconds(1f);
        checkFullWakeUp = false;
        if (stompable.hit == true)
        {
            EnemyState.FullWakeUp = false;
            EnemyState.Sleep = true;
        }
        else
        {
            EnemyState.FullWakeUp = false;
            EnemyState.Idle = true;
            Heath = 2;
        }
    }

    /// <summary>
    /// Re-arms the stomp debounce after 0.5 s.
    /// </summary>
    IEnumerator WaitForHeath()
    {
        yield return new WaitForSeconds(0.5f);
        check = true;
    }

    /// <summary>
    /// Handles contacts by tag: other enemies, projectiles, kill volumes and hazards. Most branches
    /// require this object to still be tagged Enemy, so a dying enemy ignores them.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collider2D)
    {

        // For each enemy component the contact carries, a matching dangerous state kills this
        // enemy and spawns the hit effect, taking the death direction from the hit side. A
        // harmless side contact turns it around instead.
        if (collider2D.tag == "Enemy")
        {
            gameObj = collider2D.gameObject;
            if (gameObj.GetComponent<Enemy1>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
            {
                // Another Enemy1 is deadly while charging, winding up, spinning, or frozen and
                // thrown.
                if (gameObj.GetComponent<Enemy1>().EnemyState.RunFast == true ||
                gameObj.GetComponent<Enemy1>().EnemyState.RunReady == true ||
                gameObj.GetComponent<Enemy1>().EnemyState.Spin == true ||
                (gameObj.GetComponent<Enemy1>().EnemyState.Frozen == true && gameObj.GetComponent<Enemy1>().FrozenHold == true))
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    // A hit on the left sends the death arc right (+1), and a hit on the right
                    // sends it left (-1).
                    if (stompable.hitLeft == true)
                    {
                        direction = 1;
                        Debug.Log("left");
                    }
                    if (stompable.hitRight == true)
                    {
                        direction = -1;
                    }

                }
                else if (stompable.hitLeft == true || stompable.hitRight == true)
                    aiSimpeWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE03IdleBullet>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunFast == true ||
                gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunReady == true ||
                gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Spin == true ||
                (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE03IdleBullet>().FrozenHold == true))
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft == true)
                    {
                        direction = 1;
                        Debug.Log("left");
                    }
                    if (stompable.hitRight == true)
                    {
                        direction = -1;
                    }

                }
                else if (stompable.hitLeft == true || stompable.hitRight == true)
                    aiSimpeWalk.Flip();
            }

            // This type is deadly while charging, winding up, or frozen and thrown; spinning is
            // not checked.
            if (gameObj.GetComponent<EnemyE00>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE00>().EnemyState.RunFast == true ||
                gameObj.GetComponent<EnemyE00>().EnemyState.RunReady == true ||
                (gameObj.GetComponent<EnemyE00>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE00>().FrozenHold == true))
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft == true)
                    {
                        direction = 1;
                        Debug.Log("left");
                    }
                    if (stompable.hitRight == true)
                    {
                        direction = -1;
                    }

                }
                else if (stompable.hitLeft == true || stompable.hitRight == true)
                    aiSimpeWalk.Flip();
            }

            // This type is deadly only while spinning or frozen and thrown.
            if (gameObj.GetComponent<EnemyE01>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE01>().EnemyState.Spin == true||
                (gameObj.GetComponent<EnemyE01>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE01>().FrozenHold == true))
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft == true)
                    {
                        direction = 1;
                        Debug.Log("left");
                    }
                    if (stompable.hitRight == true)
                    {
                        direction = -1;
                    }

                }
                else if (stompable.hitLeft == true || stompable.hitRight == true)
                    aiSimpeWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE01IdleBullet>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Spin == true||
                (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE01IdleBullet>().FrozenHold == true))
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft == true)
                    {
                        direction = 1;
                        Debug.Log("left");
                    }
                    if (stompable.hitRight == true)
                    {
                        direction = -1;
                    }

                }
                else if (stompable.hitLeft == true || stompable.hitRight == true)
                    aiSimpeWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE16>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE16>().EnemyState.Spin == true ||
                (gameObj.GetComponent<EnemyE16>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE16>().FrozenHold == true))
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft == true)
                    {
                        direction = 1;
                    }
                    if (stompable.hitRight == true)
                    {
                        direction = -1;
                    }

                }
                else if (stompable.hitLeft == true || stompable.hitRight == true)
                    aiSimpeWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE16IdleBullet>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Spin == true ||
                (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE16IdleBullet>().FrozenHold == true))
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft == true)
                    {
                        direction = 1;
                    }
                    if (stompable.hitRight == true)
                    {
                        direction = -1;
                    }

                }
                else if (stompable.hitLeft == true || stompable.hitRight == true)
                    aiSimpeWalk.Flip();
            }

            // From here on, each type is deadly only while frozen and thrown.
            if (gameObj.GetComponent<EnemyE02>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE02>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE02>().FrozenHold == true)
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft == true)
                    {
                        direction = 1;
                    }
                    if (stompable.hitRight == true)
                    {
                        direction = -1;
                    }

                }
                else if (stompable.hitLeft == true || stompable.hitRight == true)
                    aiSimpeWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE02IdleBullet>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE02IdleBullet>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE02IdleBullet>().FrozenHold == true)
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft == true)
                    {
                        direction = 1;
                    }
                    if (stompable.hitRight == true)
                    {
                        direction = -1;
                    }

                }
                else if (stompable.hitLeft == true || stompable.hitRight == true)
                    aiSimpeWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE04>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE04>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE04>().FrozenHold == true)
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft == true)
                    {
                        direction = 1;
                    }
                    if (stompable.hitRight == true)
                    {
                        direction = -1;
                    }

                }
                else if (stompable.hitLeft == true || stompable.hitRight == true)
                    aiSimpeWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE07>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE07>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE07>().FrozenHold == true)
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft == true)
                    {
                        direction = 1;
                    }
                    if (stompable.hitRight == true)
                    {
                        direction = -1;
                    }

                }
                else if (stompable.hitLeft == true || stompable.hitRight == true)
                    aiSimpeWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE07B>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE07B>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE07B>().FrozenHold == true)
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft == true)
                    {
                        direction = 1;
                    }
                    if (stompable.hitRight == true)
                    {
                        direction = -1;
                    }

                }
                else if (stompable.hitLeft == true || stompable.hitRight == true)
                    aiSimpeWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE10>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE10>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE10>().FrozenHold == true)
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft == true)
                    {
                        direction = 1;
                    }
                    if (stompable.hitRight == true)
                    {
                        direction = -1;
                    }

                }
                else if (stompable.hitLeft == true || stompable.hitRight == true)
                    aiSimpeWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE11>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE11>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE11>().FrozenHold == true)
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft == true)
                    {
                        direction = 1;
                    }
                    if (stompable.hitRight == true)
                    {
                        direction = -1;
                    }

                }
                else if (stompable.hitLeft == true || stompable.hitRight == true)
                    aiSimpeWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE12>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE12>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE12>().FrozenHold == true)
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft == true)
                    {
                        direction = 1;
                    }
                    if (stompable.hitRight == true)
                    {
                        direction = -1;
                    }

                }
                else if (stompable.hitLeft == true || stompable.hitRight == true)
                    aiSimpeWalk.Flip();
            }


            if (gameObj.GetComponent<EnemyE13>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE13>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE13>().FrozenHold == true)
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft == true)
                    {
                        direction = 1;
                    }
                    if (stompable.hitRight == true)
                    {
                        direction = -1;
                    }

                }
                else if (stompable.hitLeft == true || stompable.hitRight == true)
                    aiSimpeWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE14>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE14>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE14>().FrozenHold == true)
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft == true)
                    {
                        direction = 1;
                    }
                    if (stompable.hitRight == true)
                    {
                        direction = -1;
                    }

                }
                else if (stompable.hitLeft == true || stompable.hitRight == true)
                    aiSimpeWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE15>() != null && collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE15>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE15>().FrozenHold == true)
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft == true)
                    {
                        direction = 1;
                    }
                    if (stompable.hitRight == true)
                    {
                        direction = -1;
                    }

                }
                else if (stompable.hitLeft == true || stompable.hitRight == true)
                    aiSimpeWalk.Flip();
            }
        }

        // A BrickUp contact ends any charge and returns to Idle.
        if (collider2D.tag == "BrickUp")
        {
            if (gameObject.tag == "Enemy")
            {
                if (EnemyState.RunFast == true || EnemyState.RunReady == true)
                {
                    EnemyState.RunFast = false;
                    EnemyState.RunReady = false;
                    EnemyState.Idle = true;
                }
            }
        }




        // Player projectiles must carry a ProjectileB component. Fire kills at once. Ice is
        // ignored while already frozen, asleep or in a frozen run; a charge becomes a frozen run,
        // and anything else is stopped and frozen.
        if (collider2D.tag == "ProjectileMain")
        {
            if (gameObject.tag == "Enemy")
            {
                if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire")
                {

                    EnemyState.Die1 = true;

                    HitDie();
                }
                if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice")
                {
                    if (EnemyState.Frozen == false &&
                        EnemyState.Sleep == false &&
                        EnemyState.FrozenRun == false)
                    {
                        if (EnemyState.RunFast == true || EnemyState.RunReady == true)
                        {
                            EnemyState.RunFast = false;
                            EnemyState.RunReady = false;
                            EnemyState.FrozenRun = true;
                            EnemyState.Frozen = false;
                        }
                        else
                        {
                            if (EnemyState.Spin == true)
                            {
                                EnemyState.Spin = false;
                            }
                            // A flyer keeps its position in the air through checkFlyFrozen.
                            if (EnemyState.Fly == true)
                            {
                                checkFlyFrozen = true;
                                EnemyState.Fly = false;
                            }
                            EnemyState.Frozen = true;
                            aiSimpeWalk.SetSpeedRun(0);
                            aiSimpeWalk.SetVerticalSpeed(0);
                        }
                    }

                }
            }
        }

        // Kill volumes end the enemy with a hit effect.
        if ( collider2D.tag == "Kill" )
        {
            if ( gameObject.tag == "Enemy" )
            {
                EnemyState.Die1 = true;
                HitDie ();
            }
        }


        if (collider2D.tag == "KillAll")
        {
            if (gameObject.tag == "Enemy")
            {
                EnemyState.Die1 = true;
                HitDie();
            }
        }

        // Any BrickUp contact also kills the enemy, whatever the earlier BrickUp block did to the
        // charge flags.
        if (collider2D.tag == "BrickUp")
        {
            if (gameObject.tag == "Enemy")
            {

                EnemyState.Die1 = true;
                HitDie();
            }
        }

        // These tags kill without a hit effect.
        if (collider2D.tag == "Thung")
        {
            if (gameObject.tag == "Enemy")
            {
                EnemyState.Die1 = true;
            }
        }

        if (collider2D.tag == "Boom")
        {
            if (gameObject.tag == "Enemy")
            {
                EnemyState.Die1 = true;
            }
        }

        // Removes the enemy immediately, with no death arc.
        if (collider2D.tag == "Disable")
        {
            if (gameObject.tag == "Enemy")
            {
                Destroy(gameObject);
            }
        }

        // Lava starts the burn death whatever the tag.
        if (collider2D.tag == "Lava")
        {
            EnemyState.DieBurn = true;
        }
    }


    /// <summary>
    /// Allows spinning 0.8 s after Heath 1 enters Sleep.
    /// </summary>
    IEnumerator WaitForDelay()
    {
        yield return new WaitForSeconds(0.8f);
        checkSpin = true;
    }



    /// <summary>
    /// Zeroes both the rigidbody and controller gravity and makes the body kinematic, so the enemy
    /// holds its position.
    /// </summary>
    void TurnOffGravity()
    {
        GetComponent<Rigidbody2D>().gravityScale = 0;
        _controller.Gravity = 0;
        GetComponent<Rigidbody2D>().isKinematic = true;
    }

    /// <summary>
    /// Restores rigidbody gravity 1 and controller gravity -15; isKinematic is left as it is.
    /// </summary>
    void TurnOnGravity()
    {
        GetComponent<Rigidbody2D>().gravityScale = 1.0f;
        _controller.Gravity = -15;
    }


    /// <summary>
    /// Armed by a throw and cleared on the first grounded landing.
    /// </summary>
    bool checkHoldDown;
    /// <summary>
    /// True from a throw until landing; other enemies treat a frozen body carrying this flag as
    /// deadly.
    /// </summary>
    public bool FrozenHold;
    /// <summary>
    /// True during a throw; it stops the sleep branch from switching gravity off mid-flight.
    /// </summary>
    public bool holding;

	/// <summary>
	/// Release request set through SetHold and consumed by the next Update.
	/// </summary>
	public bool hold;


    /// <summary>
    /// The player's facing multiplied by ThrowForce.x, computed at release.
    /// </summary>
    float ThrowForceX;


    /// <summary>
    /// x is the horizontal throw speed; y is the vertical force for a side throw.
    /// </summary>
    public Vector2 ThrowForce;
    /// <summary>
    /// Set when a thrown frozen enemy lands, so its ice cube plays the break animation instead of
    /// vanishing at once.
    /// </summary>
    bool throwDie;
    /// <summary>
    /// Besides setting hold, captures the player's facing now, which the later spin uses to pick
    /// its direction.
    /// </summary>
    public void SetHold(bool bom)
    {
        hold = bom;
        directionSpin = player.transform.localScale.x;
    }

    /// <summary>
    /// Vertical force used instead of ThrowForce.y when HoldUp is set.
    /// </summary>
    public float ThrowForceUp;

    bool HoldUp;
    /// <summary>
    /// Chooses between an up throw and a side throw for the next release.
    /// </summary>
    public void SetHoldUp(bool x)
    {
        HoldUp = x;
    }

    bool checkBurn;
    public GameObject FireBurn;
    /// <summary>
    /// A burning enemy is untagged and set to layer 0. Once, it spawns a FireBurn child and
    /// schedules its own destruction 0.5 s later.
    /// </summary>
    void DieBurn()
    {
        if ( EnemyState.DieBurn == true )
        {
          

            gameObject.tag = "Untagged";
            gameObject.layer = 0;
            if ( checkBurn == false )
            {
                checkBurn = true;
                Vector3 posFire = new Vector3 ( transform.position.x, transform.position.y,
                    transform.position.z );
                GameObject gm = Instantiate ( FireBurn, posFire, Quaternion.identity ) as GameObject;
                gm.transform.SetParent ( transform );
                Destroy ( gameObject, 0.5f );
            }
        }
    }


}
