/*
 * Animates a block the player can knock away. After a Birth animation and the one-second
 * WaitForCheckBlock, it becomes idle and solid, and it shows Ready while the player or a
 * Boom-tagged object touches it. When triggered it plays Die, moves to the Default layer, is
 * thrown with speedThrow and is destroyed after timeDestroy. startBlockDie is the flag that
 * InstantiateGreenBlock reads to spawn a replacement.
 */
using System.Collections;
using UnityEngine;

public class GreenBlock : MonoBehaviour
{
	public tk2dSpriteAnimator animator;

	public InstantiateGreenBlock InsGreenBlock;

	public bool check;

	public bool BlockDie;

	public bool InstantiateBlock;

	public bool BlockIdle;

	public bool startBlockIdle;

	public bool startBlockDie;

	public bool checkBoom;

	public int timeThrow;

	public float timeDestroy;

	public Vector2 speedThrow;

	private int i;

	private void Start()
	{
		animator = GetComponent<tk2dSpriteAnimator>();
		InsGreenBlock = GetComponent<InstantiateGreenBlock>();
	}

	private void Update()
	{
		if (InstantiateBlock)
		{
			// The collider stays off during Birth until WaitForCheckBlock turns it back on, so a
			// spawning block cannot be triggered.
			GetComponent<BoxCollider2D>().enabled = false;
			animator.Play("Birth");
			InstantiateBlock = false;
			StartCoroutine("WaitForCheckBlock");
		}
		if (BlockIdle)
		{
			animator.Play("Idle");
		}
		if ((check || checkBoom) && !BlockDie && startBlockIdle)
		{
			BlockIdle = false;
			animator.Play("Ready");
			// i counts the frames the player stays on the block, and leaving resets it to 0. The
			// player must stay timeThrow consecutive frames: timeThrow 60 is one second at 60
			// frames per second.
			i++;
		}
		if (!check && !BlockDie && startBlockIdle && !checkBoom)
		{
			BlockIdle = true;
			animator.Play("Idle");
			i = 0;
		}
		if (check && i == timeThrow)
		{
			BlockDie = true;
			startBlockDie = true;
			animator.Play("Die");
			base.gameObject.layer = LayerMask.NameToLayer("Default");
			GetComponent<Rigidbody2D>().velocity = speedThrow;
			Object.Destroy(base.gameObject, timeDestroy);
			check = false;
		}
		// A Boom contact kills the block in the frame it is seen, with no wait.
		if (checkBoom)
		{
			BlockDie = true;
			startBlockDie = true;
			animator.Play("Die");
			base.gameObject.layer = LayerMask.NameToLayer("Default");
			GetComponent<Rigidbody2D>().velocity = speedThrow;
			Object.Destroy(base.gameObject, timeDestroy);
			checkBoom = false;
			check = false;
		}
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.tag == "Player" && !BlockDie)
		{
			check = true;
		}
		if (collider.tag == "Boom" && !BlockDie)
		{
			checkBoom = true;
		}
	}

	private void OnTriggerExit2D(Collider2D collider)
	{
		if (collider.tag == "Player")
		{
			check = false;
		}
	}

	private IEnumerator WaitForCheckBlock()
	{
		yield return new WaitForSeconds(1f);
		BlockIdle = true;
		startBlockIdle = true;
		GetComponent<BoxCollider2D>().enabled = true;
	}

	public void OnBecameVisible()
	{
		// The script, animator and sprite components are on only while a camera sees the object.
		base.enabled = true;
		GetComponent<tk2dSpriteAnimator>().enabled = true;
		GetComponent<tk2dSprite>().enabled = true;
	}

	public void OnBecameInvisible()
	{
		base.enabled = false;
		GetComponent<tk2dSpriteAnimator>().enabled = false;
		GetComponent<tk2dSprite>().enabled = false;
	}
}
