/*
 * Handles a level's death and respawn and can stop or resume the scene's background music.
 * KillPlayer waits 2 s, then shows the player-died panel while GameManager has lives left;
 * otherwise it sets checkActiveUiGameOver and shows game over. RespawmPlayerDie spawns the player
 * at LevelCheckPoint if one was reached, else at StartPoint.
 */
using System.Collections;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
	public int soThuTuLevel;
	public int numberDiamond;
	public CheckPoint StartPoint;
	public CheckPoint LevelCheckPoint;
	protected static LevelManager _instance;
	public static LevelManager Instance
	{
		get {
			if (_instance == null) {
				// The instance is cached after the first lookup; a destroyed manager compares
				// equal to null in Unity, so a later scene's manager is found again.
				_instance = FindObjectOfType<LevelManager> ();
			}
			return _instance;
		}
	}
	public void KillPlayer ()
	{
		StartCoroutine (KillPlayerCo ());
	}
	protected IEnumerator KillPlayerCo ()
	{
		yield return new WaitForSeconds (2f);
		// Lifes is read after the wait, so a change made during those 2 s counts.
		if (PersistentSingleton<GameManager>.Instance.Lifes > 0) {
			UIManager.Instance.SetActiveUIPlayerDie (true);
		} else {
			PersistentSingleton<GameManager>.Instance.checkActiveUiGameOver = true;
			UIManager.Instance.SetActiveUIGameOver (true);
		}
	}
	public void RespawmPlayerDie ()
	{
		if (PersistentSingleton<GameManager>.Instance._checkCheckPoint) {
			LevelCheckPoint.SpawnPlayer (PersistentSingleton<GameManager>.Instance.Player);
		} else {
			StartPoint.SpawnPlayer (PersistentSingleton<GameManager>.Instance.Player);
		}
	}
	public void TurnOffSoundBackGround (bool x)
	{
		// Stops (x true) or plays (x false) the AudioSource of the first BackgroundMusic found; if
		// there is none, nothing happens.
		BackgroundMusic backgroundMusic = FindObjectOfType<BackgroundMusic> ();
		if (backgroundMusic != null) {
			if (x) {
				backgroundMusic.GetComponent<AudioSource> ().Stop ();
			} else {
				backgroundMusic.GetComponent<AudioSource> ().Play ();
			}
		}
	}
}
