/*
 * Button handlers for the world-map scene. Start hides the ad-removal button once NoAds has been
 * saved as 1. PressPlay starts a level through the WordMap component on Point, and the other
 * handlers open settings through UIManager, load the menu or shop scene, or buy the "no_ads" item
 * through the store inventory.
 */
using System;
using Soomla.Store;
using UnityEngine;

public class UIMap : MonoBehaviour {

	public string backToMenu;
	public string caiGiDo;
	public GameObject Point;
	public GameObject ButtonAds;
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("NoAds") == 1) {
			ButtonAds.SetActive (false);
		} else {
			ButtonAds.SetActive (true);
		}
	}
	
	public void PressPlay(){
		Point.GetComponent<WordMap> ().PlayGame ();
	}

	public void BackToMenu(){
		Application.LoadLevel (backToMenu);
	}

	/// <summary>
	/// Resets NumberUnlock, StatusPlayer, PointPlaying and DaCai, resets GameManager and the map
	/// point, and reloads the current scene.
	/// </summary>
	public void CaiGiDo(){
		PlayerPrefs.SetInt ("NumberUnlock", 1);
		PlayerPrefs.SetInt ("StatusPlayer", 0);
		PlayerPrefs.SetInt ("PointPlaying", 0);
		PlayerPrefs.SetInt ("DaCai", 0);
		PersistentSingleton<GameManager>.Instance. Reset();
		Point.GetComponent<WordMap> ().ResetPoint ();
		Application.LoadLevel (Application.loadedLevel);
		// Application.LoadLevel finishes at the end of the frame, so this loop still runs and
		// clears the 11 keys Tutorial0 through Tutorial10 before the reload.
		for (int i = 0; i < 11; i++) {
			PlayerPrefs.SetInt ("Tutorial" + Convert.ToString (i), 0);
		}
	}

	public void Setting(){
		UIManager.Instance.SetActiveUISetting (true);
	}

	public void PressButtonShop(){
		Application.LoadLevel ("Shop Menu");
	}

	public void PressButtonAds(){
		StoreInventory.BuyItem ("no_ads");
	}
}
