/*
 * Shuttles a platform along x: while awake it feeds VelocityX to the sibling MovingPlatforms and,
 * when start is set, to its Rigidbody2D. After moving Length past posStart in the current
 * direction, it sleeps. After timeHold, an Invoke sets VelocityX to StartVelocity's magnitude with
 * the opposite sign, and WaitForSleep wakes it.
 */
using UnityEngine;
using System.Collections;

public class FlyingPlatformLeftRight : MonoBehaviour {

	public float VelocityX;
	private float StartVelocity;
	public float posStart;
	public bool Sleep;
	public bool StartRight;
	public bool StartLeft;
	public bool Right;
	public float Length;
	public bool start;
	public float timeHold;
	public MovingPlatforms movingPlatforms;

	void Start () {
		posStart = GetComponent<Transform> ().position.x;
		StartVelocity = VelocityX;
	}
	

	void Update () {


		if (!Sleep) {
			GetComponent<MovingPlatforms> ().SpeedMovingPlatforms = new Vector2 (VelocityX, 0);
		} else 
		{
			GetComponent<MovingPlatforms> ().SpeedMovingPlatforms = new Vector2 (0, 0);
		}

		if (VelocityX >= 0) {
			Right = true;
		} else 
		{
			Right = false;
		}

		if (start && !Sleep) {
			SpeedFlyingPlatform();
		}

	
		if (!Sleep && Right) {
			// Bounds lie Length either side of posStart: posStart 0 and Length 3 turn at x 3 and
			// at x -3. A zero VelocityX counts as rightward.
			if (GetComponent<Transform> ().position.x - posStart >= Length) {
				GetComponent<Rigidbody2D> ().Sleep ();
				Sleep = true;
				StartRight = true;
				StartLeft = false;
				Right = false;
				Invoke("VelocityLeft",timeHold);
				StartCoroutine("WaitForSleep");

			}		
		}
		
		if (!Sleep && !Right) {
			if (posStart - GetComponent<Transform> ().position.x >= Length) {
				GetComponent<Rigidbody2D> ().Sleep ();
				Sleep = true;
				StartRight = true;
				StartLeft = false;
				Right = true;
				Invoke("VelocityRight",timeHold);
				StartCoroutine("WaitForSleep");
			}		
		}
	}

	void SpeedFlyingPlatform()
	{
		GetComponent<Rigidbody2D> ().velocity = new Vector2(VelocityX, 0);
	}


	IEnumerator WaitForSleep()
	{
		yield return new WaitForSeconds(timeHold);
		Sleep = false;
	}


	public void VelocityLeft()
	{
		VelocityX = - Mathf.Abs (StartVelocity);	
	}

	public void VelocityRight()
	{
		VelocityX = Mathf.Abs (StartVelocity);	
	}

}
