/*
 * Drives one enemy through idle hovering, a timed jump attack, a frozen phase and several death
 * modes, all keyed off the booleans in an EnemyE13State instance. Each Update runs Check first,
 * which reads stomp hits and the distance to the player to pick the next state and starts timed
 * coroutines that swap Idle and Attack. Update then refreshes the wall rays, runs the three death
 * routines, and sets layer, gravity and ground for the frozen case. OnTriggerEnter2D only sets
 * state flags from contacts, and the per-frame routines act on them. FixedUpdate handles a throw
 * requested through SetHold, and a thrown enemy dies on its next grounded physics step.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyE13 : MonoBehaviour
{
    /// <summary>
    /// Created in Start, so Update and FixedUpdate rely on Start having found the player; all
    /// behaviour reads and writes these flags.
    /// </summary>
    public EnemyE13State EnemyState { get; protected set; }

    public AISimpleWalk aiSimpleWalk;
    public ControllerEnemy _controller;
    public float SpeedIdle;
    public float rangerAttackMax;
    public float rangerAttaCkMin;
    public GameObject ground;
    public GameObject textPoint;
    public int PointsToAdd = 50;
    public Stompable2 stompable;
    Transform player;
    /// <summary>
    /// Latches so Die and Die2 award points and spawn the score text only on their first active
    /// frame.
    /// </summary>
    bool checkDie1, checkDie2;
    Vector3 startPos;
    /// <summary>
    /// Attack jump tween, kept so MoveAttack starts a new jump only after the last one has ended.
    /// </summary>
    Sequence myAnim0;
    /// <summary>
    /// Gates the stomp sound: cleared on a hit and restored 0.5 s later by WaitForHeath.
    /// </summary>
    bool check = true;
    /// <summary>
    /// Landing point of the attack jump, taken while in range: current x plus x, with the same y
    /// and z.
    /// </summary>
    Vector3 startPosAttack;

    [Header("Do sau khi attack")]
    public float HightJump;
    [Header("Toc do (cang nho cang nhanh )")]
    public float tg;
    [Header("Do dai attack tinh theo x")]
    public float x;
    /// <summary>
    /// Ice cube shown while frozen; destroyed by Update once Frozen clears, or by WaitForFrozen.
    /// </summary>
    GameObject cloneIce;
    /// <summary>
    /// Copies of the state flags, refreshed each Update so they show in the inspector.
    /// </summary>
    public bool idle;
    public bool attack;
    public bool frozen;

    public GameObject CubeIce;
    public bool testAttack;
    /// <summary>
    /// Set while in attack range, so WaitForAttack starts once per approach and StartOfIdle once
    /// per attack.
    /// </summary>
    bool checkAttack;
    /// <summary>
    /// Latches the freeze setup so the ice cube and the 6 s thaw start only once per freeze.
    /// </summary>
    bool checkIce;
    public AudioClip EnemyStomp;
    /// <summary>
    /// Horizontal sign for the death jump: 1 pushes right, -1 left; set by the wall rays and by the
    /// side a hit came from.
    /// </summary>
    float direction = 1;

    GameObject gameObj;
    public bool hold;
    /// <summary>
    /// Set after a throw; the next grounded FixedUpdate kills the enemy.
    /// </summary>
    bool checkHoldDown;
    public bool FrozenHold;

    public float HightDie;
    public Vector3 EndValueDie;
    Sequence myAnim1;
    /// <summary>
    /// Wall probes at two heights on each side, refreshed every Update.
    /// </summary>
    RaycastHit2D rayCheckRight1, rayCheckLeft1, rayCheckRight2, rayCheckLeft2;
    public float RayLength;
    public LayerMask LayerMask = new LayerMask();
    public GameObject Hiteffect;
    public float ThrowForceUp;
    /// <summary>
    /// Picks the throw kind in FixedUpdate: false throws forward with a force, true only sets the
    /// vertical force to ThrowForceUp.
    /// </summary>
    bool HoldUp;
    bool checkBurn;
    public GameObject FireBurn;

    void Start()
    {
        // Layer 12 and the Enemy tag are what the trigger branches require of this object; if no
        // Player exists, Start returns before EnemyState is made.
        gameObject.layer = 12;
        gameObject.tag = "Enemy";
        GameObject findplayer = GameObject.FindGameObjectWithTag("Player");
        if (findplayer == null)
        {
            Debug.LogError("Couldn't find an object with tag 'Player'");
            return;
        }
        player = findplayer.transform;
        EnemyState = new EnemyE13State();
        EnemyState.Initialize();
        EnemyState.Idle = true;
        // The start height becomes the floor the idle hover climbs back to.
        startPos = transform.position;
        _controller.CollisionsOff();
    }
    void Update()
    {
        Check();
        RaycastCheckDirection();
        Die();
        Die2();
        DieBurn();
        idle = EnemyState.Idle;
        attack = EnemyState.Attack;
        frozen = EnemyState.Frozen;
        // While frozen the enemy sits on layer 10 and cannot be stomped; when grounded the ground
        // object is shown and the body turns kinematic with no gravity.
        if (EnemyState.Frozen)
        {
            gameObject.layer = 10;
            stompable.setTeen(false);
            if (_controller.State.IsGrounded)
            {
                ground.SetActive(true);
                TurnOffGravity();
            }
            // When parented, the ground object is hidden again even if the grounded check above
            // just showed it.
            if (gameObject.transform.parent != null)
            {
                ground.SetActive(false);
                TurnOffGravity();
            }
        }
        else
        {
            // Dead states keep the layer and stomp setting the death routines gave them; gravity
            // still returns and any parent is dropped.
            if (!EnemyState.Die1 && !EnemyState.Die2 && !EnemyState.DieBurn)
            {
                stompable.setTeen(true);
                gameObject.layer = 12;
            }
            TurnOnGravity();
            ground.SetActive(false);
            gameObject.transform.SetParent(null);
        }
        if ((!EnemyState.Frozen) && (cloneIce != null))
        {
            Destroy(cloneIce);
        }
        // Flipping is allowed only while the enemy is idle or in no state at all.
        if (EnemyState.Die1 || EnemyState.Die2 || EnemyState.Frozen || EnemyState.Attack || EnemyState.DieBurn)
        {
            aiSimpleWalk.SetCheckFlipEnemy(false);
        }
        else
        {
            aiSimpleWalk.SetCheckFlipEnemy(true);
        }
    }
    IEnumerator WaitForHeath()
    {
        yield return new WaitForSeconds(0.5f);
        check = true;
    }
    void Check()
    {
        // A stomp plays the sound at most once per 0.5 s, but sets Die2 on every frame the hit
        // flag holds.
        if (stompable.hit && check)
        {
            check = false;
            StartCoroutine("WaitForHeath");
            if (EnemyStomp != null)
            {
                PersistentSingleton<SoundsManager>.Instance.PlaySound(EnemyStomp, transform.position);
            }
        }
        if (stompable.hit)
        {
            EnemyState.Die2 = true;
        }
        // Any death flag stops the rest of this logic, so the fall-out check below runs only while
        // alive.
        if (EnemyState.Die1 || EnemyState.Die2 || EnemyState.DieBurn) { EnemyState.Attack = false; EnemyState.Idle = false; return; }
        // Falling below y = -10 removes the enemy.
        if (transform.position.y < -10)
        {
            Destroy(gameObject);
        }
        if (EnemyState.Frozen)
        {
            gameObject.layer = 10;
            _controller.CollisionsOn();
            _controller.GetComponent<Rigidbody2D>().gravityScale = 1f;
            stompable.setTeen(false);
            EnemyState.Attack = false;
            EnemyState.Idle = false;
            // First frozen frame: stops walking and vertical force, spawns the ice cube through
            // Invoke with zero delay, and starts the 6 s thaw.
            if (!checkIce)
            {
                aiSimpleWalk.SetSpeedRun(0);
                _controller.SetVerticalForce(0);
                Invoke("Ice", 0);
                checkIce = true;
                StartCoroutine("WaitForFrozen");
            }
        }
        if (EnemyState.Idle && !EnemyState.Frozen)
        {
            EnemyState.Frozen = false;
            _controller.Gravity = 0;
            _controller.GetComponent<Rigidbody2D>().gravityScale = 0;
            // The test uses the signed offset enemy.x - player.x: with rangerAttaCkMin 0 and
            // rangerAttackMax 3, a player 2 units to the left (offset 2) starts an attack, one 2
            // units to the right (offset -2) does not.
            if (transform.position.x - player.position.x < rangerAttackMax && transform.position.x - player.position.x > rangerAttaCkMin)
            {
                aiSimpleWalk.SetSpeedRun(0);
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                if (!checkAttack)
                {
                    StartCoroutine("WaitForAttack");
                }
                checkAttack = true;
                // Recomputed on every in-range frame, so the jump target follows the enemy's
                // latest position until Attack begins.
                startPosAttack = new Vector3(transform.position.x + x, transform.position.y, transform.position.z);
            }
            else
            {
                // Out of range it drifts at -SpeedIdle on x and rises at 5 units/s whenever it is
                // below its start height.
                if (transform.position.y < startPos.y)
                {
                    GetComponent<Rigidbody2D>().velocity = new Vector2(-SpeedIdle, 5f);
                }
                else
                {
                    GetComponent<Rigidbody2D>().velocity = new Vector2(-SpeedIdle, 0f);
                }
            }
        }
        // Clearing checkAttack here starts StartOfIdle once, returning to Idle 2 s after the
        // attack began.
        if (EnemyState.Attack)
        {
            _controller.Gravity = 0;
            _controller.GetComponent<Rigidbody2D>().gravityScale = 0;
            MoveAttack();
            if (checkAttack)
            {
                checkAttack = false;
                StartCoroutine("StartOfIdle");
            }
        }
    }
    /// <summary>
    /// Thaws after 6 s: restores the tag and layer, returns to Idle, removes the ice cube and
    /// clears the latches so a later freeze and attack can run again.
    /// </summary>
    IEnumerator WaitForFrozen()
    {
        yield return new WaitForSeconds(6);
        gameObject.tag = "Enemy";
        gameObject.layer = 12;
        EnemyState.Frozen = false;
        EnemyState.Idle = true;
        Object.DestroyObject(cloneIce);
        stompable.setTeen(true);
        checkIce = false;
        checkAttack = false;
        gameObject.transform.SetParent(null);
    }
    /// <summary>
    /// Started once per approach by Check; swaps Idle for Attack after 1 s.
    /// </summary>
    IEnumerator WaitForAttack()
    {
        yield return new WaitForSeconds(1f);
        EnemyState.Attack = true;
        EnemyState.Idle = false;
    }
    IEnumerator StartOfIdle()
    {
        yield return new WaitForSeconds(2f);
        EnemyState.Attack = false;
        EnemyState.Idle = true;
    }
    /// <summary>
    /// DOJump moves to startPosAttack in one arc of height HightJump over tg seconds; a new jump
    /// starts each time the last one ends, for as long as Attack holds.
    /// </summary>
    void MoveAttack()
    {
        if (myAnim0 == null || !myAnim0.IsPlaying())
        {
            myAnim0 = transform.DOJump(startPosAttack, HightJump, 1, tg, false);
            
        }
    }
    /// <summary>
    /// The cube becomes a child so it moves with the enemy, then sits 0.75 above the enemy's pivot.
    /// </summary>
    public void Ice()
    {
        Vector3 pos1 = transform.position;
        cloneIce = Instantiate(CubeIce, pos1, Quaternion.identity) as GameObject;
        Vector3 pos2 = new Vector3(transform.position.x, transform.position.y + 0.75f, transform.position.z);
        cloneIce.transform.SetParent(transform);
        cloneIce.transform.position = pos2;
    }
    /// <summary>
    /// Only sets flags; the Update routines carry out the effects. Every branch but Lava needs this
    /// object still tagged Enemy, so once a death routine untags it, further hits are ignored.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collider2D)
    {
        // Another enemy kills this one only while in one of its listed moving states; otherwise a
        // side hit turns this enemy around.
        if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
        {
            gameObj = collider2D.gameObject;
            if (gameObj.GetComponent<Enemy1>() != null && collider2D.tag == "Enemy")
            {
                if (gameObj.GetComponent<Enemy1>().EnemyState.RunFast || gameObj.GetComponent<Enemy1>().EnemyState.RunReady || (gameObj.GetComponent<Enemy1>().EnemyState.Spin))
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    // direction picks the side of the death jump in Die; if both flags are set,
                    // right wins.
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
                else
                if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpleWalk.Flip();
                }
            }
            // The same pattern repeats for each other enemy type, each with its own lethal states.
            if (gameObj.GetComponent<EnemyE00>() != null && collider2D.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE00>().EnemyState.RunFast || gameObj.GetComponent<EnemyE00>().EnemyState.RunReady)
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
                else
                if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpleWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE01>() != null && collider2D.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE01>().EnemyState.Spin)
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
                else
                if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpleWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE16>() != null && collider2D.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE16>().EnemyState.Spin)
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
                if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpleWalk.Flip();
                }
            }
        }
        if (collider2D.tag == "ProjectileMain" && gameObject.tag == "Enemy")
        {
            // Fire projectiles kill; Ice ones freeze only an enemy that is not already frozen.
            if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire")
            {
                EnemyState.Die1 = true;
                HitDie();
            }
            if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice" && (!EnemyState.Frozen))
            {
                EnemyState.Frozen = true;
            }
        }
        if (collider2D.tag == "Kill" && gameObject.tag == "Enemy")
        {
            EnemyState.Die1 = true;
            HitDie();
        }
        if ((collider2D.tag == "KillAll" || collider2D.tag == "BrickUp") && gameObject.tag == "Enemy")
        {
            EnemyState.Die1 = true;
            HitDie();
        }
        // Thung contact gives the squash death of Die2, while Boom gives Die1 without the hit
        // effect.
        if (collider2D.tag == "Thung" && gameObject.tag == "Enemy")
        {
            EnemyState.Die2 = true;
        }
        if (collider2D.tag == "Boom" && gameObject.tag == "Enemy")
        {
            EnemyState.Die1 = true;
        }
        if (collider2D.tag == "Disable" && gameObject.tag == "Enemy")
        {
            Destroy(gameObject);
        }
        // Lava is checked regardless of tag, so it burns even an enemy already dying.
        if (collider2D.tag == "Lava" )
        {
            EnemyState.DieBurn = true;
        }
    }
    void FixedUpdate()
    {
        // Throw force follows the sign of the player's x scale: scale 1 gives (100, 100), scale -1
        // gives (-100, 100).
        Vector2 ForceAddRigBullet1 = new Vector2(100f * player.transform.localScale.x, 100f);
        // hold is a one-shot request from SetHold, cleared once acted on.
        if (hold)
        {
            FrozenHold = true;
            TurnOnGravity();
            if (!HoldUp)
            {
                gameObject.transform.SetParent(null);
                GetComponent<Rigidbody2D>().isKinematic = false;
                GetComponent<Rigidbody2D>().AddForce(ForceAddRigBullet1);
                _controller.AddVerticalForce(4f);
            }
            else
            {
                _controller.SetVerticalForce(ThrowForceUp);
            }
            hold = false;
            checkHoldDown = true;
        }
        // After any throw, the first grounded physics step ends the freeze and starts the jump
        // death.
        if (checkHoldDown && _controller.State.IsGrounded)
        {
            FrozenHold = false;
            EnemyState.Frozen = false;
            EnemyState.Die1 = true;
        }
    }
    public void SetHold(bool bom)
    {
        hold = bom;
    }
    /// <summary>
    /// Holds the frozen block in place; TurnOnGravity undoes all of this except the controller's
    /// Gravity.
    /// </summary>
    void TurnOffGravity()
    {
        GetComponent<Rigidbody2D>().gravityScale = 0;
        _controller.Gravity = 0;
        GetComponent<Rigidbody2D>().isKinematic = true;
    }
    void TurnOnGravity()
    {
        GetComponent<Rigidbody2D>().gravityScale = 1f;
        GetComponent<Rigidbody2D>().isKinematic = false;
    }
    /// <summary>
    /// Squash death: the first frame awards PointDemEnemy * 2, counts the kill and doubles
    /// PointDemEnemy, so each squash kill is worth more; with 100 it awards 200 and leaves 200, so
    /// the next awards 400.
    /// </summary>
    void Die2()
    {
        if (EnemyState.Die2)
        {
            gameObject.layer = 0;
            if (!checkDie2)
            {
                checkDie2 = true;
                PersistentSingleton<GameManager>.Instance.AddPoints(PersistentSingleton<GameManager>.Instance.PointDemEnemy * 2);
                // The template's text is set before cloning so the spawned copy shows the awarded
                // number.
                textPoint.GetComponent<MoveText>().SetText(PersistentSingleton<GameManager>.Instance.PointDemEnemy * 2);
                Vector3 pos = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
                GameObject clone = Instantiate(textPoint, pos, Quaternion.identity) as GameObject;
                PersistentSingleton<GameManager>.Instance.demEnemy += 1;
                PersistentSingleton<GameManager>.Instance.PointDemEnemy = PersistentSingleton<GameManager>.Instance.PointDemEnemy * 2;
            }

            gameObject.tag = "Untagged";
            // Flattens the sprite and stops it; WaitForDie2 removes the object 1 s later.
            transform.localScale = new Vector3(1, 0.3f, 1);
            GetComponent<Rigidbody2D>().velocity = new Vector3(0, 0, 0);
            aiSimpleWalk.SetSpeedRun(0);
            stompable.setTeen(false);
            StartCoroutine("WaitForDie2");
        }
    }
    IEnumerator WaitForDie2()
    {
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }
    /// <summary>
    /// Jump death: awards PointsToAdd once, turns collisions off and arcs the enemy by EndValueDie,
    /// mirrored by direction, over 2 s before removal. At x 5 with EndValueDie.x 3 and direction -1
    /// it lands at x 2.
    /// </summary>
    void Die()
    {
        if (EnemyState.Die1)
        {
            gameObject.layer = 0;
            if (!checkDie1)
            {
                checkDie1 = true;
                PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);
                textPoint.GetComponent<MoveText>().SetText(PointsToAdd);
                Vector3 pos = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
                GameObject clone = Instantiate(textPoint, pos, Quaternion.identity) as GameObject;
            }
            gameObject.tag = "Untagged";
            checkIce = false;
            aiSimpleWalk.AvoidFalling = false;
            EnemyState.Idle = false;
            _controller.CollisionsOff();
            Vector3 EndValue = new Vector3(transform.position.x + direction * EndValueDie.x, transform.position.y + EndValueDie.y, 0);
            if (myAnim1 == null || !myAnim1.IsPlaying())
            {
                myAnim1 = transform.DOJump(EndValue, HightDie, 1, 2f, false);
            }
            StartCoroutine("WaitForDie");
        }

    }
    IEnumerator WaitForDie()
    {
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }
    /// <summary>
    /// Rays start 0.15 and 0.55 above the pivot; a left hit sets direction 1 and a right hit -1,
    /// with right winning when both hit, so the death jump heads away from the wall.
    /// </summary>
    void RaycastCheckDirection()
    {
        Vector2 rayPosition = new Vector2(transform.position.x, transform.position.y + 0.15f);
        Vector2 rayPosition1 = new Vector2(transform.position.x, transform.position.y + 0.55f);
        rayCheckRight1 = CorgiRayCast(rayPosition, Vector2.right, RayLength, LayerMask, true, Color.yellow);
        rayCheckLeft1 = CorgiRayCast(rayPosition, Vector2.left, RayLength, LayerMask, true, Color.yellow);
        rayCheckRight2 = CorgiRayCast(rayPosition1, Vector2.right, RayLength, LayerMask, true, Color.yellow);
        rayCheckLeft2 = CorgiRayCast(rayPosition1, Vector2.left, RayLength, LayerMask, true, Color.yellow);

        if (rayCheckLeft1 || rayCheckLeft2 )
        {
            direction = 1;
        }
        if (rayCheckRight1 || rayCheckRight2)
        {
            direction = -1;
        }
    }
    /// <summary>
    /// Draws the ray regardless of debug, then returns the first hit on mask within rayDistance;
    /// the result converts to true only when something was hit.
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
        Vector2 Position = new Vector2(transform.position.x, transform.position.y + 0.2f);
        GameObject clone = Instantiate(Hiteffect, Position, Quaternion.identity) as GameObject;
        if (clone != null)
        {
            Destroy(clone,0.5f);
        }
    }
    public void SetHoldUp(bool x)
    {
        HoldUp = x;
    }
    /// <summary>
    /// Burn death: untags so triggers ignore it, spawns the fire effect as a child once, and
    /// destroys the enemy 0.5 s later along with that child; it awards no points.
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
                Vector3 pos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                GameObject clone = Instantiate(FireBurn, pos, Quaternion.identity) as GameObject;
                clone.transform.SetParent(transform);
                Destroy(gameObject, 0.5f);
            }
        }
    }
}
