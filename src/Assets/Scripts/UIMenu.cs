/*
 * Main-menu button handlers: load the scene named in Map, open the quit dialog through UIManager,
 * or open the store page for rating.
 */
using UnityEngine;

public class UIMenu : MonoBehaviour {

	public string Map;
	// Use this for initialization
	void Start () {
	}

	public void PlayGame(){
		Application.LoadLevel(Map);
	}

	public void Rate(){
		
	}

	public void QuitGame(){
		UIManager.Instance.SetActiveUIQuitGame (true);
	}

	public void RateGame(){
		Application.OpenURL ("market://details?id=com.example.platformgame");
	}
}
