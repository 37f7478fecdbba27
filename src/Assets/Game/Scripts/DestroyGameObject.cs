/*
 * Destroys this object once a player exists whose BehaviorState.Burn flag is set.
 */
using UnityEngine;

public class DestroyGameObject : MonoBehaviour
{

	public DestroyGameObject ()
	{
	}

	void Start ()
	{
	}

	void Update ()
	{
		if (GameManager.Instance.Player != null && GameManager.Instance.Player.BehaviorState.Burn)
		{
			Destroy (this.gameObject);
		}
	}
}
