/*
 * The same fire projectile as the raycast version, moved through a ControllerEnemy whose collision
 * state replaces the raycasts. Start launches it using the player's facing and whether the player
 * is grounded. Run and the trigger handler switch it between the FireBar and FireDie states.
 * Update destroys it 0.4 s after it dies or strays too far from the player, and reports the
 * removal to MainCharacter.
 */
using System.Collections;
using UnityEngine;

public class ProjectileB : MonoBehaviour
{
	public Vector2 velocity;

	public string NameProjectile;

	private bool FireBar;

	private bool FireDie;

	private Transform player;

	private float direction;

	public Vector2 vector;

	private bool checkDestroy;

	public ControllerEnemy _controller;

	private Vector3 startPos;

	private bool checkEnemy;

	private void Start()
	{
		GameObject gameObject = GameObject.FindGameObjectWithTag("Player");
		if ((Object)gameObject == (Object)null)
		{
			Debug.LogError("Couldn't find an object with tag 'Player'");
			return;
		}
		startPos = base.transform.position;
		player = gameObject.transform;
		direction = player.localScale.x;
		// If the player is in the air, the launch adds vertical force and 20% more horizontal
		// force. With vector (6, 4) and direction 1 that is vertical 4 and horizontal 7.2; on the
		// ground it is horizontal 6 only.
		if (!gameObject.GetComponent<MainCharacter>()._controller.State.IsGrounded)
		{
			_controller.SetVerticalForce(vector.y);
			_controller.SetHorizontalForce(direction * vector.x * 1.2f);
		}
		else
		{
			_controller.SetHorizontalForce(direction * vector.x);
		}
	}

	private void Update()
	{
		Run();
		if (!AnimationFireBar())
		{
			AnimationFireDie();
		}
		// Removal fires when the projectile is more than 9 units away horizontally while still
		// bouncing, or is dying, or is more than 5 units away vertically. checkDestroy makes
		// CalculatorNumber run only once.
		if (!(Mathf.Abs(player.transform.position.x - base.transform.position.x) > 9f && FireBar) && !FireDie && !(Mathf.Abs(player.transform.position.y - base.transform.position.y) > 5f))
		{
			return;
		}
		if (!checkDestroy)
		{
			checkDestroy = true;
			MainCharacter.instance.CalculatorNumber(true);
		}
		Object.Destroy(base.gameObject, 0.4f);
	}

	private bool AnimationFireBar()
	{
		if (FireBar)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("FireBar");
			return true;
		}
		return false;
	}

	private void AnimationFireDie()
	{
		if (FireDie)
		{
			// Zero gravity and zero force hold it in place while the death animation plays.
			_controller.Gravity = 0f;
			_controller.SetForce(Vector2.zero);
			GetComponentInChildren<tk2dSpriteAnimator>().Play("FireDie");
			StartCoroutine("WaitForDie");
		}
	}

	private IEnumerator WaitForDie()
	{
		yield return new WaitForSeconds(0.4f);
		Object.Destroy(base.gameObject);
	}

	private void Run()
	{
		if (!FireDie)
		{
			if (_controller.State.IsCollidingLeft || _controller.State.IsCollidingRight || checkEnemy)
			{
				FireBar = false;
				FireDie = true;
				_controller.SetForce(Vector2.zero);
				_controller.Gravity = 0f;
			}
			if (_controller.State.IsGrounded && !_controller.State.IsCollidingLeft && !_controller.State.IsCollidingRight && !_controller.State.IsCollidingAbove)
			{
				FireBar = true;
				FireDie = false;
				Vector2 force = new Vector2(direction * velocity.x, velocity.y);
				_controller.SetForce(force);
			}
			if (_controller.State.IsCollidingAbove && !_controller.State.IsCollidingLeft && !_controller.State.IsCollidingRight)
			{
				FireBar = true;
				FireDie = false;
				// The ceiling bounce sends it down at half speed. For example, velocity.y 4 gives
				// -2.
				Vector2 force2 = new Vector2(direction * velocity.x, (0f - velocity.y) / 2f);
				_controller.SetForce(force2);
			}
		}
	}

	/// <summary>
	/// The tags "Enemy", "FirePillar", "FireBoom" and "Boss" all end it the same way. Setting
	/// checkEnemy also stops Run from bouncing it again.
	/// </summary>
	public void OnTriggerEnter2D(Collider2D collider2D)
	{
		if (collider2D.tag == "Enemy")
		{
			FireDie = true;
			FireBar = false;
			checkEnemy = true;
		}
		if (collider2D.tag == "FirePillar")
		{
			FireBar = false;
			FireDie = true;
			checkEnemy = true;
		}
		if (collider2D.tag == "FireBoom")
		{
			FireBar = false;
			FireDie = true;
			checkEnemy = true;
		}
		if (collider2D.tag == "Boss")
		{
			FireBar = false;
			FireDie = true;
			checkEnemy = true;
		}
	}
}
