/*
 * Drives an enemy that rises from its starting height to Length above it, pauses, sinks back,
 * pauses, and repeats, using a Rigidbody2D velocity that Update rewrites every frame. Update also
 * holds it at its base while the player stands within one unit horizontally, and swaps layer and
 * animation while it is frozen. An Ice projectile freezes it for eight seconds under an attached
 * ice cube. Fire, kill tags and several enemy types in certain states destroy it after spawning
 * SnakeDie. Visibility callbacks switch the script, sprite and motion on and off.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Snake : MonoBehaviour
{
    private Tweener myAnim;
    public float Length;
    public tk2dSpriteAnimator animator;
    private GameObject cloneIce;
    public GameObject CubeIce;
    public bool checkIce;
    public bool startCubeIce;
    /// <summary>
    /// Base height captured in Start. The top turn (Length above it) and the bottom turn are both
    /// measured from this value.
    /// </summary>
    public float posStart;
    public bool snakeDie;
    public bool startSnake;
    /// <summary>
    /// VelocityY is the live vertical speed applied each frame. startVelocity keeps its value from
    /// Start, and that magnitude is reused for both directions.
    /// </summary>
    public float VelocityY, startVelocity;
    /// <summary>
    /// Up follows the sign of VelocityY. Sleep is true during the one-second pause after each turn.
    /// StartUp and StartDown record which turn was taken last and gate the speed reset in Update.
    /// </summary>
    public bool Up, Sleep, StartUp, StartDown;
    /// <summary>
    /// Vertical local scale, applied once in Start. The player-proximity rule in Update runs only
    /// when this equals exactly 1.
    /// </summary>
    public float Scale;
    public GameObject SnakeDie;
    public GameObject Mainchar;
    public bool check;
    public float distanceCubeIce;
    /// <summary>
    /// Set only by the EnemyE00 fast-moving case, so that case can kill the snake at most once.
    /// </summary>
    public bool checkEnemyE00;
        // Use this for initialization
    private void Start()
    {
        // Scale must be set before Start runs, because only this call applies it.
        GetComponent<Transform>().localScale = new Vector3(1f, Scale, 1f);
        startVelocity = VelocityY;
        animator = GetComponent<tk2dSpriteAnimator>();
        posStart = GetComponent<Transform>().position.y;
        Mainchar = GameObject.FindGameObjectWithTag("Player");
    }

        // Update is called once per frame
        private void Update()
    {
        // Distance is measured on x only, in either direction.
        if (Mathf.Abs(GetComponent<Transform>().position.x - Mainchar.transform.position.x) <= 1f)
        {
            check = true;
        }
        else
        {
            check = false;
        }
        // A VelocityY of zero counts as upward, so the top-turn test applies when the snake is at
        // rest.
        if (VelocityY >= 0)
        {
            Up = true;
        }
        else
        {
            Up = false;
        }
        // While startSnake is false, the velocity is not rewritten and the collider is off, so the
        // snake gets no push from this script and raises no trigger hits.
        if (startSnake == true)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, VelocityY);
            GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {
            GetComponent<BoxCollider2D>().enabled = false;
        }
        if (Up == true)
        {
            // Top turn. With posStart 0, Length 1.5 and VelocityY 2, the snake rises for about
            // 0.75 s. Once y reaches 1.5, the body sleeps, StartDown is set, and two seconds later
            // VelocityDown flips the speed to -2.
            if (GetComponent<Transform>().position.y - posStart >= Length)
            {
                GetComponent<Rigidbody2D>().Sleep();
                Sleep = true;
                StartDown = true;
                StartUp = false;
                // Up is recomputed from VelocityY at the start of the next frame, so the real
                // change of direction waits for the Invoke below.
                Up = false;
                Invoke("VelocityDown", 2);
                StartCoroutine("WaitForSleep");
            }
        }
        // Bottom turn. It fires once y is back at or below posStart, then VelocityUp restores the
        // upward speed two seconds later. Because Up may have just been cleared above, this block
        // also runs in the frame of a top turn, but its test fails while the snake is above its
        // base.
        if (Up == false)
        {
            if (posStart - GetComponent<Transform>().position.y >= 0f)
            {
                GetComponent<Rigidbody2D>().Sleep();
                Sleep = true;
                StartUp = true;
                StartDown = false;
                Up = true;
                Invoke("VelocityUp", 2);
                StartCoroutine("WaitForSleep");
            }
        }
        // Proximity rule, skipped while frozen. With the player close, the snake is stopped once
        // it is at or below its base but keeps moving while above it. With the player farther than
        // one unit, startSnake is always set true.
        if (Scale == 1)
        {
            if (checkIce == false)
            {
                if (check == true)
                {
                  if (GetComponent<Transform>().position.y - posStart <= 0f)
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
        }
        // The Default layer while frozen and the Enemy layer otherwise are reassigned every frame,
        // so the layer always follows checkIce.
        if (checkIce == true)
        {
            gameObject.layer = LayerMask.NameToLayer("Default");
        }
        else
        {
            gameObject.layer = LayerMask.NameToLayer("Enemy");
        }
        // Reasserts full speed in the current direction while the snake is between its ends. Sleep
        // holds this off for one second after a turn. StartUp or StartDown limits it to the
        // direction chosen at the last turn.
        if (Up == true)
        {
            if (GetComponent<Transform>().position.y - posStart < Length && Sleep == false && StartUp == true)
            {
                VelocityY = startVelocity;
            }
        }
        if (Up == false)
        {
            if (posStart - GetComponent<Transform>().position.y < 0f && Sleep == false && StartDown == true)
            {
                VelocityY = -startVelocity;
            }
        }
        // A freeze starts once per hit. checkIce blocks re-entry until WaitForFrozen clears it and
        // startCubeIce eight seconds later.
        if (startCubeIce == true && checkIce == false)
        {
            GetComponent<Rigidbody2D>().Sleep();
            // With startSnake false, no velocity is applied and the collider is off. Because the
            // proximity rule is skipped while checkIce is set, nothing in Update turns motion back
            // on early.
            startSnake = false;
            Ice();
            checkIce = true;
            StartCoroutine("WaitForFrozen");
        }
        // Once snakeDie is set, neither clip is requested again for the 0.1 s before the object is
        // destroyed.
        if (checkIce == true && snakeDie == false)
        {
            animator.Play("SnakeFrozen");
        }

        if (checkIce == false && snakeDie == false)
        {
            animator.Play("Snake");
        }
    }

    /// <summary>
    /// Each deadly case spawns SnakeDie at the current position, schedules destruction 0.1 s later
    /// and sets snakeDie, which stops the animation calls in Update.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "KillAll")
        {
                Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                Destroy(gameObject, .1f);
                snakeDie = true;
        }
        // Colliders tagged ProjectileMain are read through their ProjectileB component. Fire kills
        // the snake outright. Ice only sets startCubeIce, and Update carries out the freeze on its
        // next run.
        if (collider.tag == "ProjectileMain")
        {
            if (collider.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire")
            {
                Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                Destroy(gameObject, .1f);
                snakeDie = true;
            }
            if (collider.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice")
            {
                startCubeIce = true;
            }
        }
        if (collider.tag == "Kill")
        {
                Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                Destroy(gameObject, .1f);
                snakeDie = true;
        }
        // Contact with another Enemy-tagged object kills the snake when that object is moving fast
        // (EnemyE00, Enemy1), spinning (Enemy1, EnemyE01, EnemyE16), asleep while held (Enemy1,
        // EnemyE01), or frozen (each type checked below). Every type is looked up with
        // GetComponent, so an object without that component skips that check.
        if (collider.tag == "Enemy")
        {
            if (collider.gameObject.GetComponent<EnemyE00>() != null && checkEnemyE00 == false)
            {
            if (collider.gameObject.GetComponent<EnemyE00>().EnemyState.RunFast == true)
            {
                 checkEnemyE00 = true;
                 Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                 Destroy(gameObject, .1f);
                 snakeDie = true;
             }
            }
            if (collider.gameObject.GetComponent<Enemy1>() != null)
            {
             if (collider.gameObject.GetComponent<Enemy1>().EnemyState.RunFast == true)
                 {
                      Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                      Destroy(gameObject, .1f);
                      snakeDie = true;
                 }
            // Both conditions must hold: an Enemy1 that is asleep but not held does no harm.
            if (collider.gameObject.GetComponent<Enemy1>().EnemyState.Sleep == true && collider.gameObject.GetComponent<Enemy1>().holding == true)
                 {
                     Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                     Destroy(gameObject, .1f);
                     snakeDie = true;
                 }
            }
            if (collider.gameObject.GetComponent<Enemy1>() != null && collider.gameObject.GetComponent<Enemy1>().EnemyState.Spin == true)
            {
                 Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                 Destroy(gameObject, .1f);
                 snakeDie = true;
            }
            if (collider.gameObject.GetComponent<EnemyE01>() != null)
                {
                   if (collider.gameObject.GetComponent<EnemyE01>().EnemyState.Spin == true)
                    {
                       Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                       Destroy(gameObject, .1f);
                       snakeDie = true;
                    }
                if (collider.gameObject.GetComponent<EnemyE01>().EnemyState.Sleep == true && collider.gameObject.GetComponent<EnemyE01>().holding == true)
                 {
                     Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                     Destroy(gameObject, .1f);
                     snakeDie = true;
                 }
                }
            if (collider.gameObject.GetComponent<EnemyE16>() != null && collider.gameObject.GetComponent<EnemyE16>().EnemyState.Spin == true)
            {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(gameObject, .1f);
                    snakeDie = true;
            }
            // The frozen checks start here and run one per enemy type, each requiring that type's
            // EnemyState.Frozen.
            if (collider.gameObject.GetComponent<Enemy1>() != null)
            {
                if (collider.gameObject.GetComponent<Enemy1>().EnemyState.Frozen == true)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(gameObject, .1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE00>() != null)
                {
                  if (collider.gameObject.GetComponent<EnemyE00>().EnemyState.Frozen == true)
                   {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(gameObject, .1f);
                    snakeDie = true;
                   }
                }
            if (collider.gameObject.GetComponent<EnemyE01>() != null)
                     {
                  if (collider.gameObject.GetComponent<EnemyE01>().EnemyState.Frozen == true)
                   {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(gameObject, .1f);
                    snakeDie = true;
                   }
                  }
            if (collider.gameObject.GetComponent<EnemyE02>() != null)
                {
                 if(collider.gameObject.GetComponent<EnemyE02>().EnemyState.Frozen == true)
                    {
                   Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                   Destroy(gameObject, .1f);
                   snakeDie = true;
                    }
                }
            if (collider.gameObject.GetComponent<EnemyE04>() != null)
                {
                  if(collider.gameObject.GetComponent<EnemyE04>().EnemyState.Frozen == true)
                   {
                      Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                      Destroy(gameObject, .1f);
                      snakeDie = true;
                    }
                }
            if (collider.gameObject.GetComponent<EnemyE06>() != null)
                {
                  if(collider.gameObject.GetComponent<EnemyE06>().EnemyState.Frozen == true)
                    {
                       Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                       Destroy(gameObject, .1f);
                       snakeDie = true;
                    }
                }
            if (collider.gameObject.GetComponent<EnemyE07>() != null)
                {
                  if(collider.gameObject.GetComponent<EnemyE07>().EnemyState.Frozen == true)
                   {
                   Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                   Destroy(gameObject, .1f);
                   snakeDie = true;
                   }
                }
            if (collider.gameObject.GetComponent<EnemyE07B>() != null)
                {
                  if(collider.gameObject.GetComponent<EnemyE07B>().EnemyState.Frozen == true)
                   {
                   Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                   Destroy(gameObject, .1f);
                   snakeDie = true;
                   }
                }
            if (collider.gameObject.GetComponent<EnemyE10>() != null)
                {
                  if(collider.gameObject.GetComponent<EnemyE10>().EnemyState.Frozen == true)
                   {
                     Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                     Destroy(gameObject, .1f);
                     snakeDie = true;
                   }
                }
            if (collider.gameObject.GetComponent<EnemyE11>() != null)
                {
                  if(collider.gameObject.GetComponent<EnemyE11>().EnemyState.Frozen == true)
                   {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                    Destroy(gameObject, .1f);
                    snakeDie = true;
                   }
                }
            if (collider.gameObject.GetComponent<EnemyE12>() != null)
                {
                if(collider.gameObject.GetComponent<EnemyE12>().EnemyState.Frozen == true)
                   {
                Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                Destroy(gameObject, .1f);
                snakeDie = true;
                   }
                }
            if (collider.gameObject.GetComponent<EnemyE15>() != null)
                {
                if(collider.gameObject.GetComponent<EnemyE15>().EnemyState.Frozen == true)
                   {
                     Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                     Destroy(gameObject, .1f);
                     snakeDie = true;
                   }
                }
            if (collider.gameObject.GetComponent<EnemyE16>() != null)
                {
                if(collider.gameObject.GetComponent<EnemyE16>().EnemyState.Frozen == true)
                   {
                       Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                       Destroy(gameObject, .1f);
                       snakeDie = true;
                   }
                }
            if (collider.gameObject.GetComponent<EnemyE13>() != null)
                {
                if(collider.gameObject.GetComponent<EnemyE13>().EnemyState.Frozen == true)
                      {
                  Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                  Destroy(gameObject, .1f);
                  snakeDie = true;
                      }
                }
             if (collider.gameObject.GetComponent<EnemyE14>() != null)
                {
                if(collider.gameObject.GetComponent<EnemyE14>().EnemyState.Frozen == true)
                  {
                Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                Destroy(gameObject, .1f);
                snakeDie = true;
                  }
                }
        }
    }

    /// <summary>
    /// Spawns the ice cube at the snake and parents it so that it follows the snake. It then lifts
    /// the cube distanceCubeIce above the snake. SetParent keeps world position by default, so the
    /// later assignment sets the cube's final world position.
    /// </summary>
    public void Ice()
    {
        Vector3 position = transform.position;
        cloneIce = Instantiate(CubeIce, position, Quaternion.identity) as GameObject;
        Vector3 position2 = new Vector3(transform.position.x, transform.position.y + distanceCubeIce, transform.position.z);
        cloneIce.transform.SetParent(transform);
        cloneIce.transform.position = position2;
    }

    /// <summary>
    /// Thaws the snake after eight seconds by removing the cube and clearing both freeze flags.
    /// startSnake is set true, but the proximity rule in Update may clear it again on the next
    /// frame.
    /// </summary>
    IEnumerator WaitForFrozen()
    {
        yield return new WaitForSeconds(8);
        DestroyObject(cloneIce);
        checkIce = false;
        startSnake = true;
        startCubeIce = false;
    }

    /// <summary>
    /// Ends the one-second pause started at each turn. This re-enables the speed reset in Update
    /// while the two-second Invoke for the new direction is still pending.
    /// </summary>
    IEnumerator WaitForSleep()
    {
        yield return new WaitForSeconds(1);
        Sleep = false;
    }

    /// <summary>
    /// Called by name through Invoke two seconds after the top turn, so renaming it breaks that
    /// call. The new negative VelocityY makes Update treat the snake as moving down.
    /// </summary>
    public void VelocityDown()
    {
        VelocityY = -startVelocity;
    }

    /// <summary>
    /// Called by name through Invoke two seconds after the bottom turn. It restores the upward
    /// speed, so Up becomes true again on the next frame.
    /// </summary>
    public void VelocityUp()
    {
        VelocityY = startVelocity;
    }

    /// <summary>
    /// Unity calls this only when a Renderer on this object becomes visible. It switches Update,
    /// animation and sprite back on and allows movement again.
    /// </summary>
    public void OnBecameVisible()
                {
                   enabled = true;
                GetComponent<tk2dSpriteAnimator>().enabled = true;
                GetComponent<tk2dSprite>().enabled = true;
                startSnake = true;
            }

         /// <summary>
         /// Off screen, Update stops and the body is put to sleep, so the snake halts where it is
         /// until it is seen again.
         /// </summary>
         public void OnBecameInvisible()
                 {
                   enabled = false;
                 GetComponent<tk2dSpriteAnimator>().enabled = false;
                GetComponent<tk2dSprite>().enabled = false;
                startSnake = false;
                GetComponent<Rigidbody2D>().Sleep();
            }
    }
