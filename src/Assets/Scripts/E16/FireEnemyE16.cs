/*
 * A projectile that records where it started and destroys itself after 3 seconds or on touching a
 * Brick. Once it has dropped more than Hight below its start, it is driven at (SpeedX * direction,
 * SpeedY).
 */
using UnityEngine;

public class FireEnemyE16 : MonoBehaviour {
	bool FireBar;
	Vector3 StartPos;
	public float Hight;
	float direction;
	public float SpeedX;
	public float SpeedY;
	// Use this for initialization
	void Start () {
		StartPos = transform.position;
		Destroy(gameObject, 3);
	}
	
	// Update is called once per frame
	void Update () {
		Run ();
	}
	void Run()
	{
		if (StartPos.y - transform.position.y > Hight) {
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (SpeedX * direction, SpeedY);
		}
	}
	public void OnTriggerEnter2D(Collider2D collider2D)
	{
		if(collider2D.tag == "Brick")
			Destroy(gameObject);
	}
	public void SetDirection(float x)
	{
		// Stores the negated input, so SetDirection(1) gives a horizontal speed of -SpeedX. Until
		// this is called, direction is 0 and there is no x movement.
		direction = -x;
	}
}
