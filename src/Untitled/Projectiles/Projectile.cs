/*
 * A fire projectile driven by a Rigidbody2D, launched in the direction the player faces. It rides
 * along surfaces found by four short raycasts. FireBar and FireDie act as its state. Run sets them
 * from the ray hits, and Update plays FireBar or, failing that, FireDie. FireDie stops the body
 * and destroys it 0.4 s later. It also dies on a side hit, on an "Enemy" trigger, after 8 seconds,
 * or when it is more than 13 units from the player horizontally. Both removal paths call
 * MainCharacter.instance.CalculatorNumber(true).
 */
using System.Collections;
using UnityEngine;

public class Projectile : MonoBehaviour
{
	public Vector2 velocity;

	public string NameProjectile;

	private bool FireBar;

	private bool FireDie;

	private float direction;

	private Transform player;

	public Vector2 vector;

	private RaycastHit2D rayCheckRight;

	private RaycastHit2D rayCheckLeft;

	private RaycastHit2D rayCheckDown;

	private RaycastHit2D rayCheckUp;

	public float RayLength;

	private bool checkDestroy;

	private bool checkEnemy;

	public LayerMask LayerMask = (LayerMask)0;

	private void Start()
	{
		GameObject gameObject = GameObject.FindGameObjectWithTag("Player");
		if ((Object)gameObject == (Object)null)
		{
			Debug.LogError("Couldn't find an object with tag 'Player'");
			return;
		}
		player = gameObject.transform;
		// The player's localScale.x both mirrors and scales the launch. With scale -1 and vector
		// (5, 2), the velocity becomes (-5, 2).
		direction = player.localScale.x;
		GetComponent<Rigidbody2D>().velocity = new Vector2(direction * vector.x, vector.y);
		if ((Object)base.gameObject != (Object)null)
		{
			StartCoroutine("WaitForFireDie");
		}
	}

	private void Update()
	{
		CheckRayCast();
		Run();
		if (!AnimationFireBar())
		{
			AnimationFireDie();
		}
		// Returns while within 13 horizontal units of the player; past that the object is
		// destroyed in the same frame.
		if (!(Mathf.Abs(player.transform.position.x - base.transform.position.x) > 13f))
		{
			return;
		}
		if (!checkDestroy)
		{
			checkDestroy = true;
			MainCharacter.instance.CalculatorNumber(true);
		}
		Object.Destroy(base.gameObject);
	}

	private IEnumerator WaitForFireDie()
	{
		// Hard lifetime: after 8 s the projectile switches to its dying state whatever it is
		// touching.
		yield return new WaitForSeconds(8f);
		if ((Object)base.gameObject != (Object)null)
		{
			FireBar = false;
			FireDie = true;
		}
	}

	private void Run()
	{
		if (!FireDie)
		{
			// A wall on either side, or an earlier enemy hit, stops it. The floor and ceiling
			// checks below both require no side hit, so they cannot undo this.
			if ((bool)rayCheckLeft || (bool)rayCheckRight || checkEnemy)
			{
				FireBar = false;
				FireDie = true;
				GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
			}
			// A floor hit pushes it up at velocity.y and a ceiling hit pushes it down. With
			// velocity (4, 3) and direction 1, that gives (4, 3) off the floor and (4, -3) off the
			// ceiling.
			if ((bool)rayCheckDown && !rayCheckLeft && !rayCheckRight && !rayCheckUp)
			{
				FireBar = true;
				FireDie = false;
				GetComponent<Rigidbody2D>().velocity = new Vector2(direction * velocity.x, velocity.y);
			}
			if ((bool)rayCheckUp && !rayCheckLeft && !rayCheckRight)
			{
				FireBar = true;
				FireDie = false;
				GetComponent<Rigidbody2D>().velocity = new Vector2(direction * velocity.x, 0f - velocity.y);
			}
		}
	}

	private bool AnimationFireBar()
	{
		if (FireBar)
		{
			GetComponentInChildren<tk2dSpriteAnimator>().Play("FireBar");
			return true;
		}
		return false;
	}

	private void AnimationFireDie()
	{
		if (FireDie)
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
			GetComponentInChildren<tk2dSpriteAnimator>().Play("FireDie");
			// Runs on every frame while FireDie is set, so a WaitForDie coroutine is started each
			// frame until the first one destroys the object.
			StartCoroutine("WaitForDie");
		}
	}

	private IEnumerator WaitForDie()
	{
		yield return new WaitForSeconds(0.4f);
		Object.Destroy(base.gameObject);
		MainCharacter.instance.CalculatorNumber(true);
	}

	public void OnTriggerEnter2D(Collider2D collider2D)
	{
		if (collider2D.tag == "Enemy")
		{
			FireDie = true;
			FireBar = false;
			checkEnemy = true;
		}
	}

	public void CheckRayCast()
	{
		// The rays start 0.2 above the pivot. The down ray is 0.3 longer, so the floor is detected
		// from farther away than walls or the ceiling.
		Vector2 rayOriginPoint = new Vector2(base.transform.position.x, base.transform.position.y + 0.2f);
		rayCheckRight = CorgiRayCast(rayOriginPoint, Vector2.right, RayLength, LayerMask, true, Color.yellow);
		rayCheckLeft = CorgiRayCast(rayOriginPoint, Vector2.left, RayLength, LayerMask, true, Color.yellow);
		rayCheckDown = CorgiRayCast(rayOriginPoint, Vector2.down, RayLength + 0.3f, LayerMask, true, Color.red);
		rayCheckUp = CorgiRayCast(rayOriginPoint, Vector2.up, RayLength, LayerMask, true, Color.red);
	}

	public static RaycastHit2D CorgiRayCast(Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance, LayerMask mask, bool debug, Color color)
	{
		// Draws the ray in the Scene view with the given colour, then casts it against the mask
		// only.
		Debug.DrawRay(rayOriginPoint, rayDirection * rayDistance, color);
		return Physics2D.Raycast(rayOriginPoint, rayDirection, rayDistance, mask);
	}
}
