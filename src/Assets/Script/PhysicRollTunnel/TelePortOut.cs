/*
 * Handles the tunnel exit. Each frame three rays are cast upward from 1.2 units below it, and when
 * any hits, the black overlay raised by TelePortIn is hidden. While the player is still close, it
 * is pushed out along the flagged side; once far enough away, this object returns to layer 11 and
 * the player loses invulnerability. For Down and Up exits the release also restores gravity and
 * controls and disables this object's BoxCollider2D. ConverCamera repeats the entrance's
 * relocation and camera swap after a 3.5 s wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TelePortOut : MonoBehaviour {
	private GameObject player = null;
	public bool Down;
	public bool Up;
	public bool Left;
	public bool Right;
	public GameObject GameObjOut;
	/// <summary>
	/// Looked up only when a tagged player exists; RayCheck does not read it.
	/// </summary>
	private CameraController _cameraController;
	public bool checkTimeWait;


	RaycastHit2D ray1;
	RaycastHit2D ray2;
	RaycastHit2D ray3;

	public float offSet;
	public float rayLength;
	public LayerMask LayerMask;
	public bool CameraDownOut;
	public GameObject Camera1;
	public GameObject Camera2;

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		if (player == null) {
			Debug.LogError ("Couldn't find an object with tag 'Player'");
			return;
		}
		_cameraController = FindObjectOfType<CameraController> ();
	}

	void Update () {
		RayCheck ();
	}

	private void RayCheck () {
		// The ray setup ignores the direction flags; the flags only choose the response below.
		Vector2 Origin = new Vector2 (transform.position.x, transform.position.y - 1.2f);
		Vector2 Origin2 = new Vector2 (transform.position.x - offSet, transform.position.y - 1.2f);
		Vector2 Origin3 = new Vector2 (transform.position.x + offSet, transform.position.y - 1.2f);
		ray1 = CorgiRayCast (Origin, Vector2.up, rayLength, LayerMask, true, Color.red);
		ray2 = CorgiRayCast (Origin2, Vector2.up, rayLength, LayerMask, true, Color.red);
		ray3 = CorgiRayCast (Origin3, Vector2.up, rayLength, LayerMask, true, Color.red);


		if (ray1 || ray2 || ray3) {
			UIManager.Instance.SetActiveUIBlackImage (false);
			if (Down) {
				// A Down exit pushes while the player is less than 0.65 above this object. For
				// example, with the exit at y 0, a player at 0.5 is pushed up with force 2, while
				// a player at 0.8 falls through to the release checks.
				if (player.transform.position.y - transform.position.y < 0.65f) {
					gameObject.layer = 10;
					PersistentSingleton<GameManager>.Instance.Player._controller.SetHorizontalForce (0);
					PersistentSingleton<GameManager>.Instance.Player._controller.SetVerticalForce (2);
					// Each push returns early, so the release code cannot run in the same frame.
					return;
				}
			}
			if (Right) {
				if (transform.position.x - player.transform.position.x < 0.65f) {
					gameObject.layer = 10;
					PersistentSingleton<GameManager>.Instance.Player._controller.SetHorizontalForce (-2);
					PersistentSingleton<GameManager>.Instance.Player._controller.SetVerticalForce (0);
					return;
				}
			}
			if (Left) {
				if (player.transform.position.x - transform.position.x < 0.65f) {
					gameObject.layer = 10;
					PersistentSingleton<GameManager>.Instance.Player._controller.SetHorizontalForce (2);
					PersistentSingleton<GameManager>.Instance.Player._controller.SetVerticalForce (0);
					return;
				}
			}
			// An Up exit holds the player within 0.7 vertically, with gravity off and a downward
			// force of 1.
			if (Up && Mathf.Abs (transform.position.y - player.transform.position.y) <= 0.7f) {
				gameObject.layer = 10;
				PersistentSingleton<GameManager>.Instance.Player.GravityActive (false);
				PersistentSingleton<GameManager>.Instance.Player._controller.SetHorizontalForce (0);
				PersistentSingleton<GameManager>.Instance.Player._controller.SetVerticalForce (-1);
			} else {
				// Reached when the flagged push no longer applies. A Down exit with the player
				// between 0.65 and 0.7 above gets neither a push nor a release that frame.
				if (Mathf.Abs (transform.position.y - player.transform.position.y) > 0.7f) {
					if (Down || Up) {
						gameObject.layer = 11;
						(PersistentSingleton<GameManager>.Instance.Player).GetComponent<MainCharacter> ().SetNeverDie (false);
						PersistentSingleton<GameManager>.Instance.Player.GravityActive (true);

						PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanMoveFreely = true;
						PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanJump = true;
						PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanShoot = true;
						PersistentSingleton<GameManager>.Instance.Player.JumpEnabled = true;
						// Turning off this object's BoxCollider2D finishes the vertical release;
						// sideways exits below skip this step and the control restore.
						GetComponent<BoxCollider2D> ().enabled = false;
						return;
					}
				}
				// Sideways exits release once the player is more than 0.69 away horizontally, and
				// they reset only the layer and invulnerability.
				if (Mathf.Abs (transform.position.x - player.transform.position.x) > 0.69f) {
					if (Left || Right) {
						gameObject.layer = 11;
						(PersistentSingleton<GameManager>.Instance.Player).GetComponent<MainCharacter> ().SetNeverDie (false);
					}
				}
			}

		}

	}

	/// <summary>
	/// Does the same relocation and camera swap as TelePortIn's version, but after seven 0.5 s
	/// waits (3.5 s) and without the CameraTank, groundTank or background handling.
	/// </summary>
	public IEnumerator ConverCamera (GameObject obj1, GameObject obj2) {
		float timeWait = 3.5f;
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
		checkTimeWait = false;
		yield return null;
	}

	/// <summary>
	/// The same helper as in TelePortIn: it draws the debug ray and returns the first hit on mask.
	/// </summary>
	public static RaycastHit2D CorgiRayCast (Vector2 rayOriginPoint, Vector2 rayDirection, float rayDistance,
	                                         LayerMask mask, bool debug, Color color) {
		Debug.DrawRay (rayOriginPoint, rayDirection * rayDistance, color);
		return Physics2D.Raycast (rayOriginPoint, rayDirection, rayDistance, mask);
	}
}
