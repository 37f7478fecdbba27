/*
 * Moves an enemy back and forth along the x axis from its spawn point, turns it to face the
 * player, fires Fire projectiles diagonally at the player, freezes it in an ice cube for eight
 * seconds, and kills it on contact with kill triggers, fire shots or certain attacking enemies.
 * Start records the spawn x, the base speed and the player's Transform, and Update reads that
 * state each frame to steer the Rigidbody2D, pick facing and decide whether to fire. Timed steps
 * run through Invoke and coroutines started by string name, so VelocityRight, VelocityLeft, the
 * four fire methods and the three Wait coroutines must keep their names. OnTriggerEnter2D and the
 * visibility callbacks only set flags and enable states, which Update then reacts to.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class SnakeFireLeft : MonoBehaviour
{

    Tweener myAnim;
    /// <summary>
    /// Overwritten in Start with the Transform of the object tagged Player, so any Inspector value
    /// is replaced; Update reads it every frame for range, facing and aiming.
    /// </summary>
    public Transform MainCharactor;
    tk2dSpriteAnimator animator;
    /// <summary>
    /// World x recorded in Start; every patrol and firing threshold in Update is measured as an
    /// offset from this value.
    /// </summary>
    float positionSnakeStart;

    public GameObject Fire;

    /// <summary>
    /// Speed magnitudes given to each Fire clone; the four fire methods only choose the signs.
    /// </summary>
    public float speedFireX;
    public float speedFireY;
    /// <summary>
    /// The ice cube created by Ice, later destroyed by WaitForFrozen.
    /// </summary>
    GameObject cloneIce;
    public GameObject CubeIce;
    /// <summary>
    /// True while frozen: puts the object on the Default layer, skips the halt, facing and firing
    /// logic, and is cleared by WaitForFrozen.
    /// </summary>
    public bool checkIce;
    /// <summary>
    /// Set by an Ice projectile hit; Update turns it into a single freeze, and WaitForFrozen clears
    /// it.
    /// </summary>
    public bool startCubeIce;
    /// <summary>
    /// Set in every death branch so Update stops forcing the frozen animation during the 0.1 s
    /// before destruction.
    /// </summary>
    public bool snakeDie;
    /// <summary>
    /// When true, Update pushes VelocityX into the Rigidbody2D and enables the BoxCollider2D; when
    /// false, the collider is switched off.
    /// </summary>
    public bool startSnake;

    /// <summary>
    /// Current horizontal speed; zero or more counts as moving toward +x (Left becomes true), a
    /// negative value as moving back toward the spawn x.
    /// </summary>
    public float VelocityX;
    /// <summary>
    /// Copy of the Inspector VelocityX taken in Start; the turnaround code switches VelocityX
    /// between +startVelocity and -startVelocity.
    /// </summary>
    public float startVelocity;
    public bool Left;
    /// <summary>
    /// True for one second after a turnaround (see WaitForSleep), which holds off the speed restore
    /// near the end of Update.
    /// </summary>
    public bool Sleep;
    /// <summary>
    /// StartLeft and StartRight record which leg of the patrol was started last, so the speed
    /// restore only acts on that leg.
    /// </summary>
    public bool StartLeft;
    public bool StartRight;

    /// <summary>
    /// True when the player is within 1 unit horizontally; used to halt at one end of the patrol.
    /// </summary>
    public bool checkPlayer;

    /// <summary>
    /// Set on the first lethal RunFast contact with an EnemyE00, so that branch runs at most once.
    /// </summary>
    public bool checkEnemyE00;

    public GameObject SnakeDie;

    /// <summary>
    /// Patrol span in world units, measured along +x from positionSnakeStart.
    /// </summary>
    public float Length;
    /// <summary>
    /// Inspector z rotation applied in Start and then replaced by the resulting euler z; only the
    /// values 90 and 270 turn on the halt and facing logic in Update.
    /// </summary>
    public int Rotate;
    /// <summary>
    /// y scale reapplied on every localScale write; the x scale is only ever set to 1 or -1 for
    /// facing.
    /// </summary>
    public float Scale;
    /// <summary>
    /// Selects the firing window: true fires only once the enemy is at least 1.5 units out from its
    /// spawn x, false only when it is within 0.1 of the spawn x or behind it.
    /// </summary>
    public bool checkSide;
    /// <summary>
    /// Largest horizontal gap to the player, on either side, at which a shot can start.
    /// </summary>
    public float distance;
    /// <summary>
    /// World x offset of the ice cube from this enemy's position.
    /// </summary>
    public float distanceCubeIce;
    /// <summary>
    /// Fire cooldown gate; cleared when a shot is queued and restored five seconds later by
    /// WaitForCheck.
    /// </summary>
    public bool check = true;

    // Use this for initialization
    void Start()
    {
        // Rotate adds to any rotation already on the object, and reading the euler z back gives a
        // 0 to 360 angle (-90 becomes 270), so Update's equality tests compare against the final
        // angle.
        GetComponent<Transform>().Rotate(0, 0, Rotate);
        Rotate = (int)GetComponent<Transform>().localRotation.eulerAngles.z;
        GetComponent<Transform>().localScale = new Vector3(1, Scale, 1);
        // Both baselines are captured before any Update moves or reverses the body.
        startVelocity = VelocityX;
        positionSnakeStart = transform.position.x;
        animator = GetComponent<tk2dSpriteAnimator>();
        // If no object carries the Player tag, player is null and the next line throws.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        MainCharactor = player.transform;



    }

    // Update is called once per frame
    void Update()
    {
        // Example: enemy x 4.5 and player x 5.2 give a gap of 0.7, so checkPlayer is true this
        // frame.
        if (Mathf.Abs(GetComponent<Transform>().position.x - MainCharactor.transform.position.x) <= 1f)
        {
            checkPlayer = true;
        }
        else
        {
            checkPlayer = false;
        }
        #region VelocityX 

        // Left is re-derived from the sign of VelocityX every frame, so later assignments to Left
        // in this method last only until the next Update.
        if (VelocityX >= 0)
        {
            Left = true;

        }
        else
        {
            Left = false;
        }
        #endregion


        #region Check Fire,Hold Animation

        // The velocity is reapplied every frame while moving; disabling the collider when stopped
        // also stops this object's trigger contacts.
        if (startSnake)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(VelocityX, 0);
            GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {
            GetComponent<BoxCollider2D>().enabled = false;
        }
        #endregion


        #region Freeze Snake
        // The layer is rewritten every frame from checkIce, so a layer set anywhere else does not
        // last.
        if (checkIce)
        {
            gameObject.layer = LayerMask.NameToLayer("Default");
        }
        else
        {
            gameObject.layer = LayerMask.NameToLayer("Enemy");
        }
        #endregion

        // Outward end reached. Example: with spawn x 10 and Length 3, this runs once x is 13 or
        // more. The body is put to sleep, Sleep blocks the speed restore for one second, and
        // VelocityRight reverses the speed after two. Because the next frame recomputes Left from
        // the still-positive VelocityX, this branch can run again on later frames until
        // VelocityRight runs, queuing another Invoke and coroutine each time.
        if (Left)
        {
            if (GetComponent<Transform>().position.x - positionSnakeStart >= Length)
            {
                GetComponent<Rigidbody2D>().Sleep();

                Sleep = true;
                StartRight = true;
                StartLeft = false;
                Left = false;
                Invoke("VelocityRight", 2f);
                StartCoroutine("WaitForSleep");
            }
        }

        // Return end: runs once x is back at or left of the spawn x, mirroring the branch above
        // and queuing VelocityLeft instead.
        if (!Left)
        {
            if (positionSnakeStart - GetComponent<Transform>().position.x >= 0)
            {
                GetComponent<Rigidbody2D>().Sleep();

                Sleep = true;
                StartLeft = true;
                StartRight = false;
                Left = true;

                Invoke("VelocityLeft", 2f);
                StartCoroutine("WaitForSleep");

            }
        }

        // At 90°, a player within 1 unit horizontally stops motion only while the enemy sits
        // within 0.01 of the outward end; otherwise, and whenever the player is farther away,
        // motion is switched back on.
        if (Rotate == 90 && !checkIce)
        {
            if (checkPlayer)
            {
                if (Mathf.Abs(GetComponent<Transform>().position.x - positionSnakeStart - Length) <= 0.01f)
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
        // At 270°, the same halt applies at the spawn end instead of the outward end.
        if (Rotate == 270 && !checkIce)
        {
            if (checkPlayer)
            {
                if (GetComponent<Transform>().position.x - positionSnakeStart <= 0)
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

        // Restores the outward speed on a leg begun at the spawn end, once the one-second Sleep
        // window has passed and the enemy is still short of the outward end.
        if (Left)
        {
            if (GetComponent<Transform>().position.x - positionSnakeStart < Length && !Sleep && StartLeft)
            {
                VelocityX = startVelocity;
            }
        }
        // Mirror for the return leg: positionSnakeStart minus x is negative while the enemy is out
        // on the patrol, so this distance test passes anywhere to the right of the spawn x.
        if (!Left)
        {
            if (positionSnakeStart - GetComponent<Transform>().position.x < Length && !Sleep && StartRight)
            {
                VelocityX = -startVelocity;
            }
        }
        // The freeze begins only once per hit: checkIce stops a second cube from spawning while
        // frozen, and WaitForFrozen undoes every flag set here after 8 s.
        if (startCubeIce)
        {
            if (!checkIce)
            {
                GetComponent<Rigidbody2D>().Sleep();
                startSnake = false;
                Ice();
                checkIce = true;
                StartCoroutine("WaitForFrozen");
            }
        }

        // Replayed every frame while frozen; snakeDie stops it once a death branch has run.
        if (checkIce && !snakeDie)
        {
            animator.Play("SnakeFrozen");
        }

        // Facing: at 270°, the x scale is 1 while the enemy is at or below the player and -1 while
        // above; the 90° case uses the opposite signs.
        if (Rotate == 270 && !checkIce)
        {
            if (transform.position.y <= MainCharactor.transform.position.y)
            {
                transform.localScale = new Vector3(1, Scale, 1);
            }
            else
            {
                transform.localScale = new Vector3(-1, Scale, 1);
            }

        }
        if (Rotate == 90 && !checkIce)
        {
            if (transform.position.y <= MainCharactor.transform.position.y)
            {
                transform.localScale = new Vector3(-1, Scale, 1);

            }
            else
            {
                transform.localScale = new Vector3(1, Scale, 1);

            }
        }

        // Four separate cases choose the shot from the player's side (enemy to the right of the
        // player fires toward -x, to the left fires toward +x) and height (enemy at or above fires
        // low and downward, at or below fires high and upward). The first case that passes clears
        // check, so the later cases are skipped that frame, and this settles ties at equal x or y.
        // Example: enemy at (10, 5), player at (8, 2), distance 3: the gap of 2 is in range and
        // the enemy is above, so SnakeLeftLow plays and snakeFireLeftLow runs 0.5 s later.
        if (checkSide)
        {
            if (transform.position.x - MainCharactor.transform.position.x >= 0)
            {
                if (transform.position.x - MainCharactor.transform.position.x <= distance)
                {
                    if (transform.position.y >= MainCharactor.transform.position.y && check && !checkIce)
                    {
                        if (transform.position.x - positionSnakeStart >= 1.5f)
                        {
                            animator.Play("SnakeLeftLow");
                            Invoke("snakeFireLeftLow", .5f);
                            check = false;
                            StartCoroutine("WaitForCheck");
                        }
                    }
                }
            }
            if (transform.position.x - MainCharactor.transform.position.x >= 0)
            {
                if (transform.position.x - MainCharactor.transform.position.x <= distance)
                {
                    if (transform.position.y <= MainCharactor.transform.position.y && check && !checkIce)
                    {
                        if (transform.position.x - positionSnakeStart >= 1.5f)
                        {
                            animator.Play("SnakeLeftHigh");
                            Invoke("snakeFireLeftHigh", .5f);
                            check = false;
                            StartCoroutine("WaitForCheck");
                        }

                    }
                }
            }

            // Player to the right: the same checks apply but the shot goes toward +x, while the
            // animation name stays SnakeLeftLow.
            if (transform.position.x - MainCharactor.transform.position.x <= 0)
            {
                if (transform.position.x - MainCharactor.transform.position.x >= -distance)
                {
                    if (transform.position.y >= MainCharactor.transform.position.y && check && !checkIce)
                    {
                        if (transform.position.x - positionSnakeStart >= 1.5f)
                        {
                            animator.Play("SnakeLeftLow");
                            Invoke("snakeFireRightLow", .5f);
                            check = false;
                            StartCoroutine("WaitForCheck");
                        }
                    }
                }
            }
            if (transform.position.x - MainCharactor.transform.position.x <= 0)
            {
                if (transform.position.x - MainCharactor.transform.position.x >= -distance)
                {
                    if (transform.position.y <= MainCharactor.transform.position.y && check && !checkIce)
                    {
                        // This case alone uses a 0.1 threshold instead of 1.5.
                        if (transform.position.x - positionSnakeStart >= 0.1f)
                        {
                            animator.Play("SnakeLeftHigh");
                            Invoke("snakeFireRightHigh", .5f);
                            check = false;
                            StartCoroutine("WaitForCheck");
                        }
                    }
                }
            }
        }

        // Same four cases as above, but firing only happens at offsets of at most 0.1 from the
        // spawn x, that is, at the spawn end of the patrol or beyond it toward -x.
        if (!checkSide)
        {


            if (transform.position.x - MainCharactor.transform.position.x >= 0)
            {
                if (transform.position.x - MainCharactor.transform.position.x <= distance)
                {
                    if (transform.position.y >= MainCharactor.transform.position.y && check && !checkIce)
                    {
                        if (transform.position.x - positionSnakeStart <= 0.1f)
                        {
                            animator.Play("SnakeLeftLow");
                            Invoke("snakeFireLeftLow", .5f);
                            check = false;
                            StartCoroutine("WaitForCheck");
                        }
                    }
                }
            }
            if (transform.position.x - MainCharactor.transform.position.x >= 0)
            {
                if (transform.position.x - MainCharactor.transform.position.x <= distance)
                {
                    if (transform.position.y <= MainCharactor.transform.position.y && check && !checkIce)
                    {
                        if (transform.position.x - positionSnakeStart <= 0.1f)
                        {
                            animator.Play("SnakeLeftHigh");
                            Invoke("snakeFireLeftHigh", .5f);
                            check = false;
                            StartCoroutine("WaitForCheck");
                        }

                    }
                }
            }
            if (transform.position.x - MainCharactor.transform.position.x <= 0)
            {
                if (transform.position.x - MainCharactor.transform.position.x >= -distance)
                {
                    if (transform.position.y >= MainCharactor.transform.position.y && check && !checkIce)
                    {
                        if (transform.position.x - positionSnakeStart <= 0.1f)
                        {
                            animator.Play("SnakeLeftLow");
                            Invoke("snakeFireRightLow", .5f);
                            check = false;
                            StartCoroutine("WaitForCheck");
                        }
                    }
                }
            }
            if (transform.position.x - MainCharactor.transform.position.x <= 0)
            {
                if (transform.position.x - MainCharactor.transform.position.x >= -distance)
                {
                    if (transform.position.y <= MainCharactor.transform.position.y && check && !checkIce)
                    {
                        if (transform.position.x - positionSnakeStart <= 0.1f)
                        {
                            animator.Play("SnakeLeftHigh");
                            Invoke("snakeFireRightHigh", .5f);
                            check = false;
                            StartCoroutine("WaitForCheck");
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Spawns a Fire clone at this enemy's x and y, with z forced to 0, and sends it toward -x and
    /// downward; the Fire prefab needs a Rigidbody2D. Called by name through Invoke.
    /// </summary>
    void snakeFireLeftLow()
    {

        GameObject firefollowClone = Instantiate(Fire) as GameObject;

        firefollowClone.transform.position = new Vector3(GetComponent<Transform>().position.x, GetComponent<Transform>().position.y, 0);
        firefollowClone.GetComponent<Rigidbody2D>().velocity = new Vector2(-speedFireX, -speedFireY);

    }

    /// <summary>
    /// Same as snakeFireLeftLow, but the shot goes upward.
    /// </summary>
    void snakeFireLeftHigh()
    {

        GameObject firefollowClone = Instantiate(Fire) as GameObject;

        firefollowClone.transform.position = new Vector3(GetComponent<Transform>().position.x, GetComponent<Transform>().position.y, 0);
        firefollowClone.GetComponent<Rigidbody2D>().velocity = new Vector2(-speedFireX, speedFireY);

    }

    /// <summary>
    /// Fire clone sent toward +x and downward.
    /// </summary>
    void snakeFireRightLow()
    {

        GameObject firefollowClone = Instantiate(Fire) as GameObject;

        firefollowClone.transform.position = new Vector3(GetComponent<Transform>().position.x, GetComponent<Transform>().position.y, 0);

        firefollowClone.GetComponent<Rigidbody2D>().velocity = new Vector2(speedFireX, -speedFireY);

    }
    /// <summary>
    /// Fire clone sent toward +x and upward.
    /// </summary>
    void snakeFireRightHigh()
    {

        GameObject firefollowClone = Instantiate(Fire) as GameObject;

        firefollowClone.transform.position = new Vector3(GetComponent<Transform>().position.x, GetComponent<Transform>().position.y, 0);

        firefollowClone.GetComponent<Rigidbody2D>().velocity = new Vector2(speedFireX, speedFireY);

    }

    /// <summary>
    /// Five-second cooldown counted from when the shot is queued, so shots start at least five
    /// seconds apart.
    /// </summary>
    IEnumerator WaitForCheck()
    {
        yield return new WaitForSeconds(5);
        check = true;
    }

    /// <summary>
    /// Creates the ice cube at this position, turned 90° about z, parents it to the enemy so it
    /// follows later movement, then shifts it by distanceCubeIce along world x.
    /// </summary>
    public void Ice()
    {
        Vector3 dinos_position = transform.position;

        cloneIce = Instantiate(CubeIce, dinos_position, Quaternion.Euler(0f, 0f, 90)) as GameObject;



        Vector3 temp = new Vector3(transform.position.x + distanceCubeIce, transform.position.y, transform.position.z);
        cloneIce.transform.SetParent(transform);
        cloneIce.transform.position = temp;




    }

    /// <summary>
    /// Thaws after 8 s: destroys the cube, clears checkIce and startCubeIce so another Ice hit can
    /// freeze again, and switches motion back on.
    /// </summary>
    IEnumerator WaitForFrozen()
    {

        yield return new WaitForSeconds(8f);
        DestroyObject(cloneIce);
        checkIce = false;
        startSnake = true;
        startCubeIce = false;

    }

    /// <summary>
    /// Ends the one-second pause after a turnaround; each queued copy clears Sleep on its own
    /// timer.
    /// </summary>
    IEnumerator WaitForSleep()
    {

        yield return new WaitForSeconds(1f);
        Sleep = false;

    }

    /// <summary>
    /// Invoked by name two seconds after the outward end is reached; sends the body back toward the
    /// spawn x.
    /// </summary>
    public void VelocityRight()
    {
        VelocityX = -startVelocity;
    }

    /// <summary>
    /// Invoked by name two seconds after the spawn end is reached; sends the body outward again.
    /// </summary>
    public void VelocityLeft()
    {
        VelocityX = startVelocity;
    }


    /// <summary>
    /// Unity calls this when a renderer on the object becomes visible to a camera; it re-enables
    /// Update, the animator and the sprite, and restarts motion unless the enemy is frozen.
    /// </summary>
    public void OnBecameVisible()
    {
        this.enabled = true;


        GetComponent<tk2dSpriteAnimator>().enabled = true;
        GetComponent<tk2dSprite>().enabled = true;
        if (!checkIce)
        {
            startSnake = true;
        }
    }
    /// <summary>
    /// Mirror of OnBecameVisible: disabling this component stops Update and the body is put to
    /// sleep; startSnake is left alone while frozen, so WaitForFrozen's restart still applies.
    /// </summary>
    public void OnBecameInvisible()
    {
        this.enabled = false;

        GetComponent<tk2dSpriteAnimator>().enabled = false;

        GetComponent<tk2dSprite>().enabled = false;
        GetComponent<Rigidbody2D>().Sleep();
        if (!checkIce)
        {
            startSnake = false;
        }

    }

    /// <summary>
    /// Each death branch spawns SnakeDie rotated by -Rotate about z, destroys this object after 0.1
    /// s and sets snakeDie. The checks are separate ifs, so one contact that meets several
    /// conditions spawns SnakeDie more than once.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "KillAll")
        {
            Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0f, 0f, -Rotate));
            Destroy(gameObject, 0.1f);
            snakeDie = true;
        }
        if (collider.tag == "ProjectileMain")
        {
            // NameProjectile picks the effect: Fire kills, while Ice only sets startCubeIce, and
            // Update starts the freeze on its next frame.
            if (collider.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire")
            {
                Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0f, 0f, -Rotate));
                Destroy(gameObject, 0.1f);
                snakeDie = true;
            }
            if (collider.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice")
            {
                startCubeIce = true;
            }
        }
        if (collider.tag == "Kill")
        {
            Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0f, 0f, -Rotate));
            Destroy(gameObject, 0.1f);
            snakeDie = true;
        }

        // Another enemy kills this one when it is running fast, spinning, frozen, or asleep while
        // held; the held case spawns SnakeDie without rotation.
        if (collider.tag == "Enemy")
        {

            if (collider.gameObject.GetComponent<EnemyE00>() != null)
            {
                // checkEnemyE00 lets this RunFast branch run only once; none of the other branches
                // has such a guard.
                if (!checkEnemyE00 && collider.gameObject.GetComponent<EnemyE00>().EnemyState.RunFast)
                {
                    checkEnemyE00 = true;
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0f, 0f, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;

                }
            }
            if (collider.gameObject.GetComponent<Enemy1>() != null)
            {
                if (collider.gameObject.GetComponent<Enemy1>().EnemyState.RunFast)
                {

                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0f, 0f, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;

                }
            }


            if (collider.gameObject.GetComponent<Enemy1>() != null)
            {
                if (collider.gameObject.GetComponent<Enemy1>().EnemyState.Spin)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0f, 0f, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
                if (collider.gameObject.GetComponent<Enemy1>().EnemyState.Sleep && collider.gameObject.GetComponent<Enemy1>().holding)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE01>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE01>().EnemyState.Spin)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0f, 0f, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
                if (collider.gameObject.GetComponent<EnemyE01>().EnemyState.Sleep && collider.gameObject.GetComponent<EnemyE01>().holding)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE16>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE16>().EnemyState.Spin)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0f, 0f, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }

            if (collider.gameObject.GetComponent<Enemy1>() != null)
            {
                if (collider.gameObject.GetComponent<Enemy1>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0f, 0f, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }

            if (collider.gameObject.GetComponent<EnemyE00>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE00>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0f, 0f, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE01>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE01>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0f, 0f, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE02>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE02>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0f, 0f, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE04>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE04>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0f, 0f, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE06>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE06>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0f, 0f, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE07>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE07>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0f, 0f, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE07B>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE07B>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0f, 0f, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE10>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE10>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0f, 0f, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE11>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE11>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0f, 0f, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE12>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE12>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0f, 0f, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE15>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE15>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0f, 0f, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }

            if (collider.gameObject.GetComponent<EnemyE16>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE16>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0f, 0f, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE13>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE13>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0f, 0f, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE14>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE14>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0f, 0f, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }


        }
    }
}
