/*
 * Keeps the lava strip 5.6 units left of the main camera, at y and z zero. From one second on,
 * every timeIde seconds, it runs a tween that rises by domovey and returns.
 */
using UnityEngine;
using DG.Tweening;

public class LavaTransfer : MonoBehaviour {
	Tweener myAnim;

	public float domovey;
	public float duringtime;
	public float timeIde;

	public GameObject Camera;

	// Use this for initialization
	void Start () {
		InvokeRepeating("Lava",1,timeIde);
		Camera = GameObject.FindGameObjectWithTag("MainCamera");
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(Camera.transform.position.x - 5.6f,0,0);
	}

	void Lava ()
	{
		if (myAnim == null || !myAnim.IsPlaying())
		{
			myAnim = transform.DOMoveY(transform.position.y + domovey,duringtime).SetLoops(2,LoopType.Yoyo).SetDelay(0.05f).Play().SetAutoKill(true);
		}
	}
}
