/*
 * Drives one enemy through a timed attack cycle, freezing, being carried and thrown, and several
 * deaths, with an EnemyE07State object as the shared set of flags. Each Update applies thrown
 * drift and fall-out removal, then runs the ray checks, collider sizing, state transitions in
 * Check and the three death handlers. It then copies the flags into public fields and sets
 * gravity, layer and stompability from the Frozen flag. Check moves the cycle Idle → ThrowReady →
 * Throw → ThrowCancel → Idle with coroutines, each guarded by a bool latch so one timer runs per
 * stage. OnTriggerEnter2D and FixedUpdate set death or freeze flags from collisions and from
 * SetHold, and Die and Die2 each award points once before destroying the object after a delay.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class EnemyE07B : MonoBehaviour
{
    public AISimpleWalk aiSimpleWalk;
    public ControllerEnemy _controller;
    private Transform player;
    public Stompable2 stompable;
    public GameObject FireE07;

    [HeaderAttribute("TimeWalk")]
    public float TimeThrow;

    /// <summary>
    /// Inspector mirrors of EnemyState, rewritten from the state object every Update; writing to
    /// these fields does not change behaviour.
    /// </summary>
    public bool idle;
    public bool frozen;
    public bool throwE07;
    public bool throwCancel;
    public bool throwReady;
    public float rangerThrow;
    /// <summary>
    /// Latch so the ice cube is spawned and the 6 s unfreeze timer started once per freeze;
    /// WaitForFrozen clears it.
    /// </summary>
    private bool checkIce;
    private GameObject cloneIce;
    public GameObject CubeIce;
    /// <summary>
    /// Sign (+1 or -1) of the horizontal offset of the Die jump; set by side rays, by stomp hit
    /// sides in OnTriggerEnter2D and by the player's facing when thrown.
    /// </summary>
    private float direction;
    public GameObject ground;
    /// <summary>
    /// Set once the frozen enemy has had a parent; from then on Update no longer re-enables the
    /// ground object or turns gravity off.
    /// </summary>
    private bool checkParent;
    /// <summary>
    /// Set when thrown sideways; Update then pushes ThrowForceX into the controller every frame
    /// while not grounded.
    /// </summary>
    private bool checkaddtest;
    /// <summary>
    /// Latch so Fire runs once per Throw stage; cleared by WaitForThrow.
    /// </summary>
    private bool coFire;
    /// <summary>
    /// Latch so one WaitOfUp timer runs per Idle stage.
    /// </summary>
    private bool checkIdle;
    public AudioClip EnemyStomp;
    private bool checkThrowReady;
    private bool checkThrowCancel;
    /// <summary>
    /// Jump height passed to DOJump in Die.
    /// </summary>
    public float HightDie;

    /// <summary>
    /// Die jump end offset: x is multiplied by direction, y is added as is, z is forced to 0.
    /// </summary>
    public Vector3 EndValueDie;
    /// <summary>
    /// Die jump tween; a new jump starts only when this is null or not playing, so the per-frame
    /// Die call doesn't restart it.
    /// </summary>
    private Sequence myAnim0;
    private bool checkDie1;
    private bool checkDie2;
    public GameObject textPoint;
    /// <summary>
    /// Points for a Die1 death; Die2 uses the GameManager's PointDemEnemy instead.
    /// </summary>
    public int PointsToAdd = 50;
    private RaycastHit2D rayCheckRight1;
    private RaycastHit2D rayCheckLeft1;

    private RaycastHit2D rayCheckRight2;
    private RaycastHit2D rayCheckLeft2;

    /// <summary>
    /// Length of each of the four side rays in RaycastCheckDirection.
    /// </summary>
    public float RayLength;
    public LayerMask LayerMask = 0;

    public GameObject Hiteffect;
    private GameObject gameObj;
    private bool checkBoom;
    /// <summary>
    /// x is scaled by the player's facing for the sideways push, y is the upward force of a normal
    /// throw.
    /// </summary>
    public Vector2 ThrowForce;
    /// <summary>
    /// Sideways push computed at throw time, player localScale.x × ThrowForce.x; e.g. facing -1
    /// with ThrowForce.x 4 gives -4.
    /// </summary>
    private float ThrowForceX;
    /// <summary>
    /// Set through SetHold; FixedUpdate consumes it once and clears it.
    /// </summary>
    public bool hold;
    /// <summary>
    /// Stays true after a throw, so every physics step that finds the controller grounded sets
    /// Die1.
    /// </summary>
    private bool checkHoldDown;

    /// <summary>
    /// True while thrown; other enemies read it together with Frozen to decide whether this body
    /// kills them.
    /// </summary>
    public bool FrozenHold;

    /// <summary>
    /// Vertical force used instead of ThrowForce.y when SetHoldUp(true) was called before the
    /// throw.
    /// </summary>
    public float ThrowForceUp;

    /// <summary>
    /// Chooses the upward throw in FixedUpdate; an upward throw does not set checkaddtest, so it
    /// gets no sideways push.
    /// </summary>
    private bool HoldUp;
    private bool checkBurn;
    public GameObject FireBurn;

    /// <summary>
    /// Other scripts can read the state flags but only this class and subclasses replace the
    /// object.
    /// </summary>
    public EnemyE07State EnemyState { get; protected set; }


    private void Start()
    {
        // set our tag and our layer
        gameObject.layer = 12;
        // The tag is tested by OnTriggerEnter2D on both sides of a collision; the death handlers
        // set it to "Untagged" so a dying body stops interacting.
        gameObject.tag = "Enemy";

        // Finds the player GameObject based on it's Tag
        var playerobj = GameObject.FindGameObjectWithTag("Player");

        // if for whatever reason we can't find it, leave.
        if (playerobj == null)
        {
            // Returning here also skips creating EnemyState, which every Update and trigger method
            // reads.
            Debug.LogError("Couldn't find an object with tag 'Player'");
            return;
        }

        // Store the transform of the player object to follow it's position.
        player = playerobj.transform;

        // init all states
        EnemyState = new EnemyE07State();
        // Idle is set after Initialize, so the first Check starts the 7 s WaitOfUp timer.
        EnemyState.Initialize();

        // assign default state to Idle
        EnemyState.Idle = true;
    }

    /// <summary>
    /// Re-arm flag for the stomp branch of Check; cleared on a stomp and set back 0.5 s later by
    /// WaitForHeath.
    /// </summary>
    private bool check = true;

    private void Update()
    {
        // Runs only after a sideways throw; the push is added every airborne frame, so longer
        // flights drift further.
        if (checkaddtest && !_controller.State.IsGrounded)
        {
            _controller.AddHorizontalForce(ThrowForceX);
        }

        // destroy the enemy once it has fallen out of the level
        if (transform.position.y < -10)
        {
            // Any enemy that falls below y = -10 is removed, whatever its state.
            Destroy(gameObject);
        }

        // Order matters: direction is refreshed before the death handlers read it, and Check runs
        // before the stomp line at the end, so the stomp sound branch sees Die2 still false on the
        // frame of the hit.
        RaycastCheckDirection();
        CheckBox();
        Check();
        Die();
        Die2();
        DieBurn();
        // The flags are copied after Check and the death handlers, so they show this frame's final
        // state.
        idle = EnemyState.Idle;
        frozen = EnemyState.Frozen;
        throwE07 = EnemyState.Throw;
        throwCancel = EnemyState.ThrowCancel;
        throwReady = EnemyState.ThrowReady;

        if (EnemyState.Frozen)
        {
            // While frozen the body sits on layer 10 and cannot be stomped.
            gameObject.layer = 10;
            stompable.setTeen(false);
            // Until the body is first parented, a frozen enemy turns on its ground object and goes
            // kinematic with zero gravity so it hangs in place.
            if (!checkParent)
            {
                ground.SetActive(true);
                TurnOffGravity();
                ground.SetActive(true);
            }
            // A parent means something holds the frozen body, so the ground object is turned off
            // and edge avoidance and player-range checks in AISimpleWalk are disabled.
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
            // TurnOnGravity restores gravity scale and controller gravity but not isKinematic,
            // which TurnOffGravity set.
            TurnOnGravity();
            // Idle and the death states set their own layer and stompability, so the walking layer
            // 12 and stompable state are restored only outside them.
            if (!EnemyState.Idle && !EnemyState.Die1 && !EnemyState.Die2 && !EnemyState.DieBurn)
            {
                gameObject.layer = 12;
                stompable.setTeen(true);
            }
            TurnOnGravity();
            ground.SetActive(false);
        }
        // A stomp sets Die2 even when Check returned early or check is still false; Die2 itself
        // runs next frame.
        if (stompable.hit) { EnemyState.Die2 = true; }

        // Removes the ice cube when Frozen ends by a path other than WaitForFrozen, for example
        // landing after a throw.
        if (!EnemyState.Frozen && cloneIce != null)
        {
            Destroy(cloneIce);
        }
    }

    /// <summary>
    /// Re-arms the stomp branch of Check 0.5 s after a stomp.
    /// </summary>
    private IEnumerator WaitForHeath()
    {
        yield return new WaitForSeconds(0.5f);
        check = true;
    }

    /// <summary>
    /// Per-frame state logic: stomp handling, turning to face the player, and starting the timers
    /// of the idle, frozen and attack stages; each stage's timer sets the next stage's flag.
    /// </summary>
    private void Check()
    {
        // Once any death flag is set, no turning, freezing or throwing happens.
        if (EnemyState.Die1 || EnemyState.Die2 || EnemyState.DieBurn)
        {
            return;
        }

        // stomping enemies
        if (stompable.hit && check)
        {
            // Clearing check before starting the coroutine keeps later frames of the same stomp
            // from replaying the sound.
            check = false;
            StartCoroutine("WaitForHeath");

            EnemyState.Die2 = true;
            // Play a sound
            if (EnemyStomp != null)
            {
                PersistentSingleton<SoundsManager>.Instance.PlaySound(EnemyStomp, transform.position);
            }
        }

        // Flip runs when the player is to the right and localScale.x is positive, or to the left
        // and it is negative; equal x leaves the facing alone.
        if (transform.position.x < player.position.x)
        {
            if (transform.localScale.x > 0)
            {
                aiSimpleWalk.Flip();
            }
        }
        else if (transform.position.x > player.position.x)
        {
            if (transform.localScale.x < 0)
            {
                aiSimpleWalk.Flip();
            }
        }

        // Idle clears all attack flags every frame and uses layer 10 with stomping off, so the
        // trigger checks that need !Idle ignore the enemy here.
        if (EnemyState.Idle)
        {
            gameObject.layer = 10;
            stompable.setTeen(false);
            EnemyState.ThrowCancel = false;
            EnemyState.ThrowReady = false;
            EnemyState.Throw = false;
            // One 7 s timer per Idle stage; WaitOfUp clears the latch when it moves to ThrowReady.
            if (!checkIdle)
            {
                checkIdle = true;
                StartCoroutine("WaitOfUp");
            }
        }
        if (EnemyState.Frozen)
        {
            // Frozen does not stop a death already under way.
            if (EnemyState.Die1 || EnemyState.Die2)
            {
                return;
            }
            EnemyState.Throw = false;
            EnemyState.Idle = false;

            EnemyState.DigDown = false;
            EnemyState.DigUp = false;
            // First frozen frame: stop walking, zero vertical force, spawn the ice cube and start
            // the 6 s thaw timer.
            if (!checkIce)
            {
                aiSimpleWalk.SetSpeedRun(0f);
                _controller.SetVerticalForce(0);
                Invoke("Ice", 0f);
                checkIce = true;
                StartCoroutine("WaitForFrozen");
            }
        }
        // The !stompable.hit checks keep a stomped enemy from entering the next attack stage.
        if (EnemyState.ThrowReady && !stompable.hit && !checkThrowReady)
        {
            checkThrowReady = true;
            StartCoroutine("WaitForThrowReady");
        }
        if (EnemyState.Throw && !stompable.hit && !coFire)
        {
            coFire = true;
            // Fire spawns the projectile once per Throw stage, and WaitForThrow ends the stage
            // 0.65 s later.
            Invoke("Fire", 0f);
            StartCoroutine("WaitForThrow");
        }
        if (EnemyState.ThrowCancel && !stompable.hit && !checkThrowCancel)
        {
            checkThrowCancel = true;
            StartCoroutine("WaitForThrowCancel");
        }
    }

    /// <summary>
    /// End of the attack cycle: 0.45 s after ThrowCancel starts, the enemy returns to Idle, and the
    /// full cycle is 7 + 0.45 + 0.65 + 0.45 = 8.55 s.
    /// </summary>
    private IEnumerator WaitForThrowCancel()
    {
        yield return new WaitForSeconds(0.45f);
        EnemyState.ThrowCancel = false;
        EnemyState.Idle = true;
        checkThrowCancel = false;
    }

    /// <summary>
    /// Closes the Throw stage after 0.65 s and re-arms coFire for the next cycle.
    /// </summary>
    private IEnumerator WaitForThrow()
    {
        yield return new WaitForSeconds(0.65f);
        EnemyState.Throw = false;
        EnemyState.ThrowCancel = true;
        coFire = false;
    }

    /// <summary>
    /// Wind-up of 0.45 s between ThrowReady and Throw.
    /// </summary>
    private IEnumerator WaitForThrowReady()
    {
        yield return new WaitForSeconds(0.45f);
        EnemyState.ThrowReady = false;
        EnemyState.Throw = true;
        checkThrowReady = false;
    }

    /// <summary>
    /// Idle lasts 7 s before the next attack wind-up.
    /// </summary>
    private IEnumerator WaitOfUp()
    {
        yield return new WaitForSeconds(7f);
        EnemyState.Idle = false;
        EnemyState.ThrowReady = true;
        checkIdle = false;
    }

    /// <summary>
    /// Spawns the projectile 1.55 units above the pivot and passes localScale.x as its direction,
    /// so it follows the facing set in Check; the prefab must carry a FireE10 component.
    /// </summary>
    public void Fire()
    {
        Vector2 positionToInstantiate = new Vector2(transform.position.x, transform.position.y + 1.55f);
        GameObject clone1 = Instantiate(FireE07, positionToInstantiate, Quaternion.identity) as GameObject;
        clone1.GetComponent<FireE10>().SetDirection(transform.localScale.x);
        clone1.GetComponent<FireE10>().SetTimeDestroy(10f);
    }

    /// <summary>
    /// The cube is parented to the enemy so it moves with it while carried, then moved 0.75 units
    /// above the pivot.
    /// </summary>
    public void Ice()
    {
        var Vec = transform.position;
        cloneIce = Instantiate(CubeIce, Vec, Quaternion.identity) as GameObject;
        Vector3 Pos = new Vector3(transform.position.x, transform.position.y + 0.75f, transform.position.z);
        cloneIce.transform.SetParent(transform);
        cloneIce.transform.position = Pos;
    }

    /// <summary>
    /// Thaws after 6 s: restores the "Enemy" tag, goes back to Idle (which restarts the 7 s cycle)
    /// and removes the ice.
    /// </summary>
    private IEnumerator WaitForFrozen()
    {
        yield return new WaitForSeconds(6f);
        gameObject.tag = "Enemy";
        EnemyState.Frozen = false;

        EnemyState.Idle = true;
        Destroy(cloneIce);
        checkIce = false;
    }

    /// <summary>
    /// Knock-out death: runs every frame while Die1 is set, awards PointsToAdd once, turns
    /// collisions off and plays a 2 s jump toward the side given by direction.
    /// </summary>
    private void Die()
    {
        if (EnemyState.Die1)
        {
            gameObject.layer = 0;
            if (!checkDie1)
            {
                checkDie1 = true;
                PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);
                // The score text is set on the textPoint prefab before it is instantiated, so the
                // clone shows PointsToAdd.
                textPoint.GetComponent<MoveText>().SetText(PointsToAdd);
                Vector3 positionToInstantiate = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
                GameObject clone1 = Instantiate(textPoint, positionToInstantiate, Quaternion.identity) as GameObject;
            }

            gameObject.tag = "Untagged";
            stompable.setTeen(false);
            aiSimpleWalk.AvoidFalling = false;
            EnemyState.Throw = false;
            EnemyState.Idle = false;
            _controller.CollisionsOff();
            // Example: position (5, 2), direction -1, EndValueDie (3, -4) gives a jump end of (2,
            // -2, 0).
            var vec = new Vector3(transform.position.x + direction * EndValueDie.x, transform.position.y + EndValueDie.y, 0);
            if (myAnim0 == null || !myAnim0.IsPlaying())
            {
                myAnim0 = transform.DOJump(vec, HightDie, 1, 2f);
            }

            // A new coroutine starts every frame while Die1 holds; the first one destroys the
            // object 2 s after the first such frame.
            StartCoroutine("WaitForDie");
        }
    }

    private IEnumerator WaitForDie()
    {
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }

    /// <summary>
    /// Casts rays left and right at 0.15 and 0.55 units above the pivot; a hit on a side sends the
    /// death jump toward the other side.
    /// </summary>
    private void RaycastCheckDirection()
    {
        // lay tia kiem tra huong chet cua quai

        Vector2 rayOriginRight1 = new Vector2(transform.position.x, transform.position.y + 0.15f);
        Vector2 rayOriginRight2 = new Vector2(transform.position.x, transform.position.y + 0.55f);
        rayCheckRight1 = CorgiRayCast(rayOriginRight1, Vector2.right, RayLength, LayerMask, true, Color.yellow);
        rayCheckLeft1 = CorgiRayCast(rayOriginRight1, Vector2.left, RayLength, LayerMask, true, Color.yellow);
        rayCheckRight2 = CorgiRayCast(rayOriginRight2, Vector2.right, RayLength, LayerMask, true, Color.yellow);
        rayCheckLeft2 = CorgiRayCast(rayOriginRight2, Vector2.left, RayLength, LayerMask, true, Color.yellow);
        if (rayCheckLeft1 || rayCheckLeft2)
        {
            direction = 1;
        }
        // Right is checked after left, so hits on both sides give -1, and no hit keeps the
        // previous direction.
        if (rayCheckRight1 || rayCheckRight2)
        {
            direction = -1 ;
        }
    }

    /// <summary>
    /// Draws the ray whatever the debug argument is and returns the 2D raycast; the result converts
    /// to true in an if only when a collider was hit.
    /// </summary>
    public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
    {
        Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
        return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
    }

    /// <summary>
    /// Spawns the hit effect 0.2 units above the pivot and removes it after 0.5 s.
    /// </summary>
    private void HitDie()
    {
        var positionToInstantiate = new Vector2(transform.position.x, transform.position.y + 0.2f);
        GameObject clone2 = Instantiate(Hiteffect, positionToInstantiate, Quaternion.identity) as GameObject;
        if (clone2 != null)
        {
            Destroy(clone2, 0.5f);
        }
    }

    /// <summary>
    /// Contact handling, active only while this object is tagged "Enemy": other enemies kill it
    /// when in a dangerous state, projectiles kill or freeze it, and the tagged hazards kill or
    /// remove it.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collider2D)
    {
        // Both bodies must still be tagged "Enemy", so dead or frozen-and-retagged bodies are
        // skipped.
        if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
        {
            gameObj = collider2D.gameObject;

            // Each enemy type has its own list of killing states; when the other enemy is in none
            // of them, a side hit only turns this one around.
            if (gameObj.GetComponent<Enemy1>() != null && collider2D.tag == "Enemy" && !EnemyState.Idle)
            {
                // Enemy1 kills when running fast, about to run, spinning, or frozen while thrown.
                if (gameObj.GetComponent<Enemy1>().EnemyState.RunFast ||
                    gameObj.GetComponent<Enemy1>().EnemyState.RunReady ||
                    gameObj.GetComponent<Enemy1>().EnemyState.Spin ||
                    (gameObj.GetComponent<Enemy1>().EnemyState.Frozen && gameObj.GetComponent<Enemy1>().FrozenHold))
                {
                    EnemyState.Die1 = true;
                    HitDie();

                    // hitLeft sends the death jump right, hitRight sends it left, and when both
                    // are set the later hitRight wins.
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
                else if (stompable.hitLeft || stompable.hitRight) aiSimpleWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE03IdleBullet>() != null && collider2D.tag == "Enemy" && !EnemyState.Idle)
            {
                if (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunFast ||
                    gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunReady ||
                    gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Spin ||
                    (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE03IdleBullet>().FrozenHold))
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
                else if (stompable.hitLeft || stompable.hitRight) aiSimpleWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE00>() != null && collider2D.tag == "Enemy" && !EnemyState.Idle)
            {
                // && binds tighter than ||, so the frozen check here still needs both Frozen and
                // FrozenHold.
                if (gameObj.GetComponent<EnemyE00>().EnemyState.RunFast ||
                    gameObj.GetComponent<EnemyE00>().EnemyState.RunReady ||
                    gameObj.GetComponent<EnemyE00>().EnemyState.Frozen && gameObj.GetComponent<EnemyE00>().FrozenHold)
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
                else if (stompable.hitLeft || stompable.hitRight) aiSimpleWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE01>() != null && collider2D.tag == "Enemy" && !EnemyState.Idle)
            {
                // The EnemyE01 and EnemyE16 families kill only while spinning or when frozen and
                // thrown.
                if (gameObj.GetComponent<EnemyE01>().EnemyState.Spin ||
                    gameObj.GetComponent<EnemyE01>().EnemyState.Frozen && gameObj.GetComponent<EnemyE01>().FrozenHold)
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
                else if (stompable.hitLeft || stompable.hitRight) aiSimpleWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE01IdleBullet>() != null && collider2D.tag == "Enemy" && !EnemyState.Idle)
            {
                if (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Spin ||
                    gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE01IdleBullet>().FrozenHold)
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
                else if (stompable.hitLeft || stompable.hitRight) aiSimpleWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE16>() != null && collider2D.tag == "Enemy" && !EnemyState.Idle)
            {
                if (gameObj.GetComponent<EnemyE16>().EnemyState.Spin ||
                    gameObj.GetComponent<EnemyE16>().EnemyState.Frozen && gameObj.GetComponent<EnemyE16>().FrozenHold)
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
                else if (stompable.hitLeft || stompable.hitRight) aiSimpleWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE16IdleBullet>() != null && collider2D.tag == "Enemy" && !EnemyState.Idle)
            {
                if (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Spin ||
                    gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE16IdleBullet>().FrozenHold)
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
                else if (stompable.hitLeft || stompable.hitRight) aiSimpleWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE02>() != null && collider2D.tag == "Enemy" && !EnemyState.Idle)
            {
                // From this type on, only a frozen and thrown enemy kills this one.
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
                else if (stompable.hitLeft || stompable.hitRight) aiSimpleWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE02IdleBullet>() != null && collider2D.tag == "Enemy" && !EnemyState.Idle)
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
                else if (stompable.hitLeft || stompable.hitRight) aiSimpleWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE04>() != null && collider2D.tag == "Enemy" && !EnemyState.Idle)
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
                else if (stompable.hitLeft || stompable.hitRight) aiSimpleWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE07>() != null && collider2D.tag == "Enemy" && !EnemyState.Idle)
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
                else if (stompable.hitLeft || stompable.hitRight) aiSimpleWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE07B>() != null && collider2D.tag == "Enemy" && !EnemyState.Idle)
            {
                // Another EnemyE07B that is frozen and thrown kills this one too.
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
                else if (stompable.hitLeft || stompable.hitRight) aiSimpleWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE10>() != null && collider2D.tag == "Enemy" && !EnemyState.Idle)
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
                else if (stompable.hitLeft || stompable.hitRight) aiSimpleWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE11>() != null && collider2D.tag == "Enemy" && !EnemyState.Idle)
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
                else if (stompable.hitLeft || stompable.hitRight) aiSimpleWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE12>() != null && collider2D.tag == "Enemy" && !EnemyState.Idle)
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
                else if (stompable.hitLeft || stompable.hitRight) aiSimpleWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE13>() != null && collider2D.tag == "Enemy" && !EnemyState.Idle)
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
                else if (stompable.hitLeft || stompable.hitRight) aiSimpleWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE14>() != null && collider2D.tag == "Enemy" && !EnemyState.Idle)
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
                else if (stompable.hitLeft || stompable.hitRight) aiSimpleWalk.Flip();
            }

            if (gameObj.GetComponent<EnemyE15>() != null && collider2D.tag == "Enemy" && !EnemyState.Idle)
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
                else if (stompable.hitLeft || stompable.hitRight) aiSimpleWalk.Flip();
            }
        }

        if (collider2D.tag == "ProjectileMain" && gameObject.tag == "Enemy")
        {
            // Assumes every "ProjectileMain" object has a ProjectileB; the projectile name chooses
            // between a kill and a freeze.
            if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire" && !EnemyState.Idle)
            {
                EnemyState.Die1 = true;
                HitDie();
            }

            // A second ice hit while frozen has no effect, so the 6 s thaw timer is not restarted.
            if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice" && !EnemyState.Frozen && !EnemyState.Idle)
            {
                EnemyState.Frozen = true;
            }
        }
        if (collider2D.tag == "Kill" && gameObject.tag == "Enemy" && !EnemyState.Idle)
        {
            EnemyState.Die1 = true;
            HitDie();
        }
        if (collider2D.tag == "KillAll" || collider2D.tag == "BrickUp")
        {
            if (gameObject.tag == "Enemy" && !EnemyState.Idle)
            {
                EnemyState.Die1 = true;
                HitDie();
            }
        }
        // Crushing by a "Thung" object uses the stomp death Die2, not the knock-out jump.
        if (collider2D.tag == "Thung" && !EnemyState.Idle)
        {
            if (gameObject.tag == "Enemy" && !EnemyState.Idle)
            {
                EnemyState.Die2 = true;
            }
        }
        // The "Boom" tag kills even while Idle and spawns no hit effect.
        if (collider2D.tag == "Boom")
        {
            if (gameObject.tag == "Enemy")
            {
                checkBoom = true;
                EnemyState.Die1 = true;
            }
        }
        if (collider2D.tag == "Disable")
        {
            if (gameObject.tag == "Enemy")
            {
                // Removed at once with no score or effect.
                Destroy(gameObject);
            }
        }
        // Lava burns the enemy in any state and with any tag.
        if (collider2D.tag == "Lava")
        {
            EnemyState.DieBurn = true;
        }
    }

    /// <summary>
    /// Shrinks the box collider while Idle and restores it otherwise; offset.x is kept. Idle spans
    /// y -0.05 to 0.75 from the pivot, other states y -0.02 to 1.38.
    /// </summary>
    public void CheckBox()
    {
        Vector2 size = GetComponent<BoxCollider2D>().size;
        Vector2 offset = GetComponent<BoxCollider2D>().offset;
        if (EnemyState.Idle)
        {
            size.x = 0.8f;
            size.y = 0.8f;
            offset.y = 0.35f;
            GetComponent<BoxCollider2D>().size = size;
            GetComponent<BoxCollider2D>().offset = offset;
        }
        else
        {
            size.x = 0.8f;
            size.y = 1.4f;
            offset.y = 0.68f;
            GetComponent<BoxCollider2D>().size = size;
            GetComponent<BoxCollider2D>().offset = offset;
        }
    }

    /// <summary>
    /// Runs the throw once after SetHold(true): detaches the body, takes direction and sideways
    /// force from the player's facing, and applies the upward force chosen by HoldUp.
    /// </summary>
    private void FixedUpdate()
    {
        if (hold)
        {
            gameObject.transform.SetParent(null);
            // The player's localScale.x sign sets both the death jump side and the sideways push.
            direction = player.transform.localScale.x;
            ThrowForceX = player.transform.localScale.x * ThrowForce.x;
            FrozenHold = true;
            TurnOnGravity();
            if (!HoldUp)
            {
                TurnOnGravity();
                checkaddtest = true;
                _controller.SetVerticalForce(ThrowForce.y);
            }
            else
            {
                _controller.SetVerticalForce(ThrowForceUp);
            }

            // hold is consumed so the throw is applied once; checkHoldDown then watches for
            // landing.
            hold = false;
            checkHoldDown = true;
        }

        // The first grounded physics step after a throw ends the freeze and triggers the Die1
        // knock-out jump.
        if (checkHoldDown && _controller.State.IsGrounded)
        {
            FrozenHold = false;
            EnemyState.Frozen = false;
            EnemyState.Die1 = true;
        }
    }

    /// <summary>
    /// Called by other scripts; FixedUpdate acts on the flag at its next step.
    /// </summary>
    public void SetHold(bool bom)
    {
        hold = bom;
    }

    /// <summary>
    /// Used while frozen and unheld so the body hangs in place; the controller gravity is zeroed
    /// along with the Rigidbody2D.
    /// </summary>
    private void TurnOffGravity()
    {
        GetComponent<Rigidbody2D>().gravityScale = 0;
        _controller.Gravity = 0;
        GetComponent<Rigidbody2D>().isKinematic = true;
    }

    /// <summary>
    /// Controller gravity is set to -15 each call, so any other value assigned elsewhere is
    /// overwritten whenever the enemy is not frozen.
    /// </summary>
    private void TurnOnGravity()
    {
        GetComponent<Rigidbody2D>().gravityScale = 1;
        _controller.Gravity = -15f;
    }

    /// <summary>
    /// Stomp death: awards PointDemEnemy × 2 once, then doubles PointDemEnemy, so with
    /// PointDemEnemy 100 this stomp gives 200 and the next gives 400.
    /// </summary>
    private void Die2()
    {
        if (EnemyState.Die2)
        {
            gameObject.layer = 10;
            if (!checkDie2)
            {
                checkDie2 = true;
                PersistentSingleton<GameManager>.Instance.AddPoints(PersistentSingleton<GameManager>.Instance.PointDemEnemy * 2);
                textPoint.GetComponent<MoveText>().SetText(PersistentSingleton<GameManager>.Instance.PointDemEnemy * 2);
                Vector3 positionToInstantiate = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
                GameObject clone1 = Instantiate(textPoint, positionToInstantiate, Quaternion.identity) as GameObject;
                PersistentSingleton<GameManager>.Instance.demEnemy++;
                PersistentSingleton<GameManager>.Instance.PointDemEnemy *= 2;
            }
            gameObject.tag = "Untagged";
            // Squashes the body and sets localScale.x to 1, which discards the facing sign.
            transform.localScale = new Vector3(1, 0.3f, 1);
            GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0);
            aiSimpleWalk.SetSpeedRun(0);
            stompable.setTeen(false);
            StartCoroutine("WaitForDie2");
        }
    }

    /// <summary>
    /// A coroutine starts each frame while Die2 holds; the first one destroys the object after 1 s.
    /// </summary>
    private IEnumerator WaitForDie2()
    {
        yield return new WaitForSeconds(1f);

        Destroy(gameObject);
    }

    /// <summary>
    /// Called before the throw to choose ThrowForceUp over ThrowForce.y.
    /// </summary>
    public void SetHoldUp(bool x)
    {
        HoldUp = x;
    }

    /// <summary>
    /// Lava death: untags the body, spawns the burn effect parented to it once, and destroys the
    /// object after 0.5 s with no points.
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
                Vector3 vec = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                GameObject clone = Instantiate(FireBurn, vec, Quaternion.identity) as GameObject;
                clone.transform.SetParent(transform);
                Destroy(gameObject, 0.5f);
            }
        }
    }
}
