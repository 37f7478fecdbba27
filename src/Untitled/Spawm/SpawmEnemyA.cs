/*
 * While Spawm is true, enables every listed behaviour found on the target object each frame. This
 * switches on its walking, stomp, controller and enemy AI scripts. Nothing here turns them off
 * again or clears Spawm, so the checks repeat every frame.
 */
using UnityEngine;

public class SpawmEnemyA : MonoBehaviour
{
	public bool Spawm;

	/// <summary>
	/// This field hides the inherited Component.gameObject. Inside this class, gameObject therefore
	/// means the assigned target, not the object this script sits on.
	/// </summary>
	public GameObject gameObject;

	private void Start()
	{
	}

	private void Update()
	{
		Check();
	}

	private void Check()
	{
		// Does nothing until Spawm is set, either in the inspector or by other code.
		if (!Spawm)
		{
			return;
		}
		// Each type is looked up first and enabled only if present, so the target may carry any
		// subset of these scripts.
		if ((Object)gameObject.GetComponent<AISimpleWalk>() != (Object)null)
		{
			gameObject.GetComponent<AISimpleWalk>().enabled = true;
		}
		if ((Object)gameObject.GetComponent<Stompable>() != (Object)null)
		{
			gameObject.GetComponent<Stompable>().enabled = true;
		}
		if ((Object)gameObject.GetComponent<ControllerEnemy>() != (Object)null)
		{
			gameObject.GetComponent<ControllerEnemy>().enabled = true;
		}
		if ((Object)gameObject.GetComponent<Enemy1>() != (Object)null)
		{
			gameObject.GetComponent<Enemy1>().enabled = true;
		}
		if ((Object)gameObject.GetComponent<EnemyE00>() != (Object)null)
		{
			gameObject.GetComponent<EnemyE00>().enabled = true;
		}
		if ((Object)gameObject.GetComponent<EnemyE01>() != (Object)null)
		{
			gameObject.GetComponent<EnemyE01>().enabled = true;
		}
		if ((Object)gameObject.GetComponent<EnemyE01IdleBullet>() != (Object)null)
		{
			gameObject.GetComponent<EnemyE01IdleBullet>().enabled = true;
		}
		if ((Object)gameObject.GetComponent<EnemyE02>() != (Object)null)
		{
			gameObject.GetComponent<EnemyE02>().enabled = true;
		}
		if ((Object)gameObject.GetComponent<EnemyE02IdleBullet>() != (Object)null)
		{
			gameObject.GetComponent<EnemyE02IdleBullet>().enabled = true;
		}
		if ((Object)gameObject.GetComponent<EnemyE03IdleBullet>() != (Object)null)
		{
			gameObject.GetComponent<EnemyE03IdleBullet>().enabled = true;
		}
		if ((Object)gameObject.GetComponent<EnemyE04>() != (Object)null)
		{
			gameObject.GetComponent<EnemyE04>().enabled = true;
		}
		if ((Object)gameObject.GetComponent<EnemyE06>() != (Object)null)
		{
			gameObject.GetComponent<EnemyE06>().enabled = true;
		}
		if ((Object)gameObject.GetComponent<EnemyE07>() != (Object)null)
		{
			gameObject.GetComponent<EnemyE07>().enabled = true;
		}
		if ((Object)gameObject.GetComponent<EnemyE07B>() != (Object)null)
		{
			gameObject.GetComponent<EnemyE07B>().enabled = true;
		}
		if ((Object)gameObject.GetComponent<EnemyE02>() != (Object)null)
		{
			gameObject.GetComponent<EnemyE02>().enabled = true;
		}
		if ((Object)gameObject.GetComponent<EnemyE08C>() != (Object)null)
		{
			gameObject.GetComponent<EnemyE08C>().enabled = true;
		}
		if ((Object)gameObject.GetComponent<EnemyE10>() != (Object)null)
		{
			gameObject.GetComponent<EnemyE10>().enabled = true;
		}
		if ((Object)gameObject.GetComponent<EnemyE11>() != (Object)null)
		{
			gameObject.GetComponent<EnemyE11>().enabled = true;
		}
		if ((Object)gameObject.GetComponent<EnemyE12>() != (Object)null)
		{
			gameObject.GetComponent<EnemyE12>().enabled = true;
		}
		if ((Object)gameObject.GetComponent<EnemyE11>() != (Object)null)
		{
			gameObject.GetComponent<EnemyE11>().enabled = true;
		}
		if ((Object)gameObject.GetComponent<EnemyE11>() != (Object)null)
		{
			gameObject.GetComponent<EnemyE11>().enabled = true;
		}
		if ((Object)gameObject.GetComponent<EnemyE11>() != (Object)null)
		{
			gameObject.GetComponent<EnemyE11>().enabled = true;
		}
	}
}
