/*
 * Detects something landing on top of this bullet enemy or touching its sides, using fans of very
 * short rays cast every frame from the edges of its box collider. Top landings split by the
 * enemy's state into a normal, a Sleep and a Spin check. Each one pulses its public flag, waits on
 * its own coroutine-restored cooldown and passes KnockbackForce to SetVerticalForce. The top
 * checks read state only through the overridable EnemySleep, EnemySpin and EnemyWakeUp properties,
 * so a subclass can redirect them. Side contact on PlayerMask1 layers pulses hitLeft or hitRight.
 */
using UnityEngine;
using System.Collections;

public class StompableE16Bullet : MonoBehaviour
{

    public EnemyE16IdleBullet enemy;

	public bool hit;
	public bool hitRight;
	public bool hitLeft;
	public bool hitSleep;
	public bool hitSpin;
    public LayerMask PlayerMask;
    public LayerMask PlayerMask1;
    protected BoxCollider2D _boxCollider;
	public AISimpleWalk aiSimpleWalk;
	public int NumberOfRays = 5;
	public float KnockbackForce = 15;
	private bool check = true;
	private float Offset = 0.1f;
	private bool checkSleep = true;
	private bool checkSpin = true;
    /// <summary>
    /// Gate for the three top checks, set through setTeen. While it is false, a top hit still
    /// starts its cooldown but raises no flag and applies no force.
    /// </summary>
    private bool teen = true;

	// the bullet enemy's state that the checks read
	protected virtual bool EnemySleep { get { return enemy.EnemyState.Sleep; } }
	protected virtual bool EnemySpin { get { return enemy.EnemyState.Spin; } }
	protected virtual bool EnemyWakeUp { get { return enemy.EnemyState.WakeUp; } }

	protected virtual void Start()
	{
		_boxCollider = GetComponent<BoxCollider2D>();
	}

