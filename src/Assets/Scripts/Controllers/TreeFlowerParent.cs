/*
 * Spawns sizeTree left and sizeTree right TreeFlower children at its own position, one of each per
 * frame. Each child gets a swing distance 0.8 further out than the last. Visibility callbacks
 * switch the parent sprite, every child TreeFlower and every child animator together.
 */
using UnityEngine;

public class TreeFlowerParent : MonoBehaviour {
	public int sizeTree;
	public GameObject TreeFlowerLeft;
	public GameObject TreeFlowerRight;
	public TreeFlower[] Tree;
	public tk2dSpriteAnimator[] tk2dspriteAnimator;

	/// <summary>
	/// Counts of left and right children spawned so far, starting at the default 0.
	/// </summary>
	int x;
	int y;

	void Start () {
		
	}

	void Update () {
		if(x < sizeTree)
		{
			GameObject Obj = Instantiate(TreeFlowerLeft) as GameObject;
			Obj.transform.parent = gameObject.transform;
			Obj.transform.position = new Vector2(transform.position.x,transform.position.y);
			// The x-th left child swings (x+1)*-0.8; for example the third one (x=2) swings -2.4,
			// and right children mirror this with positive values.
			Obj.GetComponent<TreeFlower>().domovex = (x + 1) * -0.8f;
			x++;
		}
		if(y < sizeTree)
		{
			GameObject Obj = Instantiate(TreeFlowerRight) as GameObject;
			Obj.transform.parent = gameObject.transform;
			Obj.transform.position = new Vector2(transform.position.x,transform.position.y);
			Obj.GetComponent<TreeFlower>().domovex = (y + 1) * 0.8f;
			y++;
		}
		
	}

		public void OnBecameVisible()
	{
		enabled = true;
		GetComponent<tk2dSprite>().enabled = true;
		// Children are looked up again on each call, so pieces spawned after the last call are
		// included.
		Tree = GetComponentsInChildren<TreeFlower>();
		foreach (var _tree in Tree)
		{
			_tree.enabled = true;
		}

		tk2dspriteAnimator = GetComponentsInChildren<tk2dSpriteAnimator>();
		foreach (var _tk2dsprite in tk2dspriteAnimator)
		{
			_tk2dsprite.enabled = true;
		}
	}

	public void OnBecameInvisible()
	{
		enabled = false;
		GetComponent<tk2dSprite>().enabled = false;
		
		Tree = GetComponentsInChildren<TreeFlower>();
		foreach (var _tree in Tree)
		{
			_tree.enabled = false;
		}
		tk2dspriteAnimator = GetComponentsInChildren<tk2dSpriteAnimator>();
		foreach (var _tk2dsprite in tk2dspriteAnimator)
		{
			_tk2dsprite.enabled = false;
		}
	}
}
