/*
 * Runs an enemy that alternates between walking and idling for random lengths of time, and that
 * can be stomped, frozen, carried and thrown, killed by other enemies, burned or blown up. Each
 * Update first calls Walk, Check, Die, DieBurn and RaycastCheckDirection. It then applies gravity,
 * layer, parent and collider settings to match the flags held in one EnemyE06State instance, and
 * copies those flags to public bools. Timed changes run through string-named coroutines that flip
 * state flags after a delay. Guard bools stop the walk, idle, dying and freeze phases from
 * restarting every frame. OnTriggerEnter2D mostly just sets flags, and the per-frame code acts on
 * them afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class EnemyE06 : MonoBehaviour
{
    /// <summary>
    /// Movement helper: this script sets its run speed and range and flip checks, and reads its
    /// ranger flag, which forces Dying like a stomp, and its flip flag, which delays the switch to
    /// idle.
    /// </summary>
    public AISimpleWalk aiSimpleWalk;

    /// <summary>
    /// Controller used for gravity, vertical and horizontal forces, the grounded check after a
    /// throw, and turning collisions off on death.
    /// </summary>
    public ControllerEnemy _controller;
    /// <summary>
    /// Run speed handed to aiSimpleWalk each time a walk phase starts.
    /// </summary>
    public float speedRun;
    /// <summary>
    /// Its hit flag forces Dying and plays the stomp sound; hitLeft and hitRight choose the
    /// knockback side or a turn-around when another enemy touches this one.
    /// </summary>
    public Stompable2 stompable;

    /// <summary>
    /// Marks that the current walk or idle phase has already drawn its duration and started its
    /// coroutine; starting one phase clears the other's guard so it can run again later.
    /// </summary>
    private bool checkTgWalk, checkTgIdle;
    /// <summary>
    /// The walk duration is drawn as Random.Range(MinTimeWalk, MaxTimeWalk) each time a walk phase
    /// starts.
    /// </summary>
    [Header("TimeWalk")] public float MinTimeWalk;
    public float MaxTimeWalk;
    /// <summary>
    /// Durations drawn for the current phase, read by WaitForIdle and WaitForRun once their waits
    /// begin.
    /// </summary>
    private float tgWalk, tgIdle;
    /// <summary>
    /// Bounds for the idle duration drawn in Check.
    /// </summary>
    public float MinTimeIdle;
    public float MaxTimeIdle;

    /// <summary>
    /// Copies of EnemyState made at the end of every Update for display; values written here are
    /// overwritten the next frame.
    /// </summary>
    [Header("State")] public bool walk, idle, frozen, dying, blow;

    /// <summary>
    /// Seconds WaitForDying waits before Dying turns into Blow.
    /// </summary>
    public float TimeDying = 2f;
    /// <summary>
    /// Throttles the stomp sound: cleared when it plays and set again 0.5 s later by WaitForHeath,
    /// so a lasting stomp plays it at most once per half second.
    /// </summary>
    private bool check = true;

    /// <summary>
    /// Created in Start only after the Player lookup succeeds; every per-frame method reads and
    /// writes it.
    /// </summary>
    public EnemyE06State EnemyState { get; protected set; }

    /// <summary>
    /// Set while a freeze runs so the ice cube is spawned and WaitForFrozen started only once;
    /// WaitForFrozen clears it so a later freeze works again.
    /// </summary>
    private bool checkIce;
    /// <summary>
    /// Ice cube made by Ice and parented to this enemy; Update removes it once Frozen is false.
    /// </summary>
    private GameObject cloneIce;
    public GameObject CubeIce;

    /// <summary>
    /// Shown while Dying and hidden during walk, idle and after WaitForDying ends.
    /// </summary>
    public GameObject Hold;
    /// <summary>
    /// Child that is enabled while the enemy hangs frozen or dying and unparented, and disabled
    /// otherwise; while frozen its BoxCollider2D is made 0.6 by 1.4 with a 0.8 upward offset.
    /// </summary>
    public GameObject ground;
    
    
    /// <summary>
    /// Player transform; on release the sign of its localScale.x sets the throw direction.
    /// </summary>
    private Transform player;
    /// <summary>
    /// Set once the enemy has been parented while frozen or dying; after that the frozen or dying
    /// branch no longer turns gravity off or enables ground.
    /// </summary>
    private bool checkParent;

    /// <summary>
    /// Explosion object, hidden in Start and shown once Blow is handled in Check.
    /// </summary>
    public GameObject Boom;
    /// <summary>
    /// localScale.x recorded each frame while frozen or dying and unparented; in Check its sign
    /// decides the sign of the horizontal throw speed.
    /// </summary>
    private float directionEThrow;
    private bool playClip;
    /// <summary>
    /// Set when a thrown enemy lands, so the ice cube plays its break animation instead of being
    /// destroyed at once.
    /// </summary>
    private bool throwDie;
    public AudioClip EnemyStomp;

    /// <summary>
    /// Set on a normal throw; Check consumes it on the first airborne frame to apply the horizontal
    /// throw speed.
    /// </summary>
    private bool checkaddtest;
    /// <summary>
    /// Keeps WaitForDying from being restarted every frame while Dying; cleared when it finishes.
    /// </summary>
    private bool checkDying;
    /// <summary>
    /// The object last met through an "Enemy" trigger.
    /// </summary>
    private GameObject gameObj;

    /// <summary>
    /// x is scaled by the player's facing to give the horizontal throw speed; y is the upward force
    /// for a normal throw.
    /// </summary>
    public Vector2 ThrowForce;
    private float ThrowForceX;
    /// <summary>
    /// One-shot release request set through SetHold and consumed in the next Update.
    /// </summary>
    public bool hold;
    /// <summary>
    /// Set on release; from then on, being grounded turns the enemy into Blow.
    /// </summary>
    private bool checkHoldDown;
    /// <summary>
    /// True from release until landing; OnTriggerEnter2D checks the same-named field on other enemy
    /// types to decide whether a thrown enemy kills this one.
    /// </summary>
    public bool FrozenHold;
    /// <summary>
    /// Set on release; keeps the frozen or dying branch of Update from turning gravity off again.
    /// </summary>
    private bool holding;
    /// <summary>
    /// Vertical force used instead of ThrowForce.y when HoldUp is set.
    /// </summary>
    public float ThrowForceUp;
    private bool HoldUp;
    /// <summary>
    /// Makes the burn effect and the delayed destroy happen once.
    /// </summary>
    private bool checkBurn;
    public GameObject FireBurn;
    /// <summary>
    /// Horizontal sign, +1 or -1, for the death jump; set by the side rays each frame, by the side
    /// of an enemy hit, and by the player's facing on release.
    /// </summary>
    private float direction = 1f;

    /// <summary>
    /// Marks the enemy as active (tag "Enemy", layer 12), finds the player, creates a cleared
    /// state, and starts in Walk with the explosion hidden.
    /// </summary>
    void Start()
    {
        gameObject.tag = "Enemy";
        gameObject.layer = 12;
        
        var playerObject = GameObject.FindGameObjectWithTag("Player");
        if (playerObject == null)
        {
            Debug.LogError("Couldn't find an object with tag 'Player'");
            // Returning here leaves player and EnemyState unset.
            return;
        }

        player = playerObject.transform;
        EnemyState = new EnemyE06State();
        // Initialize clears every flag before Walk is switched on.
        EnemyState.Initialize();

        EnemyState.Walk = true;

        Boom.SetActive(false);
    }

    /// <summary>
    /// Runs the phase methods first, then applies physics and collider settings for the current
    /// flags, handles a release and the ice cube, and toggles flipping; a flag set late in a frame,
    /// such as Dying from a stomp here, is acted on by Check in the next frame.
    /// </summary>
    void Update()
    {
        Walk();
        Check();
        Die();
        DieBurn();
        RaycastCheckDirection();
        // A stomp or the walker's ranger flag sends the enemy to Dying from any phase, every frame
        // it stays true.
        if (stompable.hit || aiSimpleWalk.ranger)
        {
            EnemyState.Walk = false;
            EnemyState.Idle = false;
            EnemyState.Dying = true;
        }


        // Frozen or Dying but not killed through Die1: the enemy moves to layer 10 and stops
        // avoiding edges; if it was never parented and has not been released, gravity is turned
        // off and the ground child is enabled so it hangs in place.
        if ((EnemyState.Frozen || EnemyState.Dying) && !EnemyState.Die1)
        {
            aiSimpleWalk.AvoidFalling = false;
            gameObject.layer = 10;
            stompable.setTeen(false);
            if (!checkParent && !holding)
            {
                TurnOffGravity();
                ground.SetActive(true);
            }
            // A parent here means something is carrying the enemy, so ground is hidden,
            // range-based movement is stopped and checkParent stays set.
            if (gameObject.transform.parent != null)
            {
                ground.SetActive(false);
                checkParent = true;
                aiSimpleWalk.AvoidFalling = false;
                aiSimpleWalk.CheckRangerPlayer = false;
                aiSimpleWalk.SetCheckRangerMove(false);
                stompable.setTeen(false);
            }
            else
            {
                // Facing is only recorded while unparented, so the throw later uses the facing
                // from before the pickup.
                directionEThrow = transform.localScale.x;
            }
        }
        else
        {
            // Normal state: layer 12 comes back unless killed or burning, gravity comes back
            // unless blowing, ground is hidden and any parent is dropped.
            if (!EnemyState.Die1 && !EnemyState.DieBurn)
            {
                gameObject.layer = 12;
                stompable.setTeen(true);
            }

            if (!EnemyState.Blow)
            {
                TurnOnGravity();
            }
            ground.SetActive(false);
      
            // Detaching every frame means a parent only keeps this enemy while it is Frozen or
            // Dying.
            gameObject.transform.SetParent(null);
        }

        // Frozen gives the ground child a taller box: 0.6 wide, 1.4 tall, centred 0.8 above the
        // pivot.
        if (EnemyState.Frozen)
        {
            ground.GetComponent<BoxCollider2D>().size = new Vector2(0.6f, 1.4f);
            ground.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0.8f);
        }

        walk = EnemyState.Walk;
        idle = EnemyState.Idle;
        frozen = EnemyState.Frozen;
        dying = EnemyState.Dying;
        blow = EnemyState.Blow;

        // Release: the enemy detaches, gravity returns and direction follows the player's facing.
        // A normal throw stores ThrowForceX = facing * ThrowForce.x (facing -1 and ThrowForce.x 8
        // give -8) and sets checkaddtest; an upward throw applies only ThrowForceUp.
        if (hold)
        {
            gameObject.transform.SetParent(null);
            holding = true;
            FrozenHold = true;
            TurnOnGravity();
            direction = player.transform.localScale.x;
            if (!HoldUp)
            {
                ThrowForceX = player.transform.localScale.x * ThrowForce.x;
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

        // Once released, being grounded ends the freeze and switches to Blow, which Check turns
        // into the explosion and WaitForBlow's destroy.
        if (checkHoldDown && _controller.State.IsGrounded)
        {
            FrozenHold = false;
            EnemyState.Frozen = false;
            EnemyState.Blow = true;
            throwDie = true;
        }

        // When a freeze ends the ice cube goes: after a landed throw it detaches, plays
        // SmallCubeDie and is destroyed 0.7 s later; otherwise it is destroyed at once.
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
        // The walker may flip the enemy only while it is not dying, blowing, frozen or burning.
        if (EnemyState.Dying || EnemyState.Blow || EnemyState.Frozen || EnemyState.DieBurn)
        {
            aiSimpleWalk.SetCheckFlipEnemy(false);
        }
        else
        {
            aiSimpleWalk.SetCheckFlipEnemy(true);
        }
    }

    /// <summary>
    /// Starts one walk phase: when Walk is set and no walk phase is running, it draws a duration,
    /// sets the run speed and starts WaitForIdle. If a stomp or the ranger flag is present at that
    /// moment, it goes to Dying and stops movement instead.
    /// </summary>
    void Walk()
    {
        if (EnemyState.Walk && !checkTgWalk && !EnemyState.Frozen && !EnemyState.Dying)
        {
            EnemyState.Idle = false;
            // Clearing checkTgIdle lets the next idle phase draw a new duration.
            checkTgIdle = false;
            Hold.SetActive(false);
            aiSimpleWalk.SetCheckRangerMove(true);
            if (stompable.hit || aiSimpleWalk.ranger)
            {
                EnemyState.Walk = false;
                EnemyState.Idle = false;
                EnemyState.Dying = true;
                aiSimpleWalk.SetSpeedRun(0);
            }
            else
            {
                tgWalk = Random.Range(MinTimeWalk, MaxTimeWalk);
                checkTgWalk = true;
                aiSimpleWalk.SetCheckRangerMove(true);
                aiSimpleWalk.SetSpeedRun(speedRun);
                StartCoroutine("WaitForIdle");
            }
        }
    }

    /// <summary>
    /// The stomp check happens before the wait, and a stomp seen then means Dying right away. After
    /// tgWalk seconds Walk becomes Idle, unless aiSimpleWalk.flip is set at that moment, in which
    /// case the flags are left as they are.
    /// </summary>
    IEnumerator WaitForIdle()
    {
        if (!stompable.hit)
        {
            yield return new WaitForSeconds(tgWalk);
            if (!aiSimpleWalk.flip)
            {
                EnemyState.Walk = false;
                EnemyState.Idle = true;
            }
        } else
        {
            EnemyState.Walk = false;
            EnemyState.Idle = false;
            EnemyState.Dying = true;
        }
    }

    /// <summary>
    /// Allows the stomp sound again 0.5 s after it played.
    /// </summary>
    IEnumerator WaitForHeath()
    {
        yield return new WaitForSeconds(0.5f);
       check = true ;
    }
    /// <summary>
    /// Handles the rest of each frame's phases after Walk: the throw speed, the fall-out kill, the
    /// stomp sound, and starting the idle, dying, blow and freeze phases. The branches run in
    /// order, so a flag set by an earlier branch is acted on by a later one in the same call.
    /// </summary>
    void Check()
    {
        #region NgauNhien

        // On the first airborne frame after a normal throw, the stored speed is applied: a
        // negative directionEThrow keeps ThrowForceX and any other value negates it, so
        // ThrowForceX 8 with directionEThrow 1 gives -8.
        if (checkaddtest && !_controller.State.IsGrounded)
        {
            checkaddtest = false;
            if (directionEThrow < 0)
            {
                aiSimpleWalk.SetSpeedRun(ThrowForceX);
            }
            else
            {
                aiSimpleWalk.SetSpeedRun(- ThrowForceX);
            }
        }

        #endregion

        //DieFall
        if (transform.position.y < -10)
        {
            // Falling below y = -10 removes the enemy with no death animation.
            Destroy(gameObject);
        }

        if (stompable.hit && check)
        {
            check = false;
            StartCoroutine("WaitForHeath");
            if (EnemyStomp != null)
            {
                PersistentSingleton<SoundsManager>.Instance.PlaySound(EnemyStomp, transform.position);
            }
        }
      

        // Starts one idle phase: movement stops, tgIdle is drawn once and WaitForRun is started;
        // clearing checkTgWalk lets the next walk phase draw a new duration. A stomp at this point
        // goes to Dying instead.
        if (EnemyState.Idle && !checkTgIdle && !EnemyState.Frozen)
        {
            EnemyState.Walk = false;
            checkTgWalk = false;
            Hold.SetActive(false);
            if (!stompable.hit)
            {
                aiSimpleWalk.SetSpeedRun(0);
                if (!checkTgIdle)
                {
                    tgIdle = Random.Range(MinTimeIdle, MaxTimeIdle);

                    checkTgIdle = true;
                }

                StartCoroutine("WaitForRun");
            }
            else
            {
                EnemyState.Walk = false;
                EnemyState.Idle = false;
                EnemyState.Dying = true;
            }
        }

        // Dying, unless frozen, shows Hold and stops walking; WaitForDying starts once, guarded by
        // checkDying.
        if (EnemyState.Dying && !EnemyState.Frozen)
        {
            Hold.SetActive(true);
            EnemyState.Walk = false;
            EnemyState.Idle = false;
            if (!checkDying)
            {
                StartCoroutine("WaitForDying");
                checkDying = true;
                aiSimpleWalk.SetSpeedRun(0);
            }
        }

        // Blow stops all motion and shows Boom. WaitForBlow is started every frame while Blow is
        // set, so the first one to finish destroys the enemy 0.5 s after Blow began.
        if (EnemyState.Blow)
        {
            _controller.Gravity = 0f;
            aiSimpleWalk.SetSpeedRun(0);
            _controller.SetHorizontalForce(0f);
            _controller.SetVerticalForce(0f);
            EnemyState.Walk = false;
            EnemyState.Frozen = false;
            EnemyState.Idle = false;
            Boom.SetActive(true);
            StartCoroutine("WaitForBlow");
        }

        // Frozen overrides Dying and stops all motion; on the first frozen frame the ice cube is
        // spawned through Invoke and WaitForFrozen is started, guarded by checkIce.
        if (EnemyState.Frozen)
        {
            EnemyState.Walk = false;
            EnemyState.Idle = false;
            EnemyState.Dying = false;
            stompable.setTeen(false);
            EnemyState.Idle = false;
            if (!checkIce)
            {
                aiSimpleWalk.SetSpeedRun(0);
                aiSimpleWalk.SetVerticalSpeed(0);
                _controller.SetVerticalForce(0f);

                Invoke("Ice", 0f);
                checkIce = true;
                StartCoroutine("WaitForFrozen");
            }
        }
    }

    #region MainMethod

    /// <summary>
    /// Creates the ice cube from CubeIce, parents it to this enemy and places it 0.4 above the
    /// enemy's position; it is kept in cloneIce so Update and WaitForFrozen can remove it.
    /// </summary>
    public void Ice()
    {
        var spawnPosition = transform.position;
        cloneIce =
            Instantiate(CubeIce, spawnPosition, Quaternion.identity) as GameObject;
        var spawnPositionNew = new Vector3(transform.position.x,
            transform.position.y / 1 + 0.4f, transform.position.z);
        cloneIce.transform.SetParent(transform);
        cloneIce.transform.position = spawnPositionNew;
    }

    /// <summary>
    /// Thaws after 6 seconds: the tag is restored, Frozen becomes Idle, the ice cube is removed and
    /// checkIce is cleared so the enemy can be frozen again.
    /// </summary>
    IEnumerator WaitForFrozen()
    {
        yield return new WaitForSeconds(6);
        gameObject.tag = "Enemy";
        EnemyState.Frozen = false;
        EnemyState.Idle = true;
        DestroyObject(cloneIce);
        checkIce = false;
        TurnOnGravity();
    }

    IEnumerator WaitForBlow()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }

    /// <summary>
    /// Ends the dying phase by replacing Dying with Blow, which Check then turns into the explosion
    /// and destruction.
    /// </summary>
    IEnumerator WaitForDying()
    {
        yield return new WaitForSeconds(TimeDying);
        EnemyState.Dying = false;
        EnemyState.Blow = true;
        Hold.SetActive(false);
        checkDying = false;
    }

    /// <summary>
    /// After tgIdle seconds the enemy walks again unless it was stomped or is dying; because
    /// checkTgWalk was cleared when idling began, Walk then starts a fresh walk phase.
    /// </summary>
    IEnumerator WaitForRun()
    {
        yield return new WaitForSeconds(tgIdle);
        if (!stompable.hit && !EnemyState.Dying)
        {
            EnemyState.Walk = true;
            EnemyState.Idle = false;
        }
    }

    /// <summary>
    /// Most reactions need this enemy to still be tagged "Enemy". When the enemy touches a known
    /// enemy type that is in a dangerous state, this enemy dies through Die1, spawns a hit effect
    /// and is knocked away from the side that was hit. Otherwise a hit on either side just turns it
    /// around. The types differ only in which states count as dangerous: RunFast, RunReady, Spin,
    /// or frozen while FrozenHold is set.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collider2D)
    {
        if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
        {
            gameObj = collider2D.gameObject;

           
                // Enemy1 and EnemyE03IdleBullet are dangerous when running fast, ready to run,
                // spinning, or thrown while frozen.
                if (gameObj.GetComponent<Enemy1>() != null && collider2D.tag == "Enemy")
                {
                    //1Die
                    if (gameObj.GetComponent<Enemy1>().EnemyState.RunFast || gameObj.GetComponent<Enemy1>().EnemyState.RunReady ||
                        gameObj.GetComponent<Enemy1>().EnemyState.Spin ||
                        (gameObj.GetComponent<Enemy1>().EnemyState.Frozen && gameObj.GetComponent<Enemy1>().FrozenHold))
                    {
                        EnemyState.Die1 = true;
                        HitDie();

                        // A left-side hit sends the death jump right (+1) and a right-side hit
                        // sends it left (-1); if both flags are set, the right side wins.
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
                        // A harmless side contact turns this enemy around.
                        if (stompable.hitLeft || stompable.hitRight)
                        {
                            aiSimpleWalk.Flip();
                        }
                    }
                }

                if (gameObj.GetComponent<EnemyE03IdleBullet>() != null && collider2D.tag == "Enemy")
                {
                    //1Die
                    if (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunFast || gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunReady ||
                        gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Spin ||
                        (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE03IdleBullet>().FrozenHold))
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

                // EnemyE00 is dangerous when running fast, ready to run, or thrown while frozen,
                // but not when spinning.
                if (gameObj.GetComponent<EnemyE00>() != null && collider2D.tag == "Enemy")
                {
                    //1Die
                    if (gameObj.GetComponent<EnemyE00>().EnemyState.RunFast || gameObj.GetComponent<EnemyE00>().EnemyState.RunReady ||
                         (gameObj.GetComponent<EnemyE00>().EnemyState.Frozen && gameObj.GetComponent<EnemyE00>().FrozenHold)
                        )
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
                // EnemyE01, EnemyE01IdleBullet, EnemyE16 and EnemyE16IdleBullet are dangerous only
                // when spinning or thrown while frozen.
                if (gameObj.GetComponent<EnemyE01>() != null && collider2D.tag == "Enemy")
                {
                    //1Die
                    if (gameObj.GetComponent<EnemyE01>().EnemyState.Spin || (gameObj.GetComponent<EnemyE01>().EnemyState.Frozen &&
                                                                             gameObj.GetComponent<EnemyE01>().FrozenHold))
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
                
                if (gameObj.GetComponent<EnemyE01IdleBullet>() != null && collider2D.tag == "Enemy")
                {
                    //1Die
                    if (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Spin || (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Frozen &&
                                                                             gameObj.GetComponent<EnemyE01IdleBullet>().FrozenHold))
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

                if (gameObj.GetComponent<EnemyE16>() != null && collider2D.tag == "Enemy")
                {
                    //1Die
                    if (gameObj.GetComponent<EnemyE16>().EnemyState.Spin || (gameObj.GetComponent<EnemyE16>().EnemyState.Frozen &&
                                                                             gameObj.GetComponent<EnemyE16>().FrozenHold))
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
                
                if (gameObj.GetComponent<EnemyE16IdleBullet>() != null && collider2D.tag == "Enemy")
                {
                    //1Die
                    if (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Spin || (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Frozen &&
                                                                             gameObj.GetComponent<EnemyE16IdleBullet>().FrozenHold))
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

                // Every type checked from here on is dangerous only when thrown while frozen.
                if (gameObj.GetComponent<EnemyE02>() != null && collider2D.tag == "Enemy")
                {
                    //1Die
                    if ((gameObj.GetComponent<EnemyE02>().EnemyState.Frozen &&
                         gameObj.GetComponent<EnemyE02>().FrozenHold))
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
                
                if (gameObj.GetComponent<EnemyE02IdleBullet>() != null && collider2D.tag == "Enemy")
                {
                    //1Die
                    if ((gameObj.GetComponent<EnemyE02IdleBullet>().EnemyState.Frozen &&
                         gameObj.GetComponent<EnemyE02IdleBullet>().FrozenHold))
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

                if (gameObj.GetComponent<EnemyE04>() != null && collider2D.tag == "Enemy")
                {
                    //1Die
                    if ((gameObj.GetComponent<EnemyE04>().EnemyState.Frozen &&
                         gameObj.GetComponent<EnemyE04>().FrozenHold))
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
                
                if (gameObj.GetComponent<EnemyE07>() != null && collider2D.tag == "Enemy")
                {
                    //1Die
                    if ((gameObj.GetComponent<EnemyE07>().EnemyState.Frozen &&
                         gameObj.GetComponent<EnemyE07>().FrozenHold))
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
                
                if (gameObj.GetComponent<EnemyE07B>() != null && collider2D.tag == "Enemy")
                {
                    //1Die
                    if ((gameObj.GetComponent<EnemyE07B>().EnemyState.Frozen &&
                         gameObj.GetComponent<EnemyE07B>().FrozenHold))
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

                if (gameObj.GetComponent<EnemyE10>() != null && collider2D.tag == "Enemy")
                {
                    //1Die
                    if ((gameObj.GetComponent<EnemyE10>().EnemyState.Frozen &&
                         gameObj.GetComponent<EnemyE10>().FrozenHold))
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
                if (gameObj.GetComponent<EnemyE11>() != null && collider2D.tag == "Enemy")
                {
                    //1Die
                    if ((gameObj.GetComponent<EnemyE11>().EnemyState.Frozen &&
                         gameObj.GetComponent<EnemyE11>().FrozenHold))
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
                if (gameObj.GetComponent<EnemyE12>() != null && collider2D.tag == "Enemy")
                {
                    //1Die
                    if ((gameObj.GetComponent<EnemyE12>().EnemyState.Frozen &&
                         gameObj.GetComponent<EnemyE12>().FrozenHold))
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
                if (gameObj.GetComponent<EnemyE13>() != null && collider2D.tag == "Enemy")
                {
                    //1Die
                    if ((gameObj.GetComponent<EnemyE13>().EnemyState.Frozen &&
                         gameObj.GetComponent<EnemyE13>().FrozenHold))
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
                if (gameObj.GetComponent<EnemyE14>() != null && collider2D.tag == "Enemy")
                {
                    //1Die
                    if ((gameObj.GetComponent<EnemyE14>().EnemyState.Frozen &&
                         gameObj.GetComponent<EnemyE14>().FrozenHold))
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
                if (gameObj.GetComponent<EnemyE15>() != null && collider2D.tag == "Enemy")
                {
                    //1Die
                    if ((gameObj.GetComponent<EnemyE15>().EnemyState.Frozen &&
                         gameObj.GetComponent<EnemyE15>().FrozenHold))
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

        // Player projectiles are expected to carry ProjectileB: "Fire" starts Dying and "Ice"
        // freezes.
        if (collider2D.tag == "ProjectileMain" && gameObject.tag == "Enemy")
        {
            if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire" && !EnemyState.Dying)
            {
                EnemyState.Dying = true;
            }

            if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice" && !EnemyState.Frozen)
            {
                EnemyState.Frozen = true;
            }
        }

        // "Kill", "KillAll" and "BrickUp" contacts all kill through the Die1 jump.
        if (collider2D.tag == "Kill" && gameObject.tag == "Enemy")
        {
            EnemyState.Die1 = true;
        }

        if (collider2D.tag == "KillAll" ||collider2D.tag == "BrickUp")
        {
            if (gameObject.tag == "Enemy")
            {
                EnemyState.Die1 = true;
            }
        }

        if (collider2D.tag == "Thung" && gameObject.tag == "Enemy")
        {
            // A "Thung" contact skips dying and goes straight to the explosion.
            EnemyState.Blow = true;
        }

        if (collider2D.tag == "Disable" && gameObject.tag == "Enemy")
        {
            // "Disable" removes the enemy at once, without effects.
            Destroy(gameObject);
        }

        if (collider2D.tag == "Lava")
        {
            // Lava is checked whatever the tag is, so it still applies after a death has untagged
            // the enemy.
            EnemyState.DieBurn = true;
        }
    }

    /// <summary>
    /// Die1 death: the enemy is untagged, moved to layer 0 and stops colliding. DOTween then jumps
    /// it to its position plus EndValueDie, with x mirrored by direction, at height HightDie over 2
    /// seconds. From (3, 1) with direction -1 and EndValueDie (2, -5) it lands at (1, -4). A new
    /// jump starts only when none is playing. WaitForDie is started every frame, so the object is
    /// destroyed 2 s after the first start.
    /// </summary>
    void Die()
    {
        if (EnemyState.Die1)
        {
            stompable.setTeen(false);
            aiSimpleWalk.AvoidFalling = false;
            gameObject.tag = "Untagged";
            gameObject.layer = 0;
            ground.SetActive(false);
            EnemyState.Idle = false;

            _controller.CollisionsOff();
            Vector3 newEndValue = new Vector3(transform.position.x + direction * EndValueDie.x,
                transform.position.y + EndValueDie.y, 0);
            if (myAnim0 == null || !myAnim0.IsPlaying())
            {
                myAnim0 = transform.DOJump(newEndValue, HightDie, 1, 2);
            }

            StartCoroutine("WaitForDie");
        }
    }

    /// <summary>
    /// Height of the death jump passed to DOJump.
    /// </summary>
    public float HightDie;
    /// <summary>
    /// Landing offset of the death jump; its x is multiplied by direction.
    /// </summary>
    public Vector3 EndValueDie;
    private Sequence myAnim0;

    IEnumerator WaitForDie()
    {
        yield return new WaitForSeconds(2);
        Destroy(gameObject);
    }

    /// <summary>
    /// Layers the side rays can hit; the default 0 matches no layer, so no ray hits anything.
    /// </summary>
    public LayerMask LayerMask = 0;
    private RaycastHit2D rayCheckRight1, rayCheckLeft1, rayCheckRight2, rayCheckLeft2;
    public float RayLength;

    /// <summary>
    /// Casts one ray each way from 0.15 and again from 0.55 above the pivot. A hit on the left sets
    /// direction to +1 and a hit on the right sets it to -1, with the right winning when both sides
    /// hit. Without any hit, direction keeps its value.
    /// </summary>
    void RaycastCheckDirection()
    {
        Vector2 rayOriginRight1 = new Vector2(transform.position.x, transform.position.y + 0.15f);
        Vector2 rayOriginLeft2 = new Vector2(transform.position.x, transform.position.y + 0.55f);

        rayCheckRight1 = CorgiRayCast(rayOriginRight1, Vector2.right, RayLength, LayerMask, true, Color.yellow);
        rayCheckLeft1 = CorgiRayCast(rayOriginRight1, Vector2.left, RayLength, LayerMask, true, Color.yellow);

        rayCheckRight2 = CorgiRayCast(rayOriginLeft2, Vector2.right, RayLength, LayerMask, true, Color.yellow);
        rayCheckLeft2 = CorgiRayCast(rayOriginLeft2, Vector2.left, RayLength, LayerMask, true, Color.yellow);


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
    /// Draws the ray with Debug.DrawRay and returns the first hit within rayDistance on mask; the
    /// result converts to true only when something was hit.
    /// </summary>
    public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance,
        LayerMask mask, bool debug, Color color)
    {
        Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);

        return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
    }

    public GameObject Hiteffect;

    /// <summary>
    /// Spawns Hiteffect 0.2 above the enemy and removes it after 0.5 seconds.
    /// </summary>
    void HitDie()
    {
        Vector2 spawnEffect = new Vector2(transform.position.x, transform.position.y + 0.2f);

        var clone1 = Instantiate(Hiteffect, spawnEffect, Quaternion.identity) as GameObject;

        if (clone1 != null)
        {
            Destroy(clone1, 0.5f);
        }
    }

    /// <summary>
    /// Holds the enemy in place by zeroing gravity on both the Rigidbody2D and the controller and
    /// making the body kinematic.
    /// </summary>
    void TurnOffGravity()
    {
        GetComponent<Rigidbody2D>().gravityScale = 0;
        _controller.Gravity = 0f;
        GetComponent<Rigidbody2D>().isKinematic = true;
    }

    /// <summary>
    /// Restores gravity: scale 1 on the Rigidbody2D and -15 on the controller.
    /// </summary>
    void TurnOnGravity()
    {
        GetComponent<Rigidbody2D>().gravityScale = 1f;
        _controller.Gravity = -15f;
    }

    private void FixedUpdate()
    {
    }

    /// <summary>
    /// Release request from outside; the next Update handles it and clears it.
    /// </summary>
    public void SetHold(bool bom)
    {
        hold = bom;
    }

    /// <summary>
    /// Lava death: while DieBurn is set, the tag and layer are cleared every frame. Once, guarded
    /// by checkBurn, FireBurn is attached at the enemy's position and the enemy is destroyed 0.5 s
    /// later.
    /// </summary>
    void DieBurn()
    {
        if (EnemyState.DieBurn)
        {
            gameObject.tag = "Untagged";
            gameObject.layer = 0;
            if (!checkBurn)
            {
                checkBurn = true;
                Vector3 burnCloneSpawnPosition =
                    new Vector3(transform.position.x, transform.position.y, transform.position.z);
                var clone1 = Instantiate(FireBurn, burnCloneSpawnPosition, Quaternion.identity) as GameObject;
                clone1.transform.SetParent(transform);
                Destroy(gameObject, 0.5f);
            }
        }
    }

    #endregion
}
