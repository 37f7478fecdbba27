/*
 * Spawns one copy of Enemy at its own position the first time the player comes within ranger units
 * horizontally. checkSpam is never reset, so this happens only once per instance.
 */
using System.Collections;
using UnityEngine;

public class SpamEnemy : MonoBehaviour
{
	private Transform player;

	private bool checkSpam;

	public float ranger;

	public GameObject Enemy;

	public float timeSpam;

	private void Start()
	{
		GameObject gameObject = GameObject.FindGameObjectWithTag("Player");
		if ((Object)gameObject == (Object)null)
		{
			Debug.LogError("Couldn't find an object with tag 'Player'");
		}
		else
		{
			player = gameObject.transform;
		}
	}

	private void Update()
	{
		if (Mathf.Abs(base.transform.position.x - player.position.x) < ranger && !checkSpam)
		{
			checkSpam = true;
			Invoke("Spam", 0f);
			StartCoroutine("WaitForSpam");
		}
	}

	private IEnumerator WaitForSpam()
	{
		yield return new WaitForSeconds(timeSpam);
	}

	private void Spam()
	{
		// The copy takes this object's position and identity rotation; the prefab's own rotation
		// is not used.
		Vector3 position = new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z);
		Object.Instantiate(Enemy, position, Quaternion.identity);
	}
}
