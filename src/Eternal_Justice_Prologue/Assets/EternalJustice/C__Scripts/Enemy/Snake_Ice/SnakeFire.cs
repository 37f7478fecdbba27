/*
 * Drives a tk2d-animated snake enemy that moves up and down between its spawn height and Length
 * units above it, turns toward the Player-tagged object, and fires Fire prefabs diagonally when
 * that object is within distance horizontally. Update runs everything each frame off shared flags:
 * VelocityY with Up, Sleep, StartUp and StartDown for the up-and-down cycle, startSnake for
 * whether the Rigidbody2D is driven and the BoxCollider2D is on, check for a five-second attack
 * cooldown, and checkIce with startCubeIce for an eight-second freeze. Invoke calls and coroutines
 * flip these flags back after fixed delays. OnTriggerEnter2D spawns the SnakeDie prefab and
 * destroys the object for killing tags, fire projectiles and certain states of other enemy types.
 * An ice projectile only requests the freeze, and the visibility callbacks pause and resume the
 * component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SnakeFire : MonoBehaviour
{
    DG.Tweening.Tweener myAnim;
    public Transform MainCharactor;
    tk2dSpriteAnimator animator;
    /// <summary>
    /// Spawn height captured in Start; every rise, fall and attack-height test is measured from it.
    /// </summary>
    float positionSnakeStart;
    public GameObject Fire;
    public float speedFireX, speedFireY;

    GameObject cloneIce;
    public GameObject CubeIce;
    /// <summary>
    /// True while frozen. It puts the object on the Default layer, blocks attacks and turning, and
    /// keeps the frozen animation playing until WaitForFrozen clears it.
    /// </summary>
    public bool checkIce;
    /// <summary>
    /// Set by an ice projectile hit; Update turns it into a freeze on its next run, and
    /// WaitForFrozen resets it.
    /// </summary>
    public bool startCubeIce;
    /// <summary>
    /// Set on every death path so Update stops replaying the frozen animation during the 0.1 s
    /// before destruction.
    /// </summary>
    public bool snakeDie;

    /// <summary>
    /// Attack cooldown gate. Whichever attack branch fires first in a frame clears it, so the
    /// remaining branches skip, and WaitForCheck restores it five seconds later.
    /// </summary>
    bool check = true;
    /// <summary>
    /// While true, Update writes VelocityY into the Rigidbody2D and enables the BoxCollider2D.
    /// While false the collider is off, which holds for the whole of a freeze.
    /// </summary>
    public bool startSnake;
    public float VelocityY;
    /// <summary>
    /// Copy of the inspector VelocityY taken in Start; the turnaround code switches VelocityY
    /// between plus and minus this value.
    /// </summary>
    public float startVelocity;
    /// <summary>
    /// Up is recomputed from the sign of VelocityY at the start of every Update. Sleep stays true
    /// for one second after each turnaround and holds off the velocity refresh in Update.
    /// </summary>
    public bool Up, Sleep;
    /// <summary>
    /// Record which leg comes next after a turnaround. Both start false, so the velocity refresh in
    /// Update does nothing until the first turnaround.
    /// </summary>
    public bool StartUp, StartDown;

    /// <summary>
    /// Y scale, applied in Start and on every turn toward the player. The rule that holds the snake
    /// at its spawn height near the player runs only when this equals 1.
    /// </summary>
    public float Scale;
    public bool checkPlayer;
    public GameObject SnakeDie;
    /// <summary>
    /// Rise above the spawn height at which the snake stops and turns back down.
    /// </summary>
    public float Length;

    /// <summary>
    /// Chooses the attack height rule. When true the snake fires only after rising at least 1.5
    /// units above spawn; when false it fires only within 0.1 units of spawn height or below it.
    /// </summary>
    public bool checkSide;
    /// <summary>
    /// distance is the horizontal attack range on either side of the player. distanceCubeIce is how
    /// far above the snake the ice cube is placed.
    /// </summary>
    public float distance, distanceCubeIce;
    /// <summary>
    /// Latches after the first kill by a fast-running EnemyE00, so that particular check passes
    /// once.
    /// </summary>
    public bool checkEnemyE00;
    void Start()
    {
        // Sets x scale to 1 at start while keeping the inspector Scale on y.
        this.GetComponent<Transform>().localScale = new Vector3(1, Scale, 1);
        startVelocity = VelocityY;
        positionSnakeStart = transform.position.y;
        animator = this.GetComponent<tk2dSpriteAnimator>();
        // Requires an active Player-tagged object when Start runs, because its transform is stored
        // and then read every frame by Update.
        GameObject go = (GameObject)GameObject.FindGameObjectWithTag("Player");
        MainCharactor = go.transform;
        
    }
    void Update()
    {
        // The player counts as near when within one world unit horizontally, whatever the vertical
        // gap.
        if (Mathf.Abs( this.GetComponent<Transform>().position.x - MainCharactor.transform.position.x) <= 1)
        {
            checkPlayer = true;
        }
        else
        {
            checkPlayer = false;
        }
        // Zero velocity counts as rising.
        if (VelocityY >= 0)
        {
            Up = true;
        }
        else
        {
            Up = false;
        }
        // Velocity is written every frame, so any change to VelocityY from VelocityUp,
        // VelocityDown or the refresh below takes effect on the next Update.
        if (startSnake)
        {

            GetComponent<Rigidbody2D>().velocity = new Vector2(0, VelocityY);
            GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {
            GetComponent<BoxCollider2D>().enabled = false;
        }

        // Top turnaround: once the rise reaches Length, the body is put to sleep and the flags
        // switch to the downward leg. VelocityDown is scheduled two seconds later to reverse
        // VelocityY, and WaitForSleep clears Sleep after one second. Example: with spawn y 2 and
        // Length 3, this fires at y >= 5.
        if (Up)
        {
            if (this.GetComponent<Transform>().position.y - positionSnakeStart >= Length)
            {
                this.GetComponent<Rigidbody2D>().Sleep();
                Sleep = true;
                StartDown = true;
                StartUp = false;
                Up = false;
                Invoke("VelocityDown", 2);
                StartCoroutine("WaitForSleep");
            }
        }
        // Bottom turnaround mirrors the top. It fires once the snake is back at or below spawn
        // height and schedules VelocityUp. It still runs in a frame where the top just set Up
        // false, but with a positive Length the snake is then above spawn, so it cannot fire.
        if (!Up)
        {
            if(positionSnakeStart - this.GetComponent<Transform>().position.y >= 0)
            {
                this.GetComponent<Rigidbody2D>().Sleep();
                Sleep = true;
                StartUp = true;
                StartDown = false;
                Up = true;
                Invoke("VelocityUp", 2);
                StartCoroutine("WaitForSleep");
            }
        }
        // The layer follows the freeze: Default while frozen, Enemy otherwise.
        if (checkIce)
        {
            gameObject.layer = LayerMask.NameToLayer("Default");
        }
        else
        {
            gameObject.layer = LayerMask.NameToLayer("Enemy");
        }
        

        // With the player within one unit horizontally, a snake sitting at spawn height (within
        // 0.01) is held there with startSnake false. A snake that is already out keeps moving, and
        // with the player farther away it always runs.
        if (Scale == 1 && !checkIce)
        {
            if (checkPlayer)
            {
                if(GetComponent<Transform>().position.y - positionSnakeStart <= 0.01f)
                {
                    startSnake = false;
                }
                else
                {
                    startSnake = true;
                }
            }
            else
            {
                startSnake = true;
            }
        }
        // Velocity refresh: between turnarounds, once Sleep has cleared, VelocityY is reset to
        // full speed for the current leg.
        if (Up)
        {
            if (this.GetComponent<Transform>().position.y - positionSnakeStart < Length && !Sleep && StartUp)
            {
                VelocityY = startVelocity;
            }
        }
        if (!Up)
        {
            if (positionSnakeStart - this.GetComponent<Transform>().position.y < Length && !Sleep && StartDown)
            {
                VelocityY = -startVelocity;
            }
        }
        // The freeze starts on the Update after an ice hit. Physics is put to sleep and driving
        // stops, so the collider turns off on the next frame. An ice cube is attached, and
        // WaitForFrozen undoes all of this after eight seconds. The checkIce guard keeps repeated
        // hits from adding more cubes.
        if (startCubeIce && !checkIce)
        {
            GetComponent<Rigidbody2D>().Sleep();
            startSnake = false;
            Ice();
            checkIce = true;
            StartCoroutine("WaitForFrozen");
        }
        // Replayed every frame while frozen and alive.
        if (checkIce && !snakeDie)
        {
            animator.Play("SnakeFrozen");
        }
        // Uses x scale -1 when the snake is at or left of the player and 1 otherwise; a frozen
        // snake always gets 1.
        if (transform.position.x <= MainCharactor.transform.position.x && !checkIce)
        {
            transform.localScale = new Vector3(-1, Scale, 1);
        }
        else
        {
            transform.localScale = new Vector3(1, Scale, 1);
        }
        //skillsnake
        if (checkSide)
        {
            // Each branch pairs a side of the player within distance with whether the snake is
            // above or below the player. It plays an animation and fires 0.5 s later, and the
            // first match clears check so later branches skip. Example: snake at (5,4), player at
            // (3,1), distance 4: dx is 2 and the snake is above, so SnakeLeftLow plays and
            // snakeFireLeftLow shoots at (-speedFireX, -speedFireY).
            if (transform.position.x - MainCharactor.transform.position.x >= 0 
                && transform.position.x - MainCharactor.transform.position.x <= distance 
                     && transform.position.y >= MainCharactor.transform.position.y && check && !checkIce)
            {
                // Raised-snake rule: attacks only after rising at least 1.5 units above spawn.
                if (transform.position.y - positionSnakeStart >= 1.5f)
                {
                    animator.Play("SnakeLeftLow");
                    Invoke("snakeFireLeftLow", 0.5f);
                    check = false;
                    StartCoroutine("WaitForCheck");
                }

            }
            if (transform.position.x - MainCharactor.transform.position.x >= 0
                && transform.position.x - MainCharactor.transform.position.x <= distance
                 && transform.position.y <= MainCharactor.transform.position.y && check && !checkIce)
            {
                if (transform.position.y - positionSnakeStart >= 1.5f)
                {
                    animator.Play("SnakeLeftHigh");
                    Invoke("snakeFireLeftHigh", 0.5f);
                    check = false;
                    StartCoroutine("WaitForCheck");
                }
            }
            // Right-side branches reuse the Left animations; only the invoked fire method changes
            // the direction.
            if (transform.position.x - MainCharactor.transform.position.x <= 0
                && transform.position.x - MainCharactor.transform.position.x >= -distance
                 && transform.position.y >= MainCharactor.transform.position.y && check && !checkIce)
            {
                if (transform.position.y - positionSnakeStart >= 1.5f)
                {
                    animator.Play("SnakeLeftLow");
                    Invoke("snakeFireRightLow", 0.5f);
                    check = false;
                    StartCoroutine("WaitForCheck");
                }
            }
            if (transform.position.x - MainCharactor.transform.position.x <= 0
                && transform.position.x - MainCharactor.transform.position.x >= -distance 
                && transform.position.y <= MainCharactor.transform.position.y && check && !checkIce)
            {
                if (transform.position.y - positionSnakeStart >= 1.5f)
                {
                    animator.Play("SnakeLeftHigh");
                    Invoke("snakeFireRightHigh", 0.5f);
                    check = false;
                    StartCoroutine("WaitForCheck");
                }
            }
        }
        // Same four branches as above, but gated on the snake being at or near spawn height
        // instead of raised.
        if (!checkSide)
        {
            if (transform.position.x - MainCharactor.transform.position.x >= 0
                && transform.position.x - MainCharactor.transform.position.x <= distance 
                && transform.position.y >= MainCharactor.transform.position.y && check && !checkIce)
            {
                // Lowered-snake rule: attacks only when within 0.1 units above spawn height, or
                // below it.
                if (transform.position.y - positionSnakeStart <= 0.1f)
                {
                    animator.Play("SnakeLeftLow");
                    Invoke("snakeFireLeftLow", 0.5f);
                    check = false;
                    StartCoroutine("WaitForCheck");
                }

            }
            if (transform.position.x - MainCharactor.transform.position.x >= 0
                && transform.position.x - MainCharactor.transform.position.x <= distance
                 && transform.position.y <= MainCharactor.transform.position.y && check && !checkIce)
            {
                if (transform.position.y - positionSnakeStart <= 0.1f)
                {
                    animator.Play("SnakeLeftHigh");
                    Invoke("snakeFireLeftHigh", 0.5f);
                    check = false;
                    StartCoroutine("WaitForCheck");
                }
            }
            if (transform.position.x - MainCharactor.transform.position.x <= 0
                && transform.position.x - MainCharactor.transform.position.x >= -distance
                 && transform.position.y >= MainCharactor.transform.position.y && check && !checkIce)
            {
                if (transform.position.y - positionSnakeStart <= 0.1f)
                {
                    animator.Play("SnakeLeftLow");
                    Invoke("snakeFireRightLow", 0.5f);
                    check = false;
                    StartCoroutine("WaitForCheck");
                }
            }
            if (transform.position.x - MainCharactor.transform.position.x <= 0
                && transform.position.x - MainCharactor.transform.position.x >= -distance
                && transform.position.y <= MainCharactor.transform.position.y && check && !checkIce)
            {
                if (transform.position.y - positionSnakeStart <= 0.1f)
                {
                    animator.Play("SnakeLeftHigh");
                    Invoke("snakeFireRightHigh", 0.5f);
                    check = false;
                    StartCoroutine("WaitForCheck");
                }
            }
        }
        
    }
    /// <summary>
    /// Spawns Fire at the snake's x and y with z 0 and sends it left and down. The other three fire
    /// methods differ only in velocity signs, and each needs a Rigidbody2D on the Fire prefab.
    /// </summary>
    void snakeFireLeftLow()
    {
        var butFirebul = (GameObject)Instantiate(Fire);
        butFirebul.transform.position = new Vector3(this.GetComponent<Transform>().position.x, this.GetComponent<Transform>().position.y, 0);
        butFirebul.GetComponent<Rigidbody2D>().velocity = new Vector2(-speedFireX, -speedFireY);
    }
    void snakeFireLeftHigh()
    {
        var butFirebul = (GameObject)Instantiate(Fire);
        butFirebul.transform.position = new Vector3(this.GetComponent<Transform>().position.x, this.GetComponent<Transform>().position.y, 0);
        butFirebul.GetComponent<Rigidbody2D>().velocity = new Vector2(-speedFireX, speedFireY);
    }
    void snakeFireRightLow()
    {
        var butFirebul = (GameObject)Instantiate(Fire);
        butFirebul.transform.position = new Vector3(this.GetComponent<Transform>().position.x, this.GetComponent<Transform>().position.y, 0);
        butFirebul.GetComponent<Rigidbody2D>().velocity = new Vector2(speedFireX, -speedFireY);
    }
    void snakeFireRightHigh()
    {
        var butFirebul = (GameObject)Instantiate(Fire);
        butFirebul.transform.position = new Vector3(this.GetComponent<Transform>().position.x, this.GetComponent<Transform>().position.y, 0);
        butFirebul.GetComponent<Rigidbody2D>().velocity = new Vector2(speedFireX, speedFireY);
    }
    /// <summary>
    /// Reopens the attack gate five seconds after a shot was queued.
    /// </summary>
    IEnumerator WaitForCheck()
    {
        yield return new WaitForSeconds(5);
        check = true;
    }
    //Snake ICE
    public void Ice()
    {
        // Instantiates CubeIce and parents it to the snake so it follows, then moves it
        // distanceCubeIce above the snake. The instance is kept in cloneIce so WaitForFrozen can
        // destroy it.
        Vector3 position = transform.position;
        cloneIce = Instantiate(CubeIce, position, Quaternion.identity) as GameObject;
        Vector3 positionSpawnBubble = new Vector3(transform.position.x, transform.position.y + distanceCubeIce, transform.position.z);
        cloneIce.transform.SetParent(transform);
        cloneIce.transform.position = positionSpawnBubble;

    }
    /// <summary>
    /// After eight seconds, removes the cube and resumes driving. checkIce and startCubeIce both
    /// clear, so a later ice hit can freeze again.
    /// </summary>
    IEnumerator WaitForFrozen()
    {
        yield return new WaitForSeconds(8);
        Destroy(cloneIce);
        checkIce = false;
        startSnake = true;
        startCubeIce = false;
    }
    /// <summary>
    /// Ends the one-second pause after each turnaround, letting the velocity refresh in Update run
    /// again.
    /// </summary>
    IEnumerator WaitForSleep()
    {
        yield return new WaitForSeconds(1);
        Sleep = false;
    }
    /// <summary>
    /// Invoked two seconds after the snake reaches the top.
    /// </summary>
    public void VelocityDown()
    {
        VelocityY = -startVelocity;
    }
    /// <summary>
    /// Invoked two seconds after the snake returns to spawn height.
    /// </summary>
    public void VelocityUp()
    {
        VelocityY = startVelocity;
    }
    /// <summary>
    /// On coming into view, re-enables this component, the animator and the sprite, and resumes
    /// driving unless frozen.
    /// </summary>
    public void OnBecameVisible()
    {
        enabled = true;
        this.GetComponent<tk2dSpriteAnimator>().enabled = true;
        this.GetComponent<tk2dSprite>().enabled = true;
        if (!checkIce)
        {
            startSnake = true;
        }
    }
    /// <summary>
    /// Disabling this component stops Update, so movement and attack checks pause off screen. The
    /// body is put to sleep and driving cleared, while a freeze's state is left for WaitForFrozen
    /// to restore.
    /// </summary>
    public void OnBecameInvisible()
    {
        enabled = false;
        this.GetComponent<tk2dSpriteAnimator>().enabled = false;
        this.GetComponent<tk2dSprite>().enabled = false;
        this.GetComponent<Rigidbody2D>().Sleep();
        if (!checkIce)
        {
            startSnake = false;
        }
    }
    /// <summary>
    /// Every death path spawns SnakeDie at the snake's position, destroys this object after 0.1 s
    /// and sets snakeDie. The Kill and KillAll tags always kill. ProjectileMain kills only for a
    /// projectile named Fire and freezes the snake for one named Ice.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.tag == "KillAll")
        {
            Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
            Destroy(this.gameObject, 0.1f);
            snakeDie = true;
        }
        if(collider.tag == "ProjectileMain")
        {
            // Assumes every ProjectileMain collider carries a ProjectileB component.
            if (collider.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire")
            {
                Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
                Destroy(this.gameObject, 0.1f);
                snakeDie = true;
            }
            if (collider.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice")
            {
                startCubeIce = true;
            }
        }
        if(collider.tag == "Kill")
        {
            Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
            Destroy(this.gameObject, 0.1f);
            snakeDie = true;
        }
        // Other enemies kill the snake only in certain states. These are fast-running E00 or
        // Enemy1, spinning Enemy1, E01 or E16, Enemy1 or E01 that is sleeping and held, or any
        // listed type that is frozen.
        if(collider.tag == "Enemy")
        {
            if (collider.gameObject.GetComponent<EnemyE00>() != null)
            {
                // Only this E00 fast-run case is latched by checkEnemyE00.
                if (!checkEnemyE00 && collider.gameObject.GetComponent<EnemyE00>().EnemyState.RunFast)
                {
                    checkEnemyE00 = true;
                    Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(this.gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<Enemy1>() != null)
            {
                if (collider.gameObject.GetComponent<Enemy1>().EnemyState.RunFast)
                {
                    Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(this.gameObject, 0.1f);
                    snakeDie = true;
                }
                if (collider.gameObject.GetComponent<Enemy1>().EnemyState.Spin )
                {
                    Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(this.gameObject, 0.1f);
                    snakeDie = true;
                }
                // Needs both the Sleep state and the holding flag on the same Enemy1.
                if (collider.gameObject.GetComponent<Enemy1>().EnemyState.Sleep && collider.gameObject.GetComponent<Enemy1>().holding)
                {
                    Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(this.gameObject, 0.1f);
                    snakeDie = true;
                }
            }//Enemy1
            if (collider.gameObject.GetComponent<EnemyE01>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE01>().EnemyState.Spin )
                {
                    Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(this.gameObject, 0.1f);
                    snakeDie = true;
                }
                if (collider.gameObject.GetComponent<EnemyE01>().EnemyState.Sleep && collider.gameObject.GetComponent<EnemyE01>().holding)
                {
                    Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(this.gameObject, 0.1f);
                    snakeDie = true;
                }
            }//E01
            if (collider.gameObject.GetComponent<EnemyE16>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE16>().EnemyState.Spin)
                {
                    Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(this.gameObject, 0.1f);
                    snakeDie = true;
                }
            }//E16
            // From here on, a frozen enemy of any listed type kills the snake on contact.
            if (collider.gameObject.GetComponent<Enemy1>() != null)
            {
                if (collider.gameObject.GetComponent<Enemy1>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(this.gameObject, 0.1f);
                    snakeDie = true;
                }
            }//Enemy1
            if (collider.gameObject.GetComponent<EnemyE00>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE00>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(this.gameObject, 0.1f);
                    snakeDie = true;
                }
            }//E00
            if (collider.gameObject.GetComponent<EnemyE01>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE01>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(this.gameObject, 0.1f);
                    snakeDie = true;
                }
            }//E01
            if (collider.gameObject.GetComponent<EnemyE02>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE02>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(this.gameObject, 0.1f);
                    snakeDie = true;
                }
            }//E02
            if (collider.gameObject.GetComponent<EnemyE04>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE04>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(this.gameObject, 0.1f);
                    snakeDie = true;
                }
            }//E04
            if (collider.gameObject.GetComponent<EnemyE06>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE06>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(this.gameObject, 0.1f);
                    snakeDie = true;
                }
            }//E06
            if (collider.gameObject.GetComponent<EnemyE07>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE07>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(this.gameObject, 0.1f);
                    snakeDie = true;
                }
            }//E07
            if (collider.gameObject.GetComponent<EnemyE07B>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE07B>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(this.gameObject, 0.1f);
                    snakeDie = true;
                }
            }//E07B
            if (collider.gameObject.GetComponent<EnemyE10>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE10>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(this.gameObject, 0.1f);
                    snakeDie = true;
                }
            }//E10
            if (collider.gameObject.GetComponent<EnemyE11>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE11>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(this.gameObject, 0.1f);
                    snakeDie = true;
                }
            }//E11
            if (collider.gameObject.GetComponent<EnemyE12>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE12>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(this.gameObject, 0.1f);
                    snakeDie = true;
                }
            }//E12
            if (collider.gameObject.GetComponent<EnemyE15>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE15>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(this.gameObject, 0.1f);
                    snakeDie = true;
                }
            }//E15
            if (collider.gameObject.GetComponent<EnemyE16>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE16>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(this.gameObject, 0.1f);
                    snakeDie = true;
                }
            }//E16
            if (collider.gameObject.GetComponent<EnemyE13>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE13>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(this.gameObject, 0.1f);
                    snakeDie = true;
                }
            }//E13
            if (collider.gameObject.GetComponent<EnemyE14>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE14>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, this.GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(this.gameObject, 0.1f);
                    snakeDie = true;
                }
            }//E14
        }
    }
}
