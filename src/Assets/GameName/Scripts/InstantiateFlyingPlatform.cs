/*
 * Moves a platform back and forth horizontally. Start records its x and starting speed, and after
 * timeDelay StartRun lets Update drive the rigidbody at VelocityX. When the platform has travelled
 * Length from posStart in its current direction, it sleeps for timeHold. VelocityLeft or
 * VelocityRight then reverses the speed, and WaitForSleep wakes it. Update also builds the row of
 * sizeFlyingPlatform child pieces, one per frame, and copies the speed into MovingPlatforms.
 */
using System.Collections;
using UnityEngine;

public class InstantiateFlyingPlatform : MonoBehaviour
{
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

	public GameObject FlyingPlatform;

	public int sizeFlyingPlatform;

	public float timeDelay;

	public float sizeX;

	private int x;

	private void Start()
	{
		posStart = GetComponent<Transform>().position.x;
		StartVelocity = VelocityX;
		x = 0;
		Invoke("StartRun", timeDelay);
	}

	private void Update()
	{
		// Pieces are placed sizeX apart from the parent's x, one per frame, until x reaches
		// sizeFlyingPlatform.
		if (x <= sizeFlyingPlatform - 1)
		{
			GameObject gameObject = Object.Instantiate(FlyingPlatform);
			gameObject.transform.parent = base.gameObject.transform;
			gameObject.transform.position = new Vector2(GetComponent<Transform>().position.x + (float)x * sizeX, GetComponent<Transform>().position.y);
			x++;
		}
		if (!Sleep)
		{
			// MovingPlatforms receives zero while the platform sleeps, so riders are not carried
			// during the pause.
			GetComponent<MovingPlatforms>().SpeedMovingPlatforms = new Vector2(VelocityX, 0f);
		}
		else
		{
			GetComponent<MovingPlatforms>().SpeedMovingPlatforms = new Vector2(0f, 0f);
		}
		// Right follows the sign of VelocityX, so the turn checks below depend on the current
		// speed rather than on the flags set at the last turn.
		if (VelocityX >= 0f)
		{
			Right = true;
		}
		else
		{
			Right = false;
		}
		if (start && !Sleep)
		{
			SpeedFlyingPlatform();
		}
		// With posStart 0 and Length 5, moving right past x 5 sleeps and schedules a leftward
		// speed, and moving left to x -5 does the opposite. Invoke and WaitForSleep both wait
		// timeHold, so the new speed and the wake-up arrive together.
		if (!Sleep && Right && GetComponent<Transform>().position.x - posStart >= Length)
		{
			GetComponent<Rigidbody2D>().Sleep();
			Sleep = true;
			StartRight = true;
			StartLeft = false;
			Right = false;
			Invoke("VelocityLeft", timeHold);
			StartCoroutine("WaitForSleep");
		}
		if (!Sleep && !Right && posStart - GetComponent<Transform>().position.x >= Length)
		{
			GetComponent<Rigidbody2D>().Sleep();
			Sleep = true;
			StartRight = true;
			StartLeft = false;
			Right = true;
			Invoke("VelocityRight", timeHold);
			StartCoroutine("WaitForSleep");
		}
	}

	public void StartRun()
	{
		start = true;
	}

	private void SpeedFlyingPlatform()
	{
		GetComponent<Rigidbody2D>().velocity = new Vector2(VelocityX, 0f);
	}

	private IEnumerator WaitForSleep()
	{
		yield return new WaitForSeconds(timeHold);
		Sleep = false;
	}

	public void VelocityLeft()
	{
		// StartVelocity keeps the original magnitude, so each turn only changes the sign.
		VelocityX = 0f - Mathf.Abs(StartVelocity);
	}

	public void VelocityRight()
	{
		VelocityX = Mathf.Abs(StartVelocity);
	}
}
