/*
 * Runs a fire pillar through a repeating three-phase cycle and lets ice projectiles freeze it.
 * Each phase is a bool flag read by Update, which sizes the BoxCollider2D, plays the matching tk2d
 * clip and starts a 2-second coroutine that hands off to the next phase: Start, Up, End, then
 * Start again. An ice hit sets a request flag that Update turns into a freeze. The freeze spawns
 * ice cubes along the pillar, stops the animator and ignores the phases while checkIce is true,
 * and DisableIce resumes in the Up phase after 6 seconds. Visibility callbacks switch the
 * component off while offscreen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FirePillarUp : MonoBehaviour
{
    public tk2dSpriteAnimator animator;

    public bool startFirePillar;
    public bool startFirePillarUp;
    public bool startFirePillarEnd;
    public bool startCubeIce;
    /// <summary>
    /// These freeze requests are set by OnTriggerEnter2D and consumed by the next Update.
    /// </summary>
    public bool startCubeIceSmall;

    /// <summary>
    /// This is true while frozen; it blocks all three phase blocks in Update and any further ice
    /// hits.
    /// </summary>
    public bool checkIce;
    /// <summary>
    /// Selects the smaller variant, which has a half-width, shorter collider and half as many ice
    /// cubes.
    /// </summary>
    public bool checkFirePillar;

    public GameObject CubeIceSmall;
    GameObject CloneIce;
    GameObject CloneIce1;
    GameObject CloneIce2;
    GameObject CloneIce3;
    /// <summary>
    /// Only one direction is kept: Start defaults to down when left, right and up are all false,
    /// and Check clears the rest with priority down, up, left, right.
    /// </summary>
    [Header("Down 0 Up 180 Right 90 Left 270")]
    public bool left;
    public bool right;
    public bool down;
    public bool up;

    void Start ()
    {
        animator = GetComponent<tk2dSpriteAnimator>();

        if (right == false && left == false && up == false)
            down = true;

        Check();
    }

    /// <summary>
    /// These hold world positions for the ice cubes and are shared by Ice and IceSmall, which
    /// overwrite them on each call.
    /// </summary>
    Vector3 vector;
    Vector3 vector1;
    Vector3 vector2;
    Vector3 vector3;
    /// <summary>
    /// Each guard keeps one pending coroutine per phase, because Update re-enters the phase block
    /// every frame until the coroutine flips the flags.
    /// </summary>
    bool waitingPillarUp;
    bool waitingPillarEnd;
    bool waitingPillarStart;
    void Update ()
    {
        if (startFirePillar == true && checkIce == false)
        {
            GetComponent<BoxCollider2D>().enabled = true;

            // In the Start phase the offset x is minus half the width and the offset y is half the
            // height, so the box sits left of the pivot and rises from it; for example, 0.8x0.4 at
            // (-0.4, 0.2) covers x -0.8..0 and y 0..0.4 locally.
            if (checkFirePillar == true)
            {
                GetComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.2f);
                GetComponent<BoxCollider2D>().offset = new Vector2(-0.2f, 0.1f);
            }
            else
            {
                GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.4f);
                GetComponent<BoxCollider2D>().offset = new Vector2(-0.4f, 0.2f);
            }

            animator.Play("FirePillarStart");
            if (waitingPillarUp == false)
            {
                waitingPillarUp = true;
                StartCoroutine("WaitForCheckPillarUp");
            }
        }


        // The Up phase uses the same anchoring at full height; for example, 0.8x2.7 at (-0.4,
        // 1.35) covers y 0..2.7. The collider stays enabled from the Start phase.
        if (startFirePillarUp == true && checkIce == false)
        {
            if (checkFirePillar == true)
            {
                GetComponent<BoxCollider2D>().size = new Vector2(0.4f, 1.4f);
                GetComponent<BoxCollider2D>().offset = new Vector2(-0.2f, 0.7f);
            }
            else
            {
                GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 2.7f);
                GetComponent<BoxCollider2D>().offset = new Vector2(-0.4f, 1.35f);
            }

            animator.Play("FirePillarUp");
            if (waitingPillarEnd == false)
            {
                waitingPillarEnd = true;
                StartCoroutine("WaitForCheckPillarEnd");
            }
        }

        // The End phase turns the collider off, so the pillar only collides during Start and Up.
        if (startFirePillarEnd == true && checkIce == false)
        {
            GetComponent<BoxCollider2D>().enabled = false;
            animator.Play("FirePillarEnd");
            if (waitingPillarStart == false)
            {
                waitingPillarStart = true;
                StartCoroutine("WaitForCheckPillarStart");
            }
        }

        // A full freeze is requested when the pillar is hit in the Up phase. The other phase flags
        // are cleared and startFirePillarEnd is set, but with checkIce true none of the phase
        // blocks run, so the collider keeps its last size and state until DisableIce.
        if (startCubeIce == true)
        {
            animator.enabled = false;
            checkIce = true;
            startFirePillarEnd = true;
            startFirePillar = false;
            startFirePillarUp = false;
            Ice();
            // Coroutines started earlier keep running and may flip phase flags during the freeze,
            // but Update ignores those flags until DisableIce clears checkIce.
            Invoke("DisableIce", 6f);
            startCubeIce = false;
            // DisableIce undoes this by setting the layer back to Spike.
            gameObject.layer = LayerMask.NameToLayer("Default");
        }

        // A partial freeze is requested when the pillar is hit in the Start phase; it is identical
        // except that IceSmall places half as many cubes.
        if (startCubeIceSmall == true)
        {
            animator.enabled = false;
            checkIce = true;
            startFirePillarEnd = true;
            startFirePillar = false;
            startFirePillarUp = false;
            IceSmall();
            Invoke("DisableIce", 6f);
            startCubeIceSmall = false;
            gameObject.layer = LayerMask.NameToLayer("Default");
        }
    }

    /// <summary>
    /// Places ice cubes along the pillar's axis in world space without parenting them. Cubes sit
    /// 0.4, 1.2, 2.0 and 2.8 units out from the base, 0.8 apart, and the sideways offset equals
    /// half the collider width so they line up with the box centre. Each branch is the local point
    /// (-0.4, d) rotated by the pillar's angle; for left (270°) it becomes (d, 0.4), for example
    /// (1.2, 0.4).
    /// </summary>
    public void Ice()
    {
        checkIce = true;

        // The smaller variant gets two cubes at 0.4 and 1.2, offset 0.2 sideways, matching its
        // 1.4-high collider.
        if(checkFirePillar == true)
        {
            if (down == true)
            {
                vector = new Vector3(transform.position.x - 0.2f, transform.position.y + 0.4f, transform.position.z);
                vector1 = new Vector3(transform.position.x - 0.2f, transform.position.y + 1.2f, transform.position.z);
            }

            else if (up == true)
            {
                vector = new Vector3(transform.position.x + 0.2f, transform.position.y - 0.4f, transform.position.z);
                vector1 = new Vector3(transform.position.x + 0.2f, transform.position.y - 1.2f, transform.position.z);
            }

            else if (left == true)
            {
                vector = new Vector3(transform.position.x + 0.4f, transform.position.y + 0.2f, transform.position.z);
                vector1 = new Vector3(transform.position.x + 1.2f, transform.position.y + 0.2f, transform.position.z);
            }

            else if (right == true)
            {
                vector = new Vector3(transform.position.x - 0.4f, transform.position.y - 0.2f, transform.position.z);
                vector1 = new Vector3(transform.position.x - 1.2f, transform.position.y - 0.2f, transform.position.z);
            }
            CloneIce = Instantiate(CubeIceSmall, transform.position, Quaternion.identity) as GameObject;
            CloneIce.transform.position = vector;
            CloneIce1 = Instantiate(CubeIceSmall, transform.position, Quaternion.identity) as GameObject;
            CloneIce1.transform.position = vector1;
        }
        // The full variant gets four cubes covering its 2.7-high collider.
        if (checkFirePillar == false)
        {
            if (down == true)
            {
                vector = new Vector3(transform.position.x - 0.4f, transform.position.y + 0.4f, transform.position.z);
                vector1 = new Vector3(transform.position.x - 0.4f, transform.position.y + 1.2f, transform.position.z);
                vector2 = new Vector3(transform.position.x - 0.4f, transform.position.y + 2f, transform.position.z);
                vector3 = new Vector3(transform.position.x - 0.4f, transform.position.y + 2.8f, transform.position.z);
            }

            else if (up == true)
            {
                vector = new Vector3(transform.position.x + 0.4f, transform.position.y - 0.4f, transform.position.z);
                vector1 = new Vector3(transform.position.x + 0.4f, transform.position.y - 1.2f, transform.position.z);
                vector2 = new Vector3(transform.position.x + 0.4f, transform.position.y - 2f, transform.position.z);
                vector3 = new Vector3(transform.position.x + 0.4f, transform.position.y - 2.8f, transform.position.z);
            }

            else if (left == true)
            {
                vector = new Vector3(transform.position.x + 0.4f, transform.position.y + 0.4f, transform.position.z);
                vector1 = new Vector3(transform.position.x + 1.2f, transform.position.y + 0.4f, transform.position.z);
                vector2 = new Vector3(transform.position.x + 2f, transform.position.y + 0.4f, transform.position.z);
                vector3 = new Vector3(transform.position.x + 2.8f, transform.position.y + 0.4f, transform.position.z);
            }

            else if (right == true)
            {
                vector = new Vector3(transform.position.x - 0.4f, transform.position.y - 0.4f, transform.position.z);
                vector1 = new Vector3(transform.position.x - 1.2f, transform.position.y - 0.4f, transform.position.z);
                vector2 = new Vector3(transform.position.x - 2f, transform.position.y - 0.4f, transform.position.z);
                vector3 = new Vector3(transform.position.x - 2.8f, transform.position.y - 0.4f, transform.position.z);
            }

            CloneIce = Instantiate(CubeIceSmall, transform.position, Quaternion.identity) as GameObject;
            CloneIce.transform.position = vector;
            CloneIce1 = Instantiate(CubeIceSmall, transform.position, Quaternion.identity) as GameObject;
            CloneIce1.transform.position = vector1;
            CloneIce2 = Instantiate(CubeIceSmall, transform.position, Quaternion.identity) as GameObject;
            CloneIce2.transform.position = vector2;
            CloneIce3 = Instantiate(CubeIceSmall, transform.position, Quaternion.identity) as GameObject;
            CloneIce3.transform.position = vector3;
        }
    }

    /// <summary>
    /// Uses the same placement rule as Ice but keeps only the nearest cubes: one for the smaller
    /// variant and two for the full one.
    /// </summary>
    public void IceSmall()
    {
        checkIce = true;

        if (checkFirePillar == true)
        {
            if (down == true)
            {
                vector = new Vector3(transform.position.x - 0.2f, transform.position.y + 0.4f, transform.position.z);
            }

            else if (up == true)
            {
                vector = new Vector3(transform.position.x + 0.2f, transform.position.y - 0.4f, transform.position.z);
            }

            else if (left == true)
            {
                vector = new Vector3(transform.position.x + 0.4f, transform.position.y + 0.2f, transform.position.z);
            }

            else if (right == true)
            {
                vector = new Vector3(transform.position.x - 0.4f, transform.position.y - 0.2f, transform.position.z);
            }
            CloneIce = Instantiate(CubeIceSmall, transform.position, Quaternion.identity) as GameObject;
            CloneIce.transform.position = vector;
        }
        if (checkFirePillar == false)
        {
            if (down == true)
            {
                vector = new Vector3(transform.position.x - 0.4f, transform.position.y + 0.4f, transform.position.z);
                vector1 = new Vector3(transform.position.x - 0.4f, transform.position.y + 1.2f, transform.position.z);
            }

            else if (up == true)
            {
                vector = new Vector3(transform.position.x + 0.4f, transform.position.y - 0.4f, transform.position.z);
                vector1 = new Vector3(transform.position.x + 0.4f, transform.position.y - 1.2f, transform.position.z);
            }

            else if (left == true)
            {
                vector = new Vector3(transform.position.x + 0.4f, transform.position.y + 0.4f, transform.position.z);
                vector1 = new Vector3(transform.position.x + 1.2f, transform.position.y + 0.4f, transform.position.z);
            }

            else if (right == true)
            {
                vector = new Vector3(transform.position.x - 0.4f, transform.position.y - 0.4f, transform.position.z);
                vector1 = new Vector3(transform.position.x - 1.2f, transform.position.y - 0.4f, transform.position.z);
            }

            CloneIce = Instantiate(CubeIceSmall, transform.position, Quaternion.identity) as GameObject;
            CloneIce.transform.position = vector;
            CloneIce1 = Instantiate(CubeIceSmall, transform.position, Quaternion.identity) as GameObject;
            CloneIce1.transform.position = vector1;
        }
    }

    /// <summary>
    /// These public phase setters each clear the previous phase's flag. They do not touch the
    /// waiting guards, so a coroutine that is already pending still fires.
    /// </summary>
    public void firePillarStart()
    {
        startFirePillarEnd = false;
        startFirePillar = true;
    }

    public void firePillarUp()
    {
        startFirePillar = false;
        startFirePillarUp = true;
    }

    public void firePillarEnd()
    {
        startFirePillarUp = false;
        startFirePillarEnd = true;
    }

    /// <summary>
    /// Ends a freeze and resumes at the Up phase rather than Start. It re-enables the animator and
    /// restores the Spike layer.
    /// </summary>
    public void DisableIce()
    {
        checkIce = false;
        startFirePillarEnd = false;
        startFirePillarUp = true;
        animator.enabled = true;
        gameObject.layer = LayerMask.NameToLayer("Spike");
    }

    /// <summary>
    /// Each coroutine waits 2 s, releases its guard and moves to the next phase, giving a 6 s cycle
    /// of Start→Up→End→Start.
    /// </summary>
    IEnumerator WaitForCheckPillarUp()
    {
        yield return new WaitForSeconds(2f);
        waitingPillarUp = false;
        startFirePillarUp = true;
        startFirePillar = false;
    }

    IEnumerator WaitForCheckPillarEnd()
    {
        yield return new WaitForSeconds(2f);
        waitingPillarEnd = false;
        startFirePillarUp = false;
        startFirePillarEnd = true;
    }

    IEnumerator WaitForCheckPillarStart()
    {
        yield return new WaitForSeconds(2f);
        waitingPillarStart = false;
        startFirePillarEnd = false;
        startFirePillar = true;
    }

    /// <summary>
    /// Ice hits count only while the pillar is not frozen. The phase at the moment of contact picks
    /// a full freeze (Up) or a partial one (Start), and no freeze is requested in End.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "ProjectileMain" && collider.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice" && checkIce == false && startFirePillarUp == true)
        {
            startCubeIce = true;
        }

        if (collider.tag == "ProjectileMain" && collider.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice" && checkIce == false && startFirePillar == true)
        {
            startCubeIceSmall = true;
        }

        // DisableIce runs one second after a Boom contact whether or not the pillar is frozen,
        // which also switches it to the Up phase.
        if(collider.tag == "Boom")
        {
            Invoke("DisableIce", 1f);
        }
    }

    /// <summary>
    /// Restarts at the Start phase when rendered, while the other phase flags keep their values.
    /// </summary>
    public void OnBecameVisible()
    {
        enabled = true;
        GetComponent<tk2dSpriteAnimator>().enabled = true;
        GetComponent<tk2dSprite>().enabled = true;
        startFirePillar = true;
    }

    /// <summary>
    /// Disabling the component stops Update, but coroutines and Invoke calls already started on it
    /// keep running, so phase flags can still change while offscreen.
    /// </summary>
    public void OnBecameInvisible()
    {
        enabled = false;
        GetComponent<tk2dSpriteAnimator>().enabled = false;
        GetComponent<tk2dSprite>().enabled = false;
        startFirePillar = false;
    }

    /// <summary>
    /// Applies the first direction found in the order down, up, left, right, clearing the others
    /// and rotating the pillar; for example, with up and left both set, up is kept at 180°.
    /// </summary>
    void Check()
    {
        if (down == true)
        {
            left = false;
            right = false;
            up = false;
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }

        if (up == true)
        {
            left = false;
            right = false;
            down = false;
            transform.rotation = Quaternion.Euler(0, 0, 180);
        }

        if (left == true)
        {
            right = false;
            up = false;
            down = false;
            transform.rotation = Quaternion.Euler(0, 0, 270);
        }

        if (right == true)
        {
            left = false;
            up = false;
            down = false;
            transform.rotation = Quaternion.Euler(0, 0, 90);
        }
    }
}
