/*
 * A paired pipe-style teleporter. An "In" instance reacts while the player stands in its trigger
 * holding down (or holding up, for Up entries): it locks the player's abilities, makes them
 * unkillable, pushes them in the entry direction and shows the black UI image. After 2.5 s, either
 * Delay or the ConverCamera coroutine moves the player to the linked GameObjOut and enables that
 * object's collider. The Out instance then pushes the player clear and restores gravity, Ground
 * and the player's abilities. Both ends share the player through PersistentSingleton<GameManager>,
 * and they switch layers between 10 and 11 on Ground, GameObjOut and the exit itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Teleporter : MonoBehaviour
{
	public GameObject Ground;
	[Header("IN : Left : 270 Right : 90 Up :180")]
	public bool In;

	[Header("OUT : Left : 270 Right : 90 Up 180")]
	public bool Out;
	/// <summary>
	/// Cached in Start and used only for the distance checks in the Out branch of OnTriggerStay2D.
	/// </summary>
	private GameObject player;
	public bool Down;
	public bool Up;
	public bool Left;
	public bool Right;
	public GameObject GameObjOut;
	private bool check = true;
	private CameraController _cameraController;
    /// <summary>
    /// Set while ConverCamera runs and cleared at its end, so repeated stay callbacks start only
    /// one coroutine.
    /// </summary>
    public bool checkTimeWait;
    /// <summary>
    /// When true, the entry uses ConverCamera and switches from Camera1 to Camera2; otherwise it
    /// uses Delay and keeps the current camera.
    /// </summary>
    public bool CameraDownOut;

    public GameObject Camera1;
    public GameObject Camera2;

	void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		// Returning here skips the collider setup and leaves _cameraController null.
		if(player == null) { Debug.LogError("Couldn't find an object with tag 'Player'"); return; }
		if(Out) 
		{
			if(Down || Up) 
			{
				// A Down or Up exit gets a 1.6 x 1.6 box shifted 0.4 down. It stays disabled until
				// the entry's Delay or ConverCamera enables it.
				GetComponent<BoxCollider2D>().size = new Vector2(1.6f, 1.6f);
				GetComponent<BoxCollider2D>().offset = new Vector2(0f,-0.4f);
                GetComponent<BoxCollider2D>().enabled = false;
            }
		}
		if(Out)
		{
			// A side exit gets this box only when neither Down nor Up is also set; otherwise the
			// block above already sized it.
			if((Right || Left) && !Down && !Up)
			{
				GetComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.25f);
				GetComponent<BoxCollider2D>().offset = new Vector2(-0.1f, 0.2f);
                GetComponent<BoxCollider2D>().enabled = false;
            }
		}
		_cameraController = GameObject.FindObjectOfType<CameraController>();
	}

	void OnTriggerStay2D(Collider2D collider)
	{
		 if(collider.tag == "Player") 
		 {
			// Crouching is cleared on every frame the player overlaps, whichever branch runs after
			// it.
			collider.gameObject.GetComponent<MainCharacter>().BehaviorState.Crouching = false;
			// Entry needs In plus vertical input below -0.1. Down pushes at (0, -2) and Left or
			// Right at (∓2, 0). With none of those flags set, no force is applied, but the lockout
			// and the teleport still happen.
			if(In && collider.gameObject.GetComponent<MainCharacter>()._verticalMove < -0.1f)
			{
				// The player stays unkillable until the Out end's restore code calls
				// SetNeverDie(false).
				PersistentSingleton<GameManager>.Instance.Player.GetComponent<MainCharacter>().SetNeverDie(true);
				Ground.layer = 10;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanJump = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanShoot = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanMoveFreely = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Stop = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Running = false;
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.RunFast = false;
				PersistentSingleton<GameManager>.Instance.Player.JumpEnabled = false;

				GameObjOut.layer = 10;
				if(Down)
				{
					PersistentSingleton<GameManager>.Instance.Player._controller.SetHorizontalForce(0f);
					PersistentSingleton<GameManager>.Instance.Player._controller.SetVerticalForce(-2f);
				}
				else if(Left)
				{
					PersistentSingleton<GameManager>.Instance.Player._controller.SetHorizontalForce(-2f);
					PersistentSingleton<GameManager>.Instance.Player._controller.SetVerticalForce(0f);
				}
				else if(Right)
				{
					PersistentSingleton<GameManager>.Instance.Player._controller.SetHorizontalForce(2f);
					PersistentSingleton<GameManager>.Instance.Player._controller.SetVerticalForce(0f);
				}
				// The camera stops following during transit; Delay, or the new camera in
				// ConverCamera, turns following back on.
				_cameraController.FollowsPlayer = false;
				UIManager.Instance.SetActiveUIBlackImage(true);
                if (!CameraDownOut)
                {
                    // The IsInvoking guard stops the per-frame stay callbacks from queuing several
                    // Delay calls.
                    if (!IsInvoking("Delay"))
                    {
                        Invoke("Delay", 2.5f);
                    }
                }
                else
                {
                    if (!checkTimeWait)
                    {
                        checkTimeWait = true;
                        StartCoroutine(ConverCamera(Camera1,Camera2));
                    }
                }

			}
			else if(In && collider.gameObject.GetComponent<MainCharacter>()._verticalMove > 0.1f)
			{
				// An up-input entry only acts on teleporters flagged Up. It pushes at (0, 2) and
				// always uses Delay, never ConverCamera.
				if(Up)
				{
					Ground.layer = 10;
					PersistentSingleton<GameManager>.Instance.Player.GetComponent<MainCharacter>().SetNeverDie(true);
					PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanJump = false;
					PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanShoot = false;
					PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanMoveFreely = false;
					PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Stop = false;
					PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Running = false;
					PersistentSingleton<GameManager>.Instance.Player.BehaviorState.RunFast = false;
					PersistentSingleton<GameManager>.Instance.Player.JumpEnabled = false;


					GameObjOut.layer = 10;
					PersistentSingleton<GameManager>.Instance.Player._controller.SetHorizontalForce(0f);
					PersistentSingleton<GameManager>.Instance.Player._controller.SetVerticalForce(2f);
					_cameraController.FollowsPlayer = false;
					UIManager.Instance.SetActiveUIBlackImage(true);
					if (!IsInvoking("Delay"))
					{
						Invoke("Delay", 2.5f);
					}
				}

			}

			else if(Out)
			{	
				// Each frame the player is inside the exit, the black image is hidden again.
				UIManager.Instance.SetActiveUIBlackImage(false);
				if(Down)
				{
					// A Down exit keeps pushing upward while the player is less than 0.65 above
					// the centre. For example, exit y=5 and player y=5.3 gives 0.3, so the player
					// is pushed, and the early return skips the restore below.
					if(player.transform.position.y - transform.position.y < 0.65f)
					{
						gameObject.layer = 10;
						PersistentSingleton<GameManager>.Instance.Player._controller.SetHorizontalForce(0f);
						PersistentSingleton<GameManager>.Instance.Player._controller.SetVerticalForce(2f);
						return;
					}
				}
				if(Right)
				{
					// The check is signed: a player anywhere on the negative-x side passes it and
					// is pushed at -2.
					if(player.transform.position.x - transform.position.x < 0.65f )
					{
						gameObject.layer = 10;
						PersistentSingleton<GameManager>.Instance.Player._controller.SetHorizontalForce(-2f);
						PersistentSingleton<GameManager>.Instance.Player._controller.SetVerticalForce(0f);
						return;
					}
				}
				if(Left)
				{
						// Left uses the same signed test as Right but pushes at +2.
						if(player.transform.position.x - transform.position.x < 0.65f)
						{
							gameObject.layer = 10;
							PersistentSingleton<GameManager>.Instance.Player._controller.SetHorizontalForce(2f);
							PersistentSingleton<GameManager>.Instance.Player._controller.SetVerticalForce(0f);
							return;
						}
				}
				// An Up exit always returns here with gravity off and a -1 push, so the restore
				// below never runs for it; OnTriggerExit2D does that instead.
				if(Up)
				{
					gameObject.layer = 10;

					PersistentSingleton<GameManager>.Instance.Player.GravityActive(false);
					PersistentSingleton<GameManager>.Instance.Player._controller.SetHorizontalForce(0f);
					PersistentSingleton<GameManager>.Instance.Player._controller.SetVerticalForce(-1f);
					return;
				}
				else
                {
                    // A Down exit restores only once the distance exceeds 0.69, so between 0.65
                    // and 0.69 nothing happens. Disabling the box afterward stops it firing again
                    // until the next teleport.
                    if (Mathf.Abs(transform.position.y - player.transform.position.y) > 0.69f && (Down || Up)) {
                        gameObject.layer = 11;
						PersistentSingleton<GameManager>.Instance.Player.GetComponent<MainCharacter>().SetNeverDie(false);
						PersistentSingleton<GameManager>.Instance.Player.GravityActive(true);
						Ground.SetActive(true);
						PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanMoveFreely = true;
						PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanJump = true;
						PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanShoot = true;
						PersistentSingleton<GameManager>.Instance.Player.JumpEnabled = true;
						GetComponent<BoxCollider2D>().enabled = false;
						return; 
					}	
					// Side exits only bring Ground back and end the unkillable state here. Gravity
					// and the ability flags are restored in OnTriggerExit2D.
					if(Mathf.Abs(transform.position.x - player.transform.position.x) > 0.69f && (Left || Right))
					{
						
						Ground.SetActive(true);
						PersistentSingleton<GameManager>.Instance.Player.GetComponent<MainCharacter>().SetNeverDie(false);
						return; 
					}
				}
			}
				
		}
	}
		

	void OnTriggerExit2D(Collider2D collider)
	{

		MainCharacter _mainCharacter = collider.GetComponent<MainCharacter>();
		if(Out)
			{
			if(Left || Right || Up)
			{
				// The restore runs only when the exiting collider has no MainCharacter component,
				// for Left, Right or Up exits.
				if(_mainCharacter == null)
				{
					
					GetComponent<BoxCollider2D>().enabled = false;
					Ground.SetActive(true);
					PersistentSingleton<GameManager>.Instance.Player.GravityActive(true);

					PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanMoveFreely = true;
					PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanJump = true;
					PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanShoot = true;
					PersistentSingleton<GameManager>.Instance.Player.JumpEnabled = true;
					GetComponent<BoxCollider2D>().enabled = false;
					PersistentSingleton<GameManager>.Instance.Player.SetNeverDie(false);
					return;
				}
			}
		}

	}

	/// <summary>
	/// Runs 2.5 s after entry. It returns Ground to layer 11, hides the exit's Ground, enables the
	/// exit's collider so its stay logic takes over, moves the player and resumes camera following.
	/// </summary>
	void Delay()
	{
		Ground.layer = 11;
		GameObjOut.GetComponent<Teleporter>().Ground.SetActive(false);
		GameObjOut.GetComponent<BoxCollider2D>().enabled = true;

		// An exit with neither Left nor Right gets the player at its exact position; a side exit
		// places the player 0.4 lower.
		if(!GameObjOut.GetComponent<Teleporter>().Left && !GameObjOut.GetComponent<Teleporter>().Right)
		{
			PersistentSingleton<GameManager>.Instance.Player.transform.position = GameObjOut.transform.position;
		}
		else if(GameObjOut.GetComponent<Teleporter>().Left || GameObjOut.GetComponent<Teleporter>().Right)
		{
			PersistentSingleton<GameManager>.Instance.Player.transform.position = new Vector3(GameObjOut.transform.position.x, GameObjOut.transform.position.y -0.4f, 0f);
		}
		_cameraController.FollowsPlayer = true;
	}

    /// <summary>
    /// Does the same work as Delay but waits 2.5 s first, then deactivates obj1, activates obj2,
    /// and makes obj2 follow the player if it has a CameraController.
    /// </summary>
    public IEnumerator ConverCamera(GameObject obj1, GameObject obj2)
    {
        // Counting down in 0.5 s steps gives five waits before teleporting.
        float timeWait = 2.5f;
        while (timeWait > 0f)
        {
            yield return new WaitForSeconds(0.5f);
            timeWait -= 0.5f;

        }
        Ground.layer = 11;
        GameObjOut.GetComponent<Teleporter>().Ground.SetActive(false);
        GameObjOut.GetComponent<BoxCollider2D>().enabled = true;

        if (!GameObjOut.GetComponent<Teleporter>().Left && !GameObjOut.GetComponent<Teleporter>().Right)
        {
            PersistentSingleton<GameManager>.Instance.Player.transform.position = GameObjOut.transform.position;
        }
        else if (GameObjOut.GetComponent<Teleporter>().Left || GameObjOut.GetComponent<Teleporter>().Right)
        {
            PersistentSingleton<GameManager>.Instance.Player.transform.position = new Vector3(GameObjOut.transform.position.x, GameObjOut.transform.position.y - 0.4f, 0f);
        }
        obj1.SetActive(false);
        obj2.SetActive(true);

        if (obj2.GetComponent<CameraController>() != null)
        {
            obj2.GetComponent<CameraController>().FollowsPlayer = true;
        }
        // Clearing the flag lets a later entry start the coroutine again.
        checkTimeWait = false;
        yield return null;
    }

}
