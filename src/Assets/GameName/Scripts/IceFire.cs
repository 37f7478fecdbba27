/*
 * Moves a projectile fired in the player's facing direction. Start sets its velocity from vector,
 * with x scaled by the player's localScale.x. While FireBar holds, Run hops it off the ground with
 * speed.y and pushes it sideways with speed.x through the enemy controller. Hitting a wall or an
 * Enemy-tagged trigger switches it to FireDie: it stops, plays FireDie and is destroyed after 0.4
 * seconds. It then reports through MainCharacter.instance.CalculatorNumber(true).
 */
using System.Collections;
using UnityEngine;

public class IceFire : MonoBehaviour
{
	public ControllerEnemy _controller;

	public Vector2 speed;

	public string NameProjectile;

	private bool FireBar;

	private bool FireDie;

	private Transform player;

	private float direction;

	public Vector2 vector;

	private bool checkEnemy;

	private void Start()
	{
		GameObject gameObject = GameObject.FindGameObjectWithTag("Player");
		if (gameObject == null)
		{
			Debug.LogError("Couldn't find an object with tag 'Player'");
			return;
		}
		player = gameObject.transform;
		// direction is the raw localScale.x, so a player scaled -1 fires at -vector.x, and a scale
		// of 2 doubles that speed.
		direction = player.localScale.x;
		GetComponent<Rigidbody2D>().velocity = new Vector2(direction * vector.x, vector.y);
		FireBar = true;
	}

	private void Update()
	{
		// AnimationFireBar returns true while flying, so the die animation is considered only
		// after FireBar is false.
		if (!AnimationFireBar())
		{
			AnimationFireDie();
		}
		Run();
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
			GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
			GetComponentInChildren<tk2dSpriteAnimator>().Play("FireDie");
			// This runs each frame while FireDie is set, starting a WaitForDie each time until the
			// object is destroyed.
			StartCoroutine("WaitForDie");
		}
	}

	private IEnumerator WaitForDie()
	{
		yield return new WaitForSeconds(0.4f);
		Object.Destroy(base.gameObject);
		MainCharacter.instance.CalculatorNumber(true);
	}

	public void OnTriggerEnter2D(Collider2D collider2D)
	{
		if (collider2D.tag == "Enemy")
		{
			FireDie = true;
			FireBar = false;
			checkEnemy = true;
		}
	}

	private void Run()
	{
		if (FireDie)
		{
			return;
		}
		// Touching a wall on either side ends the flight in the same frame, so the FireDie branch
		// below zeroes both forces at once.
		if (_controller.State.IsCollidingRight || _controller.State.IsCollidingLeft)
		{
			FireBar = false;
			FireDie = true;
		}
		if (FireBar)
		{
			// The upward force is applied only on ground contact, which makes the projectile hop
			// along the floor.
			if (_controller.State.IsGrounded)
			{
				_controller.SetVerticalForce(speed.y);
				Debug.Log("sssssss");
			}
			_controller.SetHorizontalForce(speed.x);
		}
		if (FireDie)
		{
			_controller.SetVerticalForce(0f);
			_controller.SetHorizontalForce(0f);
		}
	}
}
