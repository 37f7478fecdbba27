/*
 * Moves a snake back and forth along the x axis between its starting x and that x plus Length, and
 * handles freezing and death. Each frame Update sets the Rigidbody2D velocity from VelocityX while
 * startSnake is on, and reverses VelocityX at each end after a short pause. It also uses the
 * player's distance and Rotate to hold the snake at one end. OnTriggerEnter2D either kills the
 * snake, spawning SnakeDie and destroying itself, or sets startCubeIce, which Update turns into an
 * eight-second freeze inside a child ice block. Visibility callbacks switch the behaviour off
 * while it is off screen.
 */
using UnityEngine;
using System.Collections;

public class SnakeLeft : MonoBehaviour {

	/// <summary>
	/// Distance in world units past posStart at which the snake turns back.
	/// </summary>
	public float Length;
	public tk2dSpriteAnimator animator;
	private GameObject cloneIce;
	public GameObject CubeIce;
	public bool checkIce;
	public bool startCubeIce;
	/// <summary>
	/// World x recorded in Start; it is the near end of the patrol range.
	/// </summary>
	public float posStart;
	public bool snakeDie;
	public bool startSnake;
	public float VelocityX;
	public float startVelocity;
	/// <summary>
	/// Recomputed every frame as VelocityX &gt;= 0, so it is true while moving toward +x, whatever
	/// the name suggests.
	/// </summary>
	public bool Left;

	/// <summary>
	/// Set when the snake turns at either end and cleared by WaitForSleep one second later; while
	/// set, the velocity re-assertion blocks below do nothing.
	/// </summary>
	public bool Sleep;
	public bool StartLeft;
	public bool StartRight;
	public GameObject SnakeDie;
	public float Rotate;
	/// <summary>
	/// Offset along world x from the snake to where the spawned ice block is placed.
	/// </summary>
	public float distanceCubeIce;

	public GameObject Mainchar;

	/// <summary>
	/// True while the player is within 1 unit horizontally; only the Rotate ±90 blocks read it.
	/// </summary>
	public bool check;

    /// <summary>
    /// Makes the EnemyE00 fast-run kill happen at most once.
    /// </summary>
    public bool checkEnemyE00;

	// Use this for initialization
	void Start () {
		
        // The spin applied here is also reused, negated, as the rotation of the death object, and
        // its exact value (90 or -90) picks the hold rule at the end of Update.
        transform.Rotate(0,0,Rotate);

		// Keeps the original speed so each turn can flip the sign without losing the magnitude.
		startVelocity = VelocityX;

		animator = GetComponent<tk2dSpriteAnimator>();

        posStart = transform.position.x;

        Mainchar = GameObject.FindGameObjectWithTag("Player");
    }
	
	// Update is called once per frame
	void Update () {
        // Only horizontal distance counts; the player's height is ignored.
        if (Mathf.Abs(transform.position.x - Mainchar.transform.position.x) <= 1f)
        {
            check = true;
        }
        else
        {
            check = false;
        }
        if (VelocityX>=0) {
			Left = true;
		} else {
			Left = false;
		}
		// The collider is off whenever the snake is stopped, so it cannot trigger hits while held
		// or frozen.
		if (startSnake) {
			GetComponent<Rigidbody2D>().velocity = new Vector2 (VelocityX, 0);
            GetComponent<BoxCollider2D>().enabled = true;
        }
		else {
            GetComponent<BoxCollider2D>().enabled = false;
        }
        // While frozen the snake sits on the Default layer instead of Enemy.
        if (checkIce)
        {
            gameObject.layer = LayerMask.NameToLayer("Default");
        }
        else
        {
            gameObject.layer = LayerMask.NameToLayer("Enemy");
        }

        // Far-end turn. With posStart 10, Length 3 and VelocityX 2, reaching x >= 13 starts a
        // one-second Sleep and schedules VelocityRight in two seconds, which sets VelocityX to -2.
        // Because Left is re-derived from VelocityX each frame, this block can run again on later
        // frames until VelocityX turns negative.
        if (Left) {
			if (transform.position.x - posStart >= Length) {
				GetComponent<Rigidbody2D> ().Sleep ();
				Sleep = true;
				StartLeft = false;
				StartRight = true;
				Left = false;
				Invoke ("VelocityRight", 2);
				StartCoroutine("WaitForSleep");
			}
		}
		// Near-end turn. Once x is back at or below posStart, VelocityLeft is scheduled to restore
		// the positive speed, and the snake heads out again.
		if (!Left) {
			if (posStart - transform.position.x >= 0) {
				GetComponent<Rigidbody2D> ().Sleep ();
				Sleep = true;
				StartLeft = true;
				StartRight = false;
				Left = true;
				Invoke ("VelocityLeft", 2);
				StartCoroutine("WaitForSleep");
			}
		}

		// Outside a turn pause, these two blocks keep VelocityX at the speed for the current leg.
		// After Sleep clears they can flip the sign before the two-second Invoke does.
		if (Left) {
			if ((transform.position.x - posStart < Length) && !Sleep && StartLeft) {
				VelocityX = startVelocity;
			}
		}
		if (!Left) {
			if ((posStart - transform.position.x < 0) && !Sleep && StartRight) {
				VelocityX = -startVelocity;
			}
		}

		// checkIce guards this so the body is slept, the snake stopped and one ice block spawned
		// only once per hit, even though startCubeIce stays true until WaitForFrozen ends.
		if (startCubeIce && !checkIce) {
			GetComponent<Rigidbody2D> ().Sleep ();
            startSnake = false;
			Ice ();
			checkIce = true;
			StartCoroutine ("WaitForFrozen");
		}
		// Once snakeDie is set, neither animation is forced, so the remaining 0.1 s before
		// destruction is left alone.
		if (checkIce && !snakeDie) {
			animator.Play ("SnakeFrozen");
		}
		if (!checkIce && !snakeDie) {
			animator.Play ("Snake");
		}

		// For a snake spun by 90, a nearby player makes it stop when it is within 0.01 of the far
		// end (posStart + Length). Otherwise it keeps moving. Other Rotate values skip both hold
		// rules.
		if (Rotate == 90 && !checkIce) {
            if (check)
            {
                if (Mathf.Abs(transform.position.x - posStart - Length) <= 0.01f)
                {
                    startSnake = false;
                }
                else
                {
                    startSnake = true;
                }
            }
			else {
				startSnake = true;
			}
		}
		// For a snake spun by -90, a nearby player makes it stop at or behind posStart, the near
		// end.
		if (Rotate == -90 && !checkIce) {
            if (check)
            {
                if (transform.position.x - posStart <= 0)
                {
                    startSnake = false;
                }
                else
                {
                    startSnake = true;
                }
            }
			else {
				startSnake = true;
			}
		}
	}

