/*
 * Detects the player landing on a boss by casting NumberOfRays short upward rays across the top of
 * its box collider, widened by Offset on each side. On a hit the check is subject to a one-second
 * cooldown. If the hit object has a Controller, teen is true, the boss is in none of its
 * CoverIdle, Up or Down states, and the player is falling, hit is set for one second and the
 * player is bounced up with KnockbackForce.
 */
using System.Collections;
using UnityEngine;

public class StomableBossB04 : MonoBehaviour
{
	public EnemyBossB04 enemy;

	public bool hit;

	public bool hitRight;

	public bool hitLeft;

	public LayerMask PlayerMask;

	public LayerMask PlayerMask1;

	protected BoxCollider2D _boxCollider;

	public AISimpleWalk aiSimpleWalk;

	public float Offset;

	private bool teen = true;

	public int NumberOfRays = 5;

	public float KnockbackForce = 15f;

	private bool check = true;

	private void Start()
	{
		_boxCollider = GetComponent<BoxCollider2D>();
	}

	private void Update()
	{
		CastRaysAbove();
	}

	protected virtual void CastRaysAbove()
	{
		float rayDistance = 0.4f;
		bool flag = false;
		int num = 0;
		Vector2 vector = new Vector2(_boxCollider.bounds.min.x - Offset, _boxCollider.bounds.max.y);
		Vector2 vector2 = new Vector2(_boxCollider.bounds.max.x + Offset, _boxCollider.bounds.max.y);
		RaycastHit2D[] array = new RaycastHit2D[NumberOfRays];
		for (int i = 0; i < NumberOfRays; i++)
		{
			// Spreads the rays evenly from the left end to the right end. With 5 rays, t is 0,
			// 0.25, 0.5, 0.75 and 1. With 1 ray, t is 0/0, so at least 2 rays are needed for a
			// defined spread.
			Vector2 vector3 = Vector2.Lerp(vector, vector2, (float)i / (float)(NumberOfRays - 1));
			array[i] = CorgiRayCast(vector3, Vector2.up, rayDistance, PlayerMask, true, Color.black);
			if ((bool)array[i])
			{
				flag = true;
				num = i;
				// Only the first hit, counting from the left, is kept, and num records its index.
				break;
			}
		}
		if (flag && check)
		{
			// The cooldown starts before the stomp conditions are checked, so a landing that does
			// not count still blocks detection for one second.
			check = false;
			StartCoroutine("WaitForCheck");
			Controller component = array[num].collider.GetComponent<Controller>();
			if ((Object)component != (Object)null && teen && !enemy.EnemyState.CoverIdle && !enemy.EnemyState.Up && !enemy.EnemyState.Down && GameManager.Instance.Player._controller.State.IsFalling)
			{
				hit = true;
				StartCoroutine("WaitForHit");
				component.SetVerticalForce(KnockbackForce);
			}
		}
	}

	private IEnumerator WaitForHit()
	{
		yield return new WaitForSeconds(1f);
		hit = false;
	}

	private IEnumerator WaitForCheck()
	{
		yield return new WaitForSeconds(1f);
		check = true;
	}

	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
	{
		Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
		return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
	}

	/// <summary>
	/// Turns stomp damage on or off without stopping the ray checks or the cooldown.
	/// </summary>
	public void setTeen(bool ten)
	{
		teen = ten;
	}
}
