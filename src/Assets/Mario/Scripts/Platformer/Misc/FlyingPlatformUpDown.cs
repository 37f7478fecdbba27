/*
 * Shuttles a platform along y: while awake it feeds VelocityY to the sibling MovingPlatforms and,
 * while on screen, to its Rigidbody2D. After moving Length past posStart in the current direction,
 * it sleeps. After timeHold, an Invoke sets VelocityY to StartVelocity's magnitude with the
 * opposite sign, and WaitForSleep wakes it.
 */
using UnityEngine;
using System.Collections;

public class FlyingPlatformUpDown : MonoBehaviour {

	public float VelocityY;
	private float StartVelocity;
	public float posStart;
	public bool Sleep;
	public bool StartDown;
	public bool StartUp;
	public bool Up;
	public float Length;
	public bool start;
	public float timeHold;

	void Start () {
		posStart = GetComponent<Transform> ().position.y;
		StartVelocity = VelocityY;
	}
	

	void Update () {


		if (!Sleep) {
			GetComponent<MovingPlatforms> ().SpeedMovingPlatforms = new Vector2 (0, VelocityY);
		} else 
		{
			GetComponent<MovingPlatforms> ().SpeedMovingPlatforms = new Vector2 (0, 0);
		}

		if (VelocityY >= 0) {
			Up = true;
		} else 
		{
			Up = false;
		}

		if (start && !Sleep) {
			SpeedFlyingPlatform();
		}

	
		if (!Sleep && Up) {
			// Bounds lie Length either side of posStart: posStart 2 and Length 3 turn at y 5 and
			// at y -1. A zero VelocityY counts as upward.
			if (GetComponent<Transform> ().position.y - posStart >= Length) {
				GetComponent<Rigidbody2D> ().Sleep ();
				Sleep = true;
				StartDown = true;
				StartUp = false;
				Up = false;
				Invoke("VelocityDown",timeHold);
				StartCoroutine("WaitForSleep");

			}		
		}
		
		if (!Sleep && !Up) {
			if (posStart - GetComponent<Transform> ().position.y >= Length) {
				GetComponent<Rigidbody2D> ().Sleep ();
				Sleep = true;
				StartUp = true;
				StartDown = false;
				Up = true;
				Invoke("VelocityUp",timeHold);
				StartCoroutine("WaitForSleep");
			}		
		}
	}

	void SpeedFlyingPlatform()
	{
		GetComponent<Rigidbody2D> ().velocity = new Vector2(0, VelocityY);
	}


	IEnumerator WaitForSleep()
	{
		yield return new WaitForSeconds(timeHold);
		Sleep = false;
	}


	public void VelocityDown()
	{
		VelocityY = - Mathf.Abs (StartVelocity);	
	}
	
	public void VelocityUp()
	{
		VelocityY = Mathf.Abs (StartVelocity);	
	}

	public void OnBecameVisible () {
		start = true;
	}

	public void  OnBecameInvisible () {
		start = false;
	}
}
