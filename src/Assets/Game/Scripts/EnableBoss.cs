/*
 * When a collider tagged Player enters this trigger, it shows the heart UI, activates Boss and
 * removes this trigger object.
 */
using UnityEngine;

public class EnableBoss : MonoBehaviour
{
	public GameObject Boss;

	public EnableBoss ()
	{
	}

	void Start ()
	{
	}

	void Update ()
	{
	}

	void OnTriggerEnter2D (Collider2D collider)
	{
		if (collider.tag == "Player" && Boss != null)
		{
			UIManager.Instance.SetActiveUIHeart (true);
			Boss.SetActive (true);
			Destroy (this.gameObject);
		}
	}
}
