/*
 * Each frame, after the base Update, runs two checks that cast a row of short upward rays from the
 * top of the collider, looking for anything on PlayerMask standing on the enemy. The first check
 * acts only while the enemy sleeps, and the second only while it spins. A hit in either check sets
 * hitSleep or hitSpin for 0.01 s and sets the vertical force of the hit object's Controller to
 * KnockbackForce. After any hit, checkSleep or checkSpin turns that same check off for 0.5 s. The
 * Enemy* properties are virtual, so subclasses read the state of another enemy type.
 */
using UnityEngine;
using System.Collections;

// Stompable2's checks on a shell enemy: a stomp hits only while it is awake and still;
// asleep, a stomp is a hitSleep, and spinning, a hitSpin
public class Stompable : Stompable2
{
    public Enemy1 enemy;

    public bool hitSleep;
    public bool hitSpin;
    /// <summary>
    /// How far the sleep check's first and last rays sit inside the collider's left and right
    /// edges. The spin check uses 0.05 instead.
    /// </summary>
    private float Offset = 0.1f;
    /// <summary>
    /// Set false for 0.5 s by WaitForCheckSleep after a hit while asleep. While false,
    /// CastRaysAbovePlayer ignores hits.
    /// </summary>
    private bool checkSleep = true;
    private bool checkSpin = true;

    // the shell enemy's state that the checks read
    protected virtual bool EnemySleep { get { return enemy.EnemyState.Sleep; } }
    protected virtual bool EnemySpin { get { return enemy.EnemyState.Spin; } }
    protected virtual bool EnemyWakeUp { get { return enemy.EnemyState.WakeUp; } }

    protected override bool CanBeStomped { get { return !EnemySleep && !EnemySpin; } }

    protected override void Update()
    {
        base.Update();
        CastRaysAbovePlayer();
        CastRaysAboveSpin();
    }
    protected virtual void CastRaysAbovePlayer()
    {
        float RayLenght = 0.2f;
        bool rayHit = false;
        int rayHitIndex = 0;
        Vector2 RayOriginLeft = new Vector2(_boxCollider.bounds.min.x + Offset, _boxCollider.bounds.max.y);
        Vector2 RayOriginRight = new Vector2(_boxCollider.bounds.max.x - Offset, _boxCollider.bounds.max.y);
        RaycastHit2D[] RaysHit = new RaycastHit2D[NumberOfRays];
        for (int i = 0; i < NumberOfRays; i++)
        {
            // With NumberOfRays 5, the fractions are 0, 0.25, 0.5, 0.75 and 1, so the origins are
            // spread evenly from the left inset to the right one.
            Vector2 RayOrigin = Vector2.Lerp(RayOriginLeft, RayOriginRight, (float)i / (float)(NumberOfRays - 1));
            RaysHit[i] = CorgiRayCast(RayOrigin, Vector2.up, RayLenght, PlayerMask, true, Color.black);
            // The loop stops at the first ray that hits, so rayHitIndex is the leftmost hit and
            // the rest of RaysHit stays empty.
            if (RaysHit[i])
            {
                rayHit = true;
                rayHitIndex = i;
                break;
            }
        }
        if (rayHit && checkSleep && EnemySleep)
        {
            // This is cleared even when the Controller tests below fail, so any hit on a sleeping
            // enemy starts the half-second hold.
            checkSleep = false;
            StartCoroutine("WaitForCheckSleep");

            Controller controller = RaysHit[rayHitIndex].collider.GetComponent<Controller>();
            if (controller != null && teen && !EnemySpin && controller.State.IsFalling)
            {
                hitSleep = true;
                // WaitForHitSleep clears hitSleep again after 0.01 s, so other code sees it only
                // briefly.
                StartCoroutine("WaitForHitSleep");
                controller.SetVerticalForce(KnockbackForce);
            }
        }
    }
    IEnumerator WaitForHitSleep()
    {
        yield return new WaitForSeconds(0.01f);
        hitSleep = false;
    }
    IEnumerator WaitForCheckSleep()
    {
        yield return new WaitForSeconds(0.5f);
        checkSleep = true;
    }
    protected virtual void CastRaysAboveSpin()
    {
        // The spin check uses shorter rays (0.15) and a smaller inset (0.05) than the sleep check.
        // Unlike the sleep check, it does not need the Controller to be falling.
        float RayLenght = 0.15f;
        bool rayHit = false;
        int rayHitIndex = 0;
        Vector2 RayOriginLeft = new Vector2(_boxCollider.bounds.min.x + 0.05f, _boxCollider.bounds.max.y);
        Vector2 RayOriginRight = new Vector2(_boxCollider.bounds.max.x - 0.05f, _boxCollider.bounds.max.y);
        RaycastHit2D[] RaysHit = new RaycastHit2D[NumberOfRays];
        for (int i = 0; i < NumberOfRays; i++)
        {
            Vector2 RayOrigin = Vector2.Lerp(RayOriginLeft, RayOriginRight, (float)i / (float)(NumberOfRays - 1));
            RaysHit[i] = CorgiRayCast(RayOrigin, Vector2.up, RayLenght, PlayerMask, true, Color.black);
            if (RaysHit[i])
            {
                rayHit = true;
                rayHitIndex = i;
                break;
            }
        }
        if (rayHit && checkSpin && EnemySpin)
        {
            checkSpin = false;
            StartCoroutine("WaitForCheckSpin");

            Controller controller = RaysHit[rayHitIndex].collider.GetComponent<Controller>();
            if (controller != null && teen && !EnemySleep)
            {
                hitSpin = true;
                StartCoroutine("WaitForHitSpin");

                if (!EnemySleep || !EnemyWakeUp)
                {
                    controller.SetVerticalForce(KnockbackForce);
                }
            }
        }
    }
    IEnumerator WaitForHitSpin()
    {
        yield return new WaitForSeconds(0.01f);
        hitSpin = false;
    }
    IEnumerator WaitForCheckSpin()
    {
        yield return new WaitForSeconds(0.5f);
        checkSpin = true;
    }
}
