/*
 * Runs one enemy as a set of state flags in EnemyE01State, chosen by a Heath count and by what
 * touches it. Every Update casts side rays to pick a knockback direction. It then runs Idle,
 * IdleBullet, Check, Die and DieBurn in that order, copies the flags into inspector bools, and
 * sets layer, gravity, parent and collider offset to match the state. Stomps lower Heath from 3
 * (IdleBullet) to 2 (Idle) to 1 (Sleep); a sleeping enemy turns to Spin or, after a timer, wakes
 * back up to Idle. Trigger contacts with other enemies, projectiles and tagged hazards set Die1,
 * Frozen, FrozenRun or DieBurn. SetHold and SetHoldUp queue a throw that Update applies later and
 * settles on landing.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class EnemyE01IdleBullet : MonoBehaviour
{


    /// <summary>
    /// Walker that moves the enemy; this script drives its run speed, vertical speed, flipping,
    /// AvoidFalling and CheckRangerPlayer every frame.
    /// </summary>
    public AISimpleWalk aiSimpeWalk;
    /// <summary>
    /// Physics controller; gives grounded and side-collision state and takes the vertical force,
    /// gravity value and CollisionsOff call.
    /// </summary>
    public ControllerEnemy _controller;
    private Transform player;
    /// <summary>
    /// Source of the hit, hitSleep, hitSpin, hitLeft and hitRight flags that Check, Idle, the wake
    /// coroutines and the trigger handler read.
    /// </summary>
    public StompableEnemyE01Bullet stompable;

    /// <summary>
    /// Picks the state in Check: 3 gives IdleBullet, 2 gives Idle, 1 gives Sleep. Stomps lower it
    /// only while it is above 1, and Sleep and Spin pin it at 1.
    /// </summary>
    public int Heath;
    /// <summary>
    /// Run speed pushed to the walker each frame while Idle and not being stomped.
    /// </summary>
    public float Speed;

    /// <summary>
    /// Sign (+1 or -1) for the horizontal part of the death jump in Die. The side raycasts, the
    /// side of a trigger hit and the player's facing at throw time all write it.
    /// </summary>
    private float direction;

    /// <summary>
    /// Ice cube made by Ice and parented to this enemy while Frozen. Update removes it once Frozen
    /// clears.
    /// </summary>
    private GameObject cloneIce;
    /// <summary>
    /// Makes the ice spawn and the 6 second thaw timer start once per freeze; WaitForFrozen clears
    /// it.
    /// </summary>
    private bool checkIce;
    public GameObject CubeIce;

    public int PointsToAdd = 50;

    /// <summary>
    /// Layers the four side raycasts can hit. A mask of 0 matches no layer, so it must be set in
    /// the inspector for the rays to find anything.
    /// </summary>
    public LayerMask LayerMask = 0;

    private bool checkSpinFrozen;

    /// <summary>
    /// Set when ice hits the enemy in flight; Check then zeroes all motion once more on the next
    /// frozen frame.
    /// </summary>
    private bool checkFlyFrozen;

    /// <summary>
    /// Object shown only while the enemy is asleep; every other active state hides it.
    /// </summary>
    public GameObject Hold;

    /// <summary>
    /// Object switched on while the enemy lies asleep or frozen with no parent and not held, and
    /// switched off otherwise.
    /// </summary>
    public GameObject ground;

    /// <summary>
    /// Horizontal speed used during the gravity-free IdleBullet flight.
    /// </summary>
    public float speedIdleBullet;

    /// <summary>
    /// Inspector copies of the EnemyState flags, rewritten at the end of each Update, so editing
    /// them in the inspector changes nothing.
    /// </summary>
    [Header("State")] public bool idle;
    public bool die1;
    public bool fly;
    public bool sleep;
    public bool fullWakeUp;
    public bool spin;
    public bool wakeUp;
    public bool idleBullet;

    /// <summary>
    /// Set at Heath 2 and used up at Heath 1, so the drop into Sleep happens once per step down
    /// rather than every frame.
    /// </summary>
    public bool checkSleep;

    private bool touch;
    public int n;

    /// <summary>
    /// True while the enemy has a transform parent during Sleep or Frozen; it stops Update from
    /// switching gravity off and showing the ground object then.
    /// </summary>
    private bool checkParent;

    /// <summary>
    /// Created in Start only after the player is found; all state methods read and write these
    /// flags.
    /// </summary>
    public EnemyE01State EnemyState { get; protected set; }

    /// <summary>
    /// Player's facing (scale x) taken in SetHold. Spin uses its sign to flip the walker once to
    /// match, then sets it to 0 so no further flip happens.
    /// </summary>
    private float directionSpin;
    /// <summary>
    /// Enemy's own facing, recorded each frame while it lies unparented asleep or frozen; it picks
    /// the sign of the horizontal throw speed.
    /// </summary>
    private float directionEThrow;

    /// <summary>
    /// Set by a normal (not upward) throw. It lets the horizontal throw speed wait until the first
    /// frame the enemy is off the ground.
    /// </summary>
    private bool checkaddtest;

    /// <summary>
    /// Set when a thrown frozen enemy lands; it makes the ice cube play its break animation instead
    /// of vanishing at once.
    /// </summary>
    private bool throwDie;
    private bool playClip;
    /// <summary>
    /// checkWakeUp and checkFullWakeUp stop their 1 second coroutines from starting again every
    /// frame; checkDie makes the points award happen once.
    /// </summary>
    private bool checkWakeUp;
    private bool checkFullWakeUp;
    private bool checkDie;

    /// <summary>
    /// Switches gravity off and zeroes vertical force before the first frame, so the enemy begins
    /// hovering for its IdleBullet flight.
    /// </summary>
    private void Awake()
        {
            TurnOffGravity();
            _controller.SetVerticalForce(0);
        }

        private void Start()
        {
            // Sets tag and layer by code. Every handler in OnTriggerEnter2D and the state logic
            // compare against these same values.
            gameObject.tag = "Enemy";
            gameObject.layer = 12;
            // SetHold and the throw code in Update read the player's transform. If no object is
            // tagged Player, Start stops here, before EnemyState is created.
            var findPlayer = GameObject.FindGameObjectWithTag("Player");
            if (findPlayer == null)
            {
                Debug.LogError("Couldn't find an object with tag 'Player'");
                return;
            }

            player = findPlayer.transform;

            EnemyState = new EnemyE01State();
            EnemyState.Initialize();

            // Begins in IdleBullet, the state Check also gives for Heath 3.
            EnemyState.IdleBullet = true;

            TurnOffGravity();
        }


        private void Update()
        {
            // Horizontal throw speed, applied on the first frame the throw's vertical force has
            // lifted the enemy off the ground. Its sign is the opposite of directionEThrow's.
            // Example: ThrowForceX 4 with directionEThrow -1 gives SetSpeedRun(4); with
            // directionEThrow 1 it gives -4.
            if (checkaddtest && !_controller.State.IsGrounded)
            {
                checkaddtest = false;
                if (directionEThrow < 0)
                {
                    Debug.Log("?????");

                    aiSimpeWalk.SetSpeedRun(ThrowForceX);
                }
                else
                {
                    Debug.Log("ssssssss");

                    aiSimpeWalk.SetSpeedRun(-ThrowForceX);
                }
            }

            // Falling below y = -10 destroys the enemy. Unity delays the destruction to the end of
            // the frame, so the rest of this Update still runs.
            if (transform.position.y < -10f)
                Destroy(gameObject);
            ///////Direction
            RaycastCheckDirection();
            // Order matters. Idle and IdleBullet apply movement for the current state, Check may
            // then change state from Heath and hits, and Die and DieBurn run last so a death set
            // anywhere before wins this frame.
            Idle();
            IdleBullet();
            Check();
            Die();
            DieBurn();

            idle = EnemyState.Idle;
            die1 = EnemyState.Die1;
            fly = EnemyState.Fly;
            sleep = EnemyState.Sleep;
            fullWakeUp = EnemyState.FullWakeUp;
            spin = EnemyState.Spin;
            wakeUp = EnemyState.WakeUp;
            idleBullet = EnemyState.IdleBullet;

            // While asleep or frozen, the enemy moves to layer 10 and stops edge avoidance. Lying
            // free and not held, it has gravity off and shows the ground object. Carried under a
            // parent, it hides the ground object and calls setTeen(false).
            if (EnemyState.Sleep || EnemyState.Frozen)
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
                    // Facing is recorded only while unparented, so the value taken just before
                    // pickup is the one the throw later uses.
                    directionEThrow = transform.localScale.x;
                    checkParent = false;
                }
            }
            else
            {
                // Layer 12 and setTeen(true) come back only in active states, not while dying or
                // waking up.
                if (EnemyState.Die1 == false && EnemyState.Die2 == false && EnemyState.WakeUp == false &&
                    EnemyState.DieBurn == false)
                {
                    gameObject.layer = 12;
                    stompable.setTeen(true);
                }

                // Any awake state drops a parent left over from being carried.
                gameObject.transform.SetParent(null);
                // IdleBullet keeps gravity off so the flight stays level; every other awake state
                // has it on.
                if (EnemyState.IdleBullet == false)
                {
                    TurnOnGravity();
                }

                ground.SetActive(false);
            }

            // SetHold(true) asks for a throw, and this block handles it once. It detaches the
            // enemy, marks it held, works out the throw, clears hold and sets checkHoldDown so the
            // landing is settled later.
            if (hold == true)
            {
                gameObject.transform.SetParent(null);
                holding = true;
                FrozenHold = true;

                // Example: ThrowForce (4, 6) with the player facing left (scale x -1) gives
                // ThrowForceX = -4.
                ThrowForceX = player.transform.localScale.x * ThrowForce.x;

                // A frozen enemy that dies on landing jumps in the player's facing direction,
                // unless a later raycast or hit changes it.
                direction = player.transform.localScale.x;

                TurnOnGravity();
                // A normal throw applies ThrowForce.y now and the horizontal speed once airborne
                // (via checkaddtest). An upward throw applies only ThrowForceUp.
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


            // Settles a throw when the enemy touches ground. A sleeping enemy turns into a
            // kinematic Spin; a frozen one switches to Die1 with the ice break animation.
            if (checkHoldDown)
            {
                if (EnemyState.Sleep == true && _controller.State.IsGrounded)
                {
                    holding = false;
                    FrozenHold = false;
                    GetComponent<Rigidbody2D>().isKinematic = true;

                    checkHoldDown = false;
                    checkaddtest = false;
                    EnemyState.Sleep = false;
                    EnemyState.Spin = true;
                }


                if (EnemyState.Frozen)
                {
                    if (_controller.State.IsGrounded)
                    {
                        holding = false;
                        FrozenHold = false;
                        EnemyState.Frozen = false;
                        EnemyState.Die1 = true;
                        throwDie = true;
                    }
                }
            }


            // Removes the ice cube once Frozen clears. After a thrown death it is detached, plays
            // SmallCubeDie and is destroyed after 0.7 seconds; after an ordinary thaw it is
            // destroyed at once.
            if (EnemyState.Frozen == false && cloneIce != null)
            {
                if (throwDie)
                {
                    cloneIce.transform.SetParent(null);
                    cloneIce.GetComponentInChildren<tk2dSpriteAnimator>().Play("SmallCubeDie");

                    if (playClip == false)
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


            // The walker may flip by itself only in the moving states (Idle and IdleBullet);
            // dying, sleeping, waking, frozen and spinning keep the current facing.
            if (EnemyState.Die1 || EnemyState.Die2 || EnemyState.Spin || EnemyState.Frozen || EnemyState.Sleep ||
                EnemyState.WakeUp || EnemyState.DieBurn)
            {
                aiSimpeWalk.SetCheckFlipEnemy(false);
            }
            else
            {
                aiSimpeWalk.SetCheckFlipEnemy(true);
            }

            // The collider moves 0.25 units along x between IdleBullet (-0.15) and other states
            // (0.1); the y offset is 0.32 in both.
            if (EnemyState.IdleBullet)
            {
                GetComponent<BoxCollider2D>().offset = new Vector2(-0.15f,0.32f);
            }
            else
            {
                GetComponent<BoxCollider2D>().offset = new Vector2(0.1f,0.32f);


            }
        }


        /// <summary>
        /// Walking behaviour for Idle, skipped when dying or frozen. With no stomp it restores
        /// gravity, shows the walker at Speed and clears spin and wake flags. A stomp sends it to
        /// Sleep at zero speed, and Check then pins Heath to 1.
        /// </summary>
        private void Idle()
        {
            if (EnemyState.Die1 || EnemyState.Die2 || EnemyState.DieBurn)
            {
                return;
            }

            if (EnemyState.Idle)
            {
                if (EnemyState.Frozen == false)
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
                    }
                    else
                    {
                        EnemyState.Idle = false;
                        EnemyState.Sleep = true;
                        aiSimpeWalk.SetSpeedRun(0);
                    }
                }
            }
        }

        /// <summary>
        /// Flight behaviour for IdleBullet. While not frozen it flies at speedIdleBullet with
        /// gravity off, ignores ledges and the player range check, and hides Hold. The settings are
        /// applied again every frame, so changes from elsewhere last only one frame.
        /// </summary>
        private void IdleBullet()
        {
            if (EnemyState.Die1 || EnemyState.Die2 || EnemyState.DieBurn)
            {
                return;
            }
            if (EnemyState.IdleBullet)
            {
                if (EnemyState.Frozen == false)
                {
                    aiSimpeWalk.AvoidFalling = false;
                    aiSimpeWalk.CheckRangerPlayer = false;
                    aiSimpeWalk.SetSpeedRun(speedIdleBullet);
                    Hold.SetActive(false);
                    TurnOffGravity();
                }
            }
        }

        /// <summary>
        /// Core state machine, run after Idle and IdleBullet each frame. It applies stomp damage,
        /// maps Heath onto a state, then handles Sleep, Spin, WakeUp, FullWakeUp, Frozen and
        /// FrozenRun in that order. The early returns stop later blocks from running that frame.
        /// </summary>
        private void Check()
        {
            // Lowers Heath by at most one per 0.5 seconds (WaitForHeath reopens check) and only
            // while Heath is above 1. Example: Heath 3 stomped twice within 0.5 seconds ends at 2,
            // not 1.
            if (stompable.hit)
            {
                if (check == true && Heath > 1)
                {
                    Heath = Heath - 1;
                    check = false;
                    StartCoroutine(WaitForHeath());
                    if (EnemyStomp != null)
                    {
                        PersistentSingleton<SoundsManager>.Instance.PlaySound(EnemyStomp, transform.position);
                    }
                }
            }

            // A dying enemy keeps its flags; no Heath mapping or state handling follows.
            if (EnemyState.Die1 || EnemyState.Die2)
            {
                return;
            }

            // Heath 3 forces IdleBullet unless frozen, which overrides a Sleep or Spin set earlier
            // this frame.
            if (Heath == 3)
            {
                if (EnemyState.Frozen == false)
                {
                    EnemyState.IdleBullet = true;
                    EnemyState.Idle = false;
                    EnemyState.Sleep = false;
                    EnemyState.Die1 = false;
                    EnemyState.Spin = false;
                }
            }

            // Heath 2 forces Idle and sets checkSleep so that the next drop to 1 can start Sleep.
            if (Heath == 2)
            {
                if (EnemyState.Frozen == false)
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
            }

            // Heath 1 starts Sleep only if checkSleep was set at Heath 2, so reaching 1 from
            // another path does not restart it. checkSpin is cleared and WaitForDelay sets it
            // again 0.1 seconds later.
            if (Heath == 1)
            {
                if (checkSleep && EnemyState.Frozen == false)
                {
                    EnemyState.IdleBullet = false;
                    EnemyState.Idle = false;
                    EnemyState.Sleep = true;
                    EnemyState.Die1 = false;

                    checkSleep = false;
                    EnemyState.Spin = false;
                    StartCoroutine(WaitForDelay());
                    checkSpin = false;
                }
            }

            // Each sleeping frame holds Heath at 1 and layer 10. A hitSleep contact starts Spin at
            // once. Otherwise Hold is shown and the 8 second StartWakeUp timer starts once,
            // guarded by check3.
            if (EnemyState.Sleep)
            {
                gameObject.layer = 10;
                EnemyState.IdleBullet = false;
                EnemyState.Idle = false;
                Heath = 1;
                if (stompable.hitSleep)
                {
                    EnemyState.Sleep = false;
                    EnemyState.Spin = true;
                }
                else
                {
                    Hold.SetActive(true);
                    if (check3 == false)
                    {
                        check3 = true;
                        StartCoroutine(StartWakeUp());
                    }
                }
            }

            // A hitSpin contact stops the spin and puts the enemy back to sleep with no motion.
            // Otherwise the enemy spins at SpeedSpin, detached, with Hold hidden, Heath 1 and
            // every other state flag cleared.
            if (EnemyState.Spin)
            {
                if (stompable.hitSpin)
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

                    EnemyState.IdleBullet = false;
                    EnemyState.Idle = false;
                    EnemyState.Sleep = false;
                    EnemyState.FullWakeUp = false;
                    EnemyState.WakeUp = false;

                    // Lines the spin up with the player's facing at pickup. Example: directionSpin
                    // -1 and walker moving +x, so it flips once and directionSpin becomes 0, which
                    // stops any flip on later frames.
                    if (directionSpin < 0)
                    {
                        if (aiSimpeWalk._direction.x > 0)
                        {
                            directionSpin = 0.0f;
                            aiSimpeWalk.Flip();
                        }
                    }
                    else if (directionSpin > 0)
                    {
                        if (aiSimpeWalk._direction.x < 0)
                        {
                            directionSpin = 0.0f;
                            aiSimpeWalk.Flip();
                        }
                    }
                    aiSimpeWalk.SetSpeedRun(SpeedSpin);
                    aiSimpeWalk.AvoidFalling = false;
                    // Ends Check for this frame, so the WakeUp, FullWakeUp, Frozen and FrozenRun
                    // blocks are not reached while spinning.
                    return;
                }
            }

            // A spin started elsewhere cancels WakeUp. A stomp during WakeUp starts Spin.
            // Otherwise StartWakeUpFull starts once and moves to FullWakeUp after 1 second.
            if (EnemyState.WakeUp)
            {
                if (EnemyState.Spin)
                {
                    EnemyState.WakeUp = false;
                    return;
                }

                if (stompable.hit)
                {
                    EnemyState.Spin = true;
                    EnemyState.WakeUp = false;
                }
                else
                {
                    if (checkWakeUp == false)
                    {
                        checkWakeUp = true;
                        EnemyState.FullWakeUp = false;
                        StartCoroutine(StartWakeUpFull());
                    }
                }
            }

            // A stomp sends the enemy back to Sleep, though FullWakeUp stays set until
            // WaitForFullWakeUp runs. Otherwise that coroutine starts once and returns the enemy
            // to Idle with Heath 2 after 1 second.
            if (EnemyState.FullWakeUp)
            {
                if (stompable.hit)
                {
                    EnemyState.Sleep = true;
                    return;
                }

                if (checkFullWakeUp == false)
                {
                    checkFullWakeUp = true;
                    EnemyState.WakeUp = false;
                    StartCoroutine(WaitForFullWakeUp());
                }
            }

            // On a frozen frame the enemy cannot be stomped through setTeen(false) and leaves Idle
            // and IdleBullet. The first frame of each freeze stops all motion, schedules Ice by
            // name and starts the 6 second WaitForFrozen thaw.
            if (EnemyState.Frozen)
            {
                stompable.setTeen(false);
                EnemyState.Idle = false;
                EnemyState.IdleBullet = false;
                if (checkIce == false)
                {
                    aiSimpeWalk.SetSpeedRun(0);
                    _controller.SetVerticalForce(0);
                    aiSimpeWalk.SetVerticalSpeed(0);
                    Invoke("Ice", 0f);
                    checkIce = true;
                    StartCoroutine(WaitForFrozen());
                }

                // Clears the leftover flight speed once when the freeze came from an ice hit
                // during IdleBullet.
                if (checkFlyFrozen)
                {
                    checkFlyFrozen = false;
                    _controller.SetVerticalForce(0);
                    aiSimpeWalk.SetSpeedRun(0);
                    aiSimpeWalk.SetVerticalSpeed(0);
                }
            }

            // A frozen spin slides at SpeedSpin inside a moving ice block made once by IceRun.
            // Hitting a wall on either side ends it in Die1. The block is detached, plays
            // SmallCubeDie and is set to destroy after 0.7 seconds; playClip2 makes that
            // scheduling happen once.
            if (EnemyState.FrozenRun)
            {
                if (EnemyState.Die1)
                {
                    return;
                }

                stompable.setTeen(false);
                EnemyState.Idle = false;
                EnemyState.Spin = false;
                if (checkFrozenRun == false)
                {
                    aiSimpeWalk.SetVerticalSpeed(0);
                    aiSimpeWalk.SetSpeedRun(SpeedSpin);
                    _controller.SetVerticalForce(0);
                    Invoke("IceRun", 0f);
                    checkFrozenRun = true;
                }

                if (_controller.State.IsCollidingRight || _controller.State.IsCollidingLeft)
                {
                    EnemyState.FrozenRun = false;
                    EnemyState.Die1 = true;
                    if (cloneIceRun != null)
                    {
                        cloneIceRun.transform.SetParent(null);
                        if (cloneIceRun != null)
                        {
                            cloneIceRun.transform.SetParent(null);

                            cloneIceRun.GetComponentInChildren<tk2dSpriteAnimator>().Play("SmallCubeDie");
                            if (playClip2 == false)
                            {
                                playClip2 = true;
                                Destroy(cloneIceRun, 0.7f);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// State for the sliding-ice variant: the spawned block, a guard for spawning it and a
        /// guard for scheduling its destruction.
        /// </summary>
        private bool playClip2;
        private GameObject cloneIceRun;
        private bool checkFrozenRun;
        public GameObject CubeIceRun;

        /// <summary>
        /// Spawns the sliding ice block, parents it to the enemy at 0.072 * scale.x ahead and 0.4
        /// up, and gives its MovingPlatforms a speed against the facing. Example: SpeedSpin 3 and
        /// scale.x 1 give a speed of (-3, 0); scale.x -1 gives (3, 0).
        /// </summary>
        public void IceRun()
        {
            Vector3 dat = transform.position;

            cloneIceRun = Instantiate(CubeIceRun, dat, Quaternion.identity) as GameObject;

            var IceRunpos = new Vector3(transform.position.x + 0.072f * transform.localScale.x,
                transform.position.y + 0.4f, transform.position.z);
            cloneIceRun.transform.SetParent(transform);
            cloneIceRun.transform.position = IceRunpos;

            var speedIceRun = new Vector2(-SpeedSpin * transform.localScale.x, 0f);
            cloneIceRun.GetComponent<MovingPlatforms>().SetSpeed(speedIceRun);
        }

        /// <summary>
        /// Spawns the still ice cube and parents it at 0.13 * scale.x along x and 0.4 up. Example:
        /// scale.x -1 at x = 5 puts it at x = 4.87.
        /// </summary>
        public void Ice()
        {
            Vector3 dat = transform.position;

            cloneIce = Instantiate(CubeIce, dat, Quaternion.identity) as GameObject;

            var IcePos = new Vector3(transform.position.x + 0.13f * transform.localScale.x,
                transform.position.y + 0.4f, transform.position.z);
            cloneIce.transform.SetParent(transform);
            cloneIce.transform.position = IcePos;
        }

        /// <summary>
        /// After 6 seconds it thaws to Idle and sets the Enemy tag again, whatever happened
        /// meanwhile. If the enemy is dying by then, Idle and Check ignore the Idle flag.
        /// </summary>
        private IEnumerator WaitForFrozen()
        {
            yield return new WaitForSeconds(6);
            gameObject.tag = "Enemy";
            EnemyState.Frozen = false;
            EnemyState.Idle = true;
            checkIce = false;
        }

        /// <summary>
        /// Death jump settings: arc height, and horizontal and vertical offset, with the horizontal
        /// part multiplied by direction.
        /// </summary>
        public float HightDie;
        public Vector3 EndValueDie;
        public GameObject textPoint;
        private Sequence myAnim0;

        /// <summary>
        /// Runs on every Die1 frame. The first frame adds PointsToAdd and spawns the floating score
        /// text 0.8 above; SetText is called on the textPoint reference before it is instantiated.
        /// Each frame then strips tag, layer, stompability and state flags, switches collisions off
        /// and makes sure the jump is running.
        /// </summary>
        private void Die()
        {
            if (EnemyState.Die1)
            {
                if (checkDie == false)
                {
                    checkDie = true;

                    PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);
                    textPoint.GetComponent<MoveText>().SetText(PointsToAdd);
                    var newPos = new Vector3(transform.position.x, transform.position.y + 0.8f,
                        transform.position.z);
                    var text = Instantiate(textPoint, newPos, Quaternion.identity) as GameObject;
                }

                gameObject.layer = 0;
                gameObject.tag = "Untagged";
                aiSimpeWalk.AvoidFalling = false;
                stompable.setTeen(false);

                EnemyState.IdleBullet = false;
                EnemyState.Idle = false;
                EnemyState.Sleep = false;
                EnemyState.Spin = false;
                EnemyState.FullWakeUp = false;
                EnemyState.WakeUp = false;


                _controller.CollisionsOff();

                // Example: position (5, 0), direction -1, EndValueDie (2, 1) gives an end point of
                // (3, 1, 0).
                var end = new Vector3(transform.position.x + direction * EndValueDie.x,
                    transform.position.y + EndValueDie.y, 0);


                // A new one-bounce, 2 second DOJump starts only when none exists or the last one
                // has stopped playing, so the arc is not restarted every frame.
                if (myAnim0 == null || myAnim0.IsPlaying() == false)
                {
                    myAnim0 = transform.DOJump(end, HightDie, 1, 2f);
                }

                // Started every Die1 frame; the first one to finish destroys the object 2 seconds
                // after death began.
                StartCoroutine(WaitForDie());
            }
        }

        private IEnumerator WaitForDie()
        {
            yield return new WaitForSeconds(2);
            Destroy(gameObject);
        }

        ////(-1,0)==>Vector2.left
        ////(1,0)==>Vector2.right


        private void RaycastCheckDirection()
        {
            var origin1 = new Vector2(transform.position.x, transform.position.y + 0.15f);
            var origin2 = new Vector2(transform.position.x, transform.position.y + 0.55f);

            rayCheckRight1 = CorgiRayCast(origin1, Vector2.right, RayLength, LayerMask, true, Color.yellow);
            rayCheckLeft1 = CorgiRayCast(origin1, Vector2.left, RayLength, LayerMask, true, Color.yellow);
            rayCheckRight2 = CorgiRayCast(origin2, Vector2.right, RayLength, LayerMask, true, Color.yellow);
            rayCheckLeft2 = CorgiRayCast(origin2, Vector2.left, RayLength, LayerMask, true, Color.yellow);

            if (rayCheckLeft1 || rayCheckLeft2)
            {
                direction = 1;
            }

            if (rayCheckRight1 || rayCheckRight2)
            {
                direction = -1;
            }
        }


        private RaycastHit2D rayCheckRight1;
        private RaycastHit2D rayCheckLeft1;
        private RaycastHit2D rayCheckRight2;
        private RaycastHit2D rayCheckLeft2;
        public float RayLength;

        /// <summary>
        /// Draws the ray in the editor whatever the debug argument says, and returns the
        /// Physics2D.Raycast result. RaycastHit2D converts to true only when a collider was hit,
        /// which is how the callers use it.
        /// </summary>
        public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance,
            LayerMask mask, bool debug, Color color)
        {
            Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
            return (Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask));
        }


        public GameObject Hiteffect;
        private GameObject gameObj;

        /// <summary>
        /// Spawns the Hiteffect 0.2 above the pivot and removes it after 0.5 seconds; it is called
        /// only from the trigger paths listed in OnTriggerEnter2D.
        /// </summary>
        private void HitDie()
        {
            var pPos = new Vector2(transform.position.x, transform.position.y + 0.2f);
            var CoinExplosion = Instantiate(Hiteffect, pPos, Quaternion.identity) as GameObject;
            if (CoinExplosion != null)
            {
                Destroy(CoinExplosion, 0.5f);
            }
        }


        /// <summary>
        /// Second step of waking, 1 second after WakeUp began. If still being stomped it sets
        /// Sleep; otherwise it clears WakeUp and moves to FullWakeUp. checkWakeUp is cleared in
        /// both cases so a later WakeUp can start it again.
        /// </summary>
        private IEnumerator StartWakeUpFull()
        {
            yield return new WaitForSeconds(1);
            if (stompable.hit == true)
            {
                checkWakeUp = false;
                EnemyState.Sleep = true;
            }
            else
            {
                checkWakeUp = false;
                EnemyState.WakeUp = false;
                EnemyState.FullWakeUp = true;
            }
        }


        /// <summary>
        /// Last step of waking. A stomp at the 1 second mark sends the enemy back to Sleep;
        /// otherwise it returns to Idle with Heath 2, which Check keeps as Idle and which sets
        /// checkSleep.
        /// </summary>
        private IEnumerator WaitForFullWakeUp()
        {
            yield return new WaitForSeconds(1);
            if (stompable.hit == true)
            {
                checkFullWakeUp = false;
                EnemyState.FullWakeUp = false;
                EnemyState.Sleep = true;
            }
            else
            {
                checkFullWakeUp = false;
                EnemyState.FullWakeUp = false;
                EnemyState.Idle = true;
                Heath = 2;
            }
        }

        /// <summary>
        /// Reopens the stomp-damage window that Check closed.
        /// </summary>
        private IEnumerator WaitForHeath()
        {
            yield return new WaitForSeconds(0.5f);
            check = true;
        }


        /// <summary>
        /// Handles every trigger contact. Contact with another Enemy-tagged object is tested once
        /// for each known enemy component; a dangerous other enemy kills this one and sets
        /// knockback from the side that was hit, and any other contact on a side turns the walker
        /// around. Projectiles, hazard tags and lava are handled after that, each only while this
        /// object is still tagged Enemy, except Lava.
        /// </summary>
        public void OnTriggerEnter2D(Collider2D collider2D)
        {
            if (collider2D.tag == "Enemy")
            {
                gameObj = collider2D.gameObject;
                if (gameObj.GetComponent<Enemy1>() != null)
                {
                    if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
                    {
                        // && binds tighter than ||, so this reads: running fast, or ready to run,
                        // or spinning, or (frozen and held). Example: RunFast true with Frozen
                        // false is enough to kill.
                        if (gameObj.GetComponent<Enemy1>().EnemyState.RunFast ||
                            gameObj.GetComponent<Enemy1>().EnemyState.RunReady ||
                            gameObj.GetComponent<Enemy1>().EnemyState.Spin ||
                            gameObj.GetComponent<Enemy1>().EnemyState.Frozen &&
                            gameObj.GetComponent<Enemy1>().FrozenHold)
                        {
                            EnemyState.Die1 = true;
                            HitDie();

                            // hitLeft gives direction 1 and hitRight gives -1; the right check
                            // comes second, so it wins if both are set.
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
                        {
                            aiSimpeWalk.Flip();
                        }
                    }
                }

                // This type has the same danger test as Enemy1: running fast, ready, spinning, or
                // frozen while held.
                if (gameObj.GetComponent<EnemyE03IdleBullet>() != null)
                {
                    if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
                    {
                        if (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunFast ||
                            gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunReady ||
                            gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Spin ||
                            gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Frozen &&
                            gameObj.GetComponent<EnemyE03IdleBullet>().FrozenHold)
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
                        {
                            aiSimpeWalk.Flip();
                        }
                    }
                }

                // This type is dangerous when running fast, ready, or frozen while held; its
                // spinning is not checked.
                if (gameObj.GetComponent<EnemyE00>() != null)
                {
                    if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
                    {
                        if (gameObj.GetComponent<EnemyE00>().EnemyState.RunFast ||
                            gameObj.GetComponent<EnemyE00>().EnemyState.RunReady ||
                            gameObj.GetComponent<EnemyE00>().EnemyState.Frozen &&
                            gameObj.GetComponent<EnemyE00>().FrozenHold)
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
                        {
                            aiSimpeWalk.Flip();
                        }
                    }
                }


                // This type, and the next three, are dangerous only when spinning or frozen while
                // held.
                if (gameObj.GetComponent<EnemyE01>() != null)
                {
                    if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
                    {
                        if (gameObj.GetComponent<EnemyE01>().EnemyState.Spin ||
                            gameObj.GetComponent<EnemyE01>().EnemyState.Frozen &&
                            gameObj.GetComponent<EnemyE01>().FrozenHold)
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
                        {
                            aiSimpeWalk.Flip();
                        }
                    }
                }

                if (gameObj.GetComponent<EnemyE01IdleBullet>() != null)
                {
                    if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
                    {
                        if (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Spin ||
                            gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Frozen &&
                            gameObj.GetComponent<EnemyE01IdleBullet>().FrozenHold)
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
                        {
                            aiSimpeWalk.Flip();
                        }
                    }
                }


                if (gameObj.GetComponent<EnemyE16>() != null)
                {
                    if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
                    {
                        if (gameObj.GetComponent<EnemyE16>().EnemyState.Spin ||
                            gameObj.GetComponent<EnemyE16>().EnemyState.Frozen &&
                            gameObj.GetComponent<EnemyE16>().FrozenHold)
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
                        {
                            aiSimpeWalk.Flip();
                        }
                    }
                }

                if (gameObj.GetComponent<EnemyE16IdleBullet>() != null)
                {
                    if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
                    {
                        if (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Spin ||
                            gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Frozen &&
                            gameObj.GetComponent<EnemyE16IdleBullet>().FrozenHold)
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
                        {
                            aiSimpeWalk.Flip();
                        }
                    }
                }

                // From here to the end of the list, each type is dangerous only when frozen while
                // held.
                if (gameObj.GetComponent<EnemyE02>() != null)
                {
                    if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
                    {
                        if (gameObj.GetComponent<EnemyE02>().EnemyState.Frozen &&
                            gameObj.GetComponent<EnemyE02>().FrozenHold)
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
                        {
                            aiSimpeWalk.Flip();
                        }
                    }
                }

                if (gameObj.GetComponent<EnemyE02IdleBullet>() != null)
                {
                    if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
                    {
                        if (gameObj.GetComponent<EnemyE02IdleBullet>().EnemyState.Frozen &&
                            gameObj.GetComponent<EnemyE02IdleBullet>().FrozenHold)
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
                        {
                            aiSimpeWalk.Flip();
                        }
                    }
                }

                if (gameObj.GetComponent<EnemyE04>() != null)
                {
                    if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
                    {
                        if (gameObj.GetComponent<EnemyE04>().EnemyState.Frozen &&
                            gameObj.GetComponent<EnemyE04>().FrozenHold)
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
                        {
                            aiSimpeWalk.Flip();
                        }
                    }
                }

                if (gameObj.GetComponent<EnemyE07>() != null)
                {
                    if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
                    {
                        if (gameObj.GetComponent<EnemyE07>().EnemyState.Frozen &&
                            gameObj.GetComponent<EnemyE07>().FrozenHold)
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
                        {
                            aiSimpeWalk.Flip();
                        }
                    }
                }

                if (gameObj.GetComponent<EnemyE07B>() != null)
                {
                    if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
                    {
                        if (gameObj.GetComponent<EnemyE07B>().EnemyState.Frozen &&
                            gameObj.GetComponent<EnemyE07B>().FrozenHold)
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
                        {
                            aiSimpeWalk.Flip();
                        }
                    }
                }

                if (gameObj.GetComponent<EnemyE10>() != null)
                {
                    if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
                    {
                        if (gameObj.GetComponent<EnemyE10>().EnemyState.Frozen &&
                            gameObj.GetComponent<EnemyE10>().FrozenHold)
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
                        {
                            aiSimpeWalk.Flip();
                        }
                    }
                }

                if (gameObj.GetComponent<EnemyE11>() != null)
                {
                    if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
                    {
                        if (gameObj.GetComponent<EnemyE11>().EnemyState.Frozen &&
                            gameObj.GetComponent<EnemyE11>().FrozenHold)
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
                        {
                            aiSimpeWalk.Flip();
                        }
                    }
                }

                if (gameObj.GetComponent<EnemyE12>() != null)
                {
                    if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
                    {
                        if (gameObj.GetComponent<EnemyE12>().EnemyState.Frozen &&
                            gameObj.GetComponent<EnemyE12>().FrozenHold)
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
                        {
                            aiSimpeWalk.Flip();
                        }
                    }
                }

                if (gameObj.GetComponent<EnemyE13>() != null)
                {
                    if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
                    {
                        if (gameObj.GetComponent<EnemyE13>().EnemyState.Frozen &&
                            gameObj.GetComponent<EnemyE13>().FrozenHold)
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
                        {
                            aiSimpeWalk.Flip();
                        }
                    }
                }

                if (gameObj.GetComponent<EnemyE14>() != null)
                {
                    if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
                    {
                        if (gameObj.GetComponent<EnemyE14>().EnemyState.Frozen &&
                            gameObj.GetComponent<EnemyE14>().FrozenHold)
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
                        {
                            aiSimpeWalk.Flip();
                        }
                    }
                }

                if (gameObj.GetComponent<EnemyE15>() != null)
                {
                    if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
                    {
                        if (gameObj.GetComponent<EnemyE15>().EnemyState.Frozen &&
                            gameObj.GetComponent<EnemyE15>().FrozenHold)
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
                        {
                            aiSimpeWalk.Flip();
                        }
                    }
                }
            }


            // A main projectile is read through its ProjectileB name. Fire kills outright. Ice
            // freezes only an enemy that is not already frozen, asleep or sliding frozen.
            if (collider2D.tag == "ProjectileMain" && gameObject.tag == "Enemy")
            {
                if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire")
                {
                    EnemyState.Die1 = true;
                    HitDie();
                }

                if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice" &&
                    EnemyState.Frozen == false && EnemyState.Sleep == false && EnemyState.FrozenRun == false)
                {
                    // A freeze during flight clears IdleBullet and sets checkFlyFrozen, so Check
                    // also clears the flight speed.
                    if (EnemyState.IdleBullet)
                    {
                        checkFlyFrozen = true;
                        EnemyState.IdleBullet = false;
                    }

                    // A spinning enemy turns into a sliding ice block (FrozenRun) instead of a
                    // still frozen one.
                    if (EnemyState.Spin == false)
                    {
                        EnemyState.Frozen = true;
                    }
                    else
                    {
                        EnemyState.FrozenRun = true;
                        EnemyState.Spin = false;
                    }
                }
            }

            // Kill, KillAll and BrickUp contacts kill with the hit effect; Thung and Boom kill
            // with no hit effect.
            if (collider2D.tag == "Kill" && gameObject.tag == "Enemy")
            {
                EnemyState.Die1 = true;
                HitDie();
            }

            if (collider2D.tag == "KillAll" || collider2D.tag == "BrickUp")
            {
                if (gameObject.tag == "Enemy")
                {
                    EnemyState.Die1 = true;
                    HitDie();
                }
            }

            if (collider2D.tag == "Thung" && gameObject.tag == "Enemy")
            {
                EnemyState.Die1 = true;
            }

            if (collider2D.tag == "Boom" && gameObject.tag == "Enemy")
            {
                EnemyState.Die1 = true;
            }

            // A Disable contact removes the enemy at once, with no score or death jump.
            if (collider2D.tag == "Disable" && gameObject.tag == "Enemy")
            {
                Destroy(gameObject);
            }

            // Lava sets DieBurn even when the enemy is already untagged, for example mid death
            // jump.
            if (collider2D.tag == "Lava")
            {
                EnemyState.DieBurn = true;
            }
        }

        /// <summary>
        /// Sets checkSpin again 0.1 seconds after the drop into Sleep.
        /// </summary>
        private IEnumerator WaitForDelay()
        {
            yield return new WaitForSeconds(0.1f);
            checkSpin = true;
        }


        /// <summary>
        /// Zeroes both the rigidbody's gravity scale and the controller's own gravity value and
        /// makes the body kinematic. Both gravity values must change together for the hover to
        /// hold.
        /// </summary>
        private void TurnOffGravity()
        {
            GetComponent<Rigidbody2D>().gravityScale = 0;

            _controller.Gravity = 0;
            GetComponent<Rigidbody2D>().isKinematic = true;
        }

        /// <summary>
        /// Restores gravity scale 1 and controller gravity -15. It leaves isKinematic as it is.
        /// </summary>
        private void TurnOnGravity()
        {
            GetComponent<Rigidbody2D>().gravityScale = 1;
            _controller.Gravity = -15;
        }

        private bool checkSpin;
        /// <summary>
        /// Throw impulse: x becomes ThrowForceX, the horizontal speed scaled by player facing, and
        /// y is the vertical force for a normal throw.
        /// </summary>
        public Vector2 ThrowForce;
        private float ThrowForceX;
        /// <summary>
        /// One-shot throw request from SetHold, used up by Update; holding and FrozenHold stay true
        /// from the throw until landing.
        /// </summary>
        public bool hold;
        private bool checkHoldDown;
        /// <summary>
        /// Other enemies read this in their own trigger checks: a frozen enemy is dangerous to them
        /// only while this is true.
        /// </summary>
        public bool FrozenHold;
        public bool holding;

        /// <summary>
        /// Queues a throw and records the player's facing for Spin's one-time flip. It reads the
        /// player transform that Start found.
        /// </summary>
        public void SetHold(bool bom)
        {
            hold = bom;
            directionSpin = player.transform.localScale.x;
        }

        /// <summary>
        /// Vertical force for an upward throw, which gets no horizontal speed.
        /// </summary>
        public float ThrowForceUp;

        private bool HoldUp;

        /// <summary>
        /// Chooses which throw the next handled hold uses; it stays in effect until changed.
        /// </summary>
        public void SetHoldUp(bool x)
        {
            HoldUp = x;
        }

        private bool checkBurn;
        public GameObject FireBurn;

        /// <summary>
        /// Lava death. The enemy is untagged at once so no trigger handler acts on it again. The
        /// first frame spawns FireBurn as a child and destroys the enemy, with the fire, after 0.5
        /// seconds.
        /// </summary>
        private void DieBurn()
        {
            if (EnemyState.DieBurn)
            {
                gameObject.tag = "Untagged";
                gameObject.layer = 0;

                if (checkBurn == false)
                {
                    checkBurn = true;
                    
                    var pPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                    var fire = Instantiate(FireBurn, pPos, Quaternion.identity) as GameObject;
                    
                    fire.transform.SetParent(transform);
                
                    Destroy(gameObject, 0.5f);
                }
            }
        }


        /// <summary>
        /// Stomp-damage window, open at start; Check closes it on each counted stomp and
        /// WaitForHeath opens it again.
        /// </summary>
        private bool check = true;
        /// <summary>
        /// Stops a second StartWakeUp from running while one is already counting.
        /// </summary>
        private bool check3;

        /// <summary>
        /// Shared speed for spinning, frozen sliding and the speed of the sliding ice block.
        /// </summary>
        public float SpeedSpin = 3f;
        public AudioClip EnemyStomp;


        /// <summary>
        /// Sleep timer. It checks hitSleep every 0.1 seconds for about 8 seconds. A hitSleep breaks
        /// out early into Spin; running out the time moves to WakeUp, which leads on through
        /// StartWakeUpFull and WaitForFullWakeUp back to Idle.
        /// </summary>
        IEnumerator StartWakeUp()
        {
            var timeWait = 8f;
            while (timeWait > 0f)
            {
                if (stompable.hitSleep)
                {
                    EnemyState.Sleep = false;
                    EnemyState.Spin = true;
                    check3 = false;
                    break;
                }

                yield return new WaitForSeconds(0.1f);
                timeWait = timeWait - 0.1f;
            }

            // timeWait is still above zero only when the loop ended by break, so this branch
            // confirms the Spin that hitSleep set.
            if (timeWait > 0f)
            {
                EnemyState.Spin = true;
                EnemyState.Sleep = false;
            }
            else
            {
                EnemyState.Sleep = false;
                EnemyState.WakeUp = true;
            }

            // Cleared so the next Sleep can start a fresh timer.
            check3 = false;

            yield return null;
        }
    }
