/*
 * Loads an ad on start; Escape quits unless the ad wrapper handles it.
 */
using StartApp;
using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour
{
	void Start()
	{
		StartAppWrapper.loadAd ();
	}

	void Update ()
	{
		if (Input.GetKeyUp (KeyCode.Escape) && !StartAppWrapper.onBackPressed (gameObject.name)) {
			exit ();
		}
	}

	private void exit ()
	{
		Application.Quit();
	}
}
