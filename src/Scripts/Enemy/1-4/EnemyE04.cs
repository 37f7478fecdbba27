/*
 * Drives one enemy that flies, walks, can be frozen into an ice block, picked up and thrown, and
 * dies in one of three ways. Each frame, Update runs a fixed chain: the side rays, then the burn,
 * health and movement handlers, then the two death handlers, then the frozen, throw and
 * ice-cleanup logic. All of these read and write the shared EnemyE04State flags. OnTriggerEnter2D
 * mostly turns collisions into those flags, along with hit effects, flips and immediate
 * destruction, and the per-frame handlers act on the flags on later Updates. One-shot effects such
 * as awarding points, spawning ice or spawning fire are guarded by private bool latches, so they
 * run once even though the flags stay set.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;

public class EnemyE04 : MonoBehaviour
{
    public AISimpleWalk aiSimpleWalk;
    public ControllerEnemy _controller;
    private Transform player;
    public Stompable2 stompable;
    
    /// <summary>
    /// Stomps remaining. Check reads it: 2 means fly, 1 means walk, and 0 sets Die2.
    /// </summary>
    public int Heath;
    public int PointsToAdd = 50;
    /// <summary>
    /// Latch so the ice block and the thaw timer are created once per freeze. WaitForFrozen clears
    /// it again.
    /// </summary>
    bool checkIce = false;
    /// <summary>
    /// Ice block spawned by Ice and parented to this enemy. Update removes it once Frozen clears.
    /// </summary>
    GameObject cloneIce;
    public GameObject CubeIce;
    public float Speed;
    /// <summary>
    /// Horizontal sign for the Die1 jump. The side rays, sideways hits from other enemies and the
    /// throw (the player's scale.x) set it.
    /// </summary>
    float direction; 
  
    public Vector2 SpeedJump;

    public int n;
    public GameObject ground;
    /// <summary>
    /// Becomes true once the frozen body has a parent. After that, Update stops re-enabling the
    /// helper ground object and turning gravity off.
    /// </summary>
    bool checkParent = false;
    /// <summary>
    /// Stomp gate. WaitForHeath closes it for 0.5 s after each stomp, so a single contact lasting
    /// several frames costs only one health point.
    /// </summary>
    bool check = true;

    /// <summary>
    /// Set only by a forward throw. Update then keeps applying ThrowForceX every frame while the
    /// body is in the air.
    /// </summary>
    bool checkaddtest = false;
    bool playClip = false;
    /// <summary>
    /// Marks a death caused by landing after a throw, so the ice block plays its break animation
    /// instead of being removed at once.
    /// </summary>
    bool throwDie = false;

    public AudioClip EnemyStomp;
    public float HightDie;
    public Vector3 EndValueDie;
    /// <summary>
    /// Tween of the Die1 jump, kept so that a new jump is not started every frame while one is
    /// still playing.
    /// </summary>
    private Sequence myAnim0;
    public GameObject textPoint;
    /// <summary>
    /// Latches for Die and Die2, so that points are added and the score text is spawned only once
    /// per death.
    /// </summary>
    bool checkDie1 = false;
    bool checkDie2 = false;

    /// <summary>
    /// Hits from the side rays cast each frame by RaycastCheckDirection: two heights, each looking
    /// both left and right.
    /// </summary>
    RaycastHit2D rayCheckRight1;
    RaycastHit2D rayCheckLeft1;
    RaycastHit2D rayCheckRight2;
    RaycastHit2D rayCheckLeft2;
    public float RayLength;

    public LayerMask LayerMask = 0;
    public GameObject Hiteffect;
    GameObject gameObj;

    public Vector2 ThrowForce;
    /// <summary>
    /// Horizontal throw speed worked out when the throw starts, then reapplied by Update while the
    /// body is airborne.
    /// </summary>
    float ThrowForceX;

    /// <summary>
    /// Set through SetHold to start a throw. The next Update handles it and resets it, so each
    /// request throws once.
    /// </summary>
    public bool hold = false;
    bool checkHoldDown = false;
    /// <summary>
    /// True from the start of a throw until the body lands. OnTriggerEnter2D reads it on another
    /// EnemyE04 to decide whether that body kills this one.
    /// </summary>
    public bool FrozenHold = false;
    bool holding = false;

    public float ThrowForceUp;
    /// <summary>
    /// When set through SetHoldUp, the throw uses the straight ThrowForceUp and skips the
    /// horizontal push.
    /// </summary>
    bool HoldUp = false;
    bool checkBurn = false;
    public GameObject FireBurn;

    /// <summary>
    /// Flag set shared by every handler. Several flags can be true at once, and each handler checks
    /// them in its own priority order.
    /// </summary>
    public EnemyE04State EnemyState { get; protected set; }

    /// <summary>
    /// Sets the layer and tag that the rest of the code tests against, then looks up the player. If
    /// no object is tagged Player, it logs an error and returns before EnemyState is created.
    /// </summary>
    void Start()
    {
        this.gameObject.layer = 12;
        this.gameObject.tag = "Enemy";
        var tmp = GameObject.FindGameObjectWithTag("Player");
        if (tmp == null)
        {
            Debug.LogError("Couldn't find an object with tag 'Player'");
            return;
        }
        player = tmp.transform;
        EnemyState = new EnemyE04State();
        EnemyState.Initialize();
    }
    void Update()
    {
        // After a forward throw, the horizontal push is reapplied only while airborne, so the body
        // stops sliding once it lands.
        if (checkaddtest == true)
        {
            if (_controller.State.IsGrounded == false)
            {
                _controller.SetHorizontalForce(ThrowForceX);
            }
        }
        if (this.transform.position.y < -10)
        {
            Destroy(this.gameObject);
        }

        // Order matters: DieBurn and Check set flags and may return early, and Idle, Fly, Die and
        // Die2 then act on the flags as they stand in this same frame.
        RaycastCheckDirection();
        DieBurn();
        Check();
        Idle();
        Fly();
        Die();
        Die2();
        // While frozen, the body leaves layer 12 and stompable.setTeen is switched off.
        if (EnemyState.Frozen == true)
        {
            this.gameObject.layer = 0;
            stompable.setTeen(false);
            // While the frozen body has never been parented, the helper ground object is enabled
            // and physics gravity is turned off, so the block stays in place.
            if (checkParent == false)
            {
                ground.SetActive(true);
                TurnOffGravity();
            }
            // Once the block has a parent, the ground object is hidden and the walk AI's fall and
            // range checks are disabled.
            if (this.gameObject.transform.parent != null)
            {
                ground.SetActive(false);
                checkParent = true;
                aiSimpleWalk.AvoidFalling = false;
                aiSimpleWalk.CheckRangerPlayer = false;
            }
        }
        else
        {
            // Layer 12 and setTeen(true) are restored only for a living enemy, so a dying body
            // keeps the layer 0 set by Die or Die2.
            if (EnemyState.Die1 == false && EnemyState.Die2 == false)
            {
                this.gameObject.layer = 12;
                stompable.setTeen(true);
            }
            // Not frozen: gravity back on, ground object hidden and any parent dropped, every
            // frame.
            TurnOnGravity();
            ground.SetActive(false);
            this.gameObject.transform.SetParent(null);
        }
        // Starting a throw: the body is detached and gravity comes back before the launch forces
        // are applied.
        if (hold == true)// khi đứng gần xác rùa - throw
        {
            this.gameObject.transform.SetParent(null);
            holding = true;
            FrozenHold = true;
            // The player's facing sign sets the throw direction. For example, with localScale.x =
            // -1 and ThrowForce.x = 8, ThrowForceX is -8 and direction is -1.
            ThrowForceX = player.transform.localScale.x * ThrowForce.x;
            direction = player.transform.localScale.x;
            TurnOnGravity();
            // A forward throw uses ThrowForce.y and turns on the airborne push. An up throw uses
            // only ThrowForceUp.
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
        // Once a throw has started, the first frame that finds the body still frozen and grounded
        // ends the freeze and switches to Die1, flagged as a throw death.
        if (checkHoldDown == true)
        {
            if (this.EnemyState.Frozen == true && this._controller.State.IsGrounded == true)
            {		
                holding = false;
                FrozenHold = false;
                EnemyState.Frozen = false;
                EnemyState.Die1 = true;
                throwDie = true;
            }
        }
        if(EnemyState.Frozen == false)
        {
            if(cloneIce != null)
            {
                // After a throw death, the ice is detached so it can play its break animation and
                // be removed 0.7 s later. A normal thaw removes it at once.
                if(throwDie == true)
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
        }
        // Flipping is switched off while the enemy is dying or frozen, so a dead or frozen body
        // does not turn around.
        if(EnemyState.Die1 == true || EnemyState.Die2 == true || EnemyState.Frozen == true)
        {
            aiSimpleWalk.SetCheckFlipEnemy(false);
        }
        else
        {
            aiSimpleWalk.SetCheckFlipEnemy(true);
        }    
    }
    /// <summary>
    /// Runs each frame: it applies stomp damage, then, for a living enemy, the freeze setup and the
    /// health-to-movement mapping.
    /// </summary>
    void Check()
    {
        // Requires the stomp gate to be open and health above zero, so health never goes below 0.
        if (stompable.hit == true && check == true && Heath > 0)//nếu đạp vào thì máu giảm đi 1
        {
            Heath -= 1;
            check = false;
            StartCoroutine("WaitForHeath");
            if (EnemyStomp != null)
            {               
                PersistentSingleton<SoundsManager>.Instance.PlaySound(EnemyStomp, transform.position);
            }
        }
        if (this.transform.position.y < -10) // chết vực
        {
            Destroy(this.gameObject);
        }
        // Once a death flag is set, the freeze and movement rules below no longer run.
        if(EnemyState.Die1 || EnemyState.Die2)
        {
            return;
        }
        if (EnemyState.Frozen == true)
        {
            stompable.setTeen(false);
            EnemyState.Idle = false;
            EnemyState.Fly = false;
            // First frame of a freeze: stops horizontal and vertical motion, spawns the ice block,
            // and starts the 6-second thaw timer.
            if (checkIce == false)
            {
                aiSimpleWalk.SetSpeedRun(0);
                _controller.SetVerticalForce(0);
                Invoke("Ice", 0f);//tạo khối trong khi bị đóng băng
                checkIce = true;
                StartCoroutine("WaitForFrozen");
            }           
        }
        // Example: a value of 2 flies, one stomp gives 1 and the enemy walks, a second stomp after
        // the 0.5 s gate gives 0 and Die2. A value above 2 matches none of these branches. Fly
        // also waits until stompable.hit is false.
        if (Heath == 2 && EnemyState.Frozen == false && stompable.hit == false)//bay
        {
            EnemyState.Fly = true;
            EnemyState.Idle = false;
        }
        if (Heath == 1 && EnemyState.Frozen == false)//chạy
        {
            EnemyState.Idle = true;
            EnemyState.Fly = false;
        }
        if (Heath == 0)
        {
            EnemyState.Die2 = true;
        }
    }
    /// <summary>
    /// Reopens the stomp gate half a second after a hit.
    /// </summary>
    IEnumerator WaitForHeath()
    {
        yield return new WaitForSeconds(0.5f);
        check = true;
    }
    /// <summary>
    /// Handles the Die1 death: a jump off the screen, then destruction.
    /// </summary>
    void Die()
    {
        if (EnemyState.Die1 == true)//bay
        {
            EnemyState.Frozen = false;
            this.gameObject.layer = 0;
            stompable.setTeen(false);
            // Points are added once, and the score text prefab is set to the amount before it is
            // spawned 0.8 units above the enemy.
            if (checkDie1 == false)
            {
                checkDie1 = true;
                GameManager.Instance.AddPoints(PointsToAdd);
                textPoint.GetComponent<MoveText>().SetText(PointsToAdd);
                Vector3 position = new Vector3(this.transform.position.x, this.transform.position.y + 0.8f, this.transform.position.z);
                GameObject clone = Instantiate(textPoint, position, Quaternion.identity) as GameObject;
            }
            // Untagging stops every tag check in OnTriggerEnter2D that requires "Enemy", so
            // further hits cannot restart the death.
            this.gameObject.tag = "Untagged";
            aiSimpleWalk.AvoidFalling = false;
            EnemyState.Fly = false;
            EnemyState.Idle = false;
            stompable.setTeen(false);
            _controller.CollisionsOff();
            // Jump target relative to the current position. For example, from (5, 1) with
            // direction -1 and EndValueDie (2, -3), the target is (3, -2). Z is forced to 0.
            Vector3 End = new Vector3(this.transform.position.x + direction * EndValueDie.x, this.transform.position.y + EndValueDie.y, 0);
            if (myAnim0 == null || !myAnim0.IsPlaying())
            {
                // DOJump with one bounce over 2 seconds, using HightDie as the jump height.
                myAnim0 = transform.DOJump(End, HightDie, 1, 2);
            }
            StartCoroutine("WaitForDie");
        }
    }
    /// <summary>
    /// Removes the body two seconds after the timer starts, which matches the length of the Die1
    /// jump.
    /// </summary>
    IEnumerator WaitForDie()
    {
        yield return new WaitForSeconds(2f);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Casts four rays, at heights 0.15 and 0.55 above the pivot. A hit on the left sets direction
    /// to +1 and a hit on the right sets it to -1. When both sides hit, the right check runs last
    /// and wins. When nothing hits, direction keeps its old value.
    /// </summary>
    void RaycastCheckDirection()
    {
        Vector2 rayOriginPoint1 = new Vector2(this.transform.position.x, this.transform.position.y + 0.15f);
        Vector2 rayOriginPoint2 = new Vector2(this.transform.position.x, this.transform.position.y + 0.55f);
        rayCheckRight1 = CorgiRayCast(rayOriginPoint1, Vector2.right, RayLength, LayerMask, true, Color.yellow);
        rayCheckLeft1 = CorgiRayCast(rayOriginPoint1, Vector2.left, RayLength, LayerMask, true, Color.yellow);
        rayCheckRight2 = CorgiRayCast(rayOriginPoint2, Vector2.right, RayLength, LayerMask, true, Color.yellow);
        rayCheckLeft2 = CorgiRayCast(rayOriginPoint2, Vector2.left, RayLength, LayerMask, true, Color.yellow);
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
    /// Draws the ray in the Scene view with Debug.DrawRay and returns the first hit within the
    /// distance on the given layer mask.
    /// </summary>
    public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
    {
        Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
        return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
    }

    /// <summary>
    /// Spawns the hit effect 0.2 units above the enemy and removes it after half a second.
    /// </summary>
    void HitDie() // da mai khi die
    {
        Vector2 pos = new Vector2(this.transform.position.x, this.transform.position.y+ 0.2f);
        GameObject clone = Instantiate(Hiteffect, pos, Quaternion.identity) as GameObject;
        if (clone != null)
        {
            Destroy(clone, 0.5f);
        }
    }
    /// <summary>
    /// Walking mode: it runs only when no death, freeze or flight flag is set, and uses ground
    /// speed with no vertical speed.
    /// </summary>
    void Idle()
    {
        if(EnemyState.Die1 || EnemyState.Die2 || EnemyState.DieBurn)
        {
            return;
        }
        if(EnemyState.Frozen || EnemyState.Fly)
        {
            return;
        }
        if (EnemyState.Idle == true)
        {
            EnemyState.Fly = false;
            aiSimpleWalk.SetSpeedRun(Speed);
            aiSimpleWalk.SetVerticalSpeed(0);
        }
    }
    /// <summary>
    /// Flying mode: SpeedJump.y becomes the walk AI's vertical speed and SpeedJump.x its run speed.
    /// Flying also clears Idle, so only one movement mode is active.
    /// </summary>
    void Fly()
    {
        if (EnemyState.Die1 || EnemyState.Die2 || EnemyState.DieBurn)
        {
            return;
        }
        if (EnemyState.Frozen)
        {
            return;
        }
        if (EnemyState.Fly == true)
        {
            aiSimpleWalk.SetVerticalSpeed(SpeedJump.y);
            aiSimpleWalk.SetSpeedRun(SpeedJump.x);
            EnemyState.Idle = false;
        }
    }

    
    
    /// <summary>
    /// Each trigger tag maps to a state flag or an immediate action. Most branches also require
    /// this object to still be tagged "Enemy", so a body that is already dying ignores them.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D collider2D)
    {
        if (collider2D.tag == "Enemy")
        {
            gameObj = collider2D.gameObject;
            // For each enemy type there is a set of states that kill this enemy on contact. This
            // type, and EnemyE03IdleBullet, kill while running fast, ready to run, spinning, or
            // frozen and held. Otherwise a sideways hit only flips the walker.
            if(gameObj.GetComponent<Enemy1>() != null && collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
            {
                if(gameObj.GetComponent<Enemy1>().EnemyState.RunFast || gameObj.GetComponent<Enemy1>().EnemyState.RunReady || gameObj.GetComponent<Enemy1>().EnemyState.Spin
                    || (gameObj.GetComponent<Enemy1>().EnemyState.Frozen && gameObj.GetComponent<Enemy1>().FrozenHold))
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    // The death jump goes away from the side that was hit: a hit on the left sends
                    // it to +1, a hit on the right to -1.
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
                    aiSimpleWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE03IdleBullet>() != null && collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunFast || gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunReady || gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Spin
                    || (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE03IdleBullet>().FrozenHold))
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
                    aiSimpleWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE00>() != null && collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
            {
                // Same check, but this type kills only while running fast, ready to run, or frozen
                // and held. Spinning is not part of the test.
                if (gameObj.GetComponent<EnemyE00>().EnemyState.RunFast || gameObj.GetComponent<EnemyE00>().EnemyState.RunReady
                    || (gameObj.GetComponent<EnemyE00>().EnemyState.Frozen && gameObj.GetComponent<EnemyE00>().FrozenHold))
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
                    aiSimpleWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE01>() != null && collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
            {
                // For this type, and for the next three types, only spinning or being frozen and
                // held kills this enemy.
                if (gameObj.GetComponent<EnemyE01>().EnemyState.Spin
                    || (gameObj.GetComponent<EnemyE01>().EnemyState.Frozen && gameObj.GetComponent<EnemyE01>().FrozenHold))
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
                    aiSimpleWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE01IdleBullet>() != null && collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Spin
                    || (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE01IdleBullet>().FrozenHold))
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
                    aiSimpleWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE16>() != null && collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE16>().EnemyState.Spin
                    || (gameObj.GetComponent<EnemyE16>().EnemyState.Frozen && gameObj.GetComponent<EnemyE16>().FrozenHold))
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
                    aiSimpleWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE16IdleBullet>() != null && collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Spin
                    || (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE16IdleBullet>().FrozenHold))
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
                    aiSimpleWalk.Flip();
                }
            }
            
            if (gameObj.GetComponent<EnemyE02>() != null && collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
            {
                // From here on, each type kills this enemy only when it is frozen and currently
                // being thrown (FrozenHold).
                if (gameObj.GetComponent<EnemyE02>().EnemyState.Frozen && gameObj.GetComponent<EnemyE02>().FrozenHold)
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
                    aiSimpleWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE02IdleBullet>() != null && collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE02IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE02IdleBullet>().FrozenHold)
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
                    aiSimpleWalk.Flip();
                }
            }

            if (gameObj.GetComponent<EnemyE04>() != null && collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
            {
                // Another EnemyE04 that is frozen and thrown kills this one, which is how a thrown
                // ice block knocks out others.
                if (gameObj.GetComponent<EnemyE04>().EnemyState.Frozen && gameObj.GetComponent<EnemyE04>().FrozenHold)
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
                    aiSimpleWalk.Flip();
                }
            }

            if (gameObj.GetComponent<EnemyE07>() != null && collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE07>().EnemyState.Frozen && gameObj.GetComponent<EnemyE07>().FrozenHold)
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
                    aiSimpleWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE07B>() != null && collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE07B>().EnemyState.Frozen && gameObj.GetComponent<EnemyE07B>().FrozenHold)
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
                    aiSimpleWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE10>() != null && collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE10>().EnemyState.Frozen && gameObj.GetComponent<EnemyE10>().FrozenHold)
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
                    aiSimpleWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE11>() != null && collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE11>().EnemyState.Frozen && gameObj.GetComponent<EnemyE11>().FrozenHold)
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
                    aiSimpleWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE12>() != null && collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE12>().EnemyState.Frozen && gameObj.GetComponent<EnemyE12>().FrozenHold)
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
                    aiSimpleWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE13>() != null && collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE13>().EnemyState.Frozen && gameObj.GetComponent<EnemyE13>().FrozenHold)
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
                    aiSimpleWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE14>() != null && collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE14>().EnemyState.Frozen && gameObj.GetComponent<EnemyE14>().FrozenHold)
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
                    aiSimpleWalk.Flip();
                }
            }
            if (gameObj.GetComponent<EnemyE15>() != null && collider2D.tag == "Enemy" && this.gameObject.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE15>().EnemyState.Frozen && gameObj.GetComponent<EnemyE15>().FrozenHold)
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
                    aiSimpleWalk.Flip();
                }
            }
        }
        // A fire projectile starts Die1. An ice projectile freezes the enemy only if it is not
        // frozen already, and Check does the rest on the next frame.
        if (collider2D.tag == "ProjectileMain" && this.gameObject.tag == "Enemy")
        {
            if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire")
            {
                EnemyState.Die1 = true;
                HitDie();
            }
            if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice" && EnemyState.Frozen == false)
            {
                EnemyState.Frozen = true;
                EnemyState.Idle = false;
                EnemyState.Fly = false;
            }
        }
        if (collider2D.tag == "Kill" && this.gameObject.tag == "Enemy")// enemy chết bởi hit star, die1
        {
            EnemyState.Die1 = true;
            HitDie();
        }
        if (collider2D.tag == "KillAll" || collider2D.tag == "BrickUp")// enemy chết bởi hit star, die1
        {
            if(this.gameObject.tag == "Enemy" )
            {
                EnemyState.Die1 = true;
                HitDie();
            }
        }
        if (collider2D.tag == "Thung" && this.gameObject.tag == "Enemy")//chết bởi die 2
        {
            EnemyState.Die2 = true;
        }
        // Unlike the other Die1 triggers, this one spawns no hit effect.
        if (collider2D.tag == "Boom" && this.gameObject.tag == "Enemy")
        {
            EnemyState.Die1 = true;
        }
        if (collider2D.tag == "Disable"  && this.gameObject.tag == "Enemy") // bị khuất khien chết
        {
            Destroy(this.gameObject);
        }
        // Lava has no tag check, so it also burns a body that is already dying.
        if (collider2D.tag == "Lava")
        {
            EnemyState.DieBurn = true;
        }
        
    }
    
    /// <summary>
    /// Thaws six seconds after the freeze: it restores the tag, clears Frozen, turns setTeen back
    /// on, removes the ice block and reopens the latch so the enemy can freeze again.
    /// </summary>
    IEnumerator WaitForFrozen()
    {
        yield return new WaitForSeconds(6f);
        this.gameObject.tag = "Enemy";
        EnemyState.Frozen = false;
        stompable.setTeen(true);
        DestroyObject(cloneIce);
        checkIce = false;
    }
    /// <summary>
    /// Spawns the ice block and parents it before moving it, so it is placed at (+0.03, +0.4) from
    /// the enemy and then follows it.
    /// </summary>
    public void Ice()
    {
        Vector3 pos = this.transform.position;
        cloneIce = Instantiate(CubeIce, pos, Quaternion.identity) as GameObject;
        Vector3 position = new Vector3(transform.position.x + 0.03f, transform.position.y + 0.4f, transform.position.z);
        cloneIce.transform.SetParent(transform);
        cloneIce.transform.position = position;
    }
    /// <summary>
    /// Requests a throw on the next Update. Update reads and resets the flag.
    /// </summary>
    public void SetHold(bool bom)
    {
        hold = bom;
    }
    

    /// <summary>
    /// Holds the frozen body in place: both the physics and controller gravity go to zero and the
    /// rigidbody is made kinematic.
    /// </summary>
    private void TurnOffGravity()
    {
        GetComponent<Rigidbody2D>().gravityScale = 0;
        _controller.Gravity = 0;
        GetComponent<Rigidbody2D>().isKinematic = true;
    }
    /// <summary>
    /// Sets physics gravity scale to 1 and controller gravity to -15.
    /// </summary>
    private void TurnOnGravity()
    {
        GetComponent<Rigidbody2D>().gravityScale = 1;
        _controller.Gravity = -15;
    }
    /// <summary>
    /// Handles the Die2 death: the body is squashed flat, stopped in place and removed after one
    /// second.
    /// </summary>
    void Die2()
    {
        if (EnemyState.Die2 == true)
        {
            this.gameObject.layer = 0;
            stompable.setTeen(false);
            if (checkDie2 == false)
            {
                checkDie2 = true;
                // Awards twice the shared chain value, then doubles it. For example, with
                // PointDemEnemy at 100 this awards 200 and leaves 200, so the next Die2 awards
                // 400.
                GameManager.Instance.AddPoints(GameManager.Instance.PointDemEnemy * 2);
                textPoint.GetComponent<MoveText>().SetText(GameManager.Instance.PointDemEnemy * 2);
                Vector3 position = new Vector3(this.transform.position.x, this.transform.position.y + 0.8f, this.transform.position.z);
                GameObject clone = Instantiate(textPoint, position, Quaternion.identity) as GameObject;
                GameManager.Instance.demEnemy++;
                GameManager.Instance.PointDemEnemy *= 2;
            }
            // Flattens the sprite to 30% height, zeroes the velocity and stops the walker.
            this.transform.localScale = new Vector3(1, 0.3f, 1);
            this.GetComponent<Rigidbody2D>().velocity = new Vector3(0f, 0f);
            aiSimpleWalk.SetSpeedRun(0);
            stompable.setTeen(false);
            StartCoroutine("WaitForDie2");
        }
    }
    IEnumerator WaitForDie2()
    {
        yield return new WaitForSeconds(1f);
        Destroy(this.gameObject);
    }
    public void SetHoldUp(bool x)
    {
        HoldUp = x;
    }

    /// <summary>
    /// Handles the lava death: the body is untagged and moved to layer 0, then a fire effect is
    /// spawned once as a child and the body is removed after 0.5 s, taking the child with it.
    /// </summary>
    void DieBurn()
    {
        if (EnemyState.DieBurn == true)
        {
            this.gameObject.tag = "Untagged";
            this.gameObject.layer = 0;
            if(checkBurn == false)
            {
                checkBurn = true;
                Vector3 position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                GameObject clone = Instantiate(FireBurn, position, Quaternion.identity) as GameObject;
                clone.transform.SetParent(transform);
                Destroy(this.gameObject, 0.5f);
            }
        }
    }


}

/// <summary>
/// Plain flag set that Initialize resets. The flags do not exclude one another; EnemyE04's handlers
/// decide which one takes effect.
/// </summary>
public class EnemyE04State
{
    public bool Idle { get; set; }
    public bool Frozen { get; set; }
    public bool Fly { get; set; }
    public bool Die2 { get; set; }
    public bool Die1 { get; set; }
    public bool DieBurn { get; set; }
    public virtual void Initialize()
    {
        Idle = false;
        Frozen = false;
        Fly = false;
        Die2 = false;
        Die1 = false;
        DieBurn = false;
    }
}
