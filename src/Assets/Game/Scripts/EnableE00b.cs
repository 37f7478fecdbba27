/*
 * Each entry of an "Enable"-tagged collider flips number, and only an entry that finds it at 1
 * spawns an active copy of enemy at enemy's position, so every other entry spawns.
 */
using UnityEngine;

public class EnableE00B : MonoBehaviour
{
	public GameObject enemy;
	private int number = 1;

	public EnableE00B ()
	{
	}

	void Start ()
	{

	}

	void Update ()
	{

	}

	void OnTriggerEnter2D (Collider2D collider2D)
	{
		if (collider2D.tag == "Enable")
		{
			Debug.Log ("cham");

			if (number == 1)
			{
				Debug.Log ("nummber = 1");
				GameObject clone = Instantiate (enemy, enemy.transform.position, Quaternion.identity)as GameObject;
				number = 0;
				clone.SetActive (true);
			}
			else
			{
				number = 1;
			}
		}
	}
}
