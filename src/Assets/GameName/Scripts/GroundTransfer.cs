/*
 * Carries a player who stands in its trigger, moving them by speed per second. It does this only
 * while the player's Controller reports zero horizontal speed, so the push applies only when the
 * player is not moving on their own.
 */
using UnityEngine;

public class GroundTransfer : MonoBehaviour
{
	public GameObject Player;

	public Vector2 speed;

	public bool checkPlayer;

	private void Start()
	{
	}

	private void Update()
	{
		if (checkPlayer && Player != null)
		{
			if (Player.GetComponent<Controller>().Speed.x == 0f)
			{
				Player.transform.Translate(speed * Time.deltaTime);
			}
			else
			{
				Player.transform.Translate(Vector2.zero * Time.deltaTime);
			}
		}
	}

	private void OnTriggerStay2D(Collider2D collider)
	{
		if (collider.tag == "Player")
		{
			Player = collider.gameObject;
			checkPlayer = true;
		}
	}

	private void OnTriggerExit2D(Collider2D collider)
	{
		// Any collider leaving clears checkPlayer; OnTriggerStay2D sets it again on the next
		// physics step while the player remains.
		if (checkPlayer)
		{
			checkPlayer = false;
		}
	}
}
