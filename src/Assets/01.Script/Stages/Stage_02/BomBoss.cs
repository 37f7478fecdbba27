/*
 * Moves the bomb at speedY: downward when check is set, upward otherwise, through the sign of its
 * y scale. It self-destructs after five seconds.
 */
using UnityEngine;

public class BomBoss : MonoBehaviour {
	public bool check;
	public float speedY;

	void Start () {
		Destroy (gameObject, 5);
	}
	void Update () {
		if (check) {
			GetComponent<Transform> ().localScale = new Vector3 (1, 1, 1);
		} else {
			GetComponent<Transform> ().localScale = new Vector3 (1, -1, 1);
		}
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, -speedY * GetComponent<Transform> ().localScale.y);
	}
}
