/*
 * Hides every part of the game-over screen at Start, then reveals them all at once, with the final
 * score, when SetActiveUI(true) is called; UIManager.SetActiveUIGameOver makes that call. The
 * button handler BackToMap plays a click and resets GameManager. Half a second later,
 * ClickBackToMenu rewrites the saved progress in PlayerPrefs and loads the scene named by
 * backToMap.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGameOver : MonoBehaviour {

	private bool activeUI;
	public Image ImageWhite;
	public GameObject ImageGameOver;
	public GameObject Image;
	public GameObject Image1;
	public Image Star;
	public Image Enemy13;
	public Image Enemy13v2;
	public GameObject Button;
	public GameObject Image2;
	public Text TextPoint;
	public string backToMap;
	public AudioClip ClickSound;
	public GameObject Sprite;

	void Start () {
		ImageGameOver.SetActive (false);
		// Images are only disabled, not deactivated, so their GameObjects stay active and
		// SetActiveUI can turn them back on with the same enabled flag.
		ImageWhite.GetComponent<Image> ().enabled = false;
		Image.SetActive (false);
		Image1.SetActive (false);
		Enemy13.GetComponent<Image> ().enabled = false;
		Enemy13v2.GetComponent<Image> ().enabled = false;
		Star.GetComponent<Image> ().enabled = false;
		Button.SetActive (false);
		Image2.SetActive (false);
		Sprite.SetActive (false);
	}

	void Update () {
		
	}

	public void BackToMap(){
		if (ClickSound != null) {
			PersistentSingleton<SoundsManager>.Instance.PlaySound (ClickSound, transform.position);
		}
		PersistentSingleton<GameManager> .Instance. Reset();
		// The scene load waits 0.5 seconds through Invoke, so the click sound has started before
		// the level is unloaded. The string must match the method name ClickBackToMenu.
		Invoke ("ClickBackToMenu", 0.5f);
	}

	void ClickBackToMenu(){
		PersistentSingleton<GameManager> .Instance.checkActiveUiGameOver = false;
		// Maps the saved Boss value to a NumberUnlock value: 0, 1, 2, 3, 4 and 5 give 1, 6, 12,
		// 18, 24 and 30. For example, Boss 3 gives 18. Any other Boss value leaves NumberUnlock as
		// it was. UIManager.Start uses the same table when lives run out, so change both together.
		if (PlayerPrefs.GetInt ("Boss") == 0) {
			PlayerPrefs.SetInt ("NumberUnlock", 1);
		} else if (PlayerPrefs.GetInt ("Boss") == 1) {
			PlayerPrefs.SetInt ("NumberUnlock", 6);
		} else if (PlayerPrefs.GetInt ("Boss") == 2) {
			PlayerPrefs.SetInt ("NumberUnlock", 12);
		} else if (PlayerPrefs.GetInt ("Boss") == 3) {
			PlayerPrefs.SetInt ("NumberUnlock", 18);
		} else if (PlayerPrefs.GetInt ("Boss") == 4) {
			PlayerPrefs.SetInt ("NumberUnlock", 24);
		} else if (PlayerPrefs.GetInt ("Boss") == 5) {
			PlayerPrefs.SetInt ("NumberUnlock", 30);
		}
		// Clears the run's status, points and coins, and restores three lives before the map scene
		// loads.
		PlayerPrefs.SetInt ("StatusPlayer", 0);
		PlayerPrefs.SetInt ("PointPlaying", 0);
		PlayerPrefs.SetInt ("Lifes", 3);
		PlayerPrefs.SetInt ("Coin", 0);
		PersistentSingleton<GameManager> .Instance. Reset();
		Application.LoadLevel (backToMap);
	}

	/// <summary>
	/// Passing false changes nothing on screen; only Start hides these elements.
	/// </summary>
	public void SetActiveUI(bool i){
		activeUI = i;
		if (activeUI) {
			activeUI = false;
			ImageWhite.GetComponent<Image> ().enabled = true;
			ImageGameOver.SetActive (true);
			Image.SetActive (true);
			Image1.SetActive (true);
			Enemy13.GetComponent<Image> ().enabled = true;
			// Each Animator is enabled together with its Image, so the animation only starts once
			// the screen is visible.
			Enemy13.GetComponent<Animator> ().enabled = true;
			Enemy13v2.GetComponent<Image> ().enabled = true;
			Enemy13v2.GetComponent<Animator> ().enabled = true;
			Star.GetComponent<Image> ().enabled = true;
			Star.GetComponent<Animator> ().enabled = true;
			Button.SetActive (true);
			Image2.SetActive (true);
			Sprite.SetActive(true);
			// The score is written unpadded, for example "Score: 1234", unlike the eight-digit HUD
			// format in UIManager.
			TextPoint.text = "Score: " + PersistentSingleton<GameManager> .Instance.Points;
		}
	}

	public bool GetActive(){
		return activeUI;
	}

}
