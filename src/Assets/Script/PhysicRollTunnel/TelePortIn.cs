/*
 * Moves the player into a tunnel entrance. Each frame, three parallel rays are cast toward the
 * entrance from 1.2 units out on the side chosen by the direction flags. When any ray hits while
 * the player pushes into that side, the player is frozen, made invulnerable, pushed inward, and
 * the screen is blacked out. After 2.5 seconds the player is placed at GameObjOut, either by Delay
 * or, when CameraDownOut is set, by the ConverCamera coroutine, which also swaps Camera1 for
 * Camera2. checkPress is set on entry and cleared by whichever of the two finishes, so one trip
 * cannot start twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TelePortIn : MonoBehaviour {
	/// <summary>
	/// Found by tag in Start. Only the Up entry reads input from it; the other entries go through
	/// the GameManager singleton.
	/// </summary>
	private GameObject player = null;
	/// <summary>
	/// The flags pick the side the entrance opens to. Down, Right and Left are tested in that
	/// order, so the first one set wins.
	/// </summary>
	[Header ("IN : Left : 270 Right : 90 Up :180")]
	public bool Down;
	public bool Up;
	public bool Left;
	public bool Right;
	public GameObject GameObjOut;
	/// <summary>
	/// Whichever camera type is found has its following paused on entry and resumed in Delay.
	/// CameraController is preferred when both exist.
	/// </summary>
	private CameraController _cameraController;
	private CameraTank _cameraTank;
	/// <summary>
	/// Set while a ConverCamera coroutine is pending so that a second one cannot start. It is
	/// cleared when the coroutine finishes.
	/// </summary>
	public bool checkTimeWait;
	public GameObject groundTank;
	/// <summary>
	/// True from the start of a trip until Delay or ConverCamera finishes, and it blocks every
	/// entry branch in RayCheck meanwhile.
	/// </summary>
	bool checkPress;
	public GameObject BackGround;

	/// <summary>
	/// Hits are kept across frames. When no direction flag is set they are never reassigned and
	/// stay at their default, which tests false.
	/// </summary>
	RaycastHit2D ray1;
	RaycastHit2D ray2;
	RaycastHit2D ray3;

	/// <summary>
	/// offSet spreads the two side rays either way from the centre ray, and rayLength sets how far
	/// all three reach. For example, offSet 0.3 on a Down entrance at x 5 casts from x 4.7, 5 and
	/// 5.3.
	/// </summary>
	public float offSet;
	public float rayLength;
	public LayerMask LayerMask;
	public bool CameraDownOut;
	public GameObject Camera1;
	public GameObject Camera2;

	/// <summary>
	/// If no tagged player exists, the method returns before the camera lookups, so both camera
	/// fields stay null.
	/// </summary>
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		if (player == null) {
			Debug.LogError ("Couldn't find an object with tag 'Player'");
			return;
		}


		_cameraController = FindObjectOfType<CameraController> ();
		_cameraTank = FindObjectOfType<CameraTank> ();
	}

	void Update () {
		RayCheck ();
	}

	/// <summary>
	/// Casts the three rays, then, if any hit, starts a trip only when the player's input points
	/// into the entrance: vertical below -0.1 for Down, horizontal below -0.1 for Left, horizontal
	/// above 0.1 for Right, or vertical above 0.1 for Up.
	/// </summary>
	private void RayCheck () {
		if (Down) {
			// The rays start 1.2 units below the centre and point up, back toward the entrance.
			Vector2 Origin = new Vector2 (transform.position.x, transform.position.y - 1.2f);
			Vector2 Origin2 = new Vector2 (transform.position.x - offSet, transform.position.y - 1.2f);
			Vector2 Origin3 = new Vector2 (transform.position.x + offSet, transform.position.y - 1.2f);
			ray1 = CorgiRayCast (Origin, Vector2.up, rayLength, LayerMask, true, Color.red);
			ray2 = CorgiRayCast (Origin2, Vector2.up, rayLength, LayerMask, true, Color.red);
			ray3 = CorgiRayCast (Origin3, Vector2.up, rayLength, LayerMask, true, Color.red);
		} else if (Right) {
			// The rays start 1.2 units to the right, spread vertically, and cast left toward the
			// entrance.
			Vector2 Origin = new Vector2 (transform.position.x + 1.2f, transform.position.y);
			Vector2 Origin2 = new Vector2 (transform.position.x + 1.2f, transform.position.y - offSet);
			Vector2 Origin3 = new Vector2 (transform.position.x + 1.2f, transform.position.y + offSet);
			ray1 = CorgiRayCast (Origin, Vector2.left, rayLength, LayerMask, true, Color.red);
			ray2 = CorgiRayCast (Origin2, Vector2.left, rayLength, LayerMask, true, Color.red);
			ray3 = CorgiRayCast (Origin3, Vector2.left, rayLength, LayerMask, true, Color.red);
		} else if (Left) {
			Vector2 Origin = new Vector2 (transform.position.x - 1.2f, transform.position.y);
			Vector2 Origin2 = new Vector2 (transform.position.x - 1.2f, transform.position.y - offSet);
			Vector2 Origin3 = new Vector2 (transform.position.x - 1.2f, transform.position.y + offSet);
			ray1 = CorgiRayCast (Origin, Vector2.right, rayLength, LayerMask, true, Color.red);
			ray2 = CorgiRayCast (Origin2, Vector2.right, rayLength, LayerMask, true, Color.red);
			ray3 = CorgiRayCast (Origin3, Vector2.right, rayLength, LayerMask, true, Color.red);
		}
		// This is a separate if, not an else-if, so with Up and another flag both set, these rays
		// replace the earlier ones.
		if (Up) {
			Vector2 Origin = new Vector2 (transform.position.x, transform.position.y + 1.2f);
			Vector2 Origin2 = new Vector2 (transform.position.x - offSet, transform.position.y + 1.2f);
			Vector2 Origin3 = new Vector2 (transform.position.x + offSet, transform.position.y + 1.2f);
			ray1 = CorgiRayCast (Origin, Vector2.down, rayLength, LayerMask, true, Color.red);
			ray2 = CorgiRayCast (Origin2, Vector2.down, rayLength, LayerMask, true, Color.red);
			ray3 = CorgiRayCast (Origin3, Vector2.down, rayLength, LayerMask, true, Color.red);
		}

		// A RaycastHit2D converts to true when it hit a collider, so one ray touching something on
		// LayerMask is enough.
		if (ray1 || ray2 || ray3) {
			if ((PersistentSingleton<GameManager>.Instance.Player).GetComponent<MainCharacter> ()._verticalMove < -0.1f && Down && !checkPress) {
				// Set first, so that later frames skip every branch while this trip runs.
				checkPress = true;
				PersistentSingleton<GameManager>.Instance.Player.GravityActive (false);
				(PersistentSingleton<GameManager>.Instance.Player).GetComponent<MainCharacter> ().SetNeverDie (true);
				// Puts this entrance on layer 27 for the trip; Delay or ConverCamera later sets it
				// to 11.
				gameObject.layer = 27;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanJump = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanShoot = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanMoveFreely = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Stop = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Running = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.RunFast = false;
				PersistentSingleton<GameManager>.Instance.Player.JumpEnabled = false;
				PersistentSingleton<GameManager>.Instance.Player._controller.SetHorizontalForce (0);
				// A horizontal force of 0 and a vertical force of -2 push the frozen player down
				// into the tunnel. The other branches use the same magnitude along their own axis.
				PersistentSingleton<GameManager>.Instance.Player._controller.SetVerticalForce (-2);

				{//set camera follow player
					if (_cameraController != null) {
						_cameraController.FollowsPlayer = false;
					} else if (_cameraTank != null) {
						_cameraTank.FollowsPlayer = false;
					}
				}
				// The black overlay stays on until a TelePortOut's rays hit and hide it.
				UIManager.Instance.SetActiveUIBlackImage (true);
				// Without CameraDownOut the trip ends in Delay after 2.5 s; with it, ConverCamera
				// ends the trip after the same wait and also swaps cameras. If a coroutine is
				// already pending, nothing is scheduled, and checkPress stays set until that
				// coroutine clears it.
				if (!CameraDownOut) {
					Invoke ("Delay", 2.5f);
				} else if (!checkTimeWait) {
					checkTimeWait = true;
					StartCoroutine (ConverCamera (Camera1, Camera2));
				}
			} else if (Left && PersistentSingleton<GameManager>.Instance.Player._horizontalMove < -0.1f && !
			           checkPress) {
				checkPress = true;
				PersistentSingleton<GameManager>.Instance.Player.GravityActive (false);
				(PersistentSingleton<GameManager>.Instance.Player).GetComponent<MainCharacter> ().SetNeverDie (true);
				gameObject.layer = 27;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanJump = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanShoot = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanMoveFreely = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Stop = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Running = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.RunFast = false;
				PersistentSingleton<GameManager>.Instance.Player.JumpEnabled = false;
				PersistentSingleton<GameManager>.Instance.Player._controller.SetHorizontalForce (-2);
				PersistentSingleton<GameManager>.Instance.Player._controller.SetVerticalForce (0);

				{//set camera follow player
					if (_cameraController != null) {
						_cameraController.FollowsPlayer = false;
					} else if (_cameraTank != null) {
						_cameraTank.FollowsPlayer = false;
					}
				}
				UIManager.Instance.SetActiveUIBlackImage (true);
				if (!CameraDownOut) {
					Invoke ("Delay", 2.5f);
				} else if (!checkTimeWait) {
					checkTimeWait = true;
					StartCoroutine (ConverCamera (Camera1, Camera2));
				}
			} else if (Right && PersistentSingleton<GameManager>.Instance.Player._horizontalMove > 0.1f && !
			           checkPress) {
				checkPress = true;
				PersistentSingleton<GameManager>.Instance.Player.GravityActive (false);
				(PersistentSingleton<GameManager>.Instance.Player).GetComponent<MainCharacter> ().SetNeverDie (true);
				gameObject.layer = 27;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanJump = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanShoot = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanMoveFreely = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Stop = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Running = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.RunFast = false;
				PersistentSingleton<GameManager>.Instance.Player.JumpEnabled = false;
				PersistentSingleton<GameManager>.Instance.Player._controller.SetHorizontalForce (2);
				PersistentSingleton<GameManager>.Instance.Player._controller.SetVerticalForce (0);

				{//set camera follow player
					if (_cameraController != null) {
						_cameraController.FollowsPlayer = false;
					} else if (_cameraTank != null) {
						_cameraTank.FollowsPlayer = false;
					}
				}
				UIManager.Instance.SetActiveUIBlackImage (true);
				if (!CameraDownOut) {
					Invoke ("Delay", 2.5f);
				} else if (!checkTimeWait) {
					checkTimeWait = true;
					StartCoroutine (ConverCamera (Camera1, Camera2));
				}
			} else if (player.GetComponent<MainCharacter> ()._verticalMove > 0.1f && Up && !checkPress) {
				checkPress = true;
				PersistentSingleton<GameManager>.Instance.Player.GravityActive (false);
				PersistentSingleton<GameManager>.Instance.Player.SetGravity (false);
				gameObject.layer = 27;
				(PersistentSingleton<GameManager>.Instance.Player).GetComponent<MainCharacter> ().SetNeverDie (true);
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanJump = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanShoot = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanMoveFreely = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Stop = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Running = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.RunFast = false;
				PersistentSingleton<GameManager>.Instance.Player.JumpEnabled = false;
				GameObjOut.layer = 10;
				PersistentSingleton<GameManager>.Instance.Player._controller.SetHorizontalForce (0);
				PersistentSingleton<GameManager>.Instance.Player._controller.SetVerticalForce (2);

				{//set camera follow player
					if (_cameraController != null) {
						_cameraController.FollowsPlayer = false;
					} else if (_cameraTank != null) {
						_cameraTank.FollowsPlayer = false;
					}
				}
				UIManager.Instance.SetActiveUIBlackImage (true);
				if (!CameraDownOut) {
					Invoke ("Delay", 2.5f);
				} else if (!checkTimeWait) {
					checkTimeWait = true;
					StartCoroutine (ConverCamera (Camera1, Camera2));
				}
			}
		}
	}

	/// <summary>
	/// Ends a trip started without CameraDownOut. It restores this entrance's layer and camera
	/// following, turns gravity back on through SetGravity, then hides the exit Teleporter's Ground
	/// and enables its collider before moving the player.
	/// </summary>
	void Delay () {
		gameObject.layer = 11;

		if (_cameraController != null) {
			_cameraController.FollowsPlayer = true;
		} else if (_cameraTank != null) {
			_cameraTank.FollowsPlayer = true;
		}
		PersistentSingleton<GameManager>.Instance.Player.SetGravity (true);

		(GameObjOut.GetComponent<Teleporter> ()).Ground.SetActive (false);
		GameObjOut.GetComponent<BoxCollider2D> ().enabled = true;

		// An exit with neither Left nor Right set places the player exactly on it; a sideways exit
		// puts the player 0.4 lower. For example, an exit at (3, 2) gives (3, 1.6, 0).
		if (!GameObjOut.GetComponent<Teleporter> ().Left
		    && !GameObjOut.GetComponent<Teleporter> ().Right) {
			(PersistentSingleton<GameManager>.Instance.Player).transform.position = GameObjOut.transform.position;
		} else if (GameObjOut.GetComponent<Teleporter> ().Left
		           || GameObjOut.GetComponent<Teleporter> ().Right) {
			(PersistentSingleton<GameManager>.Instance.Player).transform.position =
				new Vector3 (GameObjOut.transform.position.x, GameObjOut.transform.position.y - 0.4f, 0);
		}

		// Cleared last, so a new trip cannot start until the player has been moved.
		checkPress = false;
	}

	/// <summary>
	/// Waits five 0.5 s steps (2.5 s total, the same as the Delay timing), then relocates the
	/// player as Delay does. It then switches from obj1 to obj2 and re-enables following on obj2's
	/// camera components.
	/// </summary>
	public IEnumerator ConverCamera (GameObject obj1, GameObject obj2) {
		float timeWait = 2.5f;
		while (timeWait > 0) {
			yield return new WaitForSeconds (0.5f);
			timeWait -= 0.5f;
		}
		gameObject.layer = 11;

		(GameObjOut.GetComponent<Teleporter> ()).Ground.SetActive (false);
		GameObjOut.GetComponent<BoxCollider2D> ().enabled = true;

		if (!GameObjOut.GetComponent<Teleporter> ().Left
		    && !GameObjOut.GetComponent<Teleporter> ().Right) {
			(PersistentSingleton<GameManager>.Instance.Player).transform.position = GameObjOut.transform.position;
		} else if (GameObjOut.GetComponent<Teleporter> ().Left
		           || GameObjOut.GetComponent<Teleporter> ().Right) {
			(PersistentSingleton<GameManager>.Instance.Player).transform.position =
				new Vector3 (GameObjOut.transform.position.x, GameObjOut.transform.position.y - 0.4f, 0);
		}

		obj1.SetActive (false);
		obj2.SetActive (true);
		if (obj2.GetComponent<CameraController> () != null) {
			obj2.GetComponent<CameraController> ().FollowsPlayer = true;
		}

		if (obj2.GetComponent<CameraTank> () != null) {
			obj2.GetComponent<CameraTank> ().FollowsPlayer = true;
		}

		// groundTank is optional and is hidden only when assigned.
		if (groundTank != null) {
			groundTank.SetActive (false);
		}

		// FindCameraInChil is called on the background's FindCamera only when obj1 carries a
		// CameraTank and BackGround is assigned.
		if (obj1.GetComponent<CameraTank> () != null && BackGround != null) {
			BackGround.GetComponent<FindCamera> ().FindCameraInChil ();
		}
		// Both flags are reset together, which allows the next trip and the next coroutine.
		checkTimeWait = false;
		checkPress = false;
		yield return null;
	}

	/// <summary>
	/// Draws the ray in the scene view, in the given colour and at full length, then returns the
	/// first hit on mask within rayDistance.
	/// </summary>
	public static RaycastHit2D CorgiRayCast (Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance,
	                                         LayerMask mask, bool debug, Color color) {
		Debug.DrawRay (rayOriginPoint, rayDirection * rayDistance, color);
		return Physics2D.Raycast (rayOriginPoint, rayDirection, rayDistance, mask);
	}
}
