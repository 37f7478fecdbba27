/*
 * Runs an enemy through a timed cycle of idle and attack, with freeze and death taking priority,
 * by setting flags on an EnemyE08BState in Check each frame and letting coroutines flip them after
 * a delay. Idle lasts one second and then switches to attack, which spawns one FireE08 and returns
 * to idle after one second. Frozen sets run speed to zero for six seconds, then resumes idling.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// E08B Enemy
/// </summary>
public class EnemyE08B : MonoBehaviour
{
    public EnemyE08BState EnemyState { get; protected set; }


    public AISimpleWalk aiSimpleWalk;

    public Controller _controller;

    public Stompable2 stompable;

    /// <summary>
    /// Each co flag stays true while its coroutine is pending, so that coroutine is not started
    /// again every frame.
    /// </summary>
    private bool coFire = false;

    private bool coIdle = false;

    private bool coFrozen = false;

    public GameObject FireE08;

    private void Start()
    {

        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player == null)
        {
            Debug.LogError("Couldn't find an object with tag 'Player'");
            return;
        }

        // The state is created only when a Player-tagged object exists, and starting in Idle
        // begins the cycle.
        this.EnemyState = new EnemyE08BState();
        this.EnemyState.Initialize();
        this.EnemyState.Idle = true;

    }

    private void Update()
    {
        Check();
    }

    private void Check()
    {
        if (stompable.hit)
            this.EnemyState.Die = true;

        if (this.EnemyState.Die)
        {
            this.EnemyState.Attack = false;
            this.EnemyState.Idle = false;
            return;
        }
        // Clearing Attack and Idle here makes the later branches skip while frozen.
        if (this.EnemyState.Frozen)
        {
            stompable.setTeen(false);
            this.EnemyState.Attack = false;
            this.EnemyState.Idle = false;
            aiSimpleWalk.SetSpeedRun(0);
            if (!coFrozen)
            {
                coFrozen = true;
                StartCoroutine("WaitForFrozen");
            }

        }

        if (this.EnemyState.Attack)
        {
            if (!coFire)
            {
                coFire = true;
                StartCoroutine("WaitForAttack");
                // The coFire guard limits this to one shot per attack phase.
                Invoke("Fire", 0);
            }
        }

        if (this.EnemyState.Idle)
        {
            this.EnemyState.Frozen = false;
            this.EnemyState.Attack = false;
            if (!coIdle)
            {
                coIdle = true;
                StartCoroutine("WaitForIdle");
            }
        }
    }

    IEnumerator WaitForFrozen()
    {
        yield return new WaitForSeconds(6);
        coFrozen = false;
        this.EnemyState.Frozen = false;
        this.EnemyState.Idle = true;
        stompable.setTeen(true);
    }

    IEnumerator WaitForAttack()
    {
        yield return new WaitForSeconds(1);
        coFire = false;
        this.EnemyState.Attack = false;
        this.EnemyState.Idle = true;
    }

    IEnumerator WaitForIdle()
    {
        yield return new WaitForSeconds(1);
        coIdle = false;
        this.EnemyState.Attack = true;
        this.EnemyState.Idle = false;
    }

    public void Fire()
    {
        Vector2 position = transform.position;
        Instantiate(FireE08, position, Quaternion.identity);
    }
}
