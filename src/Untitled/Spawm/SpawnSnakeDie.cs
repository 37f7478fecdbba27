/*
 * Start launches a coroutine that creates number batches of three EffecSnakeDie copies. Each copy
 * lands at a random point within ±rangerX and ±rangerY of the current position, with a wait of
 * time seconds between batches. With number 4 and time 0.25, that is 12 effects over about 1 s;
 * zero or a negative number creates none.
 */
using System.Collections;
using UnityEngine;

public class SpawnSnakeDie : MonoBehaviour
{
	public GameObject EffecSnakeDie;

	public int number;

	public float rangerX = 3f;

	public float rangerY = 3f;

	public float time = 0.25f;

	private void Start()
	{
		StartCoroutine("SpawmSnakeDie");
	}

	private void Update()
	{
	}

	private IEnumerator SpawmSnakeDie()
	{
		for (int i = 0; i < number; i++)
		{
			// The bounds are read from the current position on every pick, so if this object
			// moves, later batches follow it.
			float x = Random.Range(base.transform.position.x - rangerX, base.transform.position.x + rangerX);
			float y = Random.Range(base.transform.position.y - rangerY, base.transform.position.y + rangerY);
			Vector3 pos = new Vector3(x, y, base.transform.position.z);
			Object.Instantiate(EffecSnakeDie, pos, Quaternion.identity);
			float x2 = Random.Range(base.transform.position.x - rangerX, base.transform.position.x + rangerX);
			float y2 = Random.Range(base.transform.position.y - rangerY, base.transform.position.y + rangerY);
			Vector3 pos2 = new Vector3(x2, y2, base.transform.position.z);
			Object.Instantiate(EffecSnakeDie, pos2, Quaternion.identity);
			float x3 = Random.Range(base.transform.position.x - rangerX, base.transform.position.x + rangerX);
			float y3 = Random.Range(base.transform.position.y - rangerY, base.transform.position.y + rangerY);
			Vector3 pos3 = new Vector3(x3, y3, base.transform.position.z);
			Object.Instantiate(EffecSnakeDie, pos3, Quaternion.identity);
			// The wait also follows the last batch, so the coroutine ends time seconds after the
			// final spawn.
			yield return new WaitForSeconds(time);
		}
	}
}
