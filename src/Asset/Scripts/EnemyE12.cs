/*
 * Drives an enemy that crawls along platform surfaces. Each frame it probes two short rays per
 * side and picks a movement direction and rotation from which sides touch. It can also be frozen
 * in an ice block for six seconds, thrown by the player, killed by contacts and burned by lava.
 * Update runs a fixed sequence: CheckRayCast refreshes the contact flags, Idle starts a Check
 * coroutine that turns those flags into a direction and sets the velocity, then Frozen, Die and
 * DieBurn act on the shared EnemyE12State flags, and RaycastCheckDirection picks the side for the
 * death jump. Triggers, coroutines and FixedUpdate change those flags between frames.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
public class EnemyE12 : MonoBehaviour
{
    /// <summary>
    /// Sideways shift of each probe ray's origin from the center, so every side gets two parallel
    /// rays; with 0.25 the two downward rays start at x+0.25 and x-0.25.
    /// </summary>
    public float offSet = 0.25f;
    /// <summary>
    /// Layers the surface probes in CheckRayCast can hit.
    /// </summary>
    public LayerMask PlatformMask;
    /// <summary>
    /// Length of each of the eight surface probe rays.
    /// </summary>
    public float _holeDetectionRayLength = 0.5f;
    public int n;
    /// <summary>
    /// The eight contact flags are rewritten every frame by CheckRayCast; for up and down, 1 is the
    /// ray at +offSet on x and 2 the one at -offSet, and for right and left, 1 is at +offSet on y
    /// and 2 at -offSet.
    /// </summary>
    public bool up1;
    public bool up2;
    public bool down1;
    public bool down2;
    public bool right1;
    public bool right2;
    public bool left1;
    public bool left2;
    /// <summary>
    /// Multiplied by the unit direction in Idle to give the velocity.
    /// </summary>
    public float speed;
    /// <summary>
    /// Created in Start, set by triggers, coroutines and FixedUpdate, and read every Update.
    /// </summary>
    public EnemyE12State EnemyState { get; protected set; }
    /// <summary>
    /// Ensures the ice block and its six-second timer start only once per freeze; WaitForFrozen
    /// clears it.
    /// </summary>
    private bool checkIce;
    /// <summary>
    /// Ice instance parented to this enemy; it is destroyed when the freeze ends.
    /// </summary>
    private GameObject cloneIce;
    public GameObject CubeIce;
    private Transform player;
    public int PointsToAdd = 50;
    /// <summary>
    /// Becomes true the first frame this enemy is seen with a parent while frozen; nothing shown
    /// resets it.
    /// </summary>
    private bool checkParent;
    public GameObject textPoint;
    /// <summary>
    /// Ensures points and score text are produced once, even though Die runs every frame while
    /// dying.
    /// </summary>
    private bool checkDie1;
    /// <summary>
    /// Delay in seconds that Check waits before applying the turns that yield.
    /// </summary>
    public float tg;
    /// <summary>
    /// Unit components (-1, 0 or 1) chosen by Check and applied as velocity by Idle.
    /// </summary>
    private float directionHorizontal;
    private float directionVertical;
    /// <summary>
    /// Enabled only while frozen and not yet parented.
    /// </summary>
    public GameObject ground;
    void Start()
    {
        // Layer 12 while active; Update switches it to 10 while frozen, and Die and DieBurn set it
        // to 0.
        gameObject.layer = 12;
        gameObject.tag = "Enemy";
        // FixedUpdate needs the player's transform to aim a throw. If none is found, Start returns
        // before EnemyState and player are assigned.
        GameObject playerGameObject = GameObject.FindGameObjectWithTag("Player");
        if (playerGameObject == null)
        {
            Debug.LogError("Couldn't find an object with tag 'Player'");
            return;
        }
        player = playerGameObject.transform;
        // Only Idle is set after Initialize, so the enemy starts crawling on the first Update.
        EnemyState = new EnemyE12State();
        EnemyState.Initialize();
        EnemyState.Idle = true;
        // With no gravity, the velocity set by Idle is the only thing that moves the enemy, which
        // lets it stay on walls and ceilings.
        GetComponent<Rigidbody2D>().gravityScale = 0f;
    }

    void Update()
    {
        // Contacts are refreshed first so that Check, started from Idle, reads this frame's flags.
        CheckRayCast();
        Idle();
        Frozen();
        Die();
        DieBurn();
        RaycastCheckDirection();
        // While frozen, the layer is 10. Until a parent appears, the ground object is shown and
        // the body is made kinematic with no gravity; once a parent is seen, ground is hidden and
        // checkParent stops the first branch from turning it back on.
        if (EnemyState.Frozen)
        {
            gameObject.layer = 10;
            if (checkParent == false)
            {
                ground.SetActive(true);
                TurnOffGravity();
            }
            if (gameObject.transform.parent != null)
            {
                ground.SetActive(false);
                checkParent = true;
            }
        }
        else
        {
            // Outside a freeze, the layer returns to 12 and ground is hidden every frame.
            gameObject.layer = 12;
            ground.SetActive(false);
        }
    }
    /// <summary>
    /// Casts eight rays along the world axes from the current position, ignoring rotation: two down
    /// and two up shifted ±offSet on x, and two right and two left shifted ±offSet on y. At (2,3)
    /// with offSet 0.25, the down rays start at (2.25,3) and (1.75,3). A hit sets its flag; a miss
    /// clears it.
    /// </summary>
    private void CheckRayCast()
    {
        Vector2 rayCastPointDown1 = new Vector2(transform.position.x + offSet, transform.position.y);
        RaycastHit2D hitDown1 = CorgiRayCast(rayCastPointDown1, Vector2.down, _holeDetectionRayLength, PlatformMask, true, Color.gray);
        if (hitDown1)
        {
            down1 = true;
        }
        else
        {
            down1 = false;
        }

        Vector2 rayCastPointDown2 = new Vector2(transform.position.x - offSet, transform.position.y);
        RaycastHit2D hitDown2 = CorgiRayCast(rayCastPointDown2, Vector2.down, _holeDetectionRayLength, PlatformMask, true, Color.gray);
        if (hitDown2)
        {
            down2 = true;
        }
        else
        {
            down2 = false;
        }

        Vector2 rayCastPointUp1 = new Vector2(transform.position.x + offSet, transform.position.y);
        RaycastHit2D hitUp1 = CorgiRayCast(rayCastPointUp1, Vector2.up, _holeDetectionRayLength, PlatformMask, true, Color.green);
        if (hitUp1)
        {
            up1 = true;
            // A hit above, right or left also sets gravityScale to zero; a hit below leaves
            // gravityScale as it is.
            GetComponent<Rigidbody2D>().gravityScale = 0;
        }
        else
        {
            up1 = false;
        }

        Vector2 rayCastPointUp2 = new Vector2(transform.position.x - offSet, transform.position.y);
        RaycastHit2D hitUp2 = CorgiRayCast(rayCastPointUp2, Vector2.up, _holeDetectionRayLength, PlatformMask, true, Color.green);
        if (hitUp2)
        {
            up2 = true;
            GetComponent<Rigidbody2D>().gravityScale = 0;
        }
        else
        {
            up2 = false;
        }

        Vector2 rayCastPointRight1 = new Vector2(transform.position.x, transform.position.y + offSet);
        RaycastHit2D hitRight1 = CorgiRayCast(rayCastPointRight1, Vector2.right, _holeDetectionRayLength, PlatformMask, true, Color.yellow);
        if (hitRight1)
        {
            right1 = true;
            GetComponent<Rigidbody2D>().gravityScale = 0;
        }
        else
        {
            right1 = false;
        }
        Vector2 rayCastPointRight2 = new Vector2(transform.position.x, transform.position.y - offSet);
        RaycastHit2D hitRight2 = CorgiRayCast(rayCastPointRight2, Vector2.right, _holeDetectionRayLength, PlatformMask, true, Color.yellow);
        if (hitRight2)
        {
            right2 = true;
            GetComponent<Rigidbody2D>().gravityScale = 0;
        }
        else
        {
            right2 = false;
        }
        Vector2 rayCastPointLeft1 = new Vector2(transform.position.x, transform.position.y + offSet);
        RaycastHit2D hitLeft1 = CorgiRayCast(rayCastPointLeft1, Vector2.left, _holeDetectionRayLength, PlatformMask, true, Color.grey);
        if (hitLeft1)
        {
            left1 = true;
            GetComponent<Rigidbody2D>().gravityScale = 0;
        }
        else
        {
            left1 = false;
        }
        Vector2 rayCastPointLeft2 = new Vector2(transform.position.x, transform.position.y - offSet);
        RaycastHit2D hitLeft2 = CorgiRayCast(rayCastPointLeft2, Vector2.left, _holeDetectionRayLength, PlatformMask, true, Color.grey);
        if (hitLeft2)
        {
            left2 = true;
            GetComponent<Rigidbody2D>().gravityScale = 0;
        }
        else
        {
            left2 = false;
        }
    }
    /// <summary>
    /// While idle and not frozen, a new Check coroutine starts every frame, and velocity is set
    /// from the last chosen direction. With directionHorizontal -1 and speed 2 the velocity is
    /// (-2,0). Several Check runs can be waiting at once.
    /// </summary>
    private void Idle()
    {
        if (EnemyState.Idle && !EnemyState.Frozen)
        {
            StartCoroutine("Check");
            GetComponent<Rigidbody2D>().velocity = new Vector2(directionHorizontal * speed, directionVertical * speed);
        }
    }
    /// <summary>
    /// Maps the contact flags to a direction and a Z rotation. Rules are tested in order, so a
    /// later match overwrites an earlier one in the same pass. Flags are fields read live, so a
    /// rule tested after a wait sees the values of that later frame. If localScale.x is exactly 0,
    /// neither branch runs.
    /// </summary>
    IEnumerator Check()
    {
        // With positive scale the enemy moves left on a floor, up a left wall, right along a
        // ceiling and down a right wall.
        if(transform.localScale.x > 0)
        {
            // Only floor contact: move left with rotation 0.
            if (down1 == true && down2 == true && left2 ==false && right2 == false && left1 == false && right2 == false)
            {
                directionHorizontal = -1f;
                directionVertical = 0f;
                transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            // Floor and left wall at once is an inner corner, so the enemy turns to climb the wall
            // (0,1) at 270 degrees.
            if(down1 == true && down2 ==true && left1 == true && left2 == true)
            {
                transform.rotation = Quaternion.Euler(0, 0, 270);
                directionVertical = 1f;
                directionHorizontal = 0f;
            }
            if(down1 == false && left1 == true&& left2 == true && right1 == false && up1 == false)
            {
                directionHorizontal = 0f;
                directionVertical = 1f;
                transform.rotation = Quaternion.Euler(0, 0, 270);
            }
            // Left wall meeting the ceiling: the enemy turns to run right along it upside down, at
            // 180 degrees.
            if(left1 == true && left2 == true && up1 == true && up2 == true)
            {
                transform.rotation = Quaternion.Euler(0, 0, 180);
                directionHorizontal = 1f;
                directionVertical = 0f;
            }
            if(up1 == true && up2 == true && left1 == false && left2 == false && right1 == false)
            {
                directionVertical = 0f;
                directionHorizontal = 1f;
                transform.rotation = Quaternion.Euler(0, 0, 180);
            }
            // Ceiling meeting the right wall: the enemy heads down at 90 degrees.
            if(up1 == true && up2 == true && right1 == true && right2 == true)
            {
                directionHorizontal = 0f;
                directionVertical = -1f;
                transform.rotation = Quaternion.Euler(0, 0, 90);
            }
            if(down1 == false && right1 == true && right2 == true && up1 == false)
            {
                directionHorizontal = 0f;
                directionVertical = -1f;
                transform.rotation = Quaternion.Euler(0, 0, 90);
            }
            // Right wall meeting the floor: the enemy goes back to moving left at rotation 0.
            if(right1 == true && right2 == true && down1 == true && down2 == true)
            {
                directionVertical = 0;
                directionHorizontal = -1f;
                transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            // Outer edges wait tg seconds before turning. Moving left on a floor, when down2 (at
            // x-offSet) loses the platform while down1 still hits, the enemy turns down (0,-1) at
            // 90 degrees and wraps round the edge. The wait also delays every rule after this one.
            if(down1 == true && down2 == false && left1 == false && right1 == false)
            {
                yield return new WaitForSeconds(tg);
                directionHorizontal = 0f;
                directionVertical = -1f;
                transform.rotation = Quaternion.Euler(0, 0, 90);
                
            }
            // Only the upper right ray still touches the right wall, so after the delay the enemy
            // turns right onto the top, at 180 degrees.
            if(right1 == true && right2 == false && up1 == false && down1 == false)
            {
                yield return new WaitForSeconds(tg);
                directionHorizontal = 1f;
                directionVertical = 0f;
                transform.rotation = Quaternion.Euler(0, 0, 180);
            }
            // Only the left ceiling ray still hits, so after the delay the enemy turns up around
            // the ceiling's end, at 270 degrees.
            if(up2 == true && up1 == false && left1 == false && right1 == false)
            {
                yield return new WaitForSeconds(tg);
                directionHorizontal = 0f;
                directionVertical = 1f;
                transform.rotation = Quaternion.Euler(0, 0, 270);
            }
            // Only the lower left ray still touches the left wall, so after the delay the enemy
            // moves left under the wall's end, at rotation 0.
            if(left2 == true && left1 == false && up1 == false && down1 == false)
            {
                yield return new WaitForSeconds(tg);
                directionHorizontal = -1f;
                directionVertical = 0f;
                transform.rotation = Quaternion.Euler(0, 0, 0);
            }
        }
        // Negative scale mirrors the route: right on a floor, up a right wall, left along a
        // ceiling, down a left wall. Every rule here waits tg before applying, so each match also
        // delays the rules after it.
        if (transform.localScale.x < 0)
        {
            // Only floor contact: after the delay, move right at rotation 0.
            if (down1 == true && down2 == true && right1 == false && left1 == false && right2 == false)
            {
                yield return new WaitForSeconds(tg);
                directionHorizontal = 1f;
                directionVertical = 0f;
                transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            // Floor plus right wall is an inner corner: climb the wall (0,1) at 90 degrees.
            if (down1 == true && down2 == true && right1 == true && right2 == true)
            {
                yield return new WaitForSeconds(tg);
                directionHorizontal = 0f;
                directionVertical = 1f;
                transform.rotation = Quaternion.Euler(0, 0, 90);
            }
            if (right1 == true && right2 == true && down1 == false && up1 == false)
            {
                yield return new WaitForSeconds(tg);
                directionHorizontal = 0f;
                directionVertical = 1f;
                transform.rotation = Quaternion.Euler(0, 0, 90);
            }
            if (right1 == true && right2 == true && up1 == true && up2 == true)
            {
                yield return new WaitForSeconds(tg);
                directionHorizontal = -1f;
                directionVertical = 0f;
                transform.rotation = Quaternion.Euler(0, 0, 180);
            }
            if (up1 == true && up2 == true && right1 == false && left1 == false && right2 == false)
            {
                yield return new WaitForSeconds(tg);
                directionHorizontal = -1f;
                directionVertical = 0f;
                transform.rotation = Quaternion.Euler(0, 0, 180);
            }
            // Ceiling meeting the left wall: head down at 270 degrees.
            if (up1 == true && up2 == true && left1 == true && left2 == true)
            {
                yield return new WaitForSeconds(tg);
                directionHorizontal = 0f;
                directionVertical = -1f;
                transform.rotation = Quaternion.Euler(0, 0, 270);
            }
            if (left1 == true && left2 == true && up1 == false && down1 == false)
            {
                yield return new WaitForSeconds(tg);
                directionHorizontal = 0;
                directionVertical = -1f;
                transform.rotation = Quaternion.Euler(0, 0, 270);
            }
            // Left wall meeting the floor: resume moving right at rotation 0.
            if (left1 == true && left2 == true && down1 == true && down2 == true)
            {
                yield return new WaitForSeconds(tg);
                directionVertical = 0f;
                directionHorizontal = 1f;
                transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            // Moving right on a floor, when down1 (at x+offSet) loses the platform while down2
            // still hits, the enemy turns down at 270 degrees around the edge.
            if (down2 == true && down1 == false && left1 == false && right1 == false)
            {
                yield return new WaitForSeconds(tg);
                directionHorizontal = 0f;
                directionVertical = -1f;
                transform.rotation = Quaternion.Euler(0, 0, 270);
            }
            if (left1 == true && left2 == false && up1 == false && down1 == false)
            {
                yield return new WaitForSeconds(tg);
                directionHorizontal = -1f;
                directionVertical = 0f;
                transform.rotation = Quaternion.Euler(0, 0, 180);
            }
            if (up1 == true && up2 == false && left1 == false && right1 == false)
            {
                yield return new WaitForSeconds(tg);
                directionHorizontal = 0;
                directionVertical = 1f;
                transform.rotation = Quaternion.Euler(0, 0, 90);
            }
            if (right2 == true && right1 == false && up1 == false && up2 == false)
            {
                yield return new WaitForSeconds(tg);
                directionHorizontal = 1f;
                directionVertical = 0f;
                transform.rotation = Quaternion.Euler(0, 0, 0);
            }
        }
        
    }
    /// <summary>
    /// Draws the ray for debugging, then returns the first collider on the mask within rayDistance.
    /// A RaycastHit2D converts to true only when something was hit, which is how callers test it.
    /// </summary>
    public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
    {
        // we cast our ray
        Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
        RaycastHit2D hit = Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
        return hit;
    }
    /// <summary>
    /// Runs every frame while Die is set. Untagging the enemy stops every trigger branch that
    /// requires the Enemy tag, and clearing Idle stops Idle from setting velocity.
    /// </summary>
    void Die()
    {
        if (EnemyState.Die)
        {
            gameObject.layer = 0;
            if (!checkDie1)
            {
                checkDie1 = true;
                PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);
                // The value is set on the textPoint object itself, which is then instantiated 0.8
                // units above the enemy.
                textPoint.GetComponent<MoveText>().SetText(PointsToAdd);
                Vector3 posText = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
                GameObject clone = Instantiate(textPoint, posText, Quaternion.identity) as GameObject;
                Debug.Log("ssss");
            }
            gameObject.tag = "Untagged";
            EnemyState.Idle = false;
            // The jump target is offset by direction times EndValueDie.x sideways and by
            // EndValueDie.y vertically. At (4,2) with direction -1 and EndValueDie (1.5,-3), the
            // target is (2.5,-1).
            Vector3 position = new Vector3((transform.position.x + direction * (EndValueDie.x)), transform.position.y + EndValueDie.y, 0);

            // A new two-second DOJump of height HightDie starts only when no death tween exists or
            // the last one has stopped playing.
            if (myAnim0 == null || !myAnim0.IsPlaying())
            {
                myAnim0 = transform.DOJump(position, HightDie, 1, 2f);
            }
            // A WaitForDie coroutine starts on every frame this branch runs; the first one to
            // finish destroys the object about two seconds after death began.
            StartCoroutine("WaitForDie");
        }
    }
    IEnumerator WaitForDie()
    {
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }
    /// <summary>
    /// Sign of the horizontal death-jump offset. RaycastCheckDirection sets it, or the player's
    /// facing sets it in a throw; while nothing has set it, it is 0 and the jump stays at the same
    /// x.
    /// </summary>
    private float direction;
    private RaycastHit2D rayCheckRight1;
    private RaycastHit2D rayCheckLeft1;
    private RaycastHit2D rayCheckRight2;
    private RaycastHit2D rayCheckLeft2;
    /// <summary>
    /// Length and layers of the four rays in RaycastCheckDirection.
    /// </summary>
    public float RayLength;
    public float HightDie;
    public Vector3 EndValueDie;
    public GameObject Hiteffect;
    public LayerMask LayerMask;
    /// <summary>
    /// Current death tween, kept so Die does not start another while it plays.
    /// </summary>
    Sequence myAnim0;
    /// <summary>
    /// Casts rays left and right from heights +0.15 and +0.55, each RayLength long on LayerMask. A
    /// hit on the left sets direction to 1, and a hit on the right sets it to -1. Right is checked
    /// last, so it wins when both sides hit; with no hits the old value stays.
    /// </summary>
    private void RaycastCheckDirection()
    {
        Vector2 start1 = new Vector2(transform.position.x, transform.position.y + 0.15f);
        Vector2 start2 = new Vector2(transform.position.x, transform.position.y + 0.55f);
        rayCheckRight1 = CorgiRayCast(start1, Vector2.right, RayLength, LayerMask, true, Color.yellow);
        rayCheckLeft1 = CorgiRayCast(start1, Vector2.left, RayLength, LayerMask, true, Color.yellow);
        rayCheckRight2 = CorgiRayCast(start2, Vector2.right, RayLength, LayerMask, true, Color.yellow);
        rayCheckLeft2 = CorgiRayCast(start2, Vector2.left, RayLength, LayerMask, true, Color.yellow);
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
    /// Spawns Hiteffect 0.2 above the center and removes it after half a second.
    /// </summary>
    void HitDie()
    {
        Vector2 posHitEffect = new Vector2(transform.position.x, transform.position.y + 0.2f);
        GameObject clone = Instantiate(Hiteffect, posHitEffect, Quaternion.identity) as GameObject;
        if (clone != null)
        {
            Destroy(clone, 0.5f);
        }
    }
    /// <summary>
    /// While frozen, Idle is cleared so the enemy stops crawling. On the first frozen frame it
    /// schedules Ice and starts the six-second WaitForFrozen; checkIce keeps later frames from
    /// repeating this.
    /// </summary>
    void Frozen()
    {
        if (EnemyState.Frozen)
        {
            EnemyState.Idle = false;
            EnemyState.Idle = false;
            if (!checkIce)
            {
                Debug.Log("hahaha");
                Invoke("Ice", 0f);
                checkIce = true;
                StartCoroutine("WaitForFrozen");
            }
        }
    }
    /// <summary>
    /// After six seconds it unfreezes the enemy, resumes crawling, removes the ice block and clears
    /// checkIce so a later freeze works again.
    /// </summary>
    IEnumerator WaitForFrozen()
    {
        yield return new WaitForSeconds(6f);
        EnemyState.Frozen = false;
        EnemyState.Idle = true;
        DestroyObject(cloneIce);
        checkIce = false;
    }
    /// <summary>
    /// Creates the ice block at the enemy's position and parents it to the enemy so it follows. The
    /// position is set again after SetParent so it stays centered.
    /// </summary>
    public void Ice()
    {
        Vector3 posIce = this.transform.position;
        cloneIce = Instantiate(CubeIce, posIce, Quaternion.identity) as GameObject;
        Vector3 posParentIce = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        cloneIce.transform.SetParent(this.transform);
        cloneIce.transform.position = posParentIce;
    }
    /// <summary>
    /// Request flag set through SetHold; the next FixedUpdate acts on it once and clears it.
    /// </summary>
    public bool hold;
    /// <summary>
    /// Once true, every FixedUpdate keeps Frozen false and Die true.
    /// </summary>
    private bool checkHoldDown;
    /// <summary>
    /// Another EnemyE12's OnTriggerEnter2D reads this together with Frozen to decide whether
    /// touching this one kills it.
    /// </summary>
    public bool FrozenHold = false;
    public float ThrowForceUp;
    /// <summary>
    /// When true, the throw skips the upward force and does not change direction.
    /// </summary>
    private bool HoldUp;
    /// <summary>
    /// Last enemy this one touched, reused for every type check in OnTriggerEnter2D.
    /// </summary>
    GameObject gameObj;
    public void OnTriggerEnter2D(Collider2D collider2D)
    {
        // Contacts with other enemies count only while both objects are still tagged Enemy. Each
        // block checks one enemy type for a lethal state; a lethal match sets Die and shows the
        // hit effect.
        if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
        {
            gameObj = collider2D.gameObject;
            // An Enemy1 is lethal while running fast, getting ready to run, spinning, or frozen
            // and held.
            if (gameObj.GetComponent<Enemy1>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObj.GetComponent<Enemy1>().EnemyState.RunFast || gameObj.GetComponent<Enemy1>().EnemyState.RunReady || gameObj.GetComponent<Enemy1>().EnemyState.Spin || ((gameObj.GetComponent<Enemy1>().EnemyState.Frozen == true) && gameObj.GetComponent<Enemy1>().FrozenHold))
                    {
                        EnemyState.Die = true;
                        HitDie();
                    }
                }

            }
            if (gameObj.GetComponent<EnemyE03IdleBullet>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunFast || gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunReady || gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Spin || ((gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Frozen == true) && gameObj.GetComponent<EnemyE03IdleBullet>().FrozenHold))
                    {
                        EnemyState.Die = true;
                        HitDie();
                    }
                }

            }
            // An EnemyE00 is lethal while running fast, getting ready to run, or frozen and held;
            // spinning is not checked. The && binds before the ||.
            if (gameObj.GetComponent<EnemyE00>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObj.GetComponent<EnemyE00>().EnemyState.RunFast || gameObj.GetComponent<EnemyE00>().EnemyState.RunReady || (gameObj.GetComponent<EnemyE00>().EnemyState.Frozen == true) && gameObj.GetComponent<EnemyE00>().FrozenHold)
                    {
                        EnemyState.Die = true;
                        HitDie();
                    }
                }

            }
            // For EnemyE01, EnemyE01IdleBullet, EnemyE16 and EnemyE16IdleBullet, only spinning or
            // being frozen and held is lethal.
            if (gameObj.GetComponent<EnemyE01>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObj.GetComponent<EnemyE01>().EnemyState.Spin || (gameObj.GetComponent<EnemyE01>().EnemyState.Frozen == true) && gameObj.GetComponent<EnemyE01>().FrozenHold)
                    {
                        EnemyState.Die = true;
                        HitDie();
                    }
                }

            }
            if (gameObj.GetComponent<EnemyE01IdleBullet>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Spin || (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Frozen == true) && gameObj.GetComponent<EnemyE01IdleBullet>().FrozenHold)
                    {
                        EnemyState.Die = true;
                        HitDie();
                    }
                }

            }
            if (gameObj.GetComponent<EnemyE16>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObj.GetComponent<EnemyE16>().EnemyState.Spin || (gameObj.GetComponent<EnemyE16>().EnemyState.Frozen == true) && gameObj.GetComponent<EnemyE16>().FrozenHold)
                    {
                        EnemyState.Die = true;
                        HitDie();
                    }
                }

            }
            if(gameObj.GetComponent<EnemyE16IdleBullet>() != null)
            {
                if(collider2D.tag == "Enemy")
                {
                    if(gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Spin || (gameObj.GetComponent<EnemyE16IdleBullet>().EnemyState.Frozen == true) && gameObj.GetComponent<EnemyE16IdleBullet>().FrozenHold)
                    {
                        EnemyState.Die = true;
                        HitDie();
                    }
                }
            }
            // From here on, each type is lethal only when it is frozen and held.
            if (gameObj.GetComponent<EnemyE02>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if ((gameObj.GetComponent<EnemyE02>().EnemyState.Frozen == true) && gameObj.GetComponent<EnemyE02>().FrozenHold)
                    {
                        EnemyState.Die = true;
                        HitDie();
                    }
                }

            }
            if (gameObj.GetComponent<EnemyE02IdleBullet>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if (gameObj.GetComponent<EnemyE02IdleBullet>().EnemyState.Frozen == true && gameObj.GetComponent<EnemyE02IdleBullet>().FrozenHold)
                    {
                        EnemyState.Die = true;
                        HitDie();
                    }
                }

            }
            if (gameObj.GetComponent<EnemyE04>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if ((gameObj.GetComponent<EnemyE04>().EnemyState.Frozen == true) && gameObj.GetComponent<EnemyE04>().FrozenHold)
                    {
                        EnemyState.Die = true;
                        HitDie();
                    }
                }

            }
            if (gameObj.GetComponent<EnemyE07>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if ((gameObj.GetComponent<EnemyE07>().EnemyState.Frozen == true) && gameObj.GetComponent<EnemyE07>().FrozenHold)
                    {
                        EnemyState.Die = true;
                        HitDie();
                    }
                }

            }
            if (gameObj.GetComponent<EnemyE07B>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if ((gameObj.GetComponent<EnemyE07B>().EnemyState.Frozen == true) && gameObj.GetComponent<EnemyE07B>().FrozenHold)
                    {
                        EnemyState.Die = true;
                        HitDie();
                    }
                }

            }
            if (gameObj.GetComponent<EnemyE10>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if ((gameObj.GetComponent<EnemyE10>().EnemyState.Frozen == true) && gameObj.GetComponent<EnemyE10>().FrozenHold)
                    {
                        EnemyState.Die = true;
                        HitDie();
                    }
                }

            }
            if (gameObj.GetComponent<EnemyE11>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if ((gameObj.GetComponent<EnemyE11>().EnemyState.Frozen == true) && gameObj.GetComponent<EnemyE11>().FrozenHold)
                    {
                        EnemyState.Die = true;
                        HitDie();
                    }
                }

            }
            // Another instance of this class kills on contact only when it is frozen and its
            // FrozenHold is set.
            if (gameObj.GetComponent<EnemyE12>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if ((gameObj.GetComponent<EnemyE12>().EnemyState.Frozen == true) && gameObj.GetComponent<EnemyE12>().FrozenHold)
                    {
                        EnemyState.Die = true;
                        HitDie();
                    }
                }

            }
            if (gameObj.GetComponent<EnemyE13>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if ((gameObj.GetComponent<EnemyE13>().EnemyState.Frozen == true) && gameObj.GetComponent<EnemyE13>().FrozenHold)
                    {
                        EnemyState.Die = true;
                        HitDie();
                    }
                }

            }
            if (gameObj.GetComponent<EnemyE14>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if ((gameObj.GetComponent<EnemyE14>().EnemyState.Frozen == true) && gameObj.GetComponent<EnemyE14>().FrozenHold)
                    {
                        EnemyState.Die = true;
                        HitDie();
                    }
                }

            }
            if (gameObj.GetComponent<EnemyE15>() != null)
            {
                if (collider2D.tag == "Enemy")
                {
                    if ((gameObj.GetComponent<EnemyE15>().EnemyState.Frozen == true) && gameObj.GetComponent<EnemyE15>().FrozenHold)
                    {
                        EnemyState.Die = true;
                        HitDie();
                    }
                }

            }
        }
        // Only a ProjectileMain whose ProjectileB is named "Fire" kills; any other projectile has
        // no effect here.
        if (collider2D.tag == "ProjectileMain" && gameObject.tag == "Enemy")
        {
            if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire")
            {
                EnemyState.Die = true;
                HitDie();
            }
        }
        if (collider2D.tag == "Kill" && gameObject.tag == "Enemy")
        {
            EnemyState.Die = true;
            HitDie();
        }
        if (collider2D.tag == "KillAll" && gameObject.tag == "Enemy")
        {
            EnemyState.Die = true;
            HitDie();
        }
        // Thung and Boom contacts set Die without spawning the hit effect.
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
        // Disable removes the enemy at once, with no points or death jump.
        if (collider2D.tag == "Disable")
        {
            if (gameObject.tag == "Enemy")
            {
                Destroy(this.gameObject);

            }
        }
        // Lava is not gated by the Enemy tag, so it also sets DieBurn on an enemy that is already
        // dying.
        if (collider2D.tag == "Lava")
        {
            EnemyState.DieBurn = true;
        }
    }
    /// <summary>
    /// Kinematic with no gravity, so physics forces do not move the enemy while it is frozen on
    /// ground.
    /// </summary>
    void TurnOffGravity()
    {
        GetComponent<Rigidbody2D>().gravityScale = 0;
        GetComponent<Rigidbody2D>().isKinematic = true;
    }
    /// <summary>
    /// Restores normal gravity and dynamic physics for a throw.
    /// </summary>
    void TurnOnGravity()
    {
        GetComponent<Rigidbody2D>().gravityScale = 1;
        GetComponent<Rigidbody2D>().isKinematic = false;
    }
    /// <summary>
    /// The throw vector takes its sign from the player's facing: a player scale x of -1 gives
    /// (-100,300). A hold request detaches the enemy, turns physics on and, unless HoldUp is set,
    /// records the player's facing as direction and applies the force once. After that,
    /// checkHoldDown makes each FixedUpdate set Die, so Die runs the death jump and destroys the
    /// enemy.
    /// </summary>
    void FixedUpdate()
    {
        Vector2 throwDirectionUp = new Vector2(100 * player.transform.localScale.x, 300);
        if (hold == true)
        {
            this.gameObject.transform.SetParent(null);
            FrozenHold = true;
            TurnOnGravity();
            if (!HoldUp)
            {
                Debug.Log("aaaa");
                direction = player.transform.localScale.x;
                GetComponent<Rigidbody2D>().AddForce(throwDirectionUp);
            }
            else
            {
                Debug.Log("sssss");
            }
            hold = false;
            checkHoldDown = true;
        }
        if (checkHoldDown == true)
        {
            FrozenHold = false;
            EnemyState.Frozen = false;
            EnemyState.Die = true;
        }
    }
    /// <summary>
    /// Sets the request that the next FixedUpdate turns into a throw.
    /// </summary>
    public void SetHold(bool bom)
    {
        this.hold = bom;
    }
    /// <summary>
    /// Sets whether the next throw skips the upward force.
    /// </summary>
    public void SetHoldUp(bool x)
    {
        HoldUp = x;
    }
    /// <summary>
    /// Ensures the fire effect and delayed destroy are set up only once.
    /// </summary>
    private bool checkBurn;
    public GameObject FireBurn;
    /// <summary>
    /// While DieBurn is set, the enemy is untagged and moved to layer 0 every frame. The first
    /// frame spawns FireBurn as a child so it follows the enemy, and it schedules destruction half
    /// a second later; destroying the enemy also destroys that child.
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
                Vector3 posClone = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                GameObject clone = Instantiate(FireBurn, posClone, Quaternion.identity) as GameObject;
                clone.transform.SetParent(this.transform);
                Destroy(this.gameObject, 0.5f);
            }
        }
    }
}



/// <summary>
/// Four independent flags with no rule that only one is set; Frozen and Die can both be true.
/// </summary>
public class EnemyE12State
  {
        public bool Die { get; set; }
        public bool Frozen { get; set; }
        public bool Idle { get; set; }
        public bool DieBurn { get; set; }
        /// <summary>
        /// Clears every flag; Start calls this and then sets Idle.
        /// </summary>
        public virtual void Initialize()
        {
            Die = false;
            Frozen = false;
            Idle = false;
            DieBurn = false;
        }
    }
