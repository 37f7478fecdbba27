/*
 * Runs one enemy as a state machine kept in EnemyE16State. It moves between flying, walking,
 * attacking, sleeping, spinning, waking, frozen and dying, driven by the Heath counter, stomp
 * flags read from StompableE16, trigger contacts and timed coroutines. Each Update runs the burn,
 * walk, fly, state-check, wall-ray and death steps in that order, then applies layer, gravity and
 * collider settings for the resulting state, so a flag set by an early step is seen by later steps
 * in the same frame. Movement goes through AISimpleWalk and ControllerEnemy. FixedUpdate carries
 * out a throw requested through SetHold and resolves the landing of the thrown body. Many private
 * booleans are one-shot latches, so each coroutine, Invoke or spawn starts once per state entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Turns on gravity on an active state, turns off gravity on inactive state
/// Switches between flying, walking, attacking, sleeping, spinning and frozen states
/// </summary>
public class EnemyE16: MonoBehaviour
{
    public ControllerEnemy _controller;                         //The enemy controller script
    public AISimpleWalk aiSimpeWalk;                            //The enemy walking script
    public StompableE16 stompable;                              //The enemy stompable script
    /// <summary>
    /// Selects the base state in Check: 3 flies, 2 walks, 1 sleeps, 0 dies. A stomp lowers it by
    /// one only while it is above 1, so stomps alone stop at 1. Sleeping and spinning pin it at 1,
    /// and a full wake-up sets it back to 2.
    /// </summary>
    public int Heath;
    public float Speed;                                       //Speed enemy walk/run
    public Vector2 SpeedJump;                                   //Speed enemy jump
    public LayerMask LayerMask = 0;                               // mask ray
    /// <summary>
    /// Sign of the sideways leg of the death jump in Die, +1 or -1. The wall rays, the side of a
    /// killing enemy contact and the player's facing on a throw all set it, and otherwise it keeps
    /// its last value. At its starting value of 0 the death jump goes straight up.
    /// </summary>
    private float direction;
    public Vector2 ForceJumpKill;                               //Value jump when kill enemy
    /// <summary>
    /// Ice cube spawned by Ice and parented to this enemy. Update removes it once Frozen clears,
    /// with a shatter animation if the enemy was thrown.
    /// </summary>
    private GameObject cloneIce;
    /// <summary>
    /// Stomp cooldown. It is cleared when a stomp costs one Heath and set again by WaitForHeath 0.5
    /// s later, so a hit flag that stays true costs at most one point per half second.
    /// </summary>
    private bool check = true;
    /// <summary>
    /// Lets the Heath 1 branch of Check enter sleep once. Entering sleep and spinning both clear
    /// it, and only the Heath 2 branch sets it again, so the enemy has to walk before it can fall
    /// asleep anew.
    /// </summary>
    private bool checkSleep = true;
    /// <summary>
    /// Set on the first frozen frame and cleared by WaitForFrozen, so Ice and the 6 s thaw timer
    /// start once per freeze.
    /// </summary>
    private bool checkIce;
    public int PointsToAdd = 50;
    public GameObject CubeIce;                                  //Prefabs ice
    /// <summary>
    /// Check shows it while sleeping and hides it in the spin, wake-up, full wake-up, frozen and
    /// attack states.
    /// </summary>
    public GameObject Hold;                                     //Hold another enemy
    public int n;

    private bool checkFlyFrozen;
    private bool checkAttack;
    private bool checkAtt;

    /// <summary>
    /// These six flags are copied from EnemyState near the end of every Update. Setting them from
    /// outside changes nothing, because the next frame overwrites them and nothing in this class
    /// reads them.
    /// </summary>
    public bool idle;
    public bool fly;
    public bool attack;
    public bool sleep;
    public bool wakeUp;
    public bool fullWakeUp;


    /// <summary>
    /// Helper collider object, enabled while asleep or frozen. Update resizes its BoxCollider2D to
    /// 0.45 by 0.6 when asleep and 0.45 by 0.7 when frozen. It is hidden while the enemy has a
    /// parent and whenever the enemy is in any other state.
    /// </summary>
    public GameObject ground;

    private Transform player;
    /// <summary>
    /// Set the first time the enemy is found with a parent while asleep or frozen. Nothing in this
    /// class clears it, so from then on the ground helper is no longer enabled or resized.
    /// </summary>
    private bool checkParent;
    /// <summary>
    /// SetHold writes the negative of the player's facing here. When Spin begins with a negative
    /// value, the walker flips once and this resets to 0, so later spin frames do not flip again.
    /// </summary>
    private float directionSpin;
    public float SpeedSpin;
    public GameObject textPoint;
    private bool checkDie;
    /// <summary>
    /// Set on a normal throw. While it is set, Update pushes the enemy sideways by ThrowForceX
    /// every frame the controller is not grounded. It is cleared when a thrown sleeper lands.
    /// </summary>
    private bool checkaddtest;
    /// <summary>
    /// Set when a thrown frozen enemy lands, so Update plays the cube's shatter animation instead
    /// of removing the cube at once.
    /// </summary>
    private bool throwDie;

    private bool playClip;
    public AudioClip EnemyStomp;
    public GameObject Fire;
    private GameObject cloneFire;

    // Die
    public float HightDie;
    /// <summary>
    /// Offset from the current position to the end of the death jump. Its x part is multiplied by
    /// direction, and HightDie is the jump height passed to DOJump.
    /// </summary>
    public Vector3 EndValueDie;
    /// <summary>
    /// The death-jump tween. Die runs every frame while Die1 is set and starts a new jump only when
    /// this is null or has stopped playing.
    /// </summary>
    private Sequence myAnim0;

    //tính khoảng cách
    private RaycastHit2D rayCheckRight1;
    /// <summary>
    /// Results of the four wall rays cast each frame at 0.15 and 0.55 above the pivot. Only whether
    /// each one hit is used.
    /// </summary>
    private RaycastHit2D rayCheckLeft1;
    private RaycastHit2D rayCheckRight2;
    private RaycastHit2D rayCheckLeft2;
    public float RayLength;

    public GameObject Hiteffect;


    /// <summary>
    /// Makes sleeping start StartWakeUp once. The coroutine clears it on every exit, and the
    /// sleep-to-spin switch in Check clears it too.
    /// </summary>
    private bool check3;
    /// <summary>
    /// Cleared on entering sleep and set by WaitForDelay 0.8 s later. Until it is set, hitSleep and
    /// hitSpin cannot switch the enemy between sleep and spin inside Check.
    /// </summary>
    private bool checkSpin;
    /// <summary>
    /// These two latches keep the 1 s StartWakeUpFull and WaitForFullWakeUp coroutines from being
    /// started again while one is waiting.
    /// </summary>
    private bool checkWakeUp;
    private bool checkFullWakeUp;
    /// <summary>
    /// Enemy object from the current trigger contact, reassigned at the top of each enemy branch in
    /// OnTriggerEnter2D.
    /// </summary>
    private GameObject gameObj;

    public Vector2 ThrowForce;
    /// <summary>
    /// Player facing times ThrowForce.x. For example, facing -1 with ThrowForce.x of 5 gives -5.
    /// </summary>
    private float ThrowForceX;
    /// <summary>
    /// Throw request set through SetHold. The next FixedUpdate consumes it and resets it to false.
    /// </summary>
    public bool hold;
    /// <summary>
    /// Set by a throw. While true, FixedUpdate watches for the thrown body to touch ground.
    /// </summary>
    private bool checkHoldDown;
    /// <summary>
    /// Set true when thrown and cleared when a thrown sleeper or frozen body lands. In another
    /// EnemyE16's trigger handler, touching this one while it is frozen with this flag set kills
    /// that enemy.
    /// </summary>
    public bool FrozenHold;
    public float ThrowForceUp;
    /// <summary>
    /// Set through SetHoldUp. When true, a throw applies only ThrowForceUp vertically and no
    /// sideways push.
    /// </summary>
    private bool HoldUp;

    /// <summary>
    /// Makes DieBurn spawn the flame and schedule destruction only once.
    /// </summary>
    private bool checkBurn;
    public GameObject FireBurn;

    /// <summary>
    /// Created in Start and read and written by every state step. Several flags can be true at
    /// once, so the order of the blocks in Check decides which one takes effect.
    /// </summary>
    public EnemyE16State EnemyState { get; protected set; }

    /// <summary>
    /// On start, we cache the player and go into our sleeping state
    /// </summary>
    void Start()
    {
        // Layer 12 is the active layer. Update uses 10 for sleeping and frozen, and Die and
        // DieBurn use 0.
        gameObject.tag = "Enemy";
        gameObject.layer = 12;

        // this is not ideal, but we can't afford to do this at Update() time, and can't rely either on the character being
        // in the right layer, or tagged in a certain way. So for now we're caching the character manually when the enemies spawn.
        // we're sure NOT to do it in awake or on enable, otherwise it will fail on respawns.
        GameObject playerGameObject = GameObject.FindGameObjectWithTag("Player");
        // Without an object tagged "Player", Start returns before EnemyState is created, so the
        // state machine is set up only when a player exists at start.
        if (playerGameObject == null)
        {
            Debug.LogError("Couldn't find an object with tag 'Player'");
            return;
        }

        player = playerGameObject.transform;


        // Every enemy starts asleep. With Heath 3 or 2, the first Check pass replaces sleep with
        // fly or walk. With Heath 1, the enemy stays asleep and WaitForDelay starts.
        EnemyState = new EnemyE16State();
        EnemyState.Initialize();
        EnemyState.Sleep = true;
    }

    void Update()
    {

        

        // The sideways throw push stops as soon as the controller reports ground.
        if (checkaddtest)
        {
            if(_controller.State.IsGrounded == false)
            {
                _controller.AddHorizontalForce(ThrowForceX);
            }

        }

        // Falling below y -10 removes the object outright, with no points and no death jump.
        if (transform.position.y < -10f)
        {
            Destroy(gameObject);
        }

        // Order matters here. DieBurn untags a burning enemy first. Idle can switch to Attack
        // before Check reads it. Die runs after Check, so a kill set by Heath or by a trigger
        // earlier in the frame is animated this frame.
        DieBurn();

        Idle();

        Fly();

        Check();

        RaycastCheckDirection();

        Die();

        #region STATE
        idle = EnemyState.Idle;
        fly = EnemyState.Fly;
        attack = EnemyState.Attack;
        sleep = EnemyState.Sleep;
        wakeUp = EnemyState.WakeUp;
        fullWakeUp = EnemyState.FullWakeUp;
        #endregion 


        #region BOOLEAN
        // Sleeping and frozen enemies float as kinematic bodies with gravity off and act as a
        // platform through the ground helper, unless they have been parented.
        if (EnemyState.Sleep || EnemyState.Frozen)
        {
            aiSimpeWalk.AvoidFalling = false;
            gameObject.layer = 10;
            if (!this.checkParent)
            {
                this.TurnOffGravity();
                this.ground.SetActive(true);
                if (EnemyState.Sleep)
                {
                    this.ground.GetComponent<BoxCollider2D>().size = new Vector2(0.45f, 0.6f);
                    this.ground.GetComponent<BoxCollider2D>().offset = new Vector2(0.09f, 0.3f);
                }
                if (EnemyState.Frozen)
                {
                    this.ground.GetComponent<BoxCollider2D>().size = new Vector2(0.45f, 0.7f);
                    this.ground.GetComponent<BoxCollider2D>().offset = new Vector2(0.09f, 0.4f);
                }
            }
            // While parented, the helper stays hidden and checkParent latches.
            if (gameObject.transform.parent != null)
            {
                this.ground.SetActive(false);
                this.checkParent = true;
            }
        }
        else
        {
            // A dying enemy keeps the layer 0 and disabled stomping set by Die or DieBurn.
            // Otherwise it returns to layer 12 and can be stomped.
            if (!EnemyState.Die1 && !EnemyState.Die2 && !EnemyState.DieBurn)
            {
                gameObject.layer = 12;
                this.stompable.setTeen(true);
            }
            this.TurnOnGravity();
            this.ground.SetActive(false);
            // Leaving sleep or frozen drops any parent, which releases the enemy from whatever
            // carried it.
            gameObject.transform.parent = null;
        }
        // Once the freeze ends, the leftover ice cube is removed. A thrown cube is detached and
        // shatters over 0.7 s, and any other cube goes at once.
        if (!EnemyState.Frozen && cloneIce != null)
        {
            if (throwDie)
            {
                cloneIce.transform.parent = null;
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

        // The walker may turn around only while awake, meaning not sleeping, frozen, waking or
        // dying.
        if (EnemyState.Die1 == false && EnemyState.Sleep == false && EnemyState.Frozen == false && EnemyState.WakeUp == false && EnemyState.DieBurn == false)
        {
            aiSimpeWalk.SetCheckFlipEnemy(true);
        }
        else
        {
            aiSimpeWalk.SetCheckFlipEnemy(false);
        }

        #endregion
    }

    /// <summary>
    /// Walks and switches to attack when in range.
    /// </summary>
    #region IDLE
    void Idle()
    {
        // Dying enemies skip walking entirely.
        if (EnemyState.Die1 || EnemyState.Die2 || EnemyState.DieBurn) { return; }
        if (EnemyState.Idle)
        {
            // These are the same gravity values TurnOnGravity uses, reapplied on every walking
            // frame.
            GetComponent<Rigidbody2D>().gravityScale = 1;
            _controller.Gravity = -15f;


            stompable.setTeen(true);
            aiSimpeWalk.SetSpeedRun(Speed);
            EnemyState.FullWakeUp = false;
            EnemyState.WakeUp = false;
            EnemyState.Spin = false;
            aiSimpeWalk.SetCheckRangerMove(true);

            // ranger is AISimpleWalk's in-range signal. checkAtt stays set until WaitForIdle
            // clears it 3 s later, so an attack starts from walking at most once every 3 s.
            if (aiSimpeWalk.ranger == true && checkAtt == false)
            {
                EnemyState.Idle = false;
                EnemyState.Attack = true;
                checkAtt = true;
                aiSimpeWalk.SetSpeedRun(0f);

                StartCoroutine("WaitForIdle");
            }

        }
    }
    /// <summary>
    /// Reopens the attack gate 3 s after an attack began.
    /// </summary>
    IEnumerator WaitForIdle()
    {
        yield return new WaitForSeconds(3f);
        checkAtt = false;
    }
    #endregion

    #region FLY
    /// <summary>
    /// While flying, AISimpleWalk gets SpeedJump every frame. Unlike Idle and Check, this step does
    /// not stop for DieBurn.
    /// </summary>
    void Fly()
    {
        if (EnemyState.Die1 || EnemyState.Die2) { return; }
        if (EnemyState.Fly)
        {
            aiSimpeWalk.SetSpeedJump(SpeedJump);
        }
    }
    #endregion

    #region CHECK
    /// <summary>
    /// Runs the state machine once per frame. A stomp lowers Heath first, then Heath forces fly,
    /// walk, sleep or death, and the sleep, spin, wake-up, full wake-up, frozen and attack blocks
    /// follow in that order. The spin, wake-up and full wake-up blocks can return early, which
    /// skips every later block for that frame.
    /// </summary>
    void Check()
    {
        #region -Heath
        // For example, Heath 3 drops to 2 and then to 1 over two stomps at least 0.5 s apart. The
        // frozen check means a frozen enemy takes no stomp damage.
        if (this.stompable.hit && check && Heath > 1 && !EnemyState.Frozen)
        {
            Heath = Heath - 1;
            check = false;
            StartCoroutine("WaitForHeath");

            if (EnemyStomp != null)
            {
                PersistentSingleton<SoundsManager>.Instance.PlaySound(EnemyStomp, transform.position);
            }

        }
        #endregion

        // The stomp check above still runs for a dying enemy, but nothing after this line does.
        if (EnemyState.Die1 || EnemyState.Die2 || EnemyState.DieBurn) { return; }

        #region
        // The Heath branches run every frame, so Heath 3 keeps forcing Fly and Heath 2 keeps
        // forcing Idle. During an attack, the attack block at the end clears Idle again each
        // frame.
        if (Heath == 3)
        {
            if (!this.EnemyState.Frozen)
            {
                EnemyState.Fly = true;
                EnemyState.Idle = false;
                EnemyState.Sleep = false;    
                EnemyState.Die1 = false;
                EnemyState.Spin = false;

            }
            


        }

        if (Heath == 2)
        {
            if (!this.EnemyState.Frozen)
            {
                EnemyState.Fly = false;
                EnemyState.Idle = true;
                EnemyState.Sleep = false;
                EnemyState.Die1 = false;
                this.checkSleep = true;

                EnemyState.Spin = false;
                EnemyState.FullWakeUp = false;
                EnemyState.WakeUp = false;
            }
        }


        // Entering sleep also clears checkSpin and starts the 0.8 s WaitForDelay. Until that ends,
        // the stomp that caused the sleep cannot immediately turn it into a spin.
        if (Heath == 1 && checkSleep && !EnemyState.Frozen)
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

        // Nothing in this class lowers Heath to 0, so this branch runs only when another script
        // sets it.
        if (Heath == 0)
        {
            EnemyState.Die1 = true;
            EnemyState.Die2 = true;
            EnemyState.Fly = false;
            EnemyState.Idle = false;
            EnemyState.Sleep = false;
            return;
        }

        #region sleep
        // While asleep, Heath is held at 1 and the walker's horizontal and vertical speeds are
        // zeroed.
        if (EnemyState.Sleep)
        {
            gameObject.layer = 10;
            this.Heath = 1;
            aiSimpeWalk.SetSpeedRun(0f);
            aiSimpeWalk.SetVerticalSpeed(0f);
            // A stomp after the grace period turns the sleeper into a spinner. Otherwise Hold is
            // shown and the 8 s wake-up timer starts once.
            if (stompable.hitSleep && checkSpin)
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
        #endregion

        #region Spin
        // Stomping a spinner after the grace period stops it back into sleep.
        if (EnemyState.Spin)
        {
            if (stompable.hitSpin && checkSpin)
            {
                EnemyState.Spin = false;
                EnemyState.Sleep = true;
            }

            else
            {
                // While spinning, the enemy drops any parent, clears every other state, keeps
                // Heath at 1 and runs at SpeedSpin with AvoidFalling off.
                this.aiSimpeWalk.SetCheckRangerMove(false);
                gameObject.transform.parent = null;
                Hold.SetActive(false);
                checkSleep = false;
                Heath = 1;
                EnemyState.Die1 = false;
                EnemyState.Fly = false;
                EnemyState.Idle = false;
                EnemyState.Sleep = false;
                EnemyState.FullWakeUp = false;
                EnemyState.WakeUp = false;
                // Both branches do the same thing: a negative directionSpin flips the walker once
                // and is zeroed.
                if (this.directionSpin < 0f)
                {
                    if (this.transform.localScale.x > 0f)
                    {
                        this.directionSpin = 0f;
                        this.aiSimpeWalk.Flip();
                        Debug.Log("direction <0 && x>0");


                    }

                    else
                    {
                        this.directionSpin = 0f;
                        this.aiSimpeWalk.Flip();
                        Debug.Log("direction <0 && x<0");
                    }
                }
                aiSimpeWalk.SetSpeedRun(SpeedSpin);
                this.aiSimpeWalk.AvoidFalling = false;
                // Returning here keeps a spinner out of the wake-up, frozen and attack blocks.
                return;
            }
        }
        #endregion

        #region WakeUp
        // Waking lasts 1 s. With no stomp, StartWakeUpFull moves it to FullWakeUp.
        if (this.EnemyState.WakeUp)
        {
            Hold.SetActive(false);
            if (!stompable.hit && !checkWakeUp)
            {
                checkWakeUp = true;
                StartCoroutine("StartWakeUpFull");
            }
            else if (stompable.hit)
            {
                // A stomp while waking sends the enemy straight to spin. WakeUp stays set until
                // the spin block clears it on the next frame.
                EnemyState.Spin = true;
                return;
            }
        }
        #endregion

        #region FullWakeUp
        // A second 1 s stage. A stomp here sends the enemy back to sleep rather than into a spin.
        if (this.EnemyState.FullWakeUp)
        {
            Hold.SetActive(false);
            if (stompable.hit != true && !checkFullWakeUp)
            {
                checkFullWakeUp = true;
                StartCoroutine("WaitForFullWakeUp");
            }
            else if (stompable.hit == true)
            {
                EnemyState.Sleep = true;
                return;
            }
        }
        #endregion

        #region frozen
        // Freezing hides Hold, disables stomping and range movement, and cancels fly, walk and
        // attack.
        if (this.EnemyState.Frozen && !EnemyState.Die1 && !EnemyState.Die2 && !EnemyState.DieBurn)
        {
            Hold.SetActive(false);
            this.stompable.setTeen(false);
            EnemyState.Idle = false;
            EnemyState.Fly = false;
            EnemyState.Attack = false;
            aiSimpeWalk.SetCheckRangerMove(false);

            if (this.checkIce == false)
            {
                // Clearing checkAttack lets a new attack start after the thaw even if the freeze
                // interrupted one.
                checkAttack = false; 
                aiSimpeWalk.SetSpeedRun(0f);

                // Invoke schedules Ice instead of calling it inline. checkIce blocks a second cube
                // on later frames.
                Invoke("Ice", 0f);
                checkIce = true;
                StartCoroutine("WaitForFrozen");
            }

            if (checkFlyFrozen)
            {
                GetComponent<Rigidbody2D>().gravityScale = 0f;
                _controller.Gravity = 0f;



                aiSimpeWalk.SetSpeedRun(0f);
                _controller.SetVerticalForce(0f);
                aiSimpeWalk.SetVerticalSpeed(0f);
            }
        }
        #endregion

        #region Attack
        // The frozen check keeps a frozen enemy from attacking even if Attack stays true.
        if (this.EnemyState.Attack && !this.EnemyState.Frozen)
        {
            EnemyState.WakeUp = false;
            EnemyState.FullWakeUp = false;
            this.Hold.SetActive(false);
            EnemyState.Idle = false;

            // Runs once per attack. The projectile fires after 0.6 s, and WaitForAttack returns
            // the enemy to walking after 0.73 s.
            if (this.checkAttack == false)
            {
                checkAtt = true;
                aiSimpeWalk.SetSpeedRun(0f);
                Invoke("FireE16", 0.6f);
                checkAttack = true;
                StartCoroutine("WaitForAttack");

                
            }

        }
        #endregion
        #endregion
    }

    #endregion

    #region AttackCoroutine
    /// <summary>
    /// After 0.73 s, returns the enemy to walking unless it is frozen. If it is frozen, checkAttack
    /// was already cleared by the frozen block and is left alone.
    /// </summary>
    IEnumerator WaitForAttack()
    {
        yield return new WaitForSeconds(0.73f);
        if (!this.EnemyState.Frozen)
        {
            EnemyState.Attack = false;
            EnemyState.Idle = true;
            this.checkAttack = false;
        }
    }

    public void FireE16()
    {
        // The projectile starts 0.8 times localScale.x back along x and 0.6 up. At (10, 2) with
        // scale x 1 it appears at (9.2, 2.6). The same scale sign is passed as its direction.
        Vector3 pos = new Vector3(transform.position.x - transform.localScale.x * 0.8f, transform.position.y + 0.6f, transform.position.z);
        cloneFire = Instantiate(Fire, pos, Quaternion.identity) as GameObject;
        cloneFire.transform.position = new Vector3(transform.position.x - transform.localScale.x * 0.8f, transform.position.y + 0.6f, transform.position.z);
        cloneFire.GetComponent<FireEnemyE16>().SetDirection(transform.localScale.x);

    }
    #endregion

    #region IceCoroutine

    /// <summary>
    /// Spawns the ice cube as a child 0.4 above the enemy. With scale x 1 it shifts +0.091 on x,
    /// and with scale x -1 it shifts -0.091.
    /// </summary>
    public void Ice()
    {
        Vector3 pos = transform.position;
        cloneIce = Instantiate(CubeIce, pos, Quaternion.identity) as GameObject;
        Vector3 pos2 = new Vector3(transform.position.x + transform.localScale.x * 0.091f, transform.position.y + 0.4f, transform.position.z);
        cloneIce.transform.SetParent(transform);
        if (transform.localScale.x > 0f)
        {
            cloneIce.transform.position = pos2;
        }

        if (transform.localScale.x < 0f)
        {
            cloneIce.transform.position = new Vector3(transform.position.x - 0.091f, transform.position.y + 0.4f, transform.position.z);
        }


    }
    /// <summary>
    /// After 6 s, thaws the enemy back to walking. It restores the "Enemy" tag and gravity, removes
    /// the cube, and clears checkIce so a later ice hit can freeze it again.
    /// </summary>
    IEnumerator WaitForFrozen()
    {
        yield return new WaitForSeconds(6f);
        gameObject.tag = "Enemy";
        this.EnemyState.Frozen = false;

        this.EnemyState.Idle = true;

        this.TurnOnGravity();
        DestroyObject(cloneIce);
        checkIce = false;
    }

    #endregion


    /// <summary>
    /// Runs every frame while Die1 is set. Points and the score text happen once, and the death
    /// jump is restarted only when no jump is playing.
    /// </summary>
    void Die()
    {

        if (EnemyState.Die1)
        {
            gameObject.layer = 0;

            if (!checkDie)
            {
                checkDie = true;
                PersistentSingleton<GameManager>.Instance.AddPoints(this.PointsToAdd);
                // SetText is called on the textPoint object itself, and that object is then
                // instantiated 0.8 above the enemy.
                textPoint.GetComponent<MoveText>().SetText(this.PointsToAdd);
                Vector3 pos = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
                GameObject clone = Instantiate(textPoint, pos, Quaternion.identity) as GameObject;


            }


            // Untagging makes OnTriggerEnter2D ignore everything except lava from now on.
            gameObject.tag = "Untagged";
            this.stompable.setTeen(false);
            this.aiSimpeWalk.AvoidFalling = false;
            EnemyState.Fly = false;
            EnemyState.Idle = false;
            EnemyState.Sleep = false;
            EnemyState.Spin = false;
            _controller.CollisionsOff();
            // For example, at (5, 3) with direction -1 and EndValueDie (2, 1), the end point is
            // (3, 4, 0).
            Vector3 end = new Vector3(transform.position.x + direction * EndValueDie.x, transform.position.y + EndValueDie.y, 0);
            if (this.myAnim0 == null || !this.myAnim0.IsPlaying())
            {


                // One jump of height HightDie lasting 2 s.
                this.myAnim0 = transform.DOJump(end, HightDie, 1, 2F);
            }
            // This is started on every dying frame. The earliest one destroys the object 2 s after
            // death began, which matches the jump length.
            StartCoroutine("WaitForDie");
        }
    }

    IEnumerator WaitForDie()
    {
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }

    /// <summary>
    /// A hit on the left gives +1 and a hit on the right gives -1. The right check runs second, so
    /// it wins when both sides hit. With no hits, direction keeps its previous value.
    /// </summary>
    void RaycastCheckDirection()
    {
        this.rayCheckRight1 = CorgiRayCast(new Vector2(transform.position.x, transform.position.y + 0.15f), Vector2.right, RayLength, LayerMask, true, Color.yellow);
        this.rayCheckLeft1 = CorgiRayCast(new Vector2(transform.position.x, transform.position.y + 0.15f), Vector2.left, RayLength, LayerMask, true, Color.yellow);
        this.rayCheckRight2 = CorgiRayCast(new Vector2(transform.position.x, transform.position.y + 0.55f), Vector2.right, RayLength, LayerMask, true, Color.yellow);
        this.rayCheckLeft2 = CorgiRayCast(new Vector2(transform.position.x, transform.position.y + 0.55f), Vector2.left, RayLength, LayerMask, true, Color.yellow);

        if(rayCheckLeft1 || rayCheckLeft2)
        {
            direction = 1;
        }
        if(rayCheckRight1 || rayCheckRight2)
        {
            direction = -1;
        }
    }

    /// <summary>
    /// Draws the ray in the Scene view for one frame and returns the first collider on mask within
    /// rayDistance. The RaycastHit2D converts to true when something was hit.
    /// </summary>
    public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
    {
        Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
        return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
    }

    void HitDie()
    {
        // The hit effect appears 0.2 above the pivot and is destroyed after 0.5 s.
        Vector2 pos = new Vector2(transform.position.x, transform.position.y + 0.2f);
        GameObject HitEffect = Instantiate(Hiteffect, pos, Quaternion.identity) as GameObject;
        if(HitEffect!=null)
        {
            Destroy(HitEffect, 0.5f);
        }

    }
    #region Spin
    /// <summary>
    /// Polls hitSleep every 0.1 s for about 8 s. Unlike Check, it does not wait for checkSpin. A
    /// stomp turns the sleeper into a spinner; otherwise it moves to WakeUp when time runs out.
    /// </summary>
    IEnumerator StartWakeUp()
    {


        float timeWait = 8f;
        while (timeWait > 0)
        {
            if (stompable.hitSleep)
            {
                EnemyState.Sleep = false;
                EnemyState.Spin = true;
                check3 = false;
                break;
            }
            yield return new WaitForSeconds(0.1f);
            timeWait -= 0.1f;
        }

        // timeWait is still positive only when the loop was left by break, that is, after a stomp.
        if (timeWait > 0)
        {
            EnemyState.Spin = true;
            EnemyState.Sleep = false;
            check3 = false;
        }
        else
        {
            EnemyState.Sleep = false;
            Debug.Log("??????????");
            EnemyState.WakeUp = true;
            check3 = false;
        }

        yield return null;
    }

    /// <summary>
    /// After 1 s, moves a waking enemy to FullWakeUp if it is not being stomped, or back to Sleep
    /// if it is.
    /// </summary>
    IEnumerator StartWakeUpFull()
    {
        yield return new WaitForSeconds(1f);
        checkWakeUp = false;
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
    /// After 1 s without a stomp, Heath 2 makes Check keep the enemy walking. A stomp sends it back
    /// to sleep.
    /// </summary>
    IEnumerator WaitForFullWakeUp()
    {
        yield return new WaitForSeconds(1f);
        checkFullWakeUp = false;
        if (!stompable.hit)
        {
            EnemyState.FullWakeUp = false;
            EnemyState.Idle = true;
            this.Heath = 2;
        }
        else
        {
            EnemyState.FullWakeUp = false;
            EnemyState.Sleep = true;
        }
    }
    #endregion
    /// <summary>
    /// Ends the 0.8 s sleep grace period.
    /// </summary>
    IEnumerator WaitForDelay()
    {
        yield return new WaitForSeconds(0.8f);
        this.checkSpin = true;
    }
    /// <summary>
    /// Ends the 0.5 s stomp cooldown.
    /// </summary>
    IEnumerator WaitForHeath()
    {
        yield return new WaitForSeconds(0.5f);
        check = true;

    }
    #region Trigger

    /// <summary>
    /// On collision with another enemy, we get killed or we turn around, depending.
    /// </summary>
    /// <param name="collider2D">Collider 2D.</param>
    public void OnTriggerEnter2D(Collider2D collider2D)
    {
        #region E1
        // Every enemy branch needs both objects tagged "Enemy". Each branch kills this enemy, with
        // a hit effect and a fly-off direction, when the other one is in a dangerous state.
        // Otherwise, if the stomp component reports a side contact, this enemy turns around.
        if (collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
        {
            this.gameObj = collider2D.gameObject;
            if (gameObj.GetComponent<Enemy1>() != null && collider2D.tag == "Enemy")
            {
                // For Enemy1 and EnemyE03IdleBullet, a fast run, a run-up, a spin, or being frozen
                // while thrown is lethal.
                if (gameObj.GetComponent<Enemy1>().EnemyState.RunFast || gameObj.GetComponent<Enemy1>().EnemyState.RunReady
                    || gameObj.GetComponent<Enemy1>().EnemyState.Spin || (this.gameObj.GetComponent<Enemy1>().EnemyState.Frozen && this.gameObj.GetComponent<Enemy1>().FrozenHold))
                {
                    EnemyState.Die1 = true;

                    this.HitDie();
                    // A left contact sends the death jump right (+1), and a right contact sends it
                    // left (-1). If both are set, the right one applies last and wins.
                    if (stompable.hitLeft)
                    {
                        direction = 1;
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

            if (gameObj.GetComponent<EnemyE03IdleBullet>() != null && collider2D.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunFast || gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunReady
                    || gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Spin || (this.gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Frozen && this.gameObj.GetComponent<EnemyE03IdleBullet>().FrozenHold))
                {
                    EnemyState.Die1 = true;

                    this.HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1;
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
        }
        #endregion

        #region E0
        if (collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
        {
            this.gameObj = collider2D.gameObject;
            if (gameObj.GetComponent<EnemyE00>() != null && collider2D.tag == "Enemy")
            {
                // For EnemyE00 a spin is not lethal, only the running states or a thrown frozen
                // body.
                if (gameObj.GetComponent<EnemyE00>().EnemyState.RunFast || gameObj.GetComponent<EnemyE00>().EnemyState.RunReady
                     || (this.gameObj.GetComponent<EnemyE00>().EnemyState.Frozen && this.gameObj.GetComponent<EnemyE00>().FrozenHold))
                {
                    EnemyState.Die1 = true;

                    this.HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1;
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
        }
        #endregion

        #region E01
        if (collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
        {
            this.gameObj = collider2D.gameObject;
            if (gameObj.GetComponent<EnemyE01>() != null && collider2D.tag == "Enemy")
            {
                // For the EnemyE01 and EnemyE16 families, only a spin or a thrown frozen body is
                // lethal.
                if (gameObj.GetComponent<EnemyE01>().EnemyState.Spin
                    || (this.gameObj.GetComponent<EnemyE01>().EnemyState.Frozen && this.gameObj.GetComponent<EnemyE01>().FrozenHold))
                {
                    EnemyState.Die1 = true;

                    this.HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1;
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

            if (gameObj.GetComponent<EnemyE01IdleBullet>() != null && collider2D.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Spin
                     || (this.gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Frozen && this.gameObj.GetComponent<EnemyE01IdleBullet>().FrozenHold))
                {
                    EnemyState.Die1 = true;

                    this.HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1;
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
        }
        #endregion

        #region E16
        if (collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
        {
            this.gameObj = collider2D.gameObject;
            if (gameObj.GetComponent<EnemyE16>() != null && collider2D.tag == "Enemy")
            {
                // Another EnemyE16 kills this one while spinning, or while frozen with FrozenHold
                // set after a throw.
                if (gameObj.GetComponent<EnemyE16>().EnemyState.Spin
                    || (this.gameObj.GetComponent<EnemyE16>().EnemyState.Frozen && this.gameObj.GetComponent<EnemyE16>().FrozenHold))
                {
                    EnemyState.Die1 = true;

                    this.HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1;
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

            if (gameObj.GetComponent<EnemyE16IdleBullet>() != null && collider2D.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Spin
                     || (this.gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Frozen && this.gameObj.GetComponent<EnemyE16IdleBullet>().FrozenHold))
                {
                    EnemyState.Die1 = true;

                    this.HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1;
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
        #endregion

        
        #region E02
        if (collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
        {
            this.gameObj = collider2D.gameObject;
            if (gameObj.GetComponent<EnemyE02>() != null && collider2D.tag == "Enemy")
            {
                // For this and each later enemy type, only a thrown frozen body is lethal.
                if ((this.gameObj.GetComponent<EnemyE02>().EnemyState.Frozen && this.gameObj.GetComponent<EnemyE02>().FrozenHold))
                {
                    EnemyState.Die1 = true;

                    this.HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1;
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

            if (gameObj.GetComponent<EnemyE02IdleBullet>() != null && collider2D.tag == "Enemy")
            {
                if ((this.gameObj.GetComponent<EnemyE02IdleBullet>().EnemyState.Frozen && this.gameObj.GetComponent<EnemyE02IdleBullet>().FrozenHold))
                {
                    EnemyState.Die1 = true;

                    this.HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1;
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
        #endregion
        #region E04
        if (collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
        {
            this.gameObj = collider2D.gameObject;
            if (gameObj.GetComponent<EnemyE04>() != null && collider2D.tag == "Enemy")
            {
                if ((this.gameObj.GetComponent<EnemyE04>().EnemyState.Frozen && this.gameObj.GetComponent<EnemyE04>().FrozenHold))
                {
                    EnemyState.Die1 = true;

                    this.HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1;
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
        #endregion
        #region E07
        if (collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
        {
            this.gameObj = collider2D.gameObject;
            if (gameObj.GetComponent<EnemyE07>() != null && collider2D.tag == "Enemy")
            {
                if ((this.gameObj.GetComponent<EnemyE07>().EnemyState.Frozen && this.gameObj.GetComponent<EnemyE07>().FrozenHold))
                {
                    EnemyState.Die1 = true;

                    this.HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1;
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
        if (collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
        {
            this.gameObj = collider2D.gameObject;
            if (gameObj.GetComponent<EnemyE07B>() != null && collider2D.tag == "Enemy")
            {
                if ((this.gameObj.GetComponent<EnemyE07B>().EnemyState.Frozen && this.gameObj.GetComponent<EnemyE07B>().FrozenHold))
                {
                    EnemyState.Die1 = true;

                    this.HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1;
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
        #endregion
        #region E10
        if (collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
        {
            this.gameObj = collider2D.gameObject;
            if (gameObj.GetComponent<EnemyE10>() != null && collider2D.tag == "Enemy")
            {
                if ((this.gameObj.GetComponent<EnemyE10>().EnemyState.Frozen && this.gameObj.GetComponent<EnemyE10>().FrozenHold))
                {
                    EnemyState.Die1 = true;

                    this.HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1;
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
        #endregion
        #region E11
        if (collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
        {
            this.gameObj = collider2D.gameObject;
            if (gameObj.GetComponent<EnemyE11>() != null && collider2D.tag == "Enemy")
            {
                if ((this.gameObj.GetComponent<EnemyE11>().EnemyState.Frozen && this.gameObj.GetComponent<EnemyE11>().FrozenHold))
                {
                    EnemyState.Die1 = true;

                    this.HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1;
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
        #endregion
        #region E12
        if (collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
        {
            this.gameObj = collider2D.gameObject;
            if (gameObj.GetComponent<EnemyE12>() != null && collider2D.tag == "Enemy")
            {
                if ((this.gameObj.GetComponent<EnemyE12>().EnemyState.Frozen && this.gameObj.GetComponent<EnemyE12>().FrozenHold))
                {
                    EnemyState.Die1 = true;

                    this.HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1;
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
        #endregion
        #region E13
        if (collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
        {
            this.gameObj = collider2D.gameObject;
            if (gameObj.GetComponent<EnemyE13>() != null && collider2D.tag == "Enemy")
            {
                if ((this.gameObj.GetComponent<EnemyE13>().EnemyState.Frozen && this.gameObj.GetComponent<EnemyE13>().FrozenHold))
                {
                    EnemyState.Die1 = true;

                    this.HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1;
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
        #endregion
        #region E14
        if (collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
        {
            this.gameObj = collider2D.gameObject;
            if (gameObj.GetComponent<EnemyE14>() != null && collider2D.tag == "Enemy")
            {
                if ((this.gameObj.GetComponent<EnemyE14>().EnemyState.Frozen && this.gameObj.GetComponent<EnemyE14>().FrozenHold))
                {
                    EnemyState.Die1 = true;

                    this.HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1;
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
        #endregion
        #region E15
        if (collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
        {
            this.gameObj = collider2D.gameObject;
            if (gameObj.GetComponent<EnemyE15>() != null && collider2D.tag == "Enemy")
            {
                if ((this.gameObj.GetComponent<EnemyE15>().EnemyState.Frozen && this.gameObj.GetComponent<EnemyE15>().FrozenHold))
                {
                    EnemyState.Die1 = true;

                    this.HitDie();
                    if (stompable.hitLeft)
                    {
                        direction = 1;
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
        #endregion

        if (collider2D.tag == "ProjectileMain" && this.gameObject.tag == "Enemy")
        {
            // Only a ProjectileB named "Ice" freezes the enemy, and not while it is already
            // frozen, asleep or spinning.
            if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice" && !EnemyState.Frozen && !EnemyState.Sleep && !EnemyState.Spin)
            {
                EnemyState.Frozen = true;

            }
        }

        // Both kill tags kill with the hit effect.
        if (collider2D.tag == "Kill" && this.gameObject.tag == "Enemy")
        {
            EnemyState.Die1 = true;
            this.HitDie();
        }
        if (collider2D.tag == "KillAll" && this.gameObject.tag == "Enemy")
        {
            EnemyState.Die1 = true;
            this.HitDie();
        }

        if (collider2D.tag == "BrickUp" && this.gameObject.tag == "Enemy")
        {
            // A "BrickUp" contact adds an upward force of 3 through the controller.
            this.MoveUp();
        }

        // "Thung" and "Boom" contacts kill without spawning the hit effect.
        if (collider2D.tag == "Thung" && this.gameObject.tag == "Enemy")
        {
            EnemyState.Die1 = true;
        }

        if (collider2D.tag == "Boom" && this.gameObject.tag == "Enemy")
        {
            EnemyState.Die1 = true;
        }
        if (collider2D.tag == "Disable" && this.gameObject.tag == "Enemy")
        {
            // A "Disable" contact removes the object at once, with no points and no animation.
            Destroy(this.gameObject);
        }

        // Lava has no tag check, so even a dying, untagged enemy can start burning.
        if (collider2D.tag == "Lava")
        {
            EnemyState.DieBurn = true;
        }

    } //OnTriggerEnter2D
    #endregion



    #region Turn on off gravity , hold 
    //gravity
    void TurnOffGravity()
    {
        // Zeroes both the Rigidbody2D gravity and the controller gravity, and makes the body
        // kinematic.
        this.GetComponent<Rigidbody2D>().gravityScale = 0;
        _controller.Gravity = 0f;
        this.GetComponent<Rigidbody2D>().isKinematic = true;
    }

    void TurnOnGravity()
    {
        // Restores Rigidbody2D gravity scale 1 and controller gravity -15.
        this.GetComponent<Rigidbody2D>().gravityScale = 1f;
        _controller.Gravity = -15f;
    }

    //hold
    

    void FixedUpdate()
    {
        // Carries out a throw on the first physics step after SetHold(true). The enemy flies the
        // way the player faces, and the same facing becomes the death-jump direction.
        if (hold)
        {

            gameObject.transform.parent = null;
            // For example, with the player's scale x at -1 and ThrowForce (5, 4), the push is -5
            // sideways and 4 upward.
            ThrowForceX = player.transform.localScale.x * ThrowForce.x;
            this.direction = player.transform.localScale.x;
            this.FrozenHold = true;

            TurnOnGravity();

            // A normal throw gets the upward force plus the ongoing sideways push from Update. An
            // up throw gets ThrowForceUp and no sideways push.
            if (!HoldUp)
            {
                checkaddtest = true;
                _controller.SetVerticalForce(ThrowForce.y);
                
            }
            else
            {
                _controller.SetVerticalForce(ThrowForceUp);
            }
            // The request is consumed here so the throw is applied once.
            hold = false;
            checkHoldDown = true;
        }

        if (checkHoldDown)
        {
            // A thrown sleeper that lands turns kinematic, loses its sideways push and starts
            // spinning.
            if (EnemyState.Sleep && _controller.State.IsGrounded)
            {
                this.FrozenHold = false;
                GetComponent<Rigidbody2D>().isKinematic = true;
                this.checkHoldDown = false;
                checkaddtest = false;


                EnemyState.Sleep = false;
                EnemyState.Spin = true;
                
            }

            // A thrown frozen enemy that lands dies. throwDie makes Update shatter its ice cube
            // with the animation.
            if (EnemyState.Frozen && _controller.State.IsGrounded)
            {
                this.FrozenHold = false;
                EnemyState.Frozen = false;
                this.EnemyState.Die1 = true;
                throwDie = true;

            }
        }
    }
    public void SetHold(bool bom)
    {
        hold = bom;
        // Stores the negative of the player's facing, so with the player at scale x 1 the value is
        // -1 and the walker flips once when Spin begins.
        this.directionSpin = -player.transform.localScale.x;
    }

    void MoveUp()
    {
        // Applies a fixed upward force of 3 through the controller.
        _controller.AddVerticalForce(3f);
    }

    public void SetHoldUp(bool x)
    {
        // Chooses whether the next throw goes straight up.
        HoldUp = x;
    }
    #endregion

    #region DieBurn
    void DieBurn()
    {
        // Burning untags the enemy and moves it to layer 0 every frame. Once, it parents a
        // FireBurn copy to the enemy and destroys both after 0.5 s.
        if (EnemyState.DieBurn)
        {
            gameObject.tag = "Untagged";
            gameObject.layer = 0;

            if (!this.checkBurn)
            {
                this.checkBurn = true;
                Vector3 pos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                GameObject clone = Instantiate(FireBurn, pos, Quaternion.identity) as GameObject;
                clone.transform.parent = this.transform;
                Destroy(this.gameObject,0.5f);
            }
        }

    }
    #endregion
}
