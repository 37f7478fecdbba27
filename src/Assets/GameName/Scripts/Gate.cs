/*
 * Runs a gate that moves the player elsewhere. Touching its trigger opens the gate; then, while
 * check is set, each frame holds the grounded player without gravity or control and walks them
 * through at 2 units per second in the direction they face. When the player passes the gate's x,
 * the gate sprites are re-sorted, the ground objects are switched on and Teleport is called once.
 * Teleport blacks out the screen, and after 2.5 seconds the player is moved to GameObjOut. This
 * happens either through Delay or, with CameraDownOut set, through ConverCamera, which also swaps
 * Camera1 for Camera2.
 */
using System.Collections;
using UnityEngine;

public class Gate : MonoBehaviour
{
	public GameObject chil1;

	public GameObject chil2;

	public bool check;

	private bool check2;

	public LayerMask layerMask;

	public GameObject ground;

	private CameraController _cameraController;

	public GameObject Camera1;

	public GameObject Camera2;

	private bool checkTimeWait;

	public GameObject GameObjOut;

	private bool checkTelePort;

	public int AddTime = 50;

	public bool CameraDownOut;

	public GameObject ground2;

	private void Start()
	{
		// Teleport and Delay switch this first CameraController found in the scene off and on.
		_cameraController = Object.FindObjectOfType<CameraController>();
	}

