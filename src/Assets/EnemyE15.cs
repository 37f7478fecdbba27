/*
 * Runs one enemy as a set of state flags: it waits Idle on its own ground collider with gravity
 * off, and when the player is between 3 and rangerThrow units away on a side matching the sign of
 * the player's localScale.x, it digs up for 0.39 s, spawns a FireE15 projectile, waits 0.6 s, digs
 * down for 0.4 s and goes Idle again. Each Update calls Check to change the flags, then applies
 * layers, gravity, collider sizes and death effects from them, while coroutines advance the timed
 * steps. Trigger contacts set death or Frozen flags, and SetHold together with FixedUpdate
 * launches the body.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class EnemyE15 : MonoBehaviour
{
    /// <summary>
    /// True for the first 1.5 s after Start; while set, Update neither enables the ground collider
    /// nor turns gravity off for an idle or frozen enemy.
    /// </summary>
    private bool startEnemy = true;
    /// <summary>
    /// Cleared on the first stomp that counts, so Check sets Die2 from a stomp only once.
    /// </summary>
    private bool check = true;
    /// <summary>
    /// Upper bound of the horizontal distance for starting a dig-up; the lower bound is fixed at 3
    /// in CheckRangerPlayer.
    /// </summary>
    public float rangerThrow;
    public AISimpleWalk aiSimpleWalk;
    public ControllerEnemy _controller;
    /// <summary>
    /// Transform of the object tagged Player, found in Start; its x position and the sign of its
    /// localScale.x drive every player check in this class.
    /// </summary>
    private Transform player;
    public Stompable2 stompable;

    /// <summary>
    /// Speed handed to aiSimpleWalk while Walk is set; the other states hand it 0.
    /// </summary>
    public float SpeedWalk;

    public GameObject FireE15;
    /// <summary>
    /// Keeps Fire and WaitForThrow to one start per Throw step; WaitForThrow clears it 0.6 s later.
    /// </summary>
    private bool coFire;

    /// <summary>
    /// Separate boolean flags rather than one value, so several can be true at once; Check and
    /// Update read and overwrite them in a fixed order each frame.
    /// </summary>
    public EnemyE15State EnemyState { get; protected set; }

    /// <summary>
    /// Set when a dig-up begins and cleared when the DigDown step is handled, so only one dig-up
    /// starts per cycle.
    /// </summary>
    private bool co;
    /// <summary>
    /// Keeps WaitForDigDown to one running instance; the coroutine clears it when it ends.
    /// </summary>
    private bool coDigDown;

    private GameObject player_go;

    /// <summary>
    /// Score given once by Die when Die1 is set; the stomp death in Die2 uses the GameManager chain
    /// value instead.
    /// </summary>
    public int PointsToAdd = 50;

    public bool walk;
    public bool idle;
    public bool digUp;
    public bool digDown;
    public bool throwFire;

    /// <summary>
    /// Ice block spawned by Ice while Frozen; removed by WaitForFrozen, or by Update as soon as
    /// Frozen is false.
    /// </summary>
    private GameObject cloneIce;
    /// <summary>
    /// Makes the freeze setup in Check run once per freeze; WaitForFrozen clears it.
    /// </summary>
    private bool checkIce;
    public GameObject CubeIce;
    public GameObject Hold;
    /// <summary>
    /// Child collider that Update enables only while idle or frozen, not parented, not thrown and
    /// past the start delay; Update also resizes it per state.
    /// </summary>
    public GameObject ground;
    private bool hold;

    /// <summary>
    /// Set once the object gets a parent while idle or frozen; from then on Update stops enabling
    /// ground. Nothing in this class clears it.
    /// </summary>
    private bool checkParent;
    /// <summary>
    /// Set by the launch in FixedUpdate; while the controller is airborne, Update keeps adding
    /// ThrowForceX every frame.
    /// </summary>
    private bool checkaddtest;

    /// <summary>
    /// Sign for the death jump's sideways offset, written by trigger side hits, by
    /// RaycastCheckDirection each frame and by the launch; while it is still 0 the jump has no
    /// sideways offset.
    /// </summary>
    private float direction;

    private GameObject gameObj;

    private bool checksound;

    /// <summary>
    /// Jump power of the death tween in Die; EndValueDie gives its end offset, with EndValueDie.x
    /// multiplied by direction.
    /// </summary>
    public float HightDie;
    public Vector3 EndValueDie;

    /// <summary>
    /// Death jump tween, kept so Die creates a new one only when none is playing.
    /// </summary>
    Sequence myAnim0;

    public AudioClip EnemyStomp;

    public GameObject textPoint;

    /// <summary>
    /// Make the score and floating text of each death path happen once, although Die and Die2 run
    /// every frame.
    /// </summary>
    private bool checkDie1;
    private bool checkDie2;

    // RayCheck Direction
    private RaycastHit2D rayCheckRight1;
    private RaycastHit2D rayCheckLeft1;
    private RaycastHit2D rayCheckRight2;
    private RaycastHit2D rayCheckLeft2;
    /// <summary>
    /// Length of each of the four side rays cast every frame.
    /// </summary>
    public float RayLength;
    public LayerMask LayerMask = 0;

    public GameObject Hiteffect;

    /// <summary>
    /// Set by the launch; while set, Update's idle branch no longer enables ground or turns gravity
    /// off.
    /// </summary>
    private bool nem;

    /// <summary>
    /// Request flag set through SetHold and consumed by the next FixedUpdate, which clears it after
    /// launching.
    /// </summary>
    public bool hold1 = false;
    /// <summary>
    /// Set after a launch; every grounded FixedUpdate after that puts the enemy into Die1.
    /// </summary>
    private bool checkHoldDown;
    /// <summary>
    /// x is multiplied by the player's localScale.x into ThrowForceX; y is the vertical force given
    /// to the controller at launch.
    /// </summary>
    public Vector2 ThrowForce;


    private float ThrowForceX;

    /// <summary>
    /// True from launch until landing; this class treats a frozen enemy with this set as lethal,
    /// including another EnemyE15.
    /// </summary>
    public bool FrozenHold = false;

    /// <summary>
    /// Makes the burn effect and the delayed Destroy in DieBurn happen once.
    /// </summary>
    private bool checkBurn;
    public GameObject FireBurn;

    private void Start()
    {
        // Tag and layer are set here because the trigger handler mostly acts only while the tag is
        // Enemy, and the death paths later replace both.
        gameObject.tag = "Enemy";
        gameObject.layer = 12;
        // If no Player exists, Start logs and returns before EnemyState is created.
        GameObject player_go = GameObject.FindGameObjectWithTag("Player");
        if (player_go == null)
        {
            Debug.LogError("Couldn't find an object with tag 'Player'");
            return;
        }
        player = player_go.transform;
        EnemyState = new EnemyE15State();
        EnemyState.Initialize();
        // The enemy starts Idle, so nothing happens until the player comes within range.
        EnemyState.Idle = true;
        StartCoroutine("WaitForStartEnemy");
    }

    /// <summary>
    /// Ends the 1.5 s start delay during which the ground collider stays off and gravity is not
    /// turned off.
    /// </summary>
    IEnumerator WaitForStartEnemy()
    {
        yield return new WaitForSeconds(1.5f);
        startEnemy = false;
    }
    private void Update()
    {
        // After a launch, pushes sideways by ThrowForceX on every airborne frame; the push stops
        // once the controller reports grounded.
        if(checkaddtest && !_controller.State.IsGrounded)
        {
            _controller.AddHorizontalForce(ThrowForceX);
        }
        // Falling below y = -10 removes the object at once, without points or any death effect.
        if(transform.position.y < -10f)
        {
            Destroy(gameObject);
        }
        CheckPlayerLeft();
        CheckPlayerRight();

        // Check runs before the dig-up trigger below, so a player in view first sets Walk in
        // Check, and the block below can turn that Walk into DigUp in the same frame.
        Check();
        Die2();

        // Both tests must pass: the player is past 2 units on a side matching its scale sign, and
        // between 3 and rangerThrow units away. With rangerThrow 8 and the player 5 units to the
        // right with scale 1 a dig-up starts; at 2.5 units only Walk is set.
        if (CheckPlayerLeft() || CheckPlayerRight())
        {
            if (CheckRangerPlayer())
            {
                if (!co)
                {
                    if (EnemyState.Walk || EnemyState.Idle)
                    {
                        EnemyState.Walk = false;
                        EnemyState.Idle = false;
                        EnemyState.DigUp = true;
                        co = true;
                    }
                }
            }
        }
        // Idle and Frozen share the same handling: layer 10 and setTeen(false), and, unless
        // parented, launched or in the start delay, the ground collider is on and gravity off.
        if (EnemyState.Idle || EnemyState.Frozen)
        {
            gameObject.layer = 10;
            stompable.setTeen(false);
            if (!checkParent)
            {
                if (!nem)
                {
                    if (!startEnemy)
                    {
                        ground.SetActive(true);
                        TurnOffGravity();
                    }
                }

            }
            // Once parented, ground is switched off and aiSimpleWalk's fall and range checks are
            // disabled; checkParent keeps ground off in later frames.
            if (gameObject.transform.parent != null)
            {
                ground.SetActive(false);
                checkParent = true;
                aiSimpleWalk.AvoidFalling = false;
                aiSimpleWalk.CheckRangerPlayer = false;
            }
        }
        else
        {
            // Dying enemies keep the layer 0 given by the death methods instead of going back to
            // 12.
            if (!EnemyState.Die1 && !EnemyState.Die2)
            {
                gameObject.layer = 12;
                stompable.setTeen(true);
            }
            ground.SetActive(false);
            TurnOnGravity();
            // Any parent is dropped as soon as the enemy leaves Idle and Frozen.
            gameObject.transform.SetParent(null);
        }

        // A box spans offset minus half its height up to offset plus half its height, so the Idle
        // box covers 0 to 0.8 above the pivot.
        if (EnemyState.Idle)
        {
            ground.GetComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.8f);
            ground.GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0.4f);
        }
        // The Frozen box covers 0.1 to 1.5 above the pivot.
        if (EnemyState.Frozen)
        {
            ground.GetComponent<BoxCollider2D>().size = new Vector2(0.6f, 1.4f);
            ground.GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0.8f);
        }
        CheckScalePlayer();

        //RayCheck
        RaycastCheckDirection();

        //Debug

        walk = EnemyState.Walk;
        idle = EnemyState.Idle;
        digUp = EnemyState.DigUp;
        digDown = EnemyState.DigDown;
        throwFire = EnemyState.Throw;

        // Each of these death methods tests its own flag and does nothing when that flag is clear.
        Die();
        DieBurn();
        // The ice block is removed as soon as Frozen clears, whichever path cleared it.
        if (!EnemyState.Frozen)
        {
            if(cloneIce != null)
            {
                Destroy(cloneIce);
            }
        }
        // aiSimpleWalk's flip checking is switched on only while the enemy is in none of these
        // four states.
        if (EnemyState.Die1 || EnemyState.Frozen || EnemyState.Idle || EnemyState.DieBurn)
        {
            aiSimpleWalk.SetCheckFlipEnemy(false);
        }
        else
        {
            aiSimpleWalk.SetCheckFlipEnemy(true);
        }
    }
    /// <summary>
    /// Turns the current flags and the player's position into the flags for this frame, and does
    /// nothing once any death flag is set. The blocks run in order and later ones can undo earlier
    /// ones: a player in view sets Walk, and the Frozen block then clears it again.
    /// </summary>
    private void Check()
    {
        if(EnemyState.Die1 || EnemyState.Die2 || EnemyState.DieBurn)
        {
            return;
        }
        // A stomp kills only an active enemy; while Idle or Frozen the hit is ignored here.
        if (stompable.hit && check && !EnemyState.Frozen && !EnemyState.Idle)
        {
            check = false;
            if (EnemyStomp != null)
            {
                SoundsManager.Instance.PlaySound(EnemyStomp, transform.position);
            }
            EnemyState.Die2 = true;
        }

        // Walk is set whenever the player is in view, whatever the current step; the blocks below
        // decide whether it survives the frame.
        if (CheckPlayerLeft() || CheckPlayerRight())
        {
            EnemyState.Walk = true;
            EnemyState.Idle = false;
        }
        // Idle stops movement, shows Hold and clears any Walk or DigUp left from the block above.
        if (EnemyState.Idle)
        {
            EnemyState.Walk = false;
            EnemyState.DigUp = false;
            Hold.SetActive(true);
            aiSimpleWalk.SetSpeedRun(0);
            gameObject.layer = 10;
        }

        if (EnemyState.DigUp)
        {
            gameObject.layer = 12;
            TurnOnGravity();
            Hold.SetActive(false);
            // WaitForDigUp is started on every frame that DigUp holds without a stomp, so more
            // than one wait can run; each one sets Throw 0.39 s after its start.
            if (!stompable.hit)
            {
                aiSimpleWalk.SetSpeedRun(0);
                EnemyState.Walk = false;
                EnemyState.Idle = false;
                StartCoroutine("WaitForDigUp");
            }
        }

        // Fire spawns one projectile per Throw because coFire stays set until WaitForThrow moves
        // the state on to DigDown.
        if (EnemyState.Throw && !EnemyState.Die1)
        {
            Hold.SetActive(false);
            if (!stompable.hit)
            {
                
                if (!CheckScalePlayer())
                {
                    Debug.Log("Idle");
                    EnemyState.Idle = true;
                    EnemyState.Throw = false;
                }
                else
                {
                    if (!coFire)
                    {
                        coFire = true;
                        Invoke("Fire", 0f);
                        StartCoroutine("WaitForThrow");
                    }
                }
            }
        }
        // Clearing co here lets the next dig-up start once the enemy is back in Walk or Idle.
        if (EnemyState.DigDown && !stompable.hit)
        {
            EnemyState.Walk = false;
            co = false;
            if (!coDigDown)
            {
                coDigDown = true;
                StartCoroutine("WaitForDigDown");
            }
        }
        // Frozen clears every movement flag each frame; the one-time part zeroes speed and
        // vertical force, spawns the ice block and starts the 6 s thaw.
        if (EnemyState.Frozen)
        {
            stompable.setTeen(false);
            EnemyState.DigDown = false;
            EnemyState.Walk = false;
            EnemyState.Idle = false;
            EnemyState.Throw = false;
            TurnOffGravity();
            gameObject.layer = 10;
            if (!checkIce)
            {
                aiSimpleWalk.SetSpeedRun(0);
                _controller.SetVerticalForce(0);
                Invoke("Ice", 0f);
                checkIce = true;
                StartCoroutine("WaitForFrozen");
            }
        }

        // Walking lasts only while the player stays past 2 units on the side that matches its
        // scale sign; otherwise the enemy goes back to Idle.
        if (EnemyState.Walk)
        {
            gameObject.layer = 12;
            TurnOnGravity();
            Hold.SetActive(false);
            EnemyState.DigDown = false;
            aiSimpleWalk.SetSpeedRun(SpeedWalk);
            if (player.localScale.x < 0)
            {
                if (!CheckPlayerLeft())
                {
                    EnemyState.Walk = false;
                    EnemyState.Idle = true;
                }
            }
            if (player.localScale.x > 0)
            {
                if (!CheckPlayerRight())
                {
                    EnemyState.Walk = false;
                    EnemyState.Idle = true;
                }
            }
        }
    }

    /// <summary>
    /// If a stomp is already registered the wait is skipped and only the guard is cleared, leaving
    /// DigDown set.
    /// </summary>
    IEnumerator WaitForDigDown()
    {
        if (!stompable.hit)
        {
            yield return new WaitForSeconds(0.4f);
            EnemyState.DigDown = false;
            EnemyState.Idle = true;
        }
        coDigDown = false;
    }
    /// <summary>
    /// Ends the Throw step 0.6 s after the shot and moves on to DigDown.
    /// </summary>
    IEnumerator WaitForThrow()
    {
        yield return new WaitForSeconds(0.6f);
        EnemyState.Throw = false;
        EnemyState.DigDown = true;
        coFire = false;
    }
    /// <summary>
    /// Moves from the 0.39 s dig-up to Throw.
    /// </summary>
    IEnumerator WaitForDigUp()
    {
        yield return new WaitForSeconds(0.39f);
        EnemyState.DigUp = false;
        EnemyState.Throw = true;
    }

    /// <summary>
    /// True when the player is more than 2 units to the right and its localScale.x is positive; dx
    /// = 2.5 with scale 1 gives true, while dx = 2.5 with scale -1, or dx = 1.5, gives false.
    /// </summary>
    private bool CheckPlayerRight()
    {
        if (player.transform.position.x - transform.position.x > 2f)
        {
            if (player.localScale.x > 0f)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Mirror of CheckPlayerRight: the player is more than 2 units to the left and its localScale.x
    /// is negative.
    /// </summary>
    private bool CheckPlayerLeft()
    {
        if (player.transform.position.x - transform.position.x < -2f)
        {
            if (player.localScale.x < 0f)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// True for a horizontal distance strictly between 3 and rangerThrow; with rangerThrow at 3 or
    /// less it is never true.
    /// </summary>
    private bool CheckRangerPlayer()
    {
        if (Mathf.Abs(player.transform.position.x - transform.position.x) < rangerThrow)
        {
            if (Mathf.Abs(player.transform.position.x - transform.position.x) > 3f)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Thaws 6 s after the freeze setup: the enemy goes back to layer 12 and Idle, gravity returns,
    /// setTeen(true) is restored and the ice block is removed.
    /// </summary>
    IEnumerator WaitForFrozen()
    {
        yield return new WaitForSeconds(6f);
        gameObject.layer = 12;
        EnemyState.Frozen = false;
        EnemyState.Idle = true;
        TurnOnGravity();
        stompable.setTeen(true);
        checkIce = false;
        Destroy(cloneIce);
    }

    /// <summary>
    /// Parents the spawned CubeIce to this enemy and then places it 0.75 above the pivot, so it
    /// moves with the body until it is destroyed.
    /// </summary>
    public void Ice()
    {
        Vector3 vector = transform.position;
        cloneIce = Instantiate(CubeIce, vector, Quaternion.identity) as GameObject;


        Vector3 vector2 = new Vector3(transform.position.x, transform.position.y + 0.75f, transform.position.z);
        cloneIce.transform.SetParent(transform);
        cloneIce.transform.position = vector2;
    }

    /// <summary>
    /// Spawns FireE15 0.5 above the pivot and passes this enemy's localScale.x to its FireE15
    /// component as the direction.
    /// </summary>
    public void Fire()
    {
        Vector2 pos = new Vector2(transform.position.x, transform.position.y + 0.5f);
        GameObject fire = Instantiate(FireE15, pos, Quaternion.identity) as GameObject;
        fire.GetComponent<FireE15>().SetDirection(transform.localScale.x);
    }
    /// <summary>
    /// Reacts to trigger contacts; most branches require this object to still be tagged Enemy, and
    /// the death methods retag it Untagged, so they stop applying after death. Lava and Boss
    /// contacts are checked without the tag.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collider2D)
    {
        // For each enemy component below, a lethal state in the other enemy sets Die1 and spawns
        // the hit effect; otherwise a side hit reported by stompable flips this enemy.
        if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
        {
            gameObj = collider2D.gameObject;

            if (gameObj.GetComponent<Enemy1>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    // && binds tighter than ||, so Frozen counts only together with FrozenHold: a
                    // frozen enemy that is not being thrown does not kill.
                    if (gameObj.GetComponent<Enemy1>().EnemyState.RunFast || gameObj.GetComponent<Enemy1>().EnemyState.RunReady || gameObj.GetComponent<Enemy1>().EnemyState.Spin || gameObj.GetComponent<Enemy1>().EnemyState.Frozen && gameObj.GetComponent<Enemy1>().FrozenHold)
                    {
                        EnemyState.Die1 = true;
                        HitDie();
                        // When both side flags are set, the hitRight assignment runs last and
                        // direction ends at -1.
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
                        aiSimpleWalk.Flip();
                    }
                }
            }


            

            if (gameObj.GetComponent<EnemyE03IdleBullet>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunFast || gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunReady || gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Spin || gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE03IdleBullet>().FrozenHold)
                    {
                        EnemyState.Die1 = true;
                        HitDie();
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
                        aiSimpleWalk.Flip();
                    }
                }
            }



            if (gameObj.GetComponent<EnemyE00>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    // EnemyE00 kills by RunFast, RunReady or a thrown frozen body; Spin is not
                    // tested for it.
                    if (gameObj.GetComponent<EnemyE00>().EnemyState.RunFast || gameObj.GetComponent<EnemyE00>().EnemyState.RunReady || gameObj.GetComponent<EnemyE00>().EnemyState.Frozen && gameObj.GetComponent<EnemyE00>().FrozenHold)
                    {
                        EnemyState.Die1 = true;
                        HitDie();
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
                        aiSimpleWalk.Flip();
                    }
                }
            }
            if (gameObj.GetComponent<EnemyE01>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    // These types kill only by Spin or as a thrown frozen body.
                    if (gameObj.GetComponent<EnemyE01>().EnemyState.Spin || gameObj.GetComponent<EnemyE01>().EnemyState.Frozen && gameObj.GetComponent<EnemyE01>().FrozenHold)
                    {
                        EnemyState.Die1 = true;
                        HitDie();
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
                        aiSimpleWalk.Flip();
                    }
                }
            }
            if (gameObj.GetComponent<EnemyE01IdleBullet>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Spin || gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE01IdleBullet>().FrozenHold)
                    {
                        EnemyState.Die1 = true;
                        HitDie();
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
                        aiSimpleWalk.Flip();
                    }
                }
            }
            if (gameObj.GetComponent<EnemyE16>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObj.GetComponent<EnemyE16>().EnemyState.Spin || gameObj.GetComponent<EnemyE16>().EnemyState.Frozen && gameObj.GetComponent<EnemyE16>().FrozenHold)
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
                    else if (stompable.hitLeft || stompable.hitRight)
                    {
                        aiSimpleWalk.Flip();
                    }
                }
            }
            if (gameObj.GetComponent<EnemyE16IdleBullet>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Spin || gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE16IdleBullet>().FrozenHold)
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
                    else if (stompable.hitLeft || stompable.hitRight)
                    {
                        aiSimpleWalk.Flip();
                    }
                }
            }
            if (gameObj.GetComponent<EnemyE02>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    // From this type on, the other enemy kills only as a thrown frozen body.
                    if (gameObj.GetComponent<EnemyE02>().EnemyState.Frozen && gameObj.GetComponent<EnemyE02>().FrozenHold)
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
                    else if (stompable.hitLeft || stompable.hitRight)
                    {
                        aiSimpleWalk.Flip();
                    }
                }
            }
            if (gameObj.GetComponent<EnemyE02IdleBullet>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObj.GetComponent<EnemyE02IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE02IdleBullet>().FrozenHold)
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
                    else if (stompable.hitLeft || stompable.hitRight)
                    {
                        aiSimpleWalk.Flip();
                    }
                }
            }
            if (gameObj.GetComponent<EnemyE04>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObj.GetComponent<EnemyE04>().EnemyState.Frozen && gameObj.GetComponent<EnemyE04>().FrozenHold)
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
                    else if (stompable.hitLeft || stompable.hitRight)
                    {
                        aiSimpleWalk.Flip();
                    }
                }
            }
            if (gameObj.GetComponent<EnemyE07>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObj.GetComponent<EnemyE07>().EnemyState.Frozen && gameObj.GetComponent<EnemyE07>().FrozenHold)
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
                    else if (stompable.hitLeft || stompable.hitRight)
                    {
                        aiSimpleWalk.Flip();
                    }
                }
            }
            if (gameObj.GetComponent<EnemyE07B>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObj.GetComponent<EnemyE07B>().EnemyState.Frozen && gameObj.GetComponent<EnemyE07B>().FrozenHold)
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
                    else if (stompable.hitLeft || stompable.hitRight)
                    {
                        aiSimpleWalk.Flip();
                    }
                }
            }
            if (gameObj.GetComponent<EnemyE10>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObj.GetComponent<EnemyE10>().EnemyState.Frozen && gameObj.GetComponent<EnemyE10>().FrozenHold)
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
                    else if (stompable.hitLeft || stompable.hitRight)
                    {
                        aiSimpleWalk.Flip();
                    }
                }
            }
            if (gameObj.GetComponent<EnemyE11>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObj.GetComponent<EnemyE11>().EnemyState.Frozen && gameObj.GetComponent<EnemyE11>().FrozenHold)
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
                    else if (stompable.hitLeft || stompable.hitRight)
                    {
                        aiSimpleWalk.Flip();
                    }
                }
            }
            if (gameObj.GetComponent<EnemyE12>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObj.GetComponent<EnemyE12>().EnemyState.Frozen && gameObj.GetComponent<EnemyE12>().FrozenHold)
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
                    else if (stompable.hitLeft || stompable.hitRight)
                    {
                        aiSimpleWalk.Flip();
                    }
                }
            }
            if (gameObj.GetComponent<EnemyE13>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObj.GetComponent<EnemyE13>().EnemyState.Frozen && gameObj.GetComponent<EnemyE13>().FrozenHold)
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
                    else if (stompable.hitLeft || stompable.hitRight)
                    {
                        aiSimpleWalk.Flip();
                    }
                }
            }
            if (gameObj.GetComponent<EnemyE14>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObj.GetComponent<EnemyE14>().EnemyState.Frozen && gameObj.GetComponent<EnemyE14>().FrozenHold)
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
                    else if (stompable.hitLeft || stompable.hitRight)
                    {
                        aiSimpleWalk.Flip();
                    }
                }
            }
            // Includes this same type, so a thrown frozen EnemyE15 kills another EnemyE15 it
            // touches.
            if (gameObj.GetComponent<EnemyE15>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObj.GetComponent<EnemyE15>().EnemyState.Frozen && gameObj.GetComponent<EnemyE15>().FrozenHold)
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
                    else if (stompable.hitLeft || stompable.hitRight)
                    {
                        aiSimpleWalk.Flip();
                    }
                }
            }
        }

        //projectile
        if (collider2D.tag == "ProjectileMain" && gameObject.tag == "Enemy")
        {
            // Fire kills and Ice freezes only when this enemy is not Idle, so an idle enemy
            // ignores both; Ice also skips an enemy that is already frozen.
            if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire" && !EnemyState.Idle)
            {
                EnemyState.Die1 = true;
                HitDie();

            }
            if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice" && !EnemyState.Idle && !EnemyState.Frozen)
            {
                EnemyState.Frozen = true;
            }
        }
        // Kill, KillAll and BrickUp contacts all set Die1 and spawn the hit effect.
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
        // Boom sets Die1 without the hit effect that the other kill paths spawn.
        if (collider2D.tag == "Boom")
        {
            if (gameObject.tag == "Enemy")
            {
                EnemyState.Die1 = true;
            }
        }
        // Disable removes the object at once, without points or death effects.
        if (collider2D.tag == "Disable")
        {
            if (gameObject.tag == "Enemy")
            {
                Destroy(gameObject);
            }
        }
        // Lava sets DieBurn even when the tag is already Untagged.
        if(collider2D.tag == "Lava")
        {
            EnemyState.DieBurn = true;
        }
        // A Boss contact destroys this object 0.2 s later, whatever its state.
        if(collider2D.tag == "Boss")
        {
            Destroy(gameObject,0.2f);
        }
    }
    /// <summary>
    /// Runs every frame while Die1 holds: points, floating text and sound happen once through their
    /// flags, while the retagging, flag clearing and controller changes repeat.
    /// </summary>
    private void Die()
    {
        if (EnemyState.Die1)
        {
            gameObject.layer = 0;
            if (!checkDie1)
            {
                checkDie1 = true;
                // The value is set on textPoint before textPoint is instantiated 0.8 above the
                // enemy.
                GameManager.Instance.AddPoints(PointsToAdd);
                textPoint.GetComponent<MoveText>().SetText(PointsToAdd);
                Vector3 vector2 = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
                GameObject text = Instantiate(textPoint, vector2, Quaternion.identity) as GameObject;
            }
            // Untagged makes OnTriggerEnter2D skip its Enemy-tag branches from now on.
            gameObject.tag = "Untagged";
            EnemyState.Throw = false;
            EnemyState.DigUp = false;
            EnemyState.DigDown = false;
            stompable.setTeen(false);
            aiSimpleWalk.AvoidFalling = false;
            EnemyState.Idle = false;
            _controller.CollisionsOff();
            // The target is recomputed every frame; at (4, 2) with direction -1 and EndValueDie
            // (1.5, -6) it is (2.5, -4, 0).
            Vector3 vector = new Vector3(transform.position.x + direction * EndValueDie.x, transform.position.y + EndValueDie.y, 0);
            // A new jump is created only when none is playing, so the 2 s tween is not restarted
            // every frame.
            if (!(myAnim0 != null && myAnim0.IsPlaying()))
            {
                myAnim0 = transform.DOJump(vector, HightDie, 1, 2f);
            }
            if (EnemyStomp != null)
            {
                if (!checksound)
                {
                    checksound = true;
                    SoundsManager.Instance.PlaySound(EnemyStomp, transform.position);
                }
            }
            
            // Started on every frame that Die1 holds; the first one ends 2 s after the death began
            // and deactivates the object.
            StartCoroutine("WaitForDie");
        }
    }
    IEnumerator WaitForDie()
    {
        yield return new WaitForSeconds(2f);
		gameObject.SetActive(false);
    }

    /// <summary>
    /// Casts two rays to each side, from 0.15 and 0.55 above the pivot; a hit on the left gives
    /// direction 1 and a hit on the right gives -1. The right test runs second, so it wins when
    /// both sides hit, and with no hit direction keeps its last value.
    /// </summary>
    private void RaycastCheckDirection()
    {
        Vector2 Raycaststart1 = new Vector2(transform.position.x, transform.position.y + 0.15f);
        Vector2 Raycaststart2 = new Vector2(transform.position.x, transform.position.y + 0.55f);
        rayCheckRight1 = CorgiRayCast(Raycaststart1, Vector2.right, RayLength, LayerMask, true, Color.yellow);
        rayCheckLeft1 = CorgiRayCast(Raycaststart1, Vector2.left, RayLength, LayerMask, true, Color.yellow);
        rayCheckRight2 = CorgiRayCast(Raycaststart2, Vector2.right, RayLength, LayerMask, true, Color.yellow);
        rayCheckLeft2 = CorgiRayCast(Raycaststart2, Vector2.left, RayLength, LayerMask, true, Color.yellow);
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
    /// Draws the ray in the Scene view, then returns the Physics2D.Raycast result; a RaycastHit2D
    /// converts to true only when a collider in mask was hit.
    /// </summary>
    public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
    {
        Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
        return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
    }

    /// <summary>
    /// Spawns Hiteffect 0.2 above the pivot and schedules it for destruction after 0.5 s.
    /// </summary>
    private void HitDie()
    {
        Vector2 pos = new Vector2(transform.position.x, transform.position.y + 0.2f);
        GameObject Explostion;
        Explostion = Instantiate(Hiteffect, pos, Quaternion.identity) as GameObject;
        if (Explostion != null)
        {
            Destroy(Explostion, 0.5f);
        }
    }

    /// <summary>
    /// Returns false only when CheckPlayerRight and CheckPlayerLeft are both true; any other
    /// combination returns true.
    /// </summary>
    private bool CheckScalePlayer()
    {
        if (!CheckPlayerRight())
        {
            return true;
        }
        if (!CheckPlayerLeft())
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Zeroes both the Rigidbody2D gravity and the controller's Gravity, and makes the body
    /// kinematic.
    /// </summary>
    private void TurnOffGravity()
    {
        GetComponent<Rigidbody2D>().gravityScale = 0f;
        _controller.Gravity = 0f;
        GetComponent<Rigidbody2D>().isKinematic = true;
    }
    /// <summary>
    /// Sets gravityScale back to 1 and the controller's Gravity to -15, but leaves isKinematic
    /// unchanged; in this class only the launch in FixedUpdate sets it back to false.
    /// </summary>
    private void TurnOnGravity()
    {
        GetComponent<Rigidbody2D>().gravityScale = 1f;
        _controller.Gravity = -15f;
    }

    /// <summary>
    /// Carries out a one-shot launch when hold1 is set, then watches for landing while
    /// checkHoldDown holds.
    /// </summary>
    private void FixedUpdate()
    {
        // Computed every physics step from the player's facing; a player scale of -1 gives (-100,
        // 300).
        Vector2 Force = new Vector2(100f*player.transform.localScale.x,300f);
        if(hold1)
        {
            gameObject.transform.SetParent(null);
            FrozenHold = true;
            // A player scale of -1 and ThrowForce (6, 9) give ThrowForceX -6, a death-jump
            // direction of -1 and a vertical controller force of 9.
            ThrowForceX = player.transform.localScale.x * ThrowForce.x;
            direction = player.transform.localScale.x;
            TurnOnGravity();
            GetComponent<Rigidbody2D>().isKinematic = false;
            GetComponent<Rigidbody2D>().AddForce(Force);
            checkaddtest = true;
            _controller.SetVerticalForce(ThrowForce.y);
            // Clearing hold1 limits this to one launch per SetHold(true).
            hold1= false;
            checkHoldDown = true;
            // nem keeps Update from enabling ground and turning gravity off after the launch.
            nem = true;
        }
        // The first grounded step after a launch ends the throw: FrozenHold clears, and Die1
        // starts the death jump in the next Update.
        if(checkHoldDown && _controller.State.IsGrounded)
        {
            FrozenHold = false;
            EnemyState.Die1 = true;
            EnemyState.Frozen = false;
            EnemyState.Idle = false;
        }
        
    }

    /// <summary>
    /// Called from outside with true to request a launch on the next FixedUpdate; false withdraws a
    /// request that has not been consumed yet.
    /// </summary>
    public void SetHold(bool bom)
    {
        hold1 = bom;
    }

    /// <summary>
    /// Stomp death, run every frame while Die2 holds.
    /// </summary>
    private void Die2()
    {
        if (EnemyState.Die2)
        {
            gameObject.layer = 0;
            if (!checkDie2)
            {
                checkDie2 = true;
                // The award is twice the GameManager's chain value, and the chain then doubles:
                // with PointDemEnemy at 100 this awards 200 and leaves 200, so the next stomp
                // awards 400.
                GameManager.Instance.AddPoints(GameManager.Instance.PointDemEnemy * 2);
                textPoint.GetComponent<MoveText>().SetText(GameManager.Instance.PointDemEnemy * 2);
                Vector3 vector2 = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
                GameObject text = Instantiate(textPoint, vector2, Quaternion.identity) as GameObject;
                GameManager.Instance.demEnemy++;
                GameManager.Instance.PointDemEnemy *= 2;
            }
            gameObject.tag = "Untagged";
            // Squashes the body to 30% of its height and forces x scale to 1.
            gameObject.transform.localScale = new Vector3(1f, 0.3f, 1f);
            aiSimpleWalk.SetSpeedRun(0);
            stompable.setTeen(false);
            // Started on every frame; the first one destroys the object 0.5 s after the stomp.
            StartCoroutine("WaitForDie2");
            _controller.State.IsCollidingAbove = false;
            _controller.State.IsCollidingRight = false;
            _controller.State.IsCollidingLeft = false;
        }
    }
    IEnumerator WaitForDie2()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }

    /// <summary>
    /// Lava death: each frame it retags the object and moves it to layer 0, and once it spawns
    /// FireBurn as a child and destroys the object 0.5 s later. No points are awarded on this path.
    /// </summary>
    private void DieBurn()
    {
        if (EnemyState.DieBurn)
        {
            gameObject.tag = "Untagged";
            gameObject.layer = 0;
            if (!checkBurn)
            {
                checkBurn = true;
                Vector3 vector2 = new Vector3(transform.position.x , transform.position.y, transform.position.z);
                GameObject fire = Instantiate(FireBurn, vector2, Quaternion.identity) as GameObject;
                fire.transform.SetParent(transform);
                Destroy(gameObject, 0.5f);
            }
        }
    }
}
