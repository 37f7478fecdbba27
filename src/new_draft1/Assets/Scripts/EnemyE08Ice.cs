/*
 * Runs one enemy's behaviour from flags in an EnemyE08CState object, so triggers and timers only
 * set flags and the per-frame methods act on them. Update calls Check, Die, DieBurn and the wall
 * ray casts each frame, then sets up physics for the frozen or unfrozen case and handles the stomp
 * death. Check cycles the enemy between Idle and Attack with coroutines, firing a FireE08
 * projectile on each attack, and spawns an ice cube when Frozen is set. OnTriggerEnter2D turns
 * hits from other enemies, projectiles and tagged hazards into Die1, Die2, DieBurn or Frozen.
 * Private one-shot booleans keep the spawns and score awards in these per-frame paths from
 * repeating.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class EnemyE08Ice : MonoBehaviour
{
    /// <summary>
    /// Movement component: this script changes its run speed, Flip, AvoidFalling and
    /// CheckRangerPlayer, and copies its GoesRightInitially onto each projectile.
    /// </summary>
    public AISimpleWalk aiSimpleWalk;
    public ControllerEnemy _controller;
    /// <summary>
    /// Its hit, hitLeft and hitRight flags are read here; setTeen(false) is called on the frozen
    /// and death paths, and setTeen(true) when the enemy thaws or stands alive and unfrozen.
    /// </summary>
    public Stompable2 stompable;

    #region Ai attack
    private Transform player;
    /// <summary>
    /// True from the moment an attack fires until WaitForAttack ends one second later, so a second
    /// Fire cannot start in between.
    /// </summary>
    private bool coFire=false;
    public GameObject FireE08;
    /// <summary>
    /// Set when the ice cube is spawned and cleared by WaitForFrozen, so one freeze spawns exactly
    /// one cube.
    /// </summary>
    private bool checkIce=false;
    private GameObject cloneIce;
    public GameObject CubeIce;
    /// <summary>
    /// Set to 1 when something blocks or hits the enemy on the left and -1 on the right; a
    /// right-side result overwrites a left-side one.
    /// </summary>
    private float direction;

    /// <summary>
    /// These three public fields are copied from EnemyState at the start of every Update.
    /// </summary>
    public bool attack;
    public bool idle;
    /// <summary>
    /// checkAttack is set when an attack starts and cleared when Idle starts; checkIdle is the
    /// reverse. Together they make each phase start its coroutine once.
    /// </summary>
    private bool checkAttack = false;
    private bool checkIdle = false;
    public bool frozen;
    public GameObject ground;
    private bool checkFrozen = false;
    /// <summary>
    /// Once the frozen enemy has been given a parent, this stays true, so later frozen frames no
    /// longer re-enable ground or switch gravity off.
    /// </summary>
    private bool checkParent=false;
    #endregion

    #region Ai is hit
    /// <summary>
    /// Make sure the Die1 and Die2 score is awarded once, although those death paths run every
    /// frame.
    /// </summary>
    private bool checkDie1;
    private bool checkDie2;
    #region AddScore
    public GameObject textPoint;
    /// <summary>
    /// Score for a Die1 death; Die2 uses the GameManager's PointDemEnemy counter instead.
    /// </summary>
    public int PointsToAdd = 50;
    #endregion
    public AudioClip EnemyStomp;
    private GameObject gameObj;
    /// <summary>
    /// HightDie is the jump height of the death tween. EndValueDie is the landing offset; its x
    /// part is mirrored by localScale.x.
    /// </summary>
    public float HightDie;
    public Vector3 EndValueDie;
    /// <summary>
    /// Holds the death jump tween so that a new tween is not started while one is still playing.
    /// </summary>
    private Sequence myAnim0;
    #endregion

    #region LineCasting
    public float RayLength;
    public LayerMask LayerMask = 0;
    private RaycastHit2D rayCheckRight1;
    private RaycastHit2D rayCheckLeft1;
    private RaycastHit2D rayCheckRight2;
    private RaycastHit2D rayCheckLeft2;
    #endregion

    public GameObject Hiteffect;
    public float ThrowForceUp;
    private bool HoldUp;
    private bool checkBurn;
    public GameObject FireBurn;

    /// <summary>
    /// Seconds spent in Idle before the next attack; with the one-second attack phase, one shot
    /// comes every timeIdle + 1 seconds.
    /// </summary>
    public float timeIdle = 3;

    /// ///////////////Property/////////////////
    public EnemyE08CState EnemyState { get; protected set; }

    /// ///////////////Methods/////////////////

    private void Start()
    {
        #region Tạo tag
        // Layer 12 is the alive layer. Update restores it while the enemy is alive and unfrozen,
        // uses 10 while frozen and 0 after death.
        gameObject.tag = "Enemy";
        gameObject.layer = 12;
        #endregion
        #region Lay toa do Player
        GameObject objplayer = GameObject.FindGameObjectWithTag("Player");
        
        // Returns before EnemyState is created, so the state object exists only when a
        // Player-tagged object is found.
        if (objplayer == null)
        {
            Debug.LogError("Couldn't find an object with tag 'Player'");
            return;
        }
        player = objplayer.transform;
        #endregion
        #region trang thai
        // Starting in Idle makes Check start WaitForIdle on the first frame, which starts the
        // idle/attack cycle.
        EnemyState = new EnemyE08CState();
        EnemyState.Initialize();
        EnemyState.Idle = true;
        #endregion
    }
    void Update()
    {
        // Check runs first so that flags it sets this frame, and flags set by triggers since the
        // last frame, reach Die and DieBurn in the same Update.
        Check();
        Die();
        DieBurn();

        RaycastCheckDirection();

        attack = EnemyState.Attack;
        idle = EnemyState.Idle;
        frozen = EnemyState.Frozen;

        #region Check Frozen
        // While frozen, the ground object is on and gravity is off until something parents this
        // transform. Once parented, ground is disabled and the walker stops avoiding falls and
        // checking for the player.
        if (EnemyState.Frozen)
        {
            gameObject.layer = 10;
            stompable.setTeen(false);
            if (checkParent == false)
            {
                ground.SetActive(true);
                TurnOffGravity();
            }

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
            // Runs every unfrozen frame. The layer and setTeen are restored only if no death flag
            // is set, so a dying enemy stays on layer 0.
            if (!EnemyState.Die1 && !EnemyState.Die2  && !EnemyState.DieBurn)
            {
                gameObject.layer = 12;
                stompable.setTeen(true);
            }
            TurnOnGravity();
            ground.SetActive(false);
            // Unparenting every unfrozen frame releases the enemy from anything it was attached to
            // while frozen.
            gameObject.transform.SetParent(null);
        }
        #endregion

        #region Kich hoat hieu ung bien mat
        // Die2 is the stomp or crate death: the enemy is flattened to 0.3 height, stopped,
        // untagged and destroyed shortly after.
        if (EnemyState.Die2)
        {
            gameObject.layer = 0;
            if (checkDie2 == false)
            {
                checkDie2 = true;
                // Awards double the current PointDemEnemy, then doubles the counter. With
                // PointDemEnemy at 100, this stomp gives 200 and the next one gives 400.
                PersistentSingleton<GameManager>.Instance.AddPoints(PersistentSingleton<GameManager>.Instance.PointDemEnemy*2);
                // SetText is called on the prefab before it is instantiated below, so the value is
                // set on the object that gets cloned.
                textPoint.GetComponent<MoveText>().SetText(PersistentSingleton<GameManager>.Instance.PointDemEnemy*2);
                Vector3 pointSpawn = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
                GameObject TxtPoint = Instantiate(textPoint, pointSpawn, Quaternion.identity) as GameObject;
                PersistentSingleton<GameManager>.Instance.demEnemy++;
                PersistentSingleton<GameManager>.Instance.PointDemEnemy = PersistentSingleton<GameManager>.Instance.PointDemEnemy * 2;
            }
            gameObject.tag = "Untagged";
            transform.localScale = new Vector3(1f, 0.3f, 1f);
            aiSimpleWalk.SetSpeedRun(0f);
            stompable.setTeen(false);
            // A new WaitForDie2 starts on every Die2 frame; the earliest one destroys the object
            // 0.5 s after the stomp.
            StartCoroutine(WaitForDie2());
            // Clears the controller's collision flags each frame while the flattened enemy waits
            // to be destroyed.
            _controller.State.IsCollidingAbove = false;
            _controller.State.IsCollidingRight = false;
            _controller.State.IsCollidingLeft = false;
        }
        #endregion
    }

    /// <summary>
    /// Re-arms the stomp check 0.5 s after a stomp, so one continuous contact is not handled every
    /// frame.
    /// </summary>
    IEnumerator WaitForHeath()
    {
        yield return new WaitForSeconds(0.5f);
        check = true;
    }

    IEnumerator WaitForDie2()
    {
        yield return new WaitForSeconds(0.5f);

        Destroy(gameObject);
    }

    /// <summary>
    /// Gate for the stomp branch in Check; it is false for 0.5 s after each stomp.
    /// </summary>
    private bool check=true;
    private void Check()
    {
        #region Die stomp
        // A stomp always leads to the Die2 death; the sound plays only if a clip is assigned.
        if (stompable.hit && check)
        {
            check = false;
            StartCoroutine(WaitForHeath());
            EnemyState.Die2 = true;
            if (EnemyStomp != null)
            {
                PersistentSingleton<SoundsManager>.Instance.PlaySound(EnemyStomp, transform.position);
            }
        }
        #endregion
        #region Click Attack
        // Any death flag stops the AI and returns at once, so the frozen and idle sections below
        // never run for a dying enemy.
        if (EnemyState.Die1 || EnemyState.Die2 || EnemyState.DieBurn)
        {
            stompable.setTeen(false);
            EnemyState.Attack = false;
            EnemyState.Idle = false;
            return;
        }
        else if (EnemyState.Attack && checkAttack == false && !EnemyState.Frozen && !stompable.hit && !coFire)
        {
            checkAttack = true;
            checkIdle = false;
            coFire = true;
            // Fire is called by name with zero delay; WaitForAttack then ends the phase after one
            // second.
            Invoke("Fire", 0);
            StartCoroutine(WaitForAttack());
        }
        #endregion

        #region Frozen
        // Every frozen frame clears Idle and Attack, which cancels the cycle. Only the first
        // frozen frame spawns the ice and starts the six-second thaw timer.
        if (EnemyState.Frozen)
        {
            Debug.Log("Frozen");
            stompable.setTeen(false);
            EnemyState.Idle = false;
            EnemyState.Attack = false;
            if(checkIce==false)
            {
                Debug.Log("Ice");
                Invoke("Ice", 0);
                checkIce = true;
                StartCoroutine(WaitForFrozen());
            }
        }
        #endregion

        #region Click Idle
        // Idle phase entry: clears Frozen and Attack, re-arms the attack gate, and starts
        // WaitForIdle, which sets Attack after timeIdle seconds.
        if (EnemyState.Idle && checkIdle == false && !stompable.hit)
        {
            EnemyState.Frozen = false;
            checkIdle = true;
            EnemyState.Attack = false;
            checkAttack = false;
            StartCoroutine(WaitForIdle());
        }
        #endregion
    }

    /// <summary>
    /// Spawns the projectile, copies the walker's start direction only when it is right, then moves
    /// the projectile 0.87 units opposite localScale.x. At x = 5 with scale.x 1 it ends at 4.13;
    /// with scale.x -1 it ends at 5.87.
    /// </summary>
    void Fire()
    {
        Vector3 pointSpawn = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        GameObject FireE = Instantiate(FireE08, pointSpawn, Quaternion.identity) as GameObject;
        if (aiSimpleWalk.GoesRightInitially==true)
        {
            FireE.GetComponent<AISimpleWalk>().GoesRightInitially = true;
        }
        FireE.transform.position = new Vector3(transform.position.x - transform.localScale.x * 0.87f, transform.position.y, transform.position.z);
    }

    /// <summary>
    /// Six seconds after freezing: the freeze ends, the ice cube is removed, Idle is re-entered
    /// with checkIdle cleared so the cycle restarts, and the enemy is unparented.
    /// </summary>
    IEnumerator WaitForFrozen()
    {
        yield return new WaitForSeconds(6f);
        EnemyState.Frozen = false;
        DestroyObject(cloneIce);
        stompable.setTeen(true);
        checkIce = false;
        checkIdle = false;
        EnemyState.Idle = true;
        gameObject.transform.SetParent(null);
    }

    #region Attack
    /// <summary>
    /// Ends the Attack phase after one second and re-opens the coFire gate.
    /// </summary>
    IEnumerator WaitForAttack()
    {
        yield return new WaitForSeconds(1);
        EnemyState.Attack = false;
        EnemyState.Idle = true;
        coFire = false;
    }
    #endregion

    #region Idle
    /// <summary>
    /// Finishes the Idle phase; Check sees Attack on its next run and fires.
    /// </summary>
    IEnumerator WaitForIdle()
    {
        yield return new WaitForSeconds(timeIdle);
        EnemyState.Attack = true;
        EnemyState.Idle = false;
    }
    #endregion

    /// <summary>
    /// The cube is parented to the enemy so it moves with it. Its position is set after parenting,
    /// in world space, 0.4 up and shifted by 0.03 × localScale.x.
    /// </summary>
    public void Ice()
    {
        Vector3 pointSpawn = transform.position;
        cloneIce = Instantiate(CubeIce, pointSpawn, Quaternion.identity) as GameObject;
        Vector3 pointIce = new Vector3(transform.position.x + transform.localScale.x *0.03f , transform.position.y + 0.4f, transform.position.z);
        cloneIce.transform.SetParent(transform);
        cloneIce.transform.position = pointIce;
    }
    
    /// ///////////////When Is Hit/////////////////
    public void OnTriggerEnter2D(Collider2D collider2D)
    {
        #region Hit By Throw Object
        // Runs only while this enemy is still tagged Enemy, so a dying, untagged enemy ignores
        // further enemy hits. Each block below checks one enemy type on the other collider. If
        // that enemy is in a harmful state, this one dies with Die1; otherwise a side contact
        // flips this one's walking direction.
        if (collider2D.tag == "Enemy" && gameObject.tag == "Enemy")
        {
            #region GC
            gameObj = collider2D.gameObject;

            if (gameObj.GetComponent<Enemy1>() != null && collider2D.tag == "Enemy")
            {
                // && binds tighter than ||, so FrozenHold qualifies only the Frozen test: RunFast,
                // RunReady or Spin alone is enough to kill.
                if (gameObj.GetComponent<Enemy1>().EnemyState.RunFast ||
                    gameObj.GetComponent<Enemy1>().EnemyState.RunReady ||
                    gameObj.GetComponent<Enemy1>().EnemyState.Spin ||
                    gameObj.GetComponent<Enemy1>().EnemyState.Frozen && gameObj.GetComponent<Enemy1>().FrozenHold)
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    // Records which side the hit came from: 1 for a left hit and -1 for a right
                    // hit. If both flags are set, the right side wins.
                    if (stompable.hitLeft)
                    {
                   Debug.Log("left");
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
                    // A harmless contact from either side only turns this enemy around.
                    aiSimpleWalk.Flip();
                }
            }

            if (gameObj.GetComponent<EnemyE03IdleBullet>() != null && collider2D.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunFast ||
                    gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.RunReady ||
                    gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Spin ||
                    gameObj.GetComponent<EnemyE03IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE03IdleBullet>().FrozenHold)
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft)
                    {
                        Debug.Log("left");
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

            // EnemyE00 kills when running or held while frozen; Spin is not checked for this type.
            if (gameObj.GetComponent<EnemyE00>() != null && collider2D.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE00>().EnemyState.RunFast ||
                    gameObj.GetComponent<EnemyE00>().EnemyState.RunReady ||
                    gameObj.GetComponent<EnemyE00>().EnemyState.Frozen && gameObj.GetComponent<EnemyE00>().FrozenHold)
                {
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft)
                    {
                        Debug.Log("left");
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

            // For EnemyE01, and the E01 and E16 variants below, only Spin or being held while
            // frozen is harmful.
            if (gameObj.GetComponent<EnemyE01>() != null && collider2D.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE01>().EnemyState.Spin ||
                    gameObj.GetComponent<EnemyE01>().EnemyState.Frozen && gameObj.GetComponent<EnemyE01>().FrozenHold)
                {
                    
                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft)
                    {
                        Debug.Log("left");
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

            if (gameObj.GetComponent<EnemyE01IdleBullet>() != null && collider2D.tag == "Enemy")
            {
                if (gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Spin ||
                    gameObj.GetComponent<EnemyE01IdleBullet>().EnemyState.Frozen && gameObj.GetComponent<EnemyE01IdleBullet>().FrozenHold)
                {

                    EnemyState.Die1 = true;
                    HitDie();
                    if (stompable.hitLeft)
                    {
                        Debug.Log("left");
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

            if (gameObj.GetComponent<EnemyE16>() != null && collider2D.tag == "Enemy")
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
                else
                if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpleWalk.Flip();
                }
            }

            if (gameObj.GetComponent<EnemyE16IdleBullet>() != null && collider2D.tag == "Enemy")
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
                else
                if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpleWalk.Flip();
                }
            }

            // From here on, each listed type kills only when it is frozen and held.
            if (gameObj.GetComponent<EnemyE02>() != null && collider2D.tag == "Enemy")
            {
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
                else
                if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpleWalk.Flip();
                }
            }

            if (gameObj.GetComponent<EnemyE02IdleBullet>() != null && collider2D.tag == "Enemy")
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
                else
                if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpleWalk.Flip();
                }
            }

            if (gameObj.GetComponent<EnemyE04>() != null && collider2D.tag == "Enemy")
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
                else
                if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpleWalk.Flip();
                }

                

            }

            if (gameObj.GetComponent<EnemyE07>() != null && collider2D.tag == "Enemy")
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
                else
                if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpleWalk.Flip();
                }
            }

            if (gameObj.GetComponent<EnemyE07B>() != null && collider2D.tag == "Enemy")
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
                else
                if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpleWalk.Flip();
                }
            }

            if (gameObj.GetComponent<EnemyE10>() != null && collider2D.tag == "Enemy")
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
                else
                if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpleWalk.Flip();
                }
            }

            if (gameObj.GetComponent<EnemyE11>() != null && collider2D.tag == "Enemy")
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
                else
                if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpleWalk.Flip();
                }
            }

            if (gameObj.GetComponent<EnemyE12>() != null && collider2D.tag == "Enemy")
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
                else
                if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpleWalk.Flip();
                }
            }

            if (gameObj.GetComponent<EnemyE13>() != null && collider2D.tag == "Enemy")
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
                else
                if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpleWalk.Flip();
                }
            }

            if (gameObj.GetComponent<EnemyE14>() != null && collider2D.tag == "Enemy")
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
                else
                if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpleWalk.Flip();
                }
            }

            if (gameObj.GetComponent<EnemyE15>() != null && collider2D.tag == "Enemy")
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
                else
                if (stompable.hitLeft || stompable.hitRight)
                {
                    aiSimpleWalk.Flip();
                }
            }
            #endregion

        }
        #endregion

        #region kill by bullet

        // A ProjectileB named "Fire" causes the Die1 death. "Ice" freezes the enemy only if it is
        // not frozen already, so a second ice hit while frozen changes nothing.
        if (collider2D.tag == "ProjectileMain" && gameObject.tag == "Enemy")
        {
            if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire")
            {
                EnemyState.Die1 = true;
            }
            if (collider2D.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice"
                && EnemyState.Frozen == false)
            {
                EnemyState.Frozen = true;
            }
        }

        #endregion

        #region kill by kill object
        // Kill, Boom and KillAll cause the Die1 jump-off death with PointsToAdd score. Thung
        // causes the Die2 flattened death with the doubled score.
        if (collider2D.tag == "Kill" && gameObject.tag == "Enemy")
        {
            EnemyState.Die1 = true;
        }
        if (collider2D.tag == "Thung" && gameObject.tag == "Enemy")
        {
            EnemyState.Die2 = true;
        }
        if (collider2D.tag == "Boom" && gameObject.tag == "Enemy")
        {
            EnemyState.Die1 = true;
        }
        // Disable removes the enemy at once, with no score or effect.
        if (collider2D.tag == "Disable" && gameObject.tag == "Enemy")
        {
            Destroy(gameObject);
        }
        // Lava is the only check without the Enemy-tag condition, so it sets DieBurn even on an
        // enemy that is already dying.
        if (collider2D.tag == "Lava")
        {
            EnemyState.DieBurn = true;
        }
        if (collider2D.tag == "KillAll" && gameObject.tag == "Enemy")
        {
            EnemyState.Die1 = true;
        }
        #endregion

    }

    #region Die when Is Hit
    /// <summary>
    /// Runs every frame while Die1 is set. The first frame awards PointsToAdd and spawns the score
    /// text; every frame takes the enemy off its layer and tag and switches the controller's
    /// collisions off.
    /// </summary>
    private void Die()
    {
        if (EnemyState.Die1)
        {
            stompable.setTeen(false);
            if (checkDie1 == false)
            {
                checkDie1 = true;
                PersistentSingleton<GameManager>.Instance.AddPoints(PointsToAdd);
                textPoint.GetComponent<MoveText>().SetText(PointsToAdd);
                Vector3 pointSpawn = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
                GameObject TxtPoint = Instantiate(textPoint, pointSpawn, Quaternion.identity) as GameObject;
            }
            gameObject.layer = 0;
            gameObject.tag = "Untagged";
            aiSimpleWalk.AvoidFalling = false;
            EnemyState.Idle = false;
            _controller.CollisionsOff();
            // Landing point mirrored by facing: at x = 0 with EndValueDie (1.5, -3) and scale.x
            // -1, the target is (-1.5, y - 3, 0).
            Vector3 pos = new Vector3(transform.position.x + transform.localScale.x*EndValueDie.x, transform.position.y + EndValueDie.y, 0);
            if (myAnim0 == null || !myAnim0.IsPlaying())
            { 
                // One jump of height HightDie lasting 2 seconds, the same time WaitForDie waits
                // before destroying the object.
                myAnim0 = transform.DOJump(pos, HightDie, 1, 2);
            }
            // A new WaitForDie starts every Die1 frame; the first one destroys the enemy 2 s after
            // Die1 was set.
            StartCoroutine(WaitForDie());
        }
    }

    IEnumerator WaitForDie()
    {
        yield return new WaitForSeconds(2f);

        Destroy(gameObject);
    }
    #endregion

    /// <summary>
    /// Casts left and right from two heights, 0.15 and 0.55 above the pivot. RaycastHit2D converts
    /// to true when a collider is hit, so any hit on one side sets direction.
    /// </summary>
    private void RaycastCheckDirection()
    {
        #region RayCasting
        Vector2 rayOrigin1 = new Vector2(transform.position.x, transform.position.y + 0.15f);
        Vector2 rayOrigin2 = new Vector2(transform.position.x, transform.position.y + 0.55f);
        rayCheckRight1 = CorgiRayCast(rayOrigin1, Vector2.right, RayLength, LayerMask, true, Color.yellow); ;
        rayCheckLeft1 = CorgiRayCast(rayOrigin1, Vector2.left, RayLength, LayerMask, true, Color.yellow); ;
        rayCheckRight2 = CorgiRayCast(rayOrigin2, Vector2.right, RayLength, LayerMask, true, Color.yellow); ;
        rayCheckLeft2 = CorgiRayCast(rayOrigin2, Vector2.left, RayLength, LayerMask, true, Color.yellow); ;

        if (rayCheckLeft1 || rayCheckLeft2) 
        {
            direction = 1;
        }
        if (rayCheckRight1 || rayCheckRight2)
        {
           
            direction = -1;
        }
        #endregion
    }

    /// <summary>
    /// Draws the ray in the Scene view in the given color for RayLength units, then returns the
    /// Physics2D.Raycast hit against the mask.
    /// </summary>
    public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
    {
        Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);

        return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
    }

    /// <summary>
    /// Spawns the hit effect 0.2 above the pivot and destroys it after 0.5 s.
    /// </summary>
    private void HitDie()
    {
        #region HotEffect
        Vector2 pointspawn = new Vector2(transform.position.x, transform.position.y + 0.2f);
        GameObject hiteffct = (GameObject)Instantiate(Hiteffect, pointspawn, Quaternion.identity) as GameObject;
        if (hiteffct != null)
        {
            Destroy(hiteffct, 0.5f);
        }
        #endregion
    }

    /// <summary>
    /// Called every frozen frame until the enemy is parented; it zeroes both the rigidbody and the
    /// controller gravity and makes the rigidbody kinematic.
    /// </summary>
    private void TurnOffGravity()
    {
        GetComponent<Rigidbody2D>().gravityScale = 0f;
        _controller.Gravity = 0f;
        GetComponent<Rigidbody2D>().isKinematic = true;
    }

    /// <summary>
    /// Called every unfrozen frame, resetting the rigidbody scale to 1 and the controller gravity
    /// to -15.
    /// </summary>
    private void TurnOnGravity()
    {
        GetComponent<Rigidbody2D>().gravityScale = 1f;
        _controller.Gravity = -15;
    }
    public void SetHoldUp(bool x)
    {
        HoldUp = x;
    }

    /// <summary>
    /// Lava death: untags the enemy and clears its layer every frame. The first frame spawns a
    /// FireBurn effect as a child, which is removed with the enemy when the enemy is destroyed 0.5
    /// s later.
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
                Vector3 pointSpawn = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                GameObject FireBurn_ = Instantiate(FireBurn, pointSpawn, Quaternion.identity) as GameObject;
                FireBurn_.transform.SetParent(this.transform);
                Destroy(gameObject, 0.5f);
            }
        }
    }

}