	protected virtual void Update()
	{
		CastRaysAbove();
		CastRaysLeft();
		CastRaysRight();
		CastRaysAbovePlayer();
		CastRaysAboveSpin();
	}
	protected virtual void CastRaysAbove()
	{
		// The normal fan reaches only 0.1 up from the top edge and is inset by Offset per side.
		// Bounds x 0..1 with 5 rays give origins at 0.1, 0.3, 0.5, 0.7 and 0.9.
		float RayLenght = 0.1f;
		bool rayHit = false;
		int rayHitIndex = 0;
		Vector2 RayOriginLeft = new Vector2(_boxCollider.bounds.min.x + Offset, _boxCollider.bounds.max.y);
		Vector2 RayOriginRight = new Vector2(_boxCollider.bounds.max.x - Offset, _boxCollider.bounds.max.y);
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
		if (rayHit && check && !EnemySleep && !EnemySpin)
		{
			// The cooldown begins on any ray hit in the normal state, before the Controller and
			// falling checks, and WaitForCheck lifts it after 0.2 s.
			check = false;
			StartCoroutine("WaitForCheck");
			Controller controller = RaysHit[rayHitIndex].collider.GetComponent<Controller>();

			if (controller != null && teen && controller.State.IsFalling)
			{
				hit = true;
				StartCoroutine("WaitForHit");
				// The force is applied unless the enemy is both asleep and waking up.
				if (!EnemySleep || !EnemyWakeUp)
				{
					controller.SetVerticalForce(KnockbackForce);
				}
			}
		}

	}
    IEnumerator WaitForHit()
    {
        yield return new WaitForSeconds(0.01f);  
		hit = false;
    }
	IEnumerator WaitForCheck()
    {
        yield return new WaitForSeconds(0.2f);  
		check = true;
    }
	protected virtual void CastRaysAbovePlayer()
	{
		// The sleep fan uses the same inset origins but reaches just 0.05 up, so the landing
		// object must be nearly touching the top edge.
		float RayLenght = 0.05f;
		bool rayHit = false;
		int rayHitIndex = 0;
		Vector2 RayOriginLeft = new Vector2(_boxCollider.bounds.min.x + Offset, _boxCollider.bounds.max.y);
		Vector2 RayOriginRight = new Vector2(_boxCollider.bounds.max.x - Offset, _boxCollider.bounds.max.y);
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
		// Sleep and spin stomps each lock their own check for 1 s, much longer than the 0.2 s of
		// the normal check.
		if (rayHit && checkSleep && EnemySleep)
		{
			checkSleep = false;
			StartCoroutine("WaitForCheckSleep");

			Controller controller = RaysHit[rayHitIndex].collider.GetComponent<Controller>();
			if (controller != null && teen && controller.State.IsFalling && !EnemySpin)
			{
				hitSleep = true;
				StartCoroutine("WaitForHitSleep");

				// EnemySleep was read true on entry to this branch, so the force goes through only
				// while EnemyWakeUp is false.
				if (!EnemySleep || !EnemyWakeUp)
				{			
				controller.SetVerticalForce(KnockbackForce);
				}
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
        yield return new WaitForSeconds(1f);
		checkSleep = true;
    }
	protected virtual void CastRaysAboveSpin()
	{
		// The spin fan is inset 0.05 per side and reaches 0.07 up.
		float RayLenght = 0.07f;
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
			// Accepted only when the controller is falling and EnemySleep is false. With
			// EnemySleep false, the force line below runs whatever EnemyWakeUp holds.
			if (controller != null && teen && controller.State.IsFalling && !EnemySleep)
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
        yield return new WaitForSeconds(1f);
		checkSpin = true;
    }
    protected virtual void CastRaysRight()
	{
		// The side fans run along the left and right edges from 0.1 above the bottom to 0.1 below
		// the top. They cast 0.2 outward against PlayerMask1 with no teen, state or falling test.
		float RayLenght = 0.2f;
		bool rayHit = false;
		int rayHitIndex = 0;
		Vector2 RayOriginLeft = new Vector2(_boxCollider.bounds.max.x, _boxCollider.bounds.min.y + 0.1f);
		Vector2 RayOriginRight = new Vector2(_boxCollider.bounds.max.x, _boxCollider.bounds.max.y - 0.1f);
		RaycastHit2D[] RaysHit = new RaycastHit2D[NumberOfRays];
		for (int i = 0; i < NumberOfRays; i++)
		{
			Vector2 RayOrigin = Vector2.Lerp(RayOriginLeft, RayOriginRight, (float)i / (float)(NumberOfRays - 1));
			RaysHit[i] = CorgiRayCast(RayOrigin, Vector2.right, RayLenght, PlayerMask1, true, Color.black);
			if (RaysHit[i])
			{
				rayHit = true;
				rayHitIndex = i;
				break;
			}
		}
		// No cooldown gates this, so each frame with a hit starts another WaitForHitRight. Each
		// one clears hitRight 0.3 s after its own start, even while contact continues.
		if (rayHit)
		{
			Controller controller = RaysHit[rayHitIndex].collider.GetComponent<Controller>();
			if (controller != null)
			{	
				hitRight = true;
				StartCoroutine("WaitForHitRight");					
			}
		}

	}
	IEnumerator WaitForHitRight()
    {
        yield return new WaitForSeconds(0.3f);  
		hitRight = false;
    }
	/// <summary>
	/// Mirrors CastRaysRight on the left edge, casting leftward and pulsing hitLeft.
	/// </summary>
	protected virtual void CastRaysLeft()
	{
		float RayLenght = 0.2f;
		bool rayHit = false;
		int rayHitIndex = 0;
		Vector2 RayOriginLeft = new Vector2(_boxCollider.bounds.min.x, _boxCollider.bounds.min.y + 0.1f);
		Vector2 RayOriginRight = new Vector2(_boxCollider.bounds.min.x, _boxCollider.bounds.max.y - 0.1f);
		RaycastHit2D[] RaysHit = new RaycastHit2D[NumberOfRays];
		for (int i = 0; i < NumberOfRays; i++)
		{
			Vector2 RayOrigin = Vector2.Lerp(RayOriginLeft, RayOriginRight, (float)i / (float)(NumberOfRays - 1));
			RaysHit[i] = CorgiRayCast(RayOrigin, Vector2.left, RayLenght, PlayerMask1, true, Color.black);
			if (RaysHit[i])
			{
				rayHit = true;
				rayHitIndex = i;
				break;
			}
		}
		if (rayHit)
		{
			Controller controller = RaysHit[rayHitIndex].collider.GetComponent<Controller>();
			if (controller != null)
			{
				hitLeft = true;
				StartCoroutine("WaitForHitLeft");			
			}
		}

	}
	IEnumerator WaitForHitLeft()
    {
        yield return new WaitForSeconds(0.3f);  
		hitLeft = false;
    }
    /// <summary>
    /// Draws the ray in the Scene view, then returns the first hit within rayDistance on layers in
    /// mask.
    /// </summary>
    public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
	{

		Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
		return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
	}

    public void setTeen(bool ten)
    {
        teen = ten;
    }
}
