/*
 * Moves a platform without gravity, using an enemy controller, and reverses it on each axis once
 * it strays more than Ranger from where it started. Start records the start position and pushes
 * the first forces into both the controller and MovingPlatforms. Update then adds one child
 * platform piece per frame until sizeFlyingPlatform exist, and sizes the box collider to cover
 * them. Run keeps the controller and MovingPlatforms in step by flipping the sign of a force at
 * the range limit.
 */
using UnityEngine;

public class FlyingPlatformUpDownB : MonoBehaviour
{
	private Vector3 StartPos;

	private bool Up;

	private bool Down;

	[Header(" +x Right  -x Left")]
	[Header(" +y Down  -y Up")]
	public Vector2 Speed;

	public float Ranger;

	public ControllerEnemy _controller;

	public GameObject FlyingPlatform;

	private int x;

	public int sizeFlyingPlatform;

	public float sizeX;

	private void Start()
	{
		// StartPos is the anchor that every range check in Run measures against.
		StartPos = base.transform.position;
		// Gravity is zeroed so only the forces set here and in Run move the platform. Speed.y is
		// negated, so a positive Speed.y drives the platform down.
		_controller.Gravity = 0f;
		_controller.SetVerticalForce(0f - Speed.y);
		_controller.SetHorizontalForce(Speed.x);
		GetComponent<MovingPlatforms>().SpeedMovingPlatforms = new Vector2(Speed.x, 0f - Speed.y);
	}

	private void Update()
	{
		// Spawns one piece per frame. With sizeFlyingPlatform 3 and sizeX 0.8, pieces go at
		// offsets 0, 0.8 and 1.6 over the first three frames.
		if (x <= sizeFlyingPlatform - 1)
		{
			GameObject gameObject = Object.Instantiate(FlyingPlatform);
			gameObject.transform.parent = base.gameObject.transform;
			gameObject.transform.position = new Vector2(GetComponent<Transform>().position.x + (float)x * sizeX, GetComponent<Transform>().position.y);
			x++;
		}
		// Once every piece exists, the collider is 0.8 wide per piece and its offset of 0.4*(n-1)
		// centres it over them: 3 pieces give width 2.4 and offset 0.8. This runs again every
		// frame after that.
		if (x == sizeFlyingPlatform)
		{
			GetComponent<BoxCollider2D>().size = new Vector2(0.8f * (float)sizeFlyingPlatform, 0.6f);
			GetComponent<BoxCollider2D>().offset = new Vector2(0.4f * (float)(sizeFlyingPlatform - 1), -0.45f);
		}
		Run();
	}

	private void Run()
	{
		// Past Ranger above the start the vertical force turns negative, and past Ranger below it
		// turns positive. Between the limits the last force is kept, so the platform crosses the
		// whole 2*Ranger band before turning.
		if (base.transform.position.y - StartPos.y > Ranger)
		{
			_controller.SetVerticalForce(0f - Mathf.Abs(Speed.y));
			GetComponent<MovingPlatforms>().SpeedMovingPlatforms = new Vector2(GetComponent<MovingPlatforms>().SpeedMovingPlatforms.x, 0f - Mathf.Abs(Speed.y));
		}
		else
		{
			if (StartPos.y - base.transform.position.y > Ranger)
			{
				_controller.SetVerticalForce(Mathf.Abs(Speed.y));
				GetComponent<MovingPlatforms>().SpeedMovingPlatforms = new Vector2(GetComponent<MovingPlatforms>().SpeedMovingPlatforms.x, Mathf.Abs(Speed.y));
			}
		}
		// The horizontal reversal uses the same Ranger as the vertical axis and keeps the stored
		// vertical speed.
		if (base.transform.position.x - StartPos.x > Ranger)
		{
			_controller.SetHorizontalForce(0f - Mathf.Abs(Speed.x));
			GetComponent<MovingPlatforms>().SpeedMovingPlatforms = new Vector2(0f - Mathf.Abs(Speed.x), GetComponent<MovingPlatforms>().SpeedMovingPlatforms.y);
		}
		else
		{
			if (StartPos.x - base.transform.position.x > Ranger)
			{
				_controller.SetHorizontalForce(Mathf.Abs(Speed.x));
				GetComponent<MovingPlatforms>().SpeedMovingPlatforms = new Vector2(Mathf.Abs(Speed.x), GetComponent<MovingPlatforms>().SpeedMovingPlatforms.y);
			}
		}
	}
}