	private void Update()
	{
		if (!check)
		{
			return;
		}
		// Nothing happens until the player is grounded, so a player who enters mid-air finishes
		// falling first.
		if (!PersistentSingleton<GameManager>.Instance.Player._controller.State.IsGrounded)
		{
			return;
		}
		// The player is made unkillable and stripped of jump, shoot and free movement so the
		// walk-in cannot be interrupted.
		PersistentSingleton<GameManager>.Instance.Player.GravityActive(false);
		PersistentSingleton<GameManager>.Instance.Player.GetComponent<MainCharacter>().SetNeverDie(true);
		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanJump = false;
		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanShoot = false;
		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanMoveFreely = false;
		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Stop = false;
		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Running = false;
		PersistentSingleton<GameManager>.Instance.Player.BehaviorState.RunFast = false;
		PersistentSingleton<GameManager>.Instance.Player.JumpEnabled = false;
		// Facing comes from the sign of localScale.x. Positive walks right and acts once past the
		// gate's x; negative walks left and acts once left of it.
		if (PersistentSingleton<GameManager>.Instance.Player.transform.localScale.x > 0f)
		{
			PersistentSingleton<GameManager>.Instance.Player._controller.SetHorizontalForce(2f);
			if (!(PersistentSingleton<GameManager>.Instance.Player.transform.position.x > base.transform.position.x))
			{
				return;
			}
			if (chil2 != null)
			{
				// The LayerMask's bit value is used as the sorting order for both gate pieces.
				chil2.GetComponent<tk2dSprite>().SortingOrder = (int)layerMask;
			}
			if (chil1 != null)
			{
				chil1.GetComponent<tk2dSprite>().SortingOrder = (int)layerMask;
			}
			ground.SetActive(true);
			ground2.SetActive(true);
			if (!checkTelePort)
			{
				// The time bonus sits inside the checkTelePort guard, so a gate object grants it
				// once.
				UIManager.Instance.time += AddTime;
				checkTelePort = true;
				Teleport();
			}
		}
		else
		{
			// With localScale.x exactly 0, neither branch pushes the player.
			if (!(PersistentSingleton<GameManager>.Instance.Player.transform.localScale.x < 0f))
			{
				return;
			}
			PersistentSingleton<GameManager>.Instance.Player._controller.SetHorizontalForce(-2f);
			if (!(PersistentSingleton<GameManager>.Instance.Player.transform.position.x < base.transform.position.x))
			{
				return;
			}
			if (chil2 != null)
			{
				chil2.GetComponent<tk2dSprite>().SortingOrder = (int)layerMask;
			}
			if (chil1 != null)
			{
				chil1.GetComponent<tk2dSprite>().SortingOrder = (int)layerMask;
			}
			ground.SetActive(true);
			ground2.SetActive(true);
			if (!checkTelePort)
			{
				checkTelePort = true;
				Teleport();
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.tag == "Player")
		{
			OpenGate();
			check = true;
			// The close animation plays one second after opening, wherever the player is.
			Invoke("CloseGate", 1f);
		}
	}

	private void OnTriggerExit2D(Collider2D collider)
	{
		// Exit clears check only for colliders that carry a MainCharacter.
		MainCharacter component = collider.GetComponent<MainCharacter>();
		if (!(component == null))
		{
			check = false;
		}
	}

	public void OpenGate()
	{
		chil1.GetComponent<tk2dSpriteAnimator>().Play("GateOpen");
	}

	public void CloseGate()
	{
		chil1.GetComponent<tk2dSpriteAnimator>().Play("GateClose");
	}

	private void Teleport()
	{
		// Following is suspended during the blackout so the camera does not track the jump to
		// GameObjOut.
		_cameraController.FollowsPlayer = false;
		UIManager.Instance.SetActiveUIBlackImage(true);
		if (!CameraDownOut)
		{
			Invoke("Delay", 2.5f);
		}
		else
		{
			// checkTimeWait stops a second ConverCamera from starting while one is running; the
			// coroutine clears it when it finishes.
			if (checkTimeWait)
			{
				return;
			}
			checkTimeWait = true;
			StartCoroutine(ConverCamera(Camera1, Camera2));
		}
	}

	private void Delay()
	{
		_cameraController.FollowsPlayer = true;
		PersistentSingleton<GameManager>.Instance.Player.SetGravity(true);
		GameObjOut.GetComponent<Teleporter>().Ground.SetActive(false);
		GameObjOut.GetComponent<BoxCollider2D>().enabled = true;
		// A teleporter marked Left or Right places the player 0.4 below its position with z set to
		// 0. Otherwise the player takes its exact position.
		if (!GameObjOut.GetComponent<Teleporter>().Left && !GameObjOut.GetComponent<Teleporter>().Right)
		{
			PersistentSingleton<GameManager>.Instance.Player.transform.position = GameObjOut.transform.position;
		}
		else if (GameObjOut.GetComponent<Teleporter>().Left || GameObjOut.GetComponent<Teleporter>().Right)
		{
			PersistentSingleton<GameManager>.Instance.Player.transform.position = new Vector3(GameObjOut.transform.position.x, GameObjOut.transform.position.y - 0.4f, 0f);
		}
	}

	public IEnumerator ConverCamera(GameObject obj1, GameObject obj2)
	{
		float timeWait = 2.5f;
		// Waits 2.5 seconds in five steps of 0.5 seconds, matching the Delay timing of the other
		// path.
		while (timeWait > 0f)
		{
			yield return new WaitForSeconds(0.5f);
			timeWait -= 0.5f;
		}
		GameObjOut.GetComponent<Teleporter>().Ground.SetActive(false);
		GameObjOut.GetComponent<BoxCollider2D>().enabled = true;
		// Clearing check here stops Update from driving the player at the destination.
		check = false;
		if (!GameObjOut.GetComponent<Teleporter>().Left && !GameObjOut.GetComponent<Teleporter>().Right)
		{
			PersistentSingleton<GameManager>.Instance.Player.transform.position = GameObjOut.transform.position;
		}
		else if (GameObjOut.GetComponent<Teleporter>().Left || GameObjOut.GetComponent<Teleporter>().Right)
		{
			PersistentSingleton<GameManager>.Instance.Player.transform.position = new Vector3(GameObjOut.transform.position.x, GameObjOut.transform.position.y - 0.4f, 0f);
		}
		// Camera1 is hidden and Camera2 shown. Camera2 is told to follow the player only if it has
		// a CameraController.
		obj1.SetActive(false);
		obj2.SetActive(true);
		if (obj2.GetComponent<CameraController>() != null)
		{
			obj2.GetComponent<CameraController>().FollowsPlayer = true;
		}
		checkTimeWait = false;
		yield return null;
	}
}
