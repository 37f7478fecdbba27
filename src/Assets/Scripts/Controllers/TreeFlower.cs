/*
 * When checkTree is set, plays a DOTween move along X by domovex and back over duringtime, using
 * two yoyo loops. It then waits 1 s and sets the flag again, so once started the swing repeats
 * about every second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TreeFlower : MonoBehaviour {
	private Tweener myAnim;
	public float domovex;
	public float duringtime;
	public Transform MainCharactor;
	private RaycastHit2D ray;
	public bool checkTree;

	void Start () {
		GameObject _player = GameObject.FindGameObjectWithTag("Player");
		MainCharactor = _player.transform;
	}

	void Update () {
		if(checkTree)
		{
			TreeFlowerTransfer();
			checkTree = false;
			StartCoroutine("WaitForCheckTree");
		}
	}

	void TreeFlowerTransfer()
	{
		// No new tween starts while the previous one is still playing.
		if(myAnim == null || !myAnim.IsPlaying())
		{
			myAnim = transform.DOMoveX(transform.position.x + domovex, duringtime).SetLoops(2,LoopType.Yoyo).SetDelay(0.05f).SetAutoKill(true).Play();	
		}
		
	}

	IEnumerator WaitForCheckTree()
	{
		yield return new WaitForSeconds(1f);
		checkTree = true;
	}
}
