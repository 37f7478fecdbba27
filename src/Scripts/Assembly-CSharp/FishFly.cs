/*
 * Drives a jumping fish that leaps once in a DOTween arc from its spawn point to DistanceJumpX
 * across and 5 units down, and is destroyed once it is 4.5 units below its start. OnTriggerEnter2D
 * only sets request flags (startDie, FishFrozen), and Update acts on them in the next frame. A
 * freeze pauses the tween, makes the body kinematic and attaches an ice cube for 6 seconds, after
 * which WaitForFrozen returns the fish to Idle. Death plays the Die clip, makes the body
 * non-kinematic and plays the sound once.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FishFly : MonoBehaviour
{
    Sequence myAnim;
    /// <summary>
    /// The spawn height is the reference for both the jump target and the destroy threshold.
    /// </summary>
    float StartPositionY;

    GameObject CloneIce;
    public GameObject CubeIce;
    public float DistanceJumpX;
    public float distanceCubeIce;
    /// <summary>
    /// This is fixed at Start, so moving the fish afterwards does not move the landing point; for
    /// example, a spawn at (2, 3) with DistanceJumpX 4 lands at (6, -2).
    /// </summary>
    Vector2 endValue;
    public float JumpPower;
    public float TimeDuration;
    public bool FishFrozen;
    public bool startJump;
    public bool startDie;
    public bool FishCubeIce;
    public bool Die;
    public bool checkEnemyE00;

    tk2dSpriteAnimator animator;
    bool checkSoundDie;
    public AudioClip soundDie;

    void Start ()
    {
        animator = GetComponent<tk2dSpriteAnimator>();
        StartPositionY = transform.position.y;

        endValue = new Vector2(transform.position.x + DistanceJumpX, transform.position.y - 5);
    }

    // Update is called once per frame
    void Update ()
    {
        // Because the arc drops 5 units, this fires as the fish passes start-4.5, before it
        // reaches the landing point. A dead fish falling under physics is removed by the same
        // check.
        if(transform.position.y <= StartPositionY - 4.5f)
            Destroy(gameObject);

        // The startJump guard makes this one-shot: once set, the tween is never recreated, even
        // after it completes or is paused by a freeze.
        if (myAnim == null || myAnim.IsPlaying() == false)
        {
            if (startJump == false)
            {
                startJump = true;
                // One loop with autokill gives a single arc after a 0.05 s delay.
                myAnim = transform.DOJump(endValue, JumpPower, 1, TimeDuration).SetLoops(1, LoopType.Yoyo).SetDelay(0.05f).SetAutoKill(true).Play();
            }
        }

        // Faces the jump direction every frame, and zero counts as rightward (x scale -1).
        if (DistanceJumpX >= 0)
            transform.localScale = new Vector3(-1, 1, 1);
        else
            transform.localScale = new Vector3(1, 1, 1);

        // FishCubeIce prevents re-freezing while a cube is attached. The freeze request is cleared
        // here, so the death check below sees FishFrozen as false in this same frame.
        if(FishFrozen == true && FishCubeIce == false)
        {
            GetComponent<Rigidbody2D>().isKinematic = true;
            animator.Play("Frozen");
            myAnim.Pause();
            FishCubeIce = true;
            FishFrozen = false;
            Ice();
            StartCoroutine("WaitForFrozen");
            // While this BoxCollider2D is off, its triggers stop until ReturnIdle re-enables it.
            GetComponent<BoxCollider2D>().enabled = false;
        }

        // Pausing the tween and making the body non-kinematic hands movement over to physics. Die
        // is set only here.
        if(startDie == true && FishFrozen == false)
        {
            animator.Play("Die");
            myAnim.Pause();
            GetComponent<Rigidbody2D>().isKinematic = false;
            GetComponent<BoxCollider2D>().enabled = false;
            startDie = false;
            Die = true;
            // checkSoundDie limits the sound to one play even if death is requested again, and a
            // null soundDie skips it.
            if(checkSoundDie == false)
            {
                checkSoundDie = true;
                if(soundDie != null)
                {
                    PersistentSingleton<SoundsManager>.Instance.PlaySound(soundDie, transform.position);
                }
            }
        }
    }

    /// <summary>
    /// Each matching branch only sets a flag, so several matches on one collider have the same
    /// effect as one.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "KillAll")
        {
            startDie = true;
        }

        if (collider.tag == "ProjectileMain" && collider.gameObject.GetComponent<ProjectileB>().NameProjectile == "Fire")
        {
            startDie = true;
        }

        // Ice is ignored while a cube is already attached.
        if (collider.tag == "ProjectileMain" && collider.gameObject.GetComponent<ProjectileB>().NameProjectile == "Ice" && FishCubeIce == false)
        {
            FishFrozen = true;
        }

        if (collider.tag == "Kill")
        {
            startDie = true;
        }

        // Enemy contact kills only in certain states: RunFast for EnemyE00 and Enemy1, Spin for
        // Enemy1, EnemyE01 and EnemyE16, and Frozen for every enemy type listed. checkEnemyE00
        // limits only this RunFast case to the first such contact.
        if (collider.tag == "Enemy" && collider.gameObject.GetComponent<EnemyE00>() != null && checkEnemyE00 == false && collider.gameObject.GetComponent<EnemyE00>().EnemyState.RunFast == true)
        {
            checkEnemyE00 = true;
            startDie = true;
        }

        if (collider.tag == "Enemy" && collider.gameObject.GetComponent<Enemy1>() != null && collider.gameObject.GetComponent<Enemy1>().EnemyState.RunFast == true)
        {
            startDie = true;
        }

        if (collider.tag == "Enemy" && collider.gameObject.GetComponent<Enemy1>() != null && collider.gameObject.GetComponent<Enemy1>().EnemyState.Spin == true)
        {
            startDie = true;
        }

        if (collider.tag == "Enemy" && collider.gameObject.GetComponent<EnemyE01>() != null && collider.gameObject.GetComponent<EnemyE01>().EnemyState.Spin == true)
        {
            startDie = true;
        }

        if (collider.tag == "Enemy" && collider.gameObject.GetComponent<EnemyE16>() != null && collider.gameObject.GetComponent<EnemyE16>().EnemyState.Spin == true)
        {
            startDie = true;
        }

        if (collider.tag == "Enemy" && collider.gameObject.GetComponent<Enemy1>() != null && collider.gameObject.GetComponent<Enemy1>().EnemyState.Frozen == true)
        {
            startDie = true;
        }

        if (collider.tag == "Enemy" && collider.gameObject.GetComponent<EnemyE00>() != null && collider.gameObject.GetComponent<EnemyE00>().EnemyState.Frozen == true)
        {
            startDie = true;
        }

        if (collider.tag == "Enemy" && collider.gameObject.GetComponent<EnemyE01>() != null && collider.gameObject.GetComponent<EnemyE01>().EnemyState.Frozen == true)
        {
            startDie = true;
        }

        if (collider.tag == "Enemy" && collider.gameObject.GetComponent<EnemyE02>() != null && collider.gameObject.GetComponent<EnemyE02>().EnemyState.Frozen == true)
        {
            startDie = true;
        }

        if (collider.tag == "Enemy" && collider.gameObject.GetComponent<EnemyE04>() != null && collider.gameObject.GetComponent<EnemyE04>().EnemyState.Frozen == true)
        {
            startDie = true;
        }

        if (collider.tag == "Enemy" && collider.gameObject.GetComponent<EnemyE06>() != null && collider.gameObject.GetComponent<EnemyE06>().EnemyState.Frozen == true)
        {
            startDie = true;
        }

        if (collider.tag == "Enemy" && collider.gameObject.GetComponent<EnemyE07>() != null && collider.gameObject.GetComponent<EnemyE07>().EnemyState.Frozen == true)
        {
            startDie = true;
        }

        if (collider.tag == "Enemy" && collider.gameObject.GetComponent<EnemyE07B>() != null && collider.gameObject.GetComponent<EnemyE07B>().EnemyState.Frozen == true)
        {
            startDie = true;
        }

        if (collider.tag == "Enemy" && collider.gameObject.GetComponent<EnemyE10>() != null && collider.gameObject.GetComponent<EnemyE10>().EnemyState.Frozen == true)
        {
            startDie = true;
        }

        if (collider.tag == "Enemy" && collider.gameObject.GetComponent<EnemyE11>() != null && collider.gameObject.GetComponent<EnemyE11>().EnemyState.Frozen == true)
        {
            startDie = true;
        }

        if (collider.tag == "Enemy" && collider.gameObject.GetComponent<EnemyE12>() != null && collider.gameObject.GetComponent<EnemyE12>().EnemyState.Frozen == true)
        {
            startDie = true;
        }

        if (collider.tag == "Enemy" && collider.gameObject.GetComponent<EnemyE15>() != null && collider.gameObject.GetComponent<EnemyE15>().EnemyState.Frozen == true)
        {
            startDie = true;
        }

        if (collider.tag == "Enemy" && collider.gameObject.GetComponent<EnemyE16>() != null && collider.gameObject.GetComponent<EnemyE16>().EnemyState.Frozen == true)
        {
            startDie = true;
        }

        if (collider.tag == "Enemy" && collider.gameObject.GetComponent<EnemyE13>() != null && collider.gameObject.GetComponent<EnemyE13>().EnemyState.Frozen == true)
        {
            startDie = true;
        }

        if (collider.tag == "Enemy" && collider.gameObject.GetComponent<EnemyE14>() != null && collider.gameObject.GetComponent<EnemyE14>().EnemyState.Frozen == true)
        {
            startDie = true;
        }
    }

    /// <summary>
    /// Spawns the cube at the fish rotated 90°, parents it so it follows the fish, then raises it
    /// by distanceCubeIce. Its 6 s lifetime matches WaitForFrozen.
    /// </summary>
    public void Ice()
    {
        Vector3 vector3 = transform.position;
        CloneIce = Instantiate(CubeIce, vector3, Quaternion.Euler(0, 0, 90)) as GameObject;
        Vector3 vector1 = new Vector3(transform.position.x, transform.position.y + distanceCubeIce, transform.position.z);
        CloneIce.transform.SetParent(transform);
        CloneIce.transform.position = vector1;
        DestroyObject(CloneIce, 6f);
    }

    /// <summary>
    /// This is also called at the end of a freeze to restore the Idle clip and the collider.
    /// </summary>
    public void ReturnIdle()
    {
        animator.Play("Idle");
        GetComponent<BoxCollider2D>().enabled = true;
    }

    /// <summary>
    /// After 6 s the body becomes non-kinematic again, but the jump tween stays paused, so the fish
    /// no longer follows its arc.
    /// </summary>
    IEnumerator WaitForFrozen()
    {
        yield return new WaitForSeconds(6f);
        FishCubeIce = false;
        GetComponent<Rigidbody2D>().isKinematic = false;
        ReturnIdle();
    }
}
