/*
 * Ends a level when the player touches the trigger. The gate opens, the level's diamond count and
 * the player's status are saved to PlayerPrefs, and the next level may be unlocked. Update then
 * walks the grounded player right through the gate with control disabled. Once the player's x
 * passes the gate, the gate sprites are re-sorted and ground is switched on.
 */
using UnityEngine;

public class GateOpen : MonoBehaviour
{
	public GameObject chil1;

	public GameObject chil2;

	public bool check;

	private bool check2;

	public float timeDelay;

	public LayerMask layerMask;

	public GameObject ground;

	private void Start()
	{
	}

	private void Update()
	{
		if (check)
		{
			PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanJump = false;
			PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanShoot = false;
			PersistentSingleton<GameManager>.Instance.Player.BehaviorState.CanMoveFreely = false;
			PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Stop = false;
			PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Running = false;
			PersistentSingleton<GameManager>.Instance.Player.BehaviorState.RunFast = false;
			PersistentSingleton<GameManager>.Instance.Player.JumpEnabled = false;
			// Control flags are cleared every frame while check is set, even in the air. The push
			// starts only on the ground.
			if (PersistentSingleton<GameManager>.Instance.Player._controller.State.IsGrounded)
			{
				PersistentSingleton<GameManager>.Instance.Player._controller.SetHorizontalForce(2f);
				// A player facing left is flipped so that the rightward push and the facing agree.
				if (PersistentSingleton<GameManager>.Instance.Player.transform.localScale.x < 0f)
				{
					PersistentSingleton<GameManager>.Instance.Player.Flip();
				}
				PersistentSingleton<GameManager>.Instance.Player.BehaviorState.Running = true;
				if (PersistentSingleton<GameManager>.Instance.Player.transform.position.x > base.transform.position.x)
				{
					if (chil2 != null)
					{
						chil2.GetComponent<tk2dSprite>().SortingOrder = (int)layerMask;
					}
					if (chil1 != null)
					{
						chil1.GetComponent<tk2dSprite>().SortingOrder = (int)layerMask;
					}
					ground.SetActive(true);
				}
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.tag == "Player")
		{
			OpenGate();
			check = true;
			// The diamond count is stored under the level's number as the key; level 3 saves to
			// the key "3".
			PlayerPrefs.SetInt(System.Convert.ToString(LevelManager.Instance.soThuTuLevel), LevelManager.Instance.numberDiamond);
			int @int = PlayerPrefs.GetInt("NumberUnlock");
			UIManager.Instance.SetEndLevel(true);
			// NumberUnlock grows only when this level number is at least the stored value. A
			// stored 3 on level 3 becomes 4, while replaying level 1 with 3 stored leaves it
			// unchanged.
			if (@int <= LevelManager.Instance.soThuTuLevel)
			{
				@int++;
				PlayerPrefs.SetInt("NumberUnlock", @int);
			}
			PlayerPrefs.SetInt("StatusPlayer", PersistentSingleton<GameManager>.Instance.Player.previousStatus);
			Invoke("CloseGate", 1f);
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
}
