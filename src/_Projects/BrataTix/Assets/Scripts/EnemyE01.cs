/*
 * Runs a multi-stage stompable enemy through a hit-point-driven state machine. At three Heath it
 * flies, at two it walks, and at one it sleeps; once asleep it can be kicked into a spin, thrown,
 * frozen by ice projectiles or killed. Each Update it applies any pending throw speed, raycasts
 * for walls, then calls Idle, IdleBullet, Check, Die and DieBurn in that order, and finally sets
 * layer, gravity, parent and the ground object from the EnemyState flags. Timed transitions run as
 * coroutines started by name, several behind bool latches. OnTriggerEnter2D turns outside hits
 * into state flags, and SetHold/SetHoldUp start a throw.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

/// <summary>
/// Update, Idle and Check dereference aiSimpeWalk, _controller, stompable, Hold, ground and the
/// Rigidbody2D and BoxCollider2D without null checks. player and EnemyState are only assigned in
/// Start, and only after an object tagged Player is found.
/// </summary>
public class EnemyE01 : MonoBehaviour
{
    /// <summary>
    /// Flags are plain booleans that are not mutually exclusive. The per-frame methods read and
    /// overwrite them in a fixed order each Update, so a flag set by a trigger is acted on the next
    /// time Update runs.
    /// </summary>
    public EnemyE01State EnemyState { get; protected set; }
    /// <summary>
    /// The walker component through which this script sets horizontal run speed, vertical speed,
    /// facing flips, fall avoidance and the player range check.
    /// </summary>
    public AISimpleWalk aiSimpeWalk;
    /// <summary>
    /// The controller is read for IsGrounded and side collisions. It receives vertical forces and
    /// gravity, and its collisions are switched off during the death jump.
    /// </summary>
    public ControllerEnemy _controller;
    private Transform player;
    /// <summary>
    /// Source of the hit, hitSleep, hitSpin, hitLeft and hitRight flags that drive stomp
    /// transitions; setTeen is toggled by state.
    /// </summary>
    public StompableE01 stompable;
    /// <summary>
    /// Hit points that select the phase in Check: 3 flies, 2 walks, 1 sleeps. Stomps only decrement
    /// while Heath is above 1, so stomping alone never takes it below 1.
    /// </summary>
    public int Heath;
    public float Speed = 3;
    /// <summary>
    /// x is the horizontal run speed and y the vertical speed that IdleBullet applies every frame
    /// while flying.
    /// </summary>
    public Vector2 SpeedJump;
    /// <summary>
    /// Added to the score once per death in Die and shown on the spawned point text.
    /// </summary>
    public int PointsToAdd = 50;

    /// <summary>
    /// Ice cube spawned by Ice when frozen; parented to this enemy so it moves with it.
    /// </summary>
    private GameObject cloneIce;
    /// <summary>
    /// Latch that makes the freeze setup (stop motion, spawn ice, start the 6 s thaw) run once per
    /// freeze; WaitForFrozen clears it.
    /// </summary>
    private bool checkIce = false;
    public GameObject CubeIce;
    /// <summary>
    /// Set when an ice projectile hits during flight, so Check zeroes the leftover flight motion
    /// one extra time.
    /// </summary>
    private bool checkFlyFrozen = false;
    /// <summary>
    /// Activated while asleep in Check and deactivated in Idle and when spinning.
    /// </summary>
    public GameObject Hold;
    /// <summary>
    /// Enabled while asleep or frozen and not being carried or thrown; disabled when parented or in
    /// any other state.
    /// </summary>
    public GameObject ground;

    /// <summary>
    /// These public booleans are overwritten from EnemyState at the end of each Update, so values
    /// set here in the inspector are replaced every frame.
    /// </summary>
    [Header("State")]
    public bool idle = false;
    public bool die1 = false;
    public bool fly = false;
    public bool sleep = false;
    public bool fullWakeUp = false;
    public bool spin = false;
    public bool wakeUp = false;
    public bool idleBullet = false;

    /// <summary>
    /// Set each frame the enemy is in the Heath 2 walk phase; the Heath 1 sleep transition requires
    /// it and clears it. The sleep entry therefore fires once after each pass through Heath 2.
    /// </summary>
    public bool checkSleep = false;
    private bool touch = false;

    public int n = 0;
    /// <summary>
    /// Remembers, from the previous frame, whether the sleeping or frozen enemy had a parent. While
    /// it is true, gravity is not switched off again.
    /// </summary>
    private bool checkParent = false;
    /// <summary>
    /// Player facing captured by SetHold; Check uses its sign to flip the walker to match when the
    /// spin starts, then zeroes it so the flip happens only once.
    /// </summary>
    private float directionSpin;
    /// <summary>
    /// This enemy's localScale.x, captured while it is asleep or frozen and unparented; its sign
    /// chooses the sign of the horizontal throw speed.
    /// </summary>
    private float directionEThrow;

    private float directionSleep;

    /// <summary>
    /// Set by a non-upward throw and consumed on the first frame the controller reports not
    /// grounded, when the horizontal throw speed is applied.
    /// </summary>
    private bool checkaddtest = false;

    /// <summary>
    /// Set when a thrown frozen enemy lands. It makes the ice cube play its break animation and be
    /// destroyed after a delay instead of immediately.
    /// </summary>
    private bool throwDie = false;
    private bool playClip = false;
    /// <summary>
    /// Latches that keep StartWakeUpFull and WaitForFullWakeUp from being started again while one
    /// is already waiting; each coroutine clears its own latch.
    /// </summary>
    private bool checkWakeUp = false;
    private bool checkFullWakeUp = false;
    /// <summary>
    /// Ensures points are added and the point text is spawned only once per death.
    /// </summary>
    private bool checkDie = false;
    /// <summary>
    /// Keeps StartWakeUp from starting more than once per sleep; the coroutine clears it when it
    /// ends.
    /// </summary>
    private bool check3 = false;
    public AudioClip EnemyStomp;

    /// <summary>
    /// Ensures the frozen-run ice cube's delayed Destroy is scheduled only once.
    /// </summary>
    private bool playClip2 = false;

    private GameObject cloneIceRun;
    /// <summary>
    /// Latch that makes the frozen-slide setup in Check run once.
    /// </summary>
    private bool checkFrozenRun = false;
    public GameObject CubeIceRun;
    /// <summary>
    /// Layers that the four wall raycasts in RaycastCheckDirection can hit.
    /// </summary>
    public LayerMask LayerMask = 0;

    /// <summary>
    /// Horizontal sign of the death jump, starting at 1. It is set by the wall raycasts, by the
    /// side a colliding enemy hits from, and by the player's facing at throw time.
    /// </summary>
    private float direction = 1;

    /// <summary>
    /// HightDie is the death jump height. EndValueDie is the jump's end offset, with x multiplied
    /// by direction.
    /// </summary>
    public float HightDie = 1;
    public Vector3 EndValueDie;

    public GameObject textPoint;

    /// <summary>
    /// Holds the running death jump tween so Die does not restart it while it is still playing.
    /// </summary>
    private DG.Tweening.Sequence myAnim0;

    /// <summary>
    /// Stomp cooldown flag. Damage clears it, and WaitForHeath restores it 0.5 s later, so one
    /// continuous stomp costs at most one hit point per half second.
    /// </summary>
    private bool check = true;

    /// <summary>
    /// Results of the two rays per side cast each frame; any hit pushes the death direction away
    /// from that side.
    /// </summary>
    private RaycastHit2D rayCheckRight1;
    private RaycastHit2D rayCheckLeft1;
    private RaycastHit2D rayCheckRight2;
    private RaycastHit2D rayCheckLeft2;
    public float RayLength;

    public GameObject Hiteffect;

    private GameObject gameObj;

    /// <summary>
    /// Run speed while spinning, and the speed given to the walker when sliding inside ice in the
    /// FrozenRun state.
    /// </summary>
    public float SpeedSpin = 3;
    private bool checkSpin = false;
    /// <summary>
    /// x, multiplied by the player's facing, becomes ThrowForceX; y is the vertical force of a
    /// normal throw.
    /// </summary>
    public Vector2 ThrowForce;
    private float ThrowForceX;
    /// <summary>
    /// Set through SetHold and consumed in a single Update, which performs the throw and resets it
    /// to false.
    /// </summary>
    public bool hold = false;

    /// <summary>
    /// True from a throw until the landing is resolved in Update (sleeping becomes spin, frozen
    /// becomes death).
    /// </summary>
    private bool checkHoldDown = false;
    /// <summary>
    /// True from throw to landing. The collision checks in OnTriggerEnter2D read the same field on
    /// other enemies to decide whether a thrown frozen enemy kills on contact.
    /// </summary>
    public bool FrozenHold = false;

    /// <summary>
    /// While true, Update does not switch gravity off for a sleeping or frozen enemy, so the thrown
    /// body can fall.
    /// </summary>
    public bool holding = false;

    /// <summary>
    /// Vertical force used instead of ThrowForce.y when SetHoldUp(true) was called; no horizontal
    /// throw speed is applied in that case.
    /// </summary>
    public float ThrowForceUp;
    private bool HoldUp = false;

    /// <summary>
    /// Ensures the burn effect spawns and the destroy is scheduled only once.
    /// </summary>
    private bool checkBurn = false;
    public GameObject FireBurn;

    /// <summary>
    /// Sets layer 12 and the Enemy tag. Update and Die later switch the layer among 12, 10 and 0 by
    /// state, and many trigger checks require the Enemy tag. If no Player is found it logs and
    /// returns before EnemyState is created.
    /// </summary>
    private void Start()
    {
        gameObject.layer = 12;
        gameObject.tag = "Enemy";
        GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
        
        if (playerObject == null)
        {
            Debug.LogError("Couldn't find an object with tag 'Player'");
            return;
        }

        player = playerObject.transform;
        EnemyState = new EnemyE01State();
        EnemyState.Initialize();
    }

    private void Update()
    {
        // Applies the horizontal throw speed only after the body has left the ground. The sign
        // comes from directionEThrow: with ThrowForce.x 5 and player facing 1, ThrowForceX is 5,
        // so an enemy with scale -1 gets run speed 5 and one with scale 1 gets -5.
        if (checkaddtest == true && _controller.State.IsGrounded == false)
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
        // Objects that fall below y -10 are removed.
        if (transform.position.y < -10)
        {
            Destroy(gameObject);
        }
        // Raycasts run first so the death direction they set is already current when Die computes
        // its jump target later in this frame.
        RaycastCheckDirection();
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
        // Asleep or frozen: fall avoidance is off and the layer is 10. Gravity is switched off and
        // ground is enabled only when the previous frame had no parent and the enemy is not being
        // held after a throw.
        if (EnemyState.Sleep == true || EnemyState.Frozen == true)
        {
            aiSimpeWalk.AvoidFalling = false;
            gameObject.layer = 10;
            if (checkParent == false)
            {
                if (!holding)
                {
                    TurnOffGravity();
                    ground.SetActive(true);
                }
            }
            // With a parent, ground is disabled and stomping is turned off. checkParent makes next
            // frame skip the gravity shutdown. Once unparented, the current facing is stored for
            // the throw direction.
            if (gameObject.transform.parent != null)
            {
                ground.SetActive(false);
                checkParent = true;
                stompable.setTeen(false);
            }
            else
            {
                directionEThrow = transform.localScale.x;
                checkParent = false;
            }
        }
        else
        {
            // Layer 12 and stomping come back only when none of the death, waking or frozen-slide
            // states is active. Unparenting, restoring gravity and hiding ground happen in every
            // non-sleep, non-frozen frame.
            if (EnemyState.Die1 == false && EnemyState.Die2 == false && EnemyState.WakeUp == false && EnemyState.DieBurn == false && EnemyState.FrozenRun == false)
            {
                gameObject.layer = 12;
                stompable.setTeen(true);
            }

            gameObject.transform.SetParent(null);
            TurnOnGravity();
            ground.SetActive(false);
        }

        // Performs a throw requested by SetHold, using the player's current facing for both the
        // throw speed and the death direction. A normal throw defers horizontal speed to the
        // airborne check above; an upward throw only gets ThrowForceUp.
        if (hold)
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
        // Resolves the throw on landing. A sleeping enemy becomes a spin with a kinematic body,
        // and a frozen one dies with throwDie set so its ice cube breaks.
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
        // Ice cleanup after the freeze ends. A normal thaw destroys the cube at once; a thrown
        // frozen death detaches it, plays its break animation and destroys it 0.7 s later.
        if (EnemyState.Frozen == false && cloneIce != null)
        {
            if (throwDie == false)
            {
                Destroy(cloneIce);
            }
            else
            {
                cloneIce.transform.SetParent(null);
                cloneIce.GetComponentInChildren<tk2dSpriteAnimator>().Play("SmallCubeDie");
                if (playClip == false)
                {
                    playClip = false;
                    Destroy(cloneIce, 0.7f);
                }
            }
        }
        // The walker may only flip itself in the plain walking and flying states.
        if (EnemyState.Die1 == true || EnemyState.Die2 == true || EnemyState.Spin == true || EnemyState.Frozen == true || EnemyState.Sleep == true || EnemyState.WakeUp == true || EnemyState.DieBurn == true)
        {
            aiSimpeWalk.SetCheckFlipEnemy(false);
        }
        else
        {
            aiSimpeWalk.SetCheckFlipEnemy(true);
        }
        // Mirrors the collider's horizontal offset while flying (-0.1) versus all other states
        // (0.1), keeping the same height of 0.32.
        if (EnemyState.Fly == true)
        {
            GetComponent<BoxCollider2D>().offset = new Vector2(-0.1f, 0.32f);
        }
        else
        {
            GetComponent<BoxCollider2D>().offset = new Vector2(0.1f, 0.32f);
        }
    }

    /// <summary>
    /// Walk-phase upkeep that runs each frame unless dead. Without a stomp it restores gravity,
    /// stomping and walk speed and clears the wake and spin flags. A stomp drops it straight into
    /// sleep with zero run speed.
    /// </summary>
    private void Idle()
    {
        if (EnemyState.Die1 == true || EnemyState.Die2 == true || EnemyState.DieBurn == true)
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
            }
            else if (stompable.hit == true)
            {
                EnemyState.Idle = false;
                EnemyState.Sleep = true;
                aiSimpeWalk.SetSpeedRun(0);
            }
        }
    }
    /// <summary>
    /// Flight phase: every frame reapplies SpeedJump to the walker and disables fall avoidance and
    /// the player range check. Nothing runs once dead or frozen.
    /// </summary>
    private void IdleBullet()
    {
        if (EnemyState.Die1 == true || EnemyState.Die2 == true || EnemyState.DieBurn == true)
        {
            return;
        }

        if (EnemyState.Fly == true && EnemyState.Frozen == false)
        {
            aiSimpeWalk.AvoidFalling = false;
            aiSimpeWalk.CheckRangerPlayer = false;
            aiSimpeWalk.SetSpeedRun(SpeedJump.x);
            aiSimpeWalk.SetVerticalSpeed(SpeedJump.y);
        }
    }

    /// <summary>
    /// Applies stomp damage, then sets state from Heath in order: fly, walk, sleep, then
    /// sleep/spin/wake/freeze handling. For example, Heath 3 stomped becomes 2 with check false;
    /// the next frame's Heath 2 block enters walking and sets checkSleep.
    /// </summary>
    private void Check()
    {
        if (stompable.hit == true && check == true && Heath > 1)
        {
            Heath -= 1;
            check = false;
            StartCoroutine("WaitForHeath");
            if (EnemyStomp != null)
            {
                PersistentSingleton<SoundsManager>.Instance.PlaySound(EnemyStomp, transform.position);
            }
        }
        // Dead enemies still take the damage step above but skip all phase logic.
        if (EnemyState.Die1 == true || EnemyState.Die2 == true)
        {
            return;
        }
        if (Heath == 3 && EnemyState.Frozen == false)
        {
            EnemyState.Fly = true;
            EnemyState.Idle = false;
            EnemyState.Sleep = false;
            EnemyState.Die1 = false;
            EnemyState.Spin = false;
        }
        if (Heath == 2 && EnemyState.Frozen == false)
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
        // Entering sleep from the walk phase is gated by checkSleep, so it happens once.
        // WaitForDelay sets checkSpin 0.1 s later.
        if (Heath == 1 && checkSleep == true && EnemyState.Frozen == false)
        {
            EnemyState.Fly = false;
            EnemyState.Idle = false;
            EnemyState.Sleep = true;
            EnemyState.Die1 = false;
            checkSleep = false;
            EnemyState.Spin = false;

            StartCoroutine("WaitForDelay");
            checkSpin = false;
        }

        // While asleep, Heath is pinned to 1 and the layer to 10. A sleeping stomp kicks it into a
        // spin; otherwise Hold is shown and the 8 s wake timer is started once.
        if (EnemyState.Sleep == true)
        {
            gameObject.layer = 10;
            Heath = 1;
            if (stompable.hitSleep == true)
            {
                EnemyState.Sleep = false;
                EnemyState.Spin = true;
            }
            else if (stompable.hitSleep == false)
            {
                Hold.SetActive(true);
                if (check3 == false)
                {
                    check3 = true;
                    StartCoroutine("StartWakeUp");
                }
            }
        }

        // Spin: a spin stomp puts it back to sleep with zero speed. Otherwise it clears the other
        // flags, flips once to match the captured player facing, runs at SpeedSpin and returns so
        // later blocks are skipped. Example: directionSpin -1 with walker _direction.x 1 causes
        // one Flip and sets directionSpin to 0.
        if (EnemyState.Spin == true)
        {
            if (stompable.hitSpin == true)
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

        // Half-awake stage: an active spin cancels it, a stomp turns it into a spin, and otherwise
        // StartWakeUpFull is started once to advance after 1 s.
        if (EnemyState.WakeUp == true)
        {
            if (EnemyState.Spin == true)
            {
                EnemyState.WakeUp = false;
                return;
            }
            else
            {
                if (stompable.hit == true)
                {
                    EnemyState.Spin = true;
                    EnemyState.WakeUp = false;
                }
                else if (checkWakeUp == false)
                {
                    checkWakeUp = true;
                    EnemyState.FullWakeUp = false;
                    StartCoroutine("StartWakeUpFull");
                }
            }
        }

        // Fully-awake stage: a stomp returns it to sleep, otherwise WaitForFullWakeUp is started
        // once to return it to walking after 1 s.
        if (EnemyState.FullWakeUp == true)
        {
            if (stompable.hit == true)
            {
                EnemyState.Sleep = true;
                return;
            }
            else if (checkFullWakeUp == false)
            {
                checkFullWakeUp = true;
                EnemyState.WakeUp = false;
                StartCoroutine("WaitForFullWakeUp");
            }
        }

        // Frozen: stomping is off and walk/fly flags are cleared every frame. On the first frame
        // motion is zeroed, Ice is scheduled through Invoke with zero delay, and the 6 s thaw
        // coroutine starts.
        if (EnemyState.Frozen == true)
        {
            stompable.setTeen(false);
            EnemyState.Idle = false;
            EnemyState.Fly = false;

            if (checkIce == false)
            {
                aiSimpeWalk.SetSpeedRun(0);
                _controller.SetVerticalForce(0);
                aiSimpeWalk.SetVerticalSpeed(0);
                Invoke("Ice", 0);
                checkIce = true;
                StartCoroutine("WaitForFrozen");
            }
            if (checkFlyFrozen == true)
            {
                checkFlyFrozen = false;
                _controller.SetVerticalForce(0);
                aiSimpeWalk.SetSpeedRun(0);
                aiSimpeWalk.SetVerticalSpeed(0);
            }
        }

        // A spinning enemy hit by ice slides inside an ice block at SpeedSpin. The first frame
        // zeroes vertical motion and schedules IceRun. Touching a wall on either side kills it and
        // breaks the block, which is destroyed 0.7 s later.
        if (EnemyState.FrozenRun == true && EnemyState.Die1 == false)
        {
            stompable.setTeen(false);
            EnemyState.Idle = false;
            EnemyState.Spin = false;
            if (checkFrozenRun == false)
            {
                aiSimpeWalk.SetVerticalSpeed(0);
                aiSimpeWalk.SetSpeedRun(SpeedSpin);
                _controller.SetVerticalForce(0);
                Invoke("IceRun", 0);
                checkFrozenRun = true;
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
    /// Spawns the sliding ice block, parents it to the enemy and places it 0.4 above and 0.072 ×
    /// facing sideways. Its MovingPlatforms speed is -SpeedSpin × facing; for example, facing 1 and
    /// SpeedSpin 3 gives (-3, 0).
    /// </summary>
    public void IceRun()
    {
        Vector3 cloneposition = transform.position;
        cloneIceRun = Instantiate(CubeIceRun, cloneposition, Quaternion.identity) as GameObject;
        Vector3 position = new Vector3(transform.position.x + 0.072f * transform.localScale.x, transform.position.y + 0.4f, transform.position.z);
        cloneIceRun.transform.SetParent(transform);
        cloneIceRun.transform.position = position;

        Vector2 setSpeed = new Vector2(-SpeedSpin * transform.localScale.x, 0f);
        cloneIceRun.GetComponent<MovingPlatforms>().SetSpeed(setSpeed);
    }

    /// <summary>
    /// Spawns the stationary ice cube, parents it, and places it 0.4 above and 0.13 × facing to the
    /// side of the enemy's position.
    /// </summary>
    public void Ice()
    {
        Vector3 cloneposition = transform.position;
        cloneIce = Instantiate(CubeIce, cloneposition, Quaternion.identity) as GameObject;
        Vector3 position = new Vector3(transform.position.x + 0.13f * transform.localScale.x, transform.position.y + 0.4f, transform.position.z);
        cloneIce.transform.SetParent(transform);
        cloneIce.transform.position = position;
    }

    /// <summary>
    /// After 6 s the enemy thaws to walking with the Enemy tag restored. The Frozen=false set here
    /// lets Update destroy the cube and allows a later freeze to run setup again.
    /// </summary>
    IEnumerator WaitForFrozen()
    {
        yield return new WaitForSeconds(6);
        gameObject.tag = "Enemy";
        EnemyState.Frozen = false;
        EnemyState.Idle = true;
        checkIce = false;
    }

    /// <summary>
    /// Death handling, repeated each frame while Die1 is set. Points and point text happen once.
    /// The enemy is untagged and moved to layer 0, which stops every Enemy-tag-gated trigger;
    /// states and collisions are cleared; and the DOTween jump is started if none is playing.
    /// </summary>
    private void Die()
    {
        if (EnemyState.Die1 == true)
        {
            if (checkDie == false)
            {
                checkDie = true;
                PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);
                // The amount is set on the textPoint object before it is instantiated above the
                // enemy at +0.8.
                textPoint.GetComponent<MoveText>().SetText(PointsToAdd);
                Vector3 position = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
                GameObject clouPoint = Instantiate(textPoint, position, Quaternion.identity) as GameObject;
            }
            gameObject.layer = 0;
            gameObject.tag = "Untagged";
            aiSimpeWalk.AvoidFalling = false;
            stompable.setTeen(false);
            EnemyState.Fly = false;
            EnemyState.Idle = false;
            EnemyState.Sleep = false;
            EnemyState.Spin = false;
            EnemyState.FullWakeUp = false;
            EnemyState.WakeUp = false;
            _controller.CollisionsOff();
            // Jump target relative to the current position; z is forced to 0. Example: at (4, 1)
            // with direction -1 and EndValueDie (2, -3), the target is (2, -2, 0).
            Vector3 endValue = new Vector3(transform.position.x + direction * EndValueDie.x, transform.position.y + EndValueDie.y, 0f);
            if (myAnim0 == null || !myAnim0.IsPlaying())
            {
                myAnim0 = transform.DOJump(endValue, HightDie, 1, 2, false);
            }
            // WaitForDie destroys the object 2 s after it starts, matching the 2 s duration passed
            // to DOJump.
            StartCoroutine("WaitForDie");
        }
    }

    IEnumerator WaitForDie()
    {
        yield return new WaitForSeconds(2);
        Destroy(gameObject);
    }

    /// <summary>
    /// Casts two rays each way from points 0.15 and 0.55 above the pivot. A hit on the left sets
    /// direction to 1 and a hit on the right sets -1. Right is checked last, so it wins when both
    /// sides hit; with no hits, direction keeps its previous value.
    /// </summary>
    private void RaycastCheckDirection()
    {
        Vector2 HalfUp;
        Vector2 HalfDown;

        HalfUp = new Vector2(transform.position.x, transform.position.y + 0.15f);
        HalfDown = new Vector2(transform.position.x, transform.position.y + 0.55f);

        rayCheckRight1 = CorgiRayCast(HalfUp, Vector2.right, RayLength, LayerMask, true, Color.yellow);
        rayCheckLeft1 = CorgiRayCast(HalfUp, Vector2.left, RayLength, LayerMask, true, Color.yellow);
        rayCheckRight2 = CorgiRayCast(HalfDown, Vector2.right, RayLength, LayerMask, true, Color.yellow);
        rayCheckLeft2 = CorgiRayCast(HalfDown, Vector2.left, RayLength, LayerMask, true, Color.yellow);
        if (rayCheckLeft1 || rayCheckLeft2)
        {
            direction = 1;
        }
        if (rayCheckRight1 || rayCheckRight2)
        {
            direction = -1f;
        }
    }

    /// <summary>
    /// Draws the ray in the editor and returns the Physics2D.Raycast result. RaycastHit2D converts
    /// to bool, which lets callers test it directly for a hit.
    /// </summary>
    public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
    {
        Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
        return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, (int)mask);
    }

    /// <summary>
    /// Spawns the hit effect 0.2 above the pivot and destroys it after 0.5 s.
    /// </summary>
    void HitDie()
    {
        Vector2 position = new Vector2(transform.position.x, transform.position.y + 0.2f);
        GameObject clone = Instantiate(Hiteffect, position, Quaternion.identity) as GameObject;
        if (clone != null)
        {
            Destroy(clone, 0.5f);
        }
    }

    /// <summary>
    /// After 1 s, a stomp puts the half-awake enemy back to sleep; otherwise it advances to
    /// FullWakeUp. Either way the latch is cleared.
    /// </summary>
    IEnumerator StartWakeUpFull()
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
    /// After 1 s, a stomp sends it back to sleep; otherwise it walks again with Heath reset to 2,
    /// so Check's walk block will set checkSleep for the next sleep.
    /// </summary>
    IEnumerator WaitForFullWakeUp()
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
    /// Ends the stomp cooldown started in Check.
    /// </summary>
    IEnumerator WaitForHeath()
    {
        yield return new WaitForSeconds(0.5f);
        check = true;
    }

    /// <summary>
    /// For another Enemy-tagged collider, each known enemy component is tested separately while
    /// this one is still tagged Enemy. If the other is in a dangerous state this enemy dies, with
    /// the death direction set from the side stompable reports. Otherwise a side hit just flips the
    /// walker. The dangerous states differ by type.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collider2D)
    {
        if (collider2D.tag == "Enemy")
        {
            gameObj = collider2D.gameObject;
            // Enemy1, EnemyE03IdleBullet and EnemyE00 kill when running fast, ready to run, or
            // frozen and thrown; the first two also kill when spinning.
            if (gameObj.GetComponent<Enemy1>() != null)
            {
                if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
                {
                    if (gameObj.GetComponent<Enemy1>().EnemyState.RunFast == true || gameObj.GetComponent<Enemy1>().EnemyState.RunReady == true || gameObj.GetComponent<Enemy1>().EnemyState.Spin == true || (gameObj.GetComponent<Enemy1>().EnemyState.Frozen == true && gameObj.GetComponent<Enemy1>().FrozenHold))
                    {
                        EnemyState.Die1 = true;
                        HitDie();
                        if (stompable.hitLeft == true)
                        {
                            direction = 1f;
                            Debug.Log("left");
                        }
                        if (stompable.hitRight == true)
                        {
                            direction = -1f;
                        }
                    }
                    else if (stompable.hitLeft == true || stompable.hitRight == true)
                    {
                        aiSimpeWalk.Flip();
                    }
                }
            }
            if (gameObj.GetComponent<EnemyE03IdleBullet>() != null)
            {
                if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
                {
                    if (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunFast == true || gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunReady == true || gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Spin == true || (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE03IdleBullet>().FrozenHold))
                    {
                        EnemyState.Die1 = true;
                        HitDie();
                        if (stompable.hitLeft == true)
                        {
                            direction = 1f;
                            Debug.Log("left");
                        }
                        if (stompable.hitRight == true)
                        {
                            direction = -1f;
                        }
                    }
                    else if (stompable.hitLeft == true || stompable.hitRight == true)
                    {
                        aiSimpeWalk.Flip();
                    }
                }
            }
            if (gameObj.GetComponent<EnemyE00>() != null)
            {
                if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
                {
                    if (gameObj.GetComponent<EnemyE00>().EnemyState.RunFast == true || gameObj.GetComponent<EnemyE00>().EnemyState.RunReady == true || (gameObj.GetComponent<EnemyE00>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE00>().FrozenHold))
                    {
                        EnemyState.Die1 = true;
                        HitDie();
                        if (stompable.hitLeft == true)
                        {
                            direction = 1f;
                            Debug.Log("left");
                        }
                        if (stompable.hitRight == true)
                        {
                            direction = -1f;
                        }
                    }
                    else if (stompable.hitLeft == true || stompable.hitRight == true)
                    {
                        aiSimpeWalk.Flip();
                    }
                }
            }
            // The EnemyE01, EnemyE01IdleBullet and EnemyE16 families kill only when spinning or
            // when frozen and thrown.
            if (gameObj.GetComponent<EnemyE01>() != null)
            {
                if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
                {
                    if (gameObj.GetComponent<EnemyE01>().EnemyState.Spin == true || (gameObj.GetComponent<EnemyE01>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE01>().FrozenHold))
                    {
                        EnemyState.Die1 = true;
                        HitDie();
                        if (stompable.hitLeft == true)
                        {
                            direction = 1f;
                            Debug.Log("left");
                        }
                        if (stompable.hitRight == true)
                        {
                            direction = -1f;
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
                    if (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Spin == true || (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE01IdleBullet>().FrozenHold))
                    {
                        EnemyState.Die1 = true;
                        HitDie();
                        if (stompable.hitLeft == true)
                        {
                            direction = 1f;
                            Debug.Log("left");
                        }
                        if (stompable.hitRight == true)
                        {
                            direction = -1f;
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
                    if (gameObj.GetComponent<EnemyE16>().EnemyState.Spin == true || (gameObj.GetComponent<EnemyE16>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE16>().FrozenHold))
                    {
                        EnemyState.Die1 = true;
                        HitDie();
                        if (stompable.hitLeft == true)
                        {
                            direction = 1f;
                        }
                        if (stompable.hitRight == true)
                        {
                            direction = -1f;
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
                    if (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Spin == true || (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE16IdleBullet>().FrozenHold))
                    {
                        EnemyState.Die1 = true;
                        HitDie();
                        if (stompable.hitLeft == true)
                        {
                            direction = 1f;
                        }
                        if (stompable.hitRight == true)
                        {
                            direction = -1f;
                        }
                    }
                    else if (stompable.hitLeft == true || stompable.hitRight == true)
                    {
                        aiSimpeWalk.Flip();
                    }
                }
            }

            // The remaining types kill only when they are frozen and were thrown (FrozenHold).
            if (gameObj.GetComponent<EnemyE02>() != null)
            {
                if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
                {
                    if ((gameObj.GetComponent<EnemyE02>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE02>().FrozenHold))
                    {
                        EnemyState.Die1 = true;
                        HitDie();
                        if (stompable.hitLeft == true)
                        {
                            direction = 1f;
                        }
                        if (stompable.hitRight == true)
                        {
                            direction = -1f;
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
                    if ((gameObj.GetComponent<EnemyE02IdleBullet>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE02IdleBullet>().FrozenHold))
                    {
                        EnemyState.Die1 = true;
                        HitDie();
                        if (stompable.hitLeft == true)
                        {
                            direction = 1f;
                        }
                        if (stompable.hitRight == true)
                        {
                            direction = -1f;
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
                    if ((gameObj.GetComponent<EnemyE04>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE04>().FrozenHold))
                    {
                        EnemyState.Die1 = true;
                        HitDie();
                        if (stompable.hitLeft == true)
                        {
                            direction = 1f;
                        }
                        if (stompable.hitRight == true)
                        {
                            direction = -1f;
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
                    if ((gameObj.GetComponent<EnemyE07>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE07>().FrozenHold))
                    {
                        EnemyState.Die1 = true;
                        HitDie();
                        if (stompable.hitLeft == true)
                        {
                            direction = 1f;
                        }
                        if (stompable.hitRight == true)
                        {
                            direction = -1f;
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
                    if ((gameObj.GetComponent<EnemyE07B>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE07B>().FrozenHold))
                    {
                        EnemyState.Die1 = true;
                        HitDie();
                        if (stompable.hitLeft == true)
                        {
                            direction = 1f;
                        }
                        if (stompable.hitRight == true)
                        {
                            direction = -1f;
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
                    if ((gameObj.GetComponent<EnemyE10>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE10>().FrozenHold))
                    {
                        EnemyState.Die1 = true;
                        HitDie();
                        if (stompable.hitLeft == true)
                        {
                            direction = 1f;
                        }
                        if (stompable.hitRight == true)
                        {
                            direction = -1f;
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
                    if ((gameObj.GetComponent<EnemyE11>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE11>().FrozenHold))
                    {
                        EnemyState.Die1 = true;
                        HitDie();
                        if (stompable.hitLeft == true)
                        {
                            direction = 1f;
                        }
                        if (stompable.hitRight == true)
                        {
                            direction = -1f;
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
                    if ((gameObj.GetComponent<EnemyE12>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE12>().FrozenHold))
                    {
                        EnemyState.Die1 = true;
                        HitDie();
                        if (stompable.hitLeft == true)
                        {
                            direction = 1f;
                        }
                        if (stompable.hitRight == true)
                        {
                            direction = -1f;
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
                    if ((gameObj.GetComponent<EnemyE13>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE13>().FrozenHold))
                    {
                        EnemyState.Die1 = true;
                        HitDie();
                        if (stompable.hitLeft == true)
                        {
                            direction = 1f;
                        }
                        if (stompable.hitRight == true)
                        {
                            direction = -1f;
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
                    if ((gameObj.GetComponent<EnemyE14>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE14>().FrozenHold))
                    {
                        EnemyState.Die1 = true;
                        HitDie();
                        if (stompable.hitLeft == true)
                        {
                            direction = 1f;
                        }
                        if (stompable.hitRight == true)
                        {
                            direction = -1f;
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
                    if ((gameObj.GetComponent<EnemyE15>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE15>().FrozenHold))
                    {
                        EnemyState.Die1 = true;
                        HitDie();
                        if (stompable.hitLeft == true)
                        {
                            direction = 1f;
                        }
                        if (stompable.hitRight == true)
                        {
                            direction = -1f;
                        }
                    }
                    else if (stompable.hitLeft == true || stompable.hitRight == true)
                    {
                        aiSimpeWalk.Flip();
                    }
                }
            }
        }
        // Player projectiles only affect a live enemy. Fire kills. Ice is ignored if the enemy is
        // already frozen, asleep or sliding in ice; if it is flying, its flight is cancelled; a
        // spinning enemy becomes FrozenRun instead of Frozen.
        if (collider2D.tag == "ProjectileMain" && gameObject.tag == "Enemy")
        {

            if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire")
            {
                EnemyState.Die1 = true;
                HitDie();
            }


            if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice")
            {
                if (EnemyState.Frozen == false && EnemyState.Sleep == false && EnemyState.FrozenRun == false)
                {
                    if (EnemyState.Fly == true)
                    {
                        checkFlyFrozen = true;
                        EnemyState.Fly = false;
                    }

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
        }

        // Kill, KillAll and BrickUp kill with a hit effect, Thung and Boom kill without one, and
        // Disable removes the enemy at once. All of these only apply while the enemy is tagged
        // Enemy.
        if (collider2D.tag == "Kill" && gameObject.tag == "Enemy")
        {
            EnemyState.Die1 = true;
            HitDie();
        }
        if (collider2D.tag == "KillAll")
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

        if ((collider2D.tag == "Disable") && gameObject.tag == "Enemy")
        {
            Destroy(gameObject);
        }
        
        if (collider2D.tag == "BrickUp")
        {
            if (gameObject.tag == "Enemy")
            {
                EnemyState.Die1 = true;
                HitDie();
            }
        }
        // Lava sets the burn death regardless of tag, so it also applies to an enemy already
        // dying.
        if (collider2D.tag == "Lava")
        {
            EnemyState.DieBurn = true;
        }
    }

    /// <summary>
    /// Sets checkSpin 0.1 s after the Heath 1 sleep transition.
    /// </summary>
    IEnumerator WaitForDelay()
    {
        yield return new WaitForSeconds(0.1f);
        checkSpin = true;
    }

    /// <summary>
    /// Zeroes both the Rigidbody2D and controller gravity and makes the body kinematic, so a
    /// sleeping or frozen enemy stays in place.
    /// </summary>
    void TurnOffGravity()
    {
        GetComponent<Rigidbody2D>().gravityScale = 0;
        _controller.Gravity = 0;
        GetComponent<Rigidbody2D>().isKinematic = true;
    }

    /// <summary>
    /// Restores gravity scale 1 and controller gravity -15; isKinematic is not changed here.
    /// </summary>
    void TurnOnGravity()
    {
        GetComponent<Rigidbody2D>().gravityScale = 1;
        _controller.Gravity = -15;
    }

    /// <summary>
    /// Requests a throw on the next Update and captures the player's facing, which Check later uses
    /// to align the spin direction.
    /// </summary>
    public void SetHold(bool bom)
    {
        hold = bom;
        directionSpin = player.transform.localScale.x;
    }

    /// <summary>
    /// Selects the upward throw variant for the next throw.
    /// </summary>
    public void SetHoldUp(bool x)
    {
        HoldUp = x;
    }

    /// <summary>
    /// Burn death: immediately untagged and moved to layer 0. Once only, a FireBurn effect is
    /// spawned as a child and the whole object is destroyed 0.5 s later.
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
                Vector3 position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                GameObject clou = Instantiate(FireBurn, position, Quaternion.identity) as GameObject;
                clou.transform.SetParent(transform);
                Destroy(gameObject, 0.5f);
            }
        }
    }

    /// <summary>
    /// Polls every 0.1 s for about 8 s. A sleeping stomp breaks out early and starts a spin. After
    /// a break timeWait is still positive, so the spin is set again. If the timer runs out, the
    /// enemy enters the half-awake WakeUp stage.
    /// </summary>
    IEnumerator StartWakeUp()
    {
        float timeWait = 8;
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
        if (timeWait > 0)
        {
            EnemyState.Spin = true;
            EnemyState.Sleep = false;
        }
        else
        {
            EnemyState.Sleep = false;
            EnemyState.WakeUp = true;
        }
        check3 = false;
        yield return null;
    }
}
