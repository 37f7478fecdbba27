/*
 * Shows tutorial pages over the game in two modes. SetActiveTutirial opens a single-page view with
 * only an OK button and tells GameManager a tutorial is active, while SetHelpTutorial opens a
 * pageable view with back, forward and a point bar. In either mode Update copies
 * sprite[numberSprite] into the tut image each frame, so SetSpriteTutorial and the back and
 * forward buttons only change the index. UIButtonOK hides everything, clears the GameManager flag,
 * returns pause control to UIManager and hides the ad banner during play.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITutorial : MonoBehaviour 
{
	/// <summary>
	/// Pages shown in the tut image, picked by numberSprite.
	/// </summary>
	public Sprite[] sprite;

	public GameObject TitleTutorial;
	public Image TutBackground1;
	public Image TutBackGround2;
	public GameObject PointBar;
	public GameObject tut;
	public GameObject ButtonBack;
	public GameObject ButtonForward;
	public GameObject ButtonOk;

	public Image image5;
	public Image image4;
	public Image image3;
	public Image image2;
	public Image image1;
	public Image image6;
	public Image image7;
	public Image image8;
	public Image image9;
	public Image WhiteSpite;

	int x;
	bool activeTutorial = false;
	bool helpTutorial = false;
	/// <summary>
	/// Current page index; starts at 0 and can be moved by the buttons as low as -1 and as high as
	/// sprite.Length, where Update's range check skips the assignment.
	/// </summary>
	int numberSprite;

	bool showBanner = false;

	// Use this for initialization
	void Start () 
	{
		TitleTutorial.SetActive (false);
		TutBackground1.GetComponent<Image> ().enabled = false;
		TutBackGround2.GetComponent<Image> ().enabled = false;
		PointBar.SetActive (false);
		ButtonBack.SetActive (false);
		ButtonForward.SetActive (false);
		ButtonOk.SetActive (false);

		WhiteSpite.GetComponent<Image> ().enabled = false;

		image1.GetComponent<Image> ().enabled = false;
		image2.GetComponent<Image> ().enabled = false;
		image3.GetComponent<Image> ().enabled = false;
		image4.GetComponent<Image> ().enabled = false;
		image5.GetComponent<Image> ().enabled = false;
		image6.GetComponent<Image> ().enabled = false;
		image7.GetComponent<Image> ().enabled = false;
		image8.GetComponent<Image> ().enabled = false;
		image9.GetComponent<Image> ().enabled = false;
	}


	// Update is called once per frame
	void Update () 
	{
		// Runs each frame while either mode flag is set, and the range test guards the index.
		// Example: with 4 sprites, stepping forward from 3 gives 4, which fails the test, so page
		// 3 stays on screen.
		if (activeTutorial == true || helpTutorial == true) 
		{
			if (numberSprite >= 0 && numberSprite < sprite.Length) {tut.GetComponent<Image> ().sprite = sprite [numberSprite];}
		}
	}

	// For Button
	public void UIButtonBack ()
	{
		// The index can reach -1 and go no lower; at -1 further presses return early and Update
		// assigns nothing.
		if (numberSprite < 0)
		{
			return;
		}
		else
		{
			if (numberSprite >= 0)
			{
				numberSprite --;
			}
		}
	}

	public void UIButtonForward ()
	{
		// Mirrors the back button: the index stops at sprite.Length, one past the last page.
		if (numberSprite >= sprite.Length) {return;}
		else
		{
			if (numberSprite < sprite.Length)
			{
				numberSprite ++; 
			}
		}
	}

	public void UIButtonOK ()
	{
		WhiteSpite.GetComponent<Image> ().enabled = false;
		TitleTutorial.SetActive (false);
		TutBackground1.GetComponent<Image> ().enabled = false;
		TutBackGround2.GetComponent<Image> ().enabled = false;
		PointBar.SetActive (false);
		tut.SetActive (false);

		ButtonBack.SetActive (false);
		ButtonForward.SetActive (false);
		ButtonOk.SetActive (false);

		// Reverses the ActiveTut(true) call made by SetActiveTutirial; this runs after the help
		// view as well, which never made that call.
		PersistentSingleton<GameManager>.Instance.ActiveTut (false);
		UIManager.Instance.TurnOnOffTutorial (true);

		image1.GetComponent<Image> ().enabled = false;
		image2.GetComponent<Image> ().enabled = false;
		image3.GetComponent<Image> ().enabled = false;
		image4.GetComponent<Image> ().enabled = false;
		image5.GetComponent<Image> ().enabled = false;
		image6.GetComponent<Image> ().enabled = false;
		image7.GetComponent<Image> ().enabled = false;
		image8.GetComponent<Image> ().enabled = false;
		image9.GetComponent<Image> ().enabled = false;

		UIManager.Instance.SetActiveUIButtonPause (true);
		// Together with the pause button coming back, this returns the game from its paused
		// tutorial state.
		UIManager.Instance.pauseGame = false;

		// The banner is hidden only outside the menu and world map, so a banner shown on those
		// screens stays up.
		if (UIManager.Instance.atMenu == false && UIManager.Instance.atWorldMap == false) {GoogleMobileAdsScript.HideBanner ();}
	}

	// Set
	public void SetActiveTutirial (bool x)
	{
		// The flag is stored even when false, which stops Update's page copying for this mode, but
		// false hides nothing; only UIButtonOK hides the view.
		activeTutorial = x;

		if (activeTutorial == true)
		{
			WhiteSpite.GetComponent<Image> ().enabled = true;

			TitleTutorial.SetActive (true);
			TutBackground1.GetComponent<Image> ().enabled = true;
			TutBackGround2.GetComponent<Image> ().enabled = true;
			// Single-page view: the point bar and paging buttons stay hidden and only OK is
			// offered.
			PointBar.SetActive (false);
			tut.SetActive (true);

			ButtonBack.SetActive (false);
			ButtonForward.SetActive (false);
			ButtonOk.SetActive (true);

			PersistentSingleton<GameManager>.Instance.ActiveTut (true);

			image1.GetComponent<Image> ().enabled = true;
			image2.GetComponent<Image> ().enabled = true;
			image3.GetComponent<Image> ().enabled = true;
			image4.GetComponent<Image> ().enabled = true;
			image5.GetComponent<Image> ().enabled = true;
			image6.GetComponent<Image> ().enabled = true;
			image7.GetComponent<Image> ().enabled = true;
			image8.GetComponent<Image> ().enabled = true;
			image9.GetComponent<Image> ().enabled = true;

			// PlayerPrefs.GetInt returns 0 for a missing key, so the banner shows unless "NoAds"
			// has been stored as 1.
			if (PlayerPrefs.GetInt ("NoAds") != 1) {GoogleMobileAdsScript.ShowBanner ();}
		}
	}

	public void SetHelpTutorial (bool x)
	{
		// Same show sequence as SetActiveTutirial, but with the paging controls on and without the
		// GameManager call.
		helpTutorial = x;

		if (helpTutorial == true)
		{
			WhiteSpite.GetComponent<Image> ().enabled = true;

			TitleTutorial.SetActive (true);
			TutBackground1.GetComponent<Image> ().enabled = true;
			TutBackGround2.GetComponent<Image> ().enabled = true;
			PointBar.SetActive (true);
			tut.SetActive (true);

			ButtonBack.SetActive (true);
			ButtonForward.SetActive (true);
			ButtonOk.SetActive (true);

			image1.GetComponent<Image> ().enabled = true;
			image2.GetComponent<Image> ().enabled = true;
			image3.GetComponent<Image> ().enabled = true;
			image4.GetComponent<Image> ().enabled = true;
			image5.GetComponent<Image> ().enabled = true;
			image6.GetComponent<Image> ().enabled = true;
			image7.GetComponent<Image> ().enabled = true;
			image8.GetComponent<Image> ().enabled = true;
			image9.GetComponent<Image> ().enabled = true;

			if (PlayerPrefs.GetInt ("NoAds") != 1) {GoogleMobileAdsScript.ShowBanner ();}
		}
	}

	public void SetSpriteTutorial (int i)
	{
		// No range check here; an out-of-range index leaves the current sprite on screen until the
		// buttons bring it back into range.
		numberSprite = i;
	}
}