	/// <summary>
	/// Every kill path spawns SnakeDie at the snake's position, destroys the snake after 0.1 s and
	/// sets snakeDie. The branches are independent ifs, so one contact can match more than one of
	/// them.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.tag == "KillAll") {
			Instantiate (SnakeDie, GetComponent<Transform> ().position, Quaternion.Euler(0,0,-Rotate));
			Destroy (gameObject, 0.1f);
			snakeDie = true;
		}
        // A fast-running EnemyE00 kills the snake, and checkEnemyE00 keeps this from repeating on
        // later contacts.
        if (collider.gameObject.GetComponent<EnemyE00>() != null && !checkEnemyE00)
        {
            if (collider.gameObject.GetComponent<EnemyE00>().EnemyState.RunFast)
            {
                checkEnemyE00 = true;
                Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0, 0, -Rotate));
                Destroy(gameObject, 0.1f);
                snakeDie = true;
            }
        }
        if (collider.gameObject.GetComponent<Enemy1>() != null)
        {
            if (collider.gameObject.GetComponent<Enemy1>().EnemyState.RunFast)
            {
                Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0, 0, -Rotate));
                Destroy(gameObject, 0.1f);
                snakeDie = true;
            }
        }
        if (collider.gameObject.GetComponent<Enemy1>() != null)
        {
            if (collider.gameObject.GetComponent<Enemy1>().EnemyState.Spin)
            {
                Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0, 0, -Rotate));
                Destroy(gameObject, 0.1f);
                snakeDie = true;
            }
            // A sleeping Enemy1 or EnemyE01 that is being held kills the snake, with the death
            // object left unrotated instead of using -Rotate.
            if (collider.gameObject.GetComponent<Enemy1>().EnemyState.Sleep && collider.gameObject.GetComponent<Enemy1>().holding)
            {
                Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                Destroy(gameObject, 0.1f);
                snakeDie = true;
            }
        }
        if (collider.gameObject.GetComponent<EnemyE01>() != null)
        {
            if (collider.gameObject.GetComponent<EnemyE01>().EnemyState.Spin)
            {
                Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0, 0, -Rotate));
                Destroy(gameObject, 0.1f);
                snakeDie = true;
            }
            if (collider.gameObject.GetComponent<EnemyE01>().EnemyState.Sleep && collider.gameObject.GetComponent<EnemyE01>().holding)
            {
                Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.identity);
                Destroy(gameObject, 0.1f);
                snakeDie = true;
            }
        }
        if (collider.gameObject.GetComponent<EnemyE16>() != null)
        {
            if (collider.gameObject.GetComponent<EnemyE16>().EnemyState.Spin)
            {
                Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0, 0, -Rotate));
                Destroy(gameObject, 0.1f);
                snakeDie = true;
            }
        }
        // Player projectiles are told apart by ProjectileB.NameProjectile: "Fire" kills the snake
        // and "Ice" starts the freeze.
        if (collider.tag == "ProjectileMain") {
			if (collider.gameObject.GetComponent<ProjectileB> ().NameProjectile == "Fire") {
				Instantiate (SnakeDie, GetComponent<Transform> ().position, Quaternion.Euler(0,0,-Rotate));
				Destroy (gameObject, 0.1f);
				snakeDie = true;
			}
			// Only a flag is set here; Update does the actual freezing on its next run.
			if (collider.gameObject.GetComponent<ProjectileB> ().NameProjectile == "Ice") {
				startCubeIce = true;
			}
		}
		if (collider.tag == "Kill") {
			Instantiate (SnakeDie, GetComponent<Transform> ().position, Quaternion.Euler(0,0,-Rotate));
			Destroy (gameObject, 0.1f);
			snakeDie = true;
		}
		// For colliders tagged Enemy, contact with any of the listed enemy types while it is
		// Frozen kills the snake.
		if (collider.tag == "Enemy") {
			if (collider.gameObject.GetComponent<Enemy1> () != null) {
				if (collider.gameObject.GetComponent<Enemy1> ().EnemyState.Frozen) {
					Instantiate (SnakeDie, GetComponent<Transform> ().position, Quaternion.Euler(0,0,-Rotate));
					Destroy (gameObject, 0.1f);
					snakeDie = true;
				}
			}
            if (collider.gameObject.GetComponent<EnemyE00>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE00>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0, 0, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE01>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE01>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0, 0, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE02>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE02>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0, 0, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE04>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE04>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0, 0, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE06>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE06>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0, 0, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE07>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE07>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0, 0, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE07B>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE07B>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0, 0, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE10>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE10>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0, 0, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE11>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE11>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0, 0, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE12>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE12>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0, 0, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE15>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE15>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0, 0, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE16>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE16>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0, 0, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE13>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE13>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0, 0, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
            if (collider.gameObject.GetComponent<EnemyE14>() != null)
            {
                if (collider.gameObject.GetComponent<EnemyE14>().EnemyState.Frozen)
                {
                    Instantiate(SnakeDie, GetComponent<Transform>().position, Quaternion.Euler(0, 0, -Rotate));
                    Destroy(gameObject, 0.1f);
                    snakeDie = true;
                }
            }
        }
	}
	/// <summary>
	/// Spawns CubeIce rotated 90° and makes it a child so it moves with the snake. It then places
	/// the block distanceCubeIce along world x from the snake; cloneIce holds it so WaitForFrozen
	/// can remove it.
	/// </summary>
	public void Ice () {
		Vector3 Position = transform.position;
		cloneIce = Instantiate (CubeIce, Position, Quaternion.Euler(0,0,90)) as GameObject;
		Vector3 PositionNew = new Vector3 (transform.position.x + distanceCubeIce, transform.position.y, transform.position.z);
		cloneIce.transform.SetParent (transform);
		cloneIce.transform.position = PositionNew;
	}
	/// <summary>
	/// After 8 seconds it removes the ice, resumes movement and clears startCubeIce so a later Ice
	/// hit can freeze the snake again.
	/// </summary>
	IEnumerator WaitForFrozen() {
		yield return new WaitForSeconds (8);
		DestroyObject (cloneIce);
		checkIce = false;
		startSnake = true;
		startCubeIce = false;
	}
	/// <summary>
	/// Ends the turn pause one second after it begins.
	/// </summary>
	IEnumerator WaitForSleep() {
		yield return new WaitForSeconds (1);
		Sleep = false;
	}

	/// <summary>
	/// Called by Invoke two seconds after the far-end turn; it starts the leg back toward posStart.
	/// </summary>
	public void VelocityRight() {
		VelocityX = -startVelocity;
	}
	/// <summary>
	/// Called by Invoke two seconds after the near-end turn; it restores the original signed speed.
	/// </summary>
	public void VelocityLeft() {
		VelocityX = startVelocity;
	}

	/// <summary>
	/// Restarts the script, animation and sprite, and turns movement back on when the snake comes
	/// on screen.
	/// </summary>
	public void OnBecameVisible () {
		enabled = true;
		GetComponent<tk2dSpriteAnimator> ().enabled = true;
        GetComponent<tk2dSprite>().enabled = true;
        startSnake = true;
    }
	/// <summary>
	/// Off screen, the script stops updating, the sprite and animator are disabled, and the body is
	/// put to sleep with movement flagged off.
	/// </summary>
	public void OnBecameInvisible () {
		enabled = false;
		GetComponent<tk2dSpriteAnimator> ().enabled = false;
        GetComponent<tk2dSprite>().enabled = false;
        GetComponent<Rigidbody2D>().Sleep();
        startSnake = false;
    }
}
