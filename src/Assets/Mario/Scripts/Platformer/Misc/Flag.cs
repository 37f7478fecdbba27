/*
 * Once check is set, drives the flag at speedFlag until it passes below positionEndY, lengthPole
 * under its start height, then stops it.
 */
using UnityEngine;

public class Flag : MonoBehaviour {

	public float speedFlag;
	public float positionEndY;
	public bool check;
	public float lengthPole;

	void Start () {
		positionEndY = GetComponent<Transform> ().position.y - lengthPole;
	}

	void Update () {
		if (check) {
			if (GetComponent<Transform> ().position.y - positionEndY >= 0) {
				GetComponent<Rigidbody2D> ().velocity = new Vector2(0,speedFlag);
			}
			else
			{
				GetComponent<Rigidbody2D> ().velocity = new Vector2(0,0);
			}
		}
	}
}
