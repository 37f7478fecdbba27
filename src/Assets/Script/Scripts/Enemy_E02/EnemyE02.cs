/*
 * Drives one enemy each frame from a set of boolean state flags held in EnemyState, with movement
 * done through aiSimpeWalk and _controller. Update first handles a pending throw, then runs
 * RaycastCheckDirection, Die, Check, Fly, Idle and Frozen in that order, and then applies layer,
 * gravity, hold and burn effects. Check turns Heath into flags: 2 means fly, 1 means walk and 0
 * means die. OnTriggerEnter2D sets Die, Frozen or DieBurn from what touches the enemy. A frozen
 * enemy gets an ice-cube child and thaws after 6 s. A frozen enemy can be thrown after SetHold,
 * and it dies when it lands. Death awards points once, plays a DOTween jump and destroys the
 * object after 2 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class EnemyE02 : MonoBehaviour
{
    public AISimpleWalk aiSimpeWalk;
    public ControllerEnemy _controller;
    public EnemyE02State EnemyState { get; protected set; }
    public LayerMask PlatformMask = 0;
    public int PointsToAdd = 50;
    public LayerMask LayerMask = 0;
    bool check = true;
    GameObject cloneIce;
    /// <summary>
    /// One-shot guard so the ice cube and the 6-second thaw coroutine start once per freeze;
    /// WaitForFrozen clears it.
    /// </summary>
    bool checkIce;
    public GameObject CubeIce;
    public float Speed;
    /// <summary>
    /// Set when an Ice projectile hits a flying enemy, so Frozen zeroes its speeds once more on the
    /// next frame.
    /// </summary>
    bool checkFlyFrozen;
    /// <summary>
    /// Read by Check: 2 means fly, 1 means walk, 0 means die; WaitForFullWakeUp sets it to 1.
    /// </summary>
    public int Heath;
    public Vector2 SpeedJump;
    public int n;
    Transform player;
    /// <summary>
    /// These five public bools copy the EnemyState flags at the end of each Update's state calls,
    /// so they show the current state in the Inspector.
    /// </summary>
    public bool idle;
    public bool fly;
    public bool sleep;
    public bool frozen;
    public bool die;
    /// <summary>
    /// Becomes true once the frozen enemy has a parent, which stops gravity being switched off and
    /// ground being shown again; no code here clears it.
    /// </summary>
    bool checkParent;
    /// <summary>
    /// A child object that is active only while the enemy is frozen, unparented and not held.
    /// </summary>
    public GameObject ground;
    /// <summary>
    /// Facing (localScale.x) recorded while frozen and unparented; its sign picks the horizontal
    /// throw direction in Update.
    /// </summary>
    float directionEThrow;
    bool playClip;
    /// <summary>
    /// Set when a thrown enemy lands, so the ice cube plays its break animation instead of being
    /// removed at once.
    /// </summary>
    bool throwDie;
    /// <summary>
    /// Height of the DOJump played on death.
    /// </summary>
    public float HightDie;
    /// <summary>
    /// Offset of the death jump target; x is multiplied by direction and y is added as it is.
    /// </summary>
    public Vector3 EndValueDie;
    void Start()
    {
        // Layer 12 is the normal active layer; frozen uses 10 and dying or burning uses 0.
        gameObject.layer = 12;
        this.gameObject.tag = "Enemy";
        // A Player-tagged object must exist at Start, because player and EnemyState are only
        // assigned here and the other methods use them without checks.
        var playerObject = GameObject.FindGameObjectWithTag("Player");
        if (playerObject == null)
        {
            Debug.LogError("Couldn't find an object with tag 'Player'");
        }
        else
        {
            player = playerObject.transform;
            EnemyState = new EnemyE02State();
            EnemyState.Initialize();
        }
    }
    void Update()
    {
        // Set by a forward throw. On the first frame the controller is airborne, the run speed is
        // set once, with the sign opposite to directionEThrow: directionEThrow -1 and ThrowForceX
        // 4 gives 4, and directionEThrow 1 gives -4.
        if (checkaddtest)
        {
            if (!_controller.State.IsGrounded)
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
        }
        // An enemy that has fallen below y = -10 is removed.
        if (transform.position.y < -10)
        {
            Destroy(this.gameObject);
        }
        // Order matters here. direction is set before Die uses it for the jump target, and Check
        // updates flags from Heath before Fly and Idle read them. Frozen runs last, so on the
        // frame a freeze starts its zero speeds override the speed Idle just set.
        RaycastCheckDirection();
        Die();
        Check();
        Fly();
        Idle();
        Frozen();

        idle = EnemyState.Idle;
        fly = EnemyState.Fly;
        sleep = EnemyState.Sleep;
        frozen = EnemyState.Frozen;
        die = EnemyState.Die;

        // While frozen the enemy uses layer 10 and may walk off ledges. Unparented and not held,
        // it floats with gravity off and ground on. Once parented, ground is turned off.
        if (EnemyState.Frozen)
        {
            aiSimpeWalk.AvoidFalling = false;
            gameObject.layer = 10;
            if (!checkParent)
            {
                if (!holding)
                {
                    TurnOffGravity();
                    ground.SetActive(true);
                }
            }
            if (gameObject.transform.parent != null)
            {
                ground.SetActive(false);
                checkParent = true;
            }
            else
            {
                // transform.transform is the same transform.
                directionEThrow = transform.transform.localScale.x;
            }
        }
        else
        {
            // Layer 12 comes back only when the enemy is not dying, waking or burning, so layer 0
            // set by Die or DieBurn stays.
            if (!EnemyState.Die)
            {
                if (!EnemyState.WakeUp)
                {
                    if (!EnemyState.DieBurn)
                    {
                        gameObject.layer = 12;
                    }
                }
            }
            // While not frozen, each frame detaches the enemy from any parent, restores gravity
            // and hides ground.
            gameObject.transform.SetParent(null);
            TurnOnGravity();
            ground.SetActive(false);
        }
        // A throw request set through SetHold is used up here in one frame. The enemy is detached
        // and marked holding and FrozenHold, which is the flag OnTriggerEnter2D reads on other
        // enemies. Its throw speed comes from the player's facing.
        if (hold)
        {
            gameObject.transform.SetParent(null);
            holding = true;
            FrozenHold = true;
            // Example: player localScale.x -1 and ThrowForce.x 5 give ThrowForceX -5 and direction
            // -1.
            ThrowForceX = player.transform.localScale.x * ThrowForce.x;
            direction = player.transform.localScale.x;
            TurnOnGravity();
            // HoldUp gives only an upward force, ThrowForceUp. Otherwise the enemy gets
            // ThrowForce.y upward and, through checkaddtest, horizontal speed once it is airborne.
            if (!HoldUp)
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
        // After a throw, the first grounded frame ends the hold and kills the enemy. Frozen is
        // cleared and throwDie is set so the ice cube plays its break animation.
        if (checkHoldDown)
        {
            if (_controller.State.IsGrounded)
            {
                holding = false;
                FrozenHold = false;
                EnemyState.Die = true;
                EnemyState.Frozen = false;
                throwDie = true;
            }
        }
        // Burning clears the tag and layer so the enemy's own trigger reactions, which need the
        // "Enemy" tag, stop except for Lava. The FireBurn effect is spawned once as a child, and
        // the object is destroyed after 0.5 s.
        if (EnemyState.DieBurn)
        {
            gameObject.tag = "Untagged";
            gameObject.layer = 0;
            if (checkBurn == false)
            {
                checkBurn = true;
                var pos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                GameObject clone = Instantiate(FireBurn, pos, Quaternion.identity) as GameObject;
                clone.transform.SetParent(transform);
                Destroy(gameObject, 0.5f);
            }
        }
        // When the enemy is no longer frozen, the ice cube is either shown breaking and removed
        // after 0.7 s (thrown death) or removed at once (thaw or other death).
        if (EnemyState.Frozen == false)
        {
            if (cloneIce != null)
            {
                if (throwDie)
                {
                    // Detached so the cube stays where it is instead of following the enemy's
                    // death jump.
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
        }

        // The enemy may turn around only in its normal walking or flying states.
        if (EnemyState.Die || EnemyState.Frozen || EnemyState.Sleep || EnemyState.WakeUp || EnemyState.DieBurn)
        {
            aiSimpeWalk.SetCheckFlipEnemy(false);
        }
        else
        {
            aiSimpeWalk.SetCheckFlipEnemy(true);
        }
    }
    /// <summary>
    /// Walking state: every frame restores gravity, applies run speed Speed and clears vertical
    /// speed; it does nothing once dying or burning.
    /// </summary>
    void Idle()
    {
        if (EnemyState.Die || EnemyState.DieBurn)
        {
            return;
        }
        if (EnemyState.Idle == true)
        {
            TurnOnGravity();
            GetComponent<Rigidbody2D>().gravityScale = 1;
            _controller.Gravity = -15;
            aiSimpeWalk.SetSpeedRun(Speed);
            aiSimpeWalk.SetVerticalSpeed(0);
        }
    }
    /// <summary>
    /// On the first frame of a freeze this clears Idle and Fly, stops all motion, spawns the ice
    /// cube and starts the 6-second thaw. checkIce keeps these steps from repeating.
    /// </summary>
    void Frozen()
    {
        if (EnemyState.Die || EnemyState.DieBurn)
        {
            return;
        }
        if (EnemyState.Frozen && !EnemyState.Die)
        {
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
            if (checkFlyFrozen)
            {
                checkFlyFrozen = false;
                aiSimpeWalk.SetVerticalSpeed(0);
                aiSimpeWalk.SetSpeedRun(0);
                _controller.SetVerticalForce(0);
            }

        }
    }

    /// <summary>
    /// The cube is instantiated at the enemy, then parented and moved 0.4 up and 0.04 ×
    /// localScale.x sideways. For example, scale.x -1 puts it 0.04 to the left, and it then follows
    /// the enemy.
    /// </summary>
    public void Ice()
    {
        GameObject checkTag = this.gameObject;
        var pos = checkTag.transform.position;
        cloneIce = Instantiate(CubeIce, pos, Quaternion.identity) as GameObject;

        Vector3 posIce;
        posIce = new Vector3(transform.position.x + (transform.localScale.x * 0.04f), transform.position.y + 0.4f, transform.position.z);
        cloneIce.transform.SetParent(gameObject.transform);
        cloneIce.transform.position = posIce;
    }
    /// <summary>
    /// After 6 s the enemy thaws. Frozen is cleared, the tag is reset, Idle is set, the cube is
    /// destroyed and gravity is on again. With Heath 2, Check turns Idle back into Fly on the next
    /// frame.
    /// </summary>
    IEnumerator WaitForFrozen()
    {
        yield return new WaitForSeconds(6f);
        GameObject checkTag = this.gameObject;
        EnemyState.Frozen = false;
        checkTag.tag = "Enemy";
        EnemyState.Idle = true;
        GameObject.DestroyObject(cloneIce);
        TurnOnGravity();
        checkIce = false;
    }
    /// <summary>
    /// Runs every frame while Die is set. Points, floating text and sound happen once, through
    /// checkDie and checkPlay. Collisions are switched off, and the death jump restarts only when
    /// no tween is playing. The first WaitForDie started destroys the object 2 s after death began.
    /// </summary>
    void Die()
    {
        if (EnemyState.Die)
        {
            aiSimpeWalk.AvoidFalling = false;
            gameObject.tag = "Untagged";
            gameObject.layer = 0;
            if (checkDie == false)
            {
                checkDie = true;
                PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);
                // SetText is called on the textPoint prefab reference itself, before the clone is
                // instantiated from it.
                textPoint.GetComponent<MoveText>().SetText(PointsToAdd);
                var pos = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
                GameObject clone = Instantiate(textPoint, pos, Quaternion.identity) as GameObject;
            }
            if (EnemyStomp != null)
            {
                if (checkPlay == false)
                {
                    checkPlay = true;
                    PersistentSingleton<SoundsManager>.Instance.PlaySound(EnemyStomp, transform.position);
                }
            }
            EnemyState.Fly = false;
            EnemyState.Idle = false;
            _controller.CollisionsOff();
            Vector3 EnddPos;
            // Example: x 3, direction -1 and EndValueDie (2, 1) give the target (1, y + 1, 0); z
            // is always 0.
            EnddPos = new Vector3(transform.position.x + direction * EndValueDie.x, transform.position.y + EndValueDie.y, 0);
            if (myAnim0 == null || !myAnim0.IsPlaying())
            {
                myAnim0 = transform.DOJump(EnddPos, HightDie, 1, 2f);
            }
            StartCoroutine("WaitForDie");
        }
    }
    IEnumerator WaitForDie()
    {
        yield return new WaitForSeconds(2f);
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Death jump tween; it is checked so a new jump starts only after the previous one has
    /// finished.
    /// </summary>
    Sequence myAnim0;
    /// <summary>
    /// Either ±1 from wall raycasts or the player's facing at throw time; it starts at 0, which
    /// drops EndValueDie.x from the jump.
    /// </summary>
    float direction;
    bool checkPlay;
    bool checkDie;
    public GameObject textPoint;
    RaycastHit2D rayCheckRight1;
    RaycastHit2D rayCheckLeft1;
    RaycastHit2D rayCheckRight2;
    RaycastHit2D rayCheckLeft2;
    public float RayLength;
    /// <summary>
    /// Casts left and right at heights 0.15 and 0.55 above the pivot. A left hit sets direction 1
    /// and a right hit sets -1. If both hit, right wins because it is checked second. No hit keeps
    /// the last value.
    /// </summary>
    void RaycastCheckDirection()
    {
        Vector2 rayOriginLeft1 = new Vector2(transform.position.x, transform.position.y + 0.15f);
        Vector2 rayOriginLeft2 = new Vector2(transform.position.x, transform.position.y + 0.55f);
        rayCheckRight1 = CorgiRayCast(rayOriginLeft1, Vector2.right, RayLength, LayerMask, true, Color.yellow);
        rayCheckLeft1 = CorgiRayCast(rayOriginLeft1, Vector2.left, RayLength, LayerMask, true, Color.yellow);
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
    /// Always draws the ray in the Scene view, whatever debug is, and returns the Physics2D.Raycast
    /// hit. That hit converts to true only when a collider was hit.
    /// </summary>
    public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
    {

        Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
        return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);

    }
    public GameObject Hiteffect;
    public AudioClip EnemyStomp;
    /// <summary>
    /// Spawns the hit effect 0.2 above the pivot and removes it after 0.5 s.
    /// </summary>
    void HitDie()
    {
        Vector2 spawnpos = new Vector2(transform.position.x, transform.position.y + 0.2f);
        GameObject clone = Instantiate(Hiteffect, spawnpos, Quaternion.identity) as GameObject;
        if (clone != null)
        {
            Destroy(clone, 0.5f);
        }
    }

    /// <summary>
    /// Sets check back to true 0.5 s after it is started.
    /// </summary>
    IEnumerator WaitForHeath()
    {
        yield return new WaitForSeconds(0.5f);
        check = true;
    }
    /// <summary>
    /// Heath 2 or 1 changes Fly and Idle only while not frozen. Heath 0 sets Die even while frozen.
    /// Any other value leaves the flags unchanged.
    /// </summary>
    void Check()
    {
        if (EnemyState.Die || EnemyState.DieBurn)
        {
            return;
        }
        if (Heath == 2)
        {
            if (!EnemyState.Frozen)
            {
                EnemyState.Fly = true;
                EnemyState.Idle = false;
            }
        }
        if (Heath == 1)
        {
            if (!EnemyState.Frozen)
            {
                EnemyState.Fly = false;
                EnemyState.Idle = true;
            }
        }
        if (Heath == 0)
        {
            EnemyState.Die = true;
            EnemyState.Fly = false;
            EnemyState.Idle = false;
            EnemyState.Sleep = false;
            return;
        }
    }
    /// <summary>
    /// Sleep ends after 3 s and WakeUp starts; this coroutine only moves the flags one step.
    /// </summary>
    IEnumerator StartWakeUp()
    {
        yield return new WaitForSeconds(3f);
        EnemyState.Sleep = false;
        EnemyState.WakeUp = true;
    }
    /// <summary>
    /// WakeUp changes to FullWakeUp after 1 s.
    /// </summary>
    IEnumerator StartWakeUpFull()
    {
        yield return new WaitForSeconds(1f);
        EnemyState.WakeUp = false;
        EnemyState.FullWakeUp = true;
    }
    /// <summary>
    /// FullWakeUp ends after 1 s with Idle set and Heath 1, which Check then keeps as walking.
    /// </summary>
    IEnumerator WaitForFullWakeUp()
    {
        yield return new WaitForSeconds(1f);
        EnemyState.FullWakeUp = false;
        EnemyState.Idle = true;
        Heath = 1;
    }
    /// <summary>
    /// Flying state: every frame applies SpeedJump and switches off ledge avoidance and
    /// checkRangerMove; it does nothing while dying or frozen.
    /// </summary>
    void Fly()
    {
        if (EnemyState.Die || EnemyState.Frozen)
        {
            return;
        }
        if (EnemyState.Fly && !EnemyState.Frozen)
        {
            aiSimpeWalk.AvoidFalling = false;
            aiSimpeWalk.checkRangerMove = false;
            aiSimpeWalk.SetSpeedRun(SpeedJump.x);
            aiSimpeWalk.SetVerticalSpeed(SpeedJump.y);
        }
    }
    GameObject gameObj;
    bool checkaddtest;
    /// <summary>
    /// x is the horizontal speed magnitude of a throw; y is the upward force of a forward throw.
    /// </summary>
    public Vector2 ThrowForce;
    float ThrowForceX;
    /// <summary>
    /// A pending throw request, used up by the next Update.
    /// </summary>
    public bool hold;
    /// <summary>
    /// Stays set after a throw so that every later grounded frame kills the enemy.
    /// </summary>
    bool checkHoldDown;
    /// <summary>
    /// Set while this enemy is thrown; other enemies read it to tell a thrown frozen enemy from a
    /// standing one.
    /// </summary>
    public bool FrozenHold;
    bool holding;
    public float ThrowForceUp;
    /// <summary>
    /// Chooses an upward throw over a forward one; it is read when hold is used up.
    /// </summary>
    bool HoldUp;
    /// <summary>
    /// Shared by the burn branch in Update and by DieBurn, so FireBurn is spawned at most once.
    /// </summary>
    bool checkBurn;
    public GameObject FireBurn;
    /// <summary>
    /// Reactions apart from Lava need this object's tag to be "Enemy", so an enemy that is dying or
    /// burning ignores them. Some enemy types kill it while running, getting ready or spinning.
    /// Every type listed kills it when frozen and held.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collider2D)
    {
        if (collider2D.tag == "Enemy")
        {
            gameObj = collider2D.gameObject;
            if (gameObj.GetComponent<Enemy1>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObject.tag == "Enemy")
                    {
                        if ((gameObj.GetComponent<Enemy1>().EnemyState.RunFast) ||
                        (gameObj.GetComponent<Enemy1>().EnemyState.RunReady) ||
                        (gameObj.GetComponent<Enemy1>().EnemyState.Spin) ||
                        (gameObj.GetComponent<Enemy1>().EnemyState.Frozen && gameObj.GetComponent<Enemy1>().FrozenHold))
                        {
                            EnemyState.Die = true;
                            HitDie();
                        }
                    }

                }
            }
            if (gameObj.GetComponent<EnemyE03IdleBullet>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObject.tag == "Enemy")
                    {
                        if ((gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunFast) ||
                        (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunReady) ||
                        (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Spin) ||
                        (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE03IdleBullet>().FrozenHold))
                        {
                            EnemyState.Die = true;
                            HitDie();
                        }
                    }
                }

            }
            if (gameObj.GetComponent<EnemyE00>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObject.tag == "Enemy")
                    {
                        if ((gameObj.GetComponent<EnemyE00>().EnemyState.RunFast) ||
                        (gameObj.GetComponent<EnemyE00>().EnemyState.RunReady) ||
                        (gameObj.GetComponent<EnemyE00>().EnemyState.Frozen && gameObj.GetComponent<EnemyE00>().FrozenHold))
                        {
                            EnemyState.Die = true;
                            HitDie();
                        }
                    }

                }

            }
            if (gameObj.GetComponent<EnemyE01>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObject.tag == "Enemy")
                    {
                        if ((gameObj.GetComponent<EnemyE01>().EnemyState.Spin) ||
                        (gameObj.GetComponent<EnemyE01>().EnemyState.Frozen && gameObj.GetComponent<EnemyE01>().FrozenHold))
                        {
                            EnemyState.Die = true;
                            HitDie();
                        }
                    }

                }
            }
            if (gameObj.GetComponent<EnemyE01IdleBullet>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObject.tag == "Enemy")
                    {
                        if ((gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Spin) ||
                        (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE01IdleBullet>().FrozenHold))
                        {
                            EnemyState.Die = true;
                            HitDie();
                        }
                    }

                }
            }
            if (gameObj.GetComponent<EnemyE16>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObject.tag == "Enemy")
                    {
                        if ((gameObj.GetComponent<EnemyE16>().EnemyState.Spin) ||
                        (gameObj.GetComponent<EnemyE16>().EnemyState.Frozen && gameObj.GetComponent<EnemyE16>().FrozenHold))
                        {
                            EnemyState.Die = true;
                            HitDie();
                        }
                    }

                }
            }
            if (gameObj.GetComponent<EnemyE16IdleBullet>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObject.tag == "Enemy")
                    {
                        if ((gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Spin) ||
                        (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE16IdleBullet>().FrozenHold))
                        {
                            EnemyState.Die = true;
                            HitDie();
                        }
                    }

                }
            }
            if (gameObj.GetComponent<EnemyE02>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObject.tag == "Enemy")
                    {
                        if ((gameObj.GetComponent<EnemyE02>().EnemyState.Frozen && gameObj.GetComponent<EnemyE02>().FrozenHold))
                        {
                            EnemyState.Die = true;
                            HitDie();
                        }
                    }


                }

            }
            if (gameObj.GetComponent<EnemyE02IdleBullet>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObject.tag == "Enemy")
                    {
                        if ((gameObj.GetComponent<EnemyE02IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE02IdleBullet>().FrozenHold))
                        {
                            EnemyState.Die = true;
                            HitDie();
                        }
                    }


                }

            }
            if (gameObj.GetComponent<EnemyE04>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObject.tag == "Enemy")
                    {
                        if ((gameObj.GetComponent<EnemyE04>().EnemyState.Frozen && gameObj.GetComponent<EnemyE04>().FrozenHold))
                        {
                            EnemyState.Die = true;
                            HitDie();
                        }
                    }


                }

            }
            if (gameObj.GetComponent<EnemyE07>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObject.tag == "Enemy")
                    {
                        if ((gameObj.GetComponent<EnemyE07>().EnemyState.Frozen && gameObj.GetComponent<EnemyE07>().FrozenHold))
                        {
                            EnemyState.Die = true;
                            HitDie();
                        }
                    }


                }

            }
            if (gameObj.GetComponent<EnemyE07B>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObject.tag == "Enemy")
                    {
                        if ((gameObj.GetComponent<EnemyE07B>().EnemyState.Frozen && gameObj.GetComponent<EnemyE07B>().FrozenHold))
                        {
                            EnemyState.Die = true;
                            HitDie();
                        }

                    }

                }

            }
            if (gameObj.GetComponent<EnemyE10>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObject.tag == "Enemy")
                    {
                        if ((gameObj.GetComponent<EnemyE10>().EnemyState.Frozen && gameObj.GetComponent<EnemyE10>().FrozenHold))
                        {
                            EnemyState.Die = true;
                            HitDie();
                        }

                    }

                }

            }
            if (gameObj.GetComponent<EnemyE11>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObject.tag == "Enemy")
                    {
                        if ((gameObj.GetComponent<EnemyE11>().EnemyState.Frozen && gameObj.GetComponent<EnemyE11>().FrozenHold))
                        {
                            EnemyState.Die = true;
                            HitDie();
                        }

                    }

                }

            }
            if (gameObj.GetComponent<EnemyE12>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObject.tag == "Enemy")
                    {
                        if ((gameObj.GetComponent<EnemyE12>().EnemyState.Frozen && gameObj.GetComponent<EnemyE12>().FrozenHold))
                        {
                            EnemyState.Die = true;
                            HitDie();
                        }

                    }

                }

            }
            if (gameObj.GetComponent<EnemyE13>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObject.tag == "Enemy")
                    {
                        if ((gameObj.GetComponent<EnemyE13>().EnemyState.Frozen && gameObj.GetComponent<EnemyE13>().FrozenHold))
                        {
                            EnemyState.Die = true;
                            HitDie();
                        }

                    }

                }

            }
            if (gameObj.GetComponent<EnemyE14>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObject.tag == "Enemy")
                    {
                        if ((gameObj.GetComponent<EnemyE14>().EnemyState.Frozen && gameObj.GetComponent<EnemyE14>().FrozenHold))
                        {
                            EnemyState.Die = true;
                            HitDie();
                        }

                    }

                }

            }
            if (gameObj.GetComponent<EnemyE15>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObject.tag == "Enemy")
                    {
                        if ((gameObj.GetComponent<EnemyE15>().EnemyState.Frozen && gameObj.GetComponent<EnemyE15>().FrozenHold))
                        {
                            EnemyState.Die = true;
                            HitDie();
                        }

                    }

                }

            }
        }
        // The projectile is expected to carry ProjectileB. Fire kills the enemy. Ice freezes it
        // unless it is already frozen, and also ends Fly through checkFlyFrozen.
        if (collider2D.tag == "ProjectileMain")
        {
            if (gameObject.tag == "Enemy")
            {
                if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire")
                {
                    EnemyState.Die = true;
                    HitDie();
                }
                if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice")
                {
                    if (!EnemyState.Frozen)
                    {
                        if (EnemyState.Fly)
                        {
                            checkFlyFrozen = true;
                            EnemyState.Fly = false;
                        }
                        EnemyState.Frozen = true;
                    }
                }
            }
        }
        // Kill and KillAll kill the enemy with a hit effect; Thung and Boom below kill it without
        // one.
        if (collider2D.tag == "Kill")
        {
            if (gameObject.tag == "Enemy")
            {
                EnemyState.Die = true;
                HitDie();
            }
        }
        if (collider2D.tag == "KillAll")
        {
            if (gameObject.tag == "Enemy")
            {
                EnemyState.Die = true;
                HitDie();
            }
        }
        // Touching BrickUp adds an upward force of 3.
        if (collider2D.tag == "BrickUp")
        {
            if (gameObject.tag == "Enemy")
            {
                MoveUp();
            }
        }
        if (collider2D.tag == "Thung")
        {
            if (gameObject.tag == "Enemy")
            {
                EnemyState.Die = true;
            }
        }
        if (collider2D.tag == "Boom")
        {
            if (gameObject.tag == "Enemy")
            {
                EnemyState.Die = true;
            }
        }
        // Disable removes the enemy at once, with no death animation or points.
        if (collider2D.tag == "Disable")
        {
            if (gameObject.tag == "Enemy")
            {
                Destroy(this.gameObject);
            }
        }


        // Lava sets DieBurn whatever the tag, so a frozen or dying enemy can still burn.
        if (collider2D.tag == "Lava")
        {
            EnemyState.DieBurn = true;
        }
    }
    /// <summary>
    /// Also makes the body kinematic; TurnOnGravity restores both gravity values but leaves
    /// isKinematic as it is.
    /// </summary>
    void TurnOffGravity()
    {
        GetComponent<Rigidbody2D>().gravityScale = 0;
        _controller.Gravity = 0;
        GetComponent<Rigidbody2D>().isKinematic = true;
    }
    void TurnOnGravity()
    {
        GetComponent<Rigidbody2D>().gravityScale = 1;
        _controller.Gravity = -15f;
    }

    void FixedUpdate()
    {

    }
    /// <summary>
    /// Takes effect in the next Update, which throws the enemy and clears hold.
    /// </summary>
    public void SetHold(bool bom)
    {
        hold = bom;
    }

    void MoveUp()
    {
        _controller.AddVerticalForce(3);
    }

    /// <summary>
    /// Must be set before SetHold for the throw to use it.
    /// </summary>
    public void SetHoldUp(bool x)
    {
        HoldUp = x;
    }

    /// <summary>
    /// The same steps as the DieBurn branch in Update, sharing checkBurn, so the effect and the
    /// timed destroy happen once whichever one runs first.
    /// </summary>
    void DieBurn()
    {
        if (EnemyState.DieBurn)
        {
            this.gameObject.tag = "Untagged";
            this.gameObject.layer = 0;
            if (checkBurn == false)
            {
                checkBurn = true;
                var pos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                GameObject clone = Instantiate(FireBurn, pos, Quaternion.identity) as GameObject;
                clone.transform.SetParent(transform);
                Destroy(this.gameObject, 0.5f);
            }
        }
    }
}
