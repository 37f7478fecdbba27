/*
 * Background layer that follows the main camera horizontally and scrolls its material texture to
 * suggest depth; numberLayer sets its draw order.
 */
using UnityEngine;

public class ParallaxLayer : MonoBehaviour {

	public float rate;

	private float speedMainchar;

	public GameObject Camera;

	private float OffsetX;
	public int numberLayer;

	// Use this for initialization
	void Start () {
		GetComponent<MeshRenderer>().sortingOrder = numberLayer;
		Camera = GameObject.FindGameObjectWithTag("MainCamera");
	}

	// Update is called once per frame
	void Update () {
		if(PersistentSingleton<GameManager>.Instance.Player != null)
		{
			speedMainchar = PersistentSingleton<GameManager>.Instance.Player.transform.position.x;
		}

		Vector3 speed = new Vector3((Camera.transform.position.x - GetComponent<Transform>().position.x) * Time.deltaTime, 0, 0);

		transform.position = new Vector3(Camera.transform.position.x, GetComponent<Transform>().position.y, 0);

		// The offset is the fractional part of camera x times rate: x 12.5 with rate 0.1 gives
		// 0.25. C# % keeps the sign, so a negative x gives a negative offset.
		Vector2 offset = new Vector2(Camera.transform.position.x * rate % 1, 0);
		GetComponent<Renderer>().material.mainTextureOffset = offset;
	}

	public void FindCamera(){
		Camera = GameObject.FindGameObjectWithTag("MainCamera");
	}
}
