/*
 * Time-out panel that starts hidden and, once SetActiveUITimeOut is called, is shown from the next
 * frame on; pressing OK plays an optional click sound and loads the world map scene 0.3 seconds
 * later.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITimeOut : MonoBehaviour 
{
	public GameObject ButtonOk;
	public Image Image1;
	public Image ImageQuitGame;
	public Image ImageWhite;
	public Text TextQuit;
	public AudioClip ClickSound;

	private bool active = false;

	// Use this for initialization
	void Start () 
	{
		ButtonOk.SetActive (false);
		Image1.GetComponent<Image> ().enabled = false;
		ImageQuitGame.GetComponent<Image> ().enabled = false;
		ImageWhite.GetComponent<Image> ().enabled = false;
		TextQuit.GetComponent<Text> ().enabled = false;
	}


	// Update is called once per frame
	void Update () 
	{
		// Re-enables the panel every frame while active; nothing in this class sets active back to
		// false.
		if (active == true) 
		{
			ButtonOk.SetActive (true);
			Image1.GetComponent<Image> ().enabled = true;
			ImageQuitGame.GetComponent<Image> ().enabled = true;
			ImageWhite.GetComponent<Image> ().enabled = true;
			TextQuit.GetComponent<Text> ().enabled = true;
		}
	}

	public void PressButtonOK()
	{
		if (ClickSound != null) 
		{
			PersistentSingleton<SoundsManager>.Instance.PlaySound (ClickSound, transform.position);
		}

		// The delay gives the click sound time to start before the scene changes.
		Invoke ("ClickButtonOk", 0.3f);
	}

	void ClickButtonOk ()
	{
		// Return to World Map
		Application.LoadLevel ("World map");
	}

	public void SetActiveUITimeOut (bool x)
	{
		active = true;
	}
}
