/*
 * Toggles a panel made of a backdrop, board, title, text and OK button as one unit; it starts
 * hidden and its OK button hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIUpdateLevel : MonoBehaviour 
{
	public Image imageWhite;
	public Image settingBoard;
	public Image imageTitle;
	public Text text;
	public GameObject ButtonOk;

	// Use this for initialization
	void Start () 
	{
		SetActiveUIUpdateLevel (false);
	}

	/// <summary>
	/// Every part takes the same visibility, so the panel is never partly shown.
	/// </summary>
	public void SetActiveUIUpdateLevel (bool x)
	{
		imageWhite.GetComponent<Image> ().enabled = x;
		imageTitle.GetComponent<Image> ().enabled = x;
		settingBoard.GetComponent<Image> ().enabled = x;
		text.GetComponent<Text> ().enabled = x;
		ButtonOk.SetActive (x);
	}

	public void PressButtonOK ()
	{
		SetActiveUIUpdateLevel (false);
	}
}
