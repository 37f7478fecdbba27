/*
 * On its first Update, creates one active copy of gameObj, offset back by 0.8 × localScale.x and
 * up by 1.5. For example, scale 1 at (5, 0) gives (4.2, 1.5).
 */
using UnityEngine;

public class SpawmEnemy : MonoBehaviour
{
	private bool check;

	public GameObject gameObj;

	private void Start()
	{
	}

	private void Update()
	{
		if (!check)
		{
			check = true;
			Vector3 position = new Vector3(base.transform.position.x - base.transform.localScale.x * 0.8f, base.transform.position.y + 1.5f, base.transform.position.z);
			GameObject gameObject = Object.Instantiate(gameObj, position, Quaternion.identity) as GameObject;
			// Activating the copy lets gameObj be an inactive template.
			gameObject.SetActive(true);
		}
	}
}
