/*
 * Keeps a GreenBlock at this spot. It spawns a child block at start. When the current block sets
 * startBlockDie, it schedules instantiateBlock after timeInstantiate and clears the flag, so only
 * one respawn is scheduled per death.
 */
using UnityEngine;

public class InstantiateGreenBlock : MonoBehaviour
{
	public GameObject GreenBlock;

	private GameObject greenBlock;

	public float timeInstantiate;

	private void Start()
	{
		Vector3 position = base.transform.position;
		greenBlock = Object.Instantiate(GreenBlock, position, Quaternion.identity) as GameObject;
		greenBlock.transform.parent = base.gameObject.transform;
	}

	private void Update()
	{
		if (greenBlock != null && greenBlock.GetComponent<GreenBlock>().startBlockDie)
		{
			Invoke("instantiateBlock", timeInstantiate);
			greenBlock.GetComponent<GreenBlock>().startBlockDie = false;
		}
	}

	public void instantiateBlock()
	{
		Vector3 position = base.transform.position;
		// The new block replaces the reference, so Update watches only the latest block.
		greenBlock = Object.Instantiate(GreenBlock, position, Quaternion.identity) as GameObject;
		greenBlock.transform.parent = base.gameObject.transform;
	}

	public void OnBecameVisible()
	{
		// While this script is disabled off-screen, Update does not check the block's
		// startBlockDie.
		base.enabled = true;
	}

	public void OnBecameInvisible()
	{
		base.enabled = false;
	}
}
