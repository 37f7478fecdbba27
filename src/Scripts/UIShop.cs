/*
 * Drives a shop screen with nine selectable items. Each of the nine select handlers writes its
 * item's description into the detail text, marks its own flag as the only selection, and shows
 * only the matching marker object. ButtonBuy then reads which flag is set, passes a one-based item
 * number to ShopManager's instance, and clears that flag, so each purchase needs a fresh
 * selection. The flags start false, so pressing buy before choosing anything sends nothing.
 * ButtonBack leaves the shop by loading a scene by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShop : MonoBehaviour 
{
	/// <summary>
	/// Detail label that each select handler overwrites with the chosen item's description; every
	/// handler writes to it without a null check, so it must be assigned.
	/// </summary>
	public Text textChiTiet;

	/// <summary>
	/// Selection flags, one per item, named after the handlers (checkButton for Button,
	/// checkButtonN for ButtonN). Every handler sets exactly one true and the other eight false,
	/// and ButtonBuy clears the true one, so at most one is ever set.
	/// </summary>
	private bool checkButton;
	private bool checkButton1;
	private bool checkButton2;
	private bool checkButton3;
	private bool checkButton4;
	private bool checkButton5;
	private bool checkButton6;
	private bool checkButton7;
	private bool checkButton8;

	/// <summary>
	/// Per-item marker objects; a handler activates its own and deactivates the rest. Each is
	/// null-checked, so slots left unassigned in the Inspector are skipped rather than throwing.
	/// </summary>
	public GameObject ButtonItem;
	public GameObject ButtonItem1;
	public GameObject ButtonItem2;
	public GameObject ButtonItem3;
	public GameObject ButtonItem4;
	public GameObject ButtonItem5;
	public GameObject ButtonItem6;
	public GameObject ButtonItem7;
	public GameObject ButtonItem8;

	/// <summary>
	/// Selects item 0, which ButtonBuy turns into purchase number 1. The eight handlers below
	/// repeat the same three steps for their own index: set the text, set the flags, then toggle
	/// the markers.
	/// </summary>
	public void Button()
	{
		// GetComponent fetches the Text on the same GameObject as textChiTiet, so the string lands
		// on the label's own component.
		textChiTiet.GetComponent<Text>().text = "This key allow you to enter bonus map again.";

		// All nine flags are written, not only the new one, because an earlier selection may still
		// be set; clearing it keeps ButtonBuy's else-if chain from acting on the old item.
		checkButton = true;
		checkButton1 = false;
		checkButton2 = false;
		checkButton3 = false;
		checkButton4 = false;
		checkButton5 = false;
		checkButton6 = false;
		checkButton7 = false;
		checkButton8 = false;

		// Shows only this item's marker and hides the others, so exactly one assigned marker is
		// visible at a time.
		if (ButtonItem != null) {ButtonItem.SetActive (true);}
		if (ButtonItem1 != null) {ButtonItem1.SetActive (false);}
		if (ButtonItem2 != null) {ButtonItem2.SetActive (false);}
		if (ButtonItem3 != null) {ButtonItem3.SetActive (false);}
		if (ButtonItem4 != null) {ButtonItem4.SetActive (false);}
		if (ButtonItem5 != null) {ButtonItem5.SetActive (false);}
		if (ButtonItem6 != null) {ButtonItem6.SetActive (false);}
		if (ButtonItem7 != null) {ButtonItem7.SetActive (false);}
		if (ButtonItem8 != null) {ButtonItem8.SetActive (false);}
	}

	/// <summary>
	/// Selects item 1; ButtonBuy sends 2 for it.
	/// </summary>
	public void Button1()
	{
		textChiTiet.GetComponent<Text>().text = "This item give you 5 extra lives.";

		checkButton = false;
		checkButton1 = true;
		checkButton2 = false;
		checkButton3 = false;
		checkButton4 = false;
		checkButton5 = false;
		checkButton6 = false;
		checkButton7 = false;
		checkButton8 = false;

		if (ButtonItem != null) {ButtonItem.SetActive (false);}
		if (ButtonItem1 != null) {ButtonItem1.SetActive (true);}
		if (ButtonItem2 != null) {ButtonItem2.SetActive (false);}
		if (ButtonItem3 != null) {ButtonItem3.SetActive (false);}
		if (ButtonItem4 != null) {ButtonItem4.SetActive (false);}
		if (ButtonItem5 != null) {ButtonItem5.SetActive (false);}
		if (ButtonItem6 != null) {ButtonItem6.SetActive (false);}
		if (ButtonItem7 != null) {ButtonItem7.SetActive (false);}
		if (ButtonItem8 != null) {ButtonItem8.SetActive (false);}


	}

	/// <summary>
	/// Selects item 2; ButtonBuy sends 3 for it.
	/// </summary>
	public void Button2()
	{
		textChiTiet.GetComponent<Text>().text = "This item give you ability to fly.";

		checkButton = false;
		checkButton1 = false;
		checkButton2 = true;
		checkButton3 = false;
		checkButton4 = false;
		checkButton5 = false;
		checkButton6 = false;
		checkButton7 = false;
		checkButton8 = false;

		if (ButtonItem != null) {ButtonItem.SetActive (false);}
		if (ButtonItem1 != null) {ButtonItem1.SetActive (false);}
		if (ButtonItem2 != null) {ButtonItem2.SetActive (true);}
		if (ButtonItem3 != null) {ButtonItem3.SetActive (false);}
		if (ButtonItem4 != null) {ButtonItem4.SetActive (false);}
		if (ButtonItem5 != null) {ButtonItem5.SetActive (false);}
		if (ButtonItem6 != null) {ButtonItem6.SetActive (false);}
		if (ButtonItem7 != null) {ButtonItem7.SetActive (false);}
		if (ButtonItem8 != null) {ButtonItem8.SetActive (false);}

	}

	/// <summary>
	/// Selects item 3; ButtonBuy sends 4 for it.
	/// </summary>
	public void Button3()
	{
		textChiTiet.GetComponent<Text>().text = "This item allow you to unlock your next stage.";

		checkButton = false;
		checkButton1 = false;
		checkButton2 = false;
		checkButton3 = true;
		checkButton4 = false;
		checkButton5 = false;
		checkButton6 = false;
		checkButton7 = false;
		checkButton8 = false;

		if (ButtonItem != null) {ButtonItem.SetActive (false);}
		if (ButtonItem1 != null) {ButtonItem1.SetActive (false);}
		if (ButtonItem2 != null) {ButtonItem2.SetActive (false);}
		if (ButtonItem3 != null) {ButtonItem3.SetActive (true);}
		if (ButtonItem4 != null) {ButtonItem4.SetActive (false);}
		if (ButtonItem5 != null) {ButtonItem5.SetActive (false);}
		if (ButtonItem6 != null) {ButtonItem6.SetActive (false);}
		if (ButtonItem7 != null) {ButtonItem7.SetActive (false);}
		if (ButtonItem8 != null) {ButtonItem8.SetActive (false);}

	}

	/// <summary>
	/// Selects item 4; ButtonBuy sends 5 for it.
	/// </summary>
	public void Button4()
	{
		textChiTiet.GetComponent<Text>().text = "This item give you 10 extra lives.";

		checkButton = false;
		checkButton1 = false;
		checkButton2 = false;
		checkButton3 = false;
		checkButton4 = true;
		checkButton5 = false;
		checkButton6 = false;
		checkButton7 = false;
		checkButton8 = false;

		if (ButtonItem != null) {ButtonItem.SetActive (false);}
		if (ButtonItem1 != null) {ButtonItem1.SetActive (false);}
		if (ButtonItem2 != null) {ButtonItem2.SetActive (false);}
		if (ButtonItem3 != null) {ButtonItem3.SetActive (false);}
		if (ButtonItem4 != null) {ButtonItem4.SetActive (true);}
		if (ButtonItem5 != null) {ButtonItem5.SetActive (false);}
		if (ButtonItem6 != null) {ButtonItem6.SetActive (false);}
		if (ButtonItem7 != null) {ButtonItem7.SetActive (false);}
		if (ButtonItem8 != null) {ButtonItem8.SetActive (false);}
	}

	/// <summary>
	/// Selects item 5; ButtonBuy sends 6 for it.
	/// </summary>
	public void Button5()
	{
		textChiTiet.GetComponent<Text>().text = "With this item you can thow snow ball.";

		checkButton = false;
		checkButton1 = false;
		checkButton2 = false;
		checkButton3 = false;
		checkButton4 = false;
		checkButton5 = true;
		checkButton6 = false;
		checkButton7 = false;
		checkButton8 = false;

		if (ButtonItem != null) {ButtonItem.SetActive (false);}
		if (ButtonItem1 != null) {ButtonItem1.SetActive (false);}
		if (ButtonItem2 != null) {ButtonItem2.SetActive (false);}
		if (ButtonItem3 != null) {ButtonItem3.SetActive (false);}
		if (ButtonItem4 != null) {ButtonItem4.SetActive (false);}
		if (ButtonItem5 != null) {ButtonItem5.SetActive (true);}
		if (ButtonItem6 != null) {ButtonItem6.SetActive (false);}
		if (ButtonItem7 != null) {ButtonItem7.SetActive (false);}
		if (ButtonItem8 != null) {ButtonItem8.SetActive (false);}
	}

	/// <summary>
	/// Selects item 6; ButtonBuy sends 7 for it.
	/// </summary>
	public void Button6()
	{
		textChiTiet.GetComponent<Text>().text = "This item allow you to unlock all your stage.";

		checkButton = false;
		checkButton1 = false;
		checkButton2 = false;
		checkButton3 = false;
		checkButton4 = false;
		checkButton5 = false;
		checkButton6 = true;
		checkButton7 = false;
		checkButton8 = false;

		if (ButtonItem != null) {ButtonItem.SetActive (false);}
		if (ButtonItem1 != null) {ButtonItem1.SetActive (false);}
		if (ButtonItem2 != null) {ButtonItem2.SetActive (false);}
		if (ButtonItem3 != null) {ButtonItem3.SetActive (false);}
		if (ButtonItem4 != null) {ButtonItem4.SetActive (false);}
		if (ButtonItem5 != null) {ButtonItem5.SetActive (false);}
		if (ButtonItem6 != null) {ButtonItem6.SetActive (true);}
		if (ButtonItem7 != null) {ButtonItem7.SetActive (false);}
		if (ButtonItem8 != null) {ButtonItem8.SetActive (false);}

	}

	/// <summary>
	/// Selects item 7; ButtonBuy sends 8 for it.
	/// </summary>
	public void Button7()
	{
		textChiTiet.GetComponent<Text>().text = "This item give you 20 extra lives.";

		checkButton = false;
		checkButton1 = false;
		checkButton2 = false;
		checkButton3 = false;
		checkButton4 = false;
		checkButton5 = false;
		checkButton6 = false;
		checkButton7 = true;
		checkButton8 = false;

		if (ButtonItem != null) {ButtonItem.SetActive (false);}
		if (ButtonItem1 != null) {ButtonItem1.SetActive (false);}
		if (ButtonItem2 != null) {ButtonItem2.SetActive (false);}
		if (ButtonItem3 != null) {ButtonItem3.SetActive (false);}
		if (ButtonItem4 != null) {ButtonItem4.SetActive (false);}
		if (ButtonItem5 != null) {ButtonItem5.SetActive (false);}
		if (ButtonItem6 != null) {ButtonItem6.SetActive (false);}
		if (ButtonItem7 != null) {ButtonItem7.SetActive (true);}
		if (ButtonItem8 != null) {ButtonItem8.SetActive (false);}
	}

	/// <summary>
	/// Selects item 8, the last; ButtonBuy sends 9 for it.
	/// </summary>
	public void Button8()
	{
		textChiTiet.GetComponent<Text>().text = "With this item you can thow fire ball.";

		checkButton = false;
		checkButton1 = false;
		checkButton2 = false;
		checkButton3 = false;
		checkButton4 = false;
		checkButton5 = false;
		checkButton6 = false;
		checkButton7 = false;
		checkButton8 = true;

		if (ButtonItem != null) {ButtonItem.SetActive (false);}
		if (ButtonItem1 != null) {ButtonItem1.SetActive (false);}
		if (ButtonItem2 != null) {ButtonItem2.SetActive (false);}
		if (ButtonItem3 != null) {ButtonItem3.SetActive (false);}
		if (ButtonItem4 != null) {ButtonItem4.SetActive (false);}
		if (ButtonItem5 != null) {ButtonItem5.SetActive (false);}
		if (ButtonItem6 != null) {ButtonItem6.SetActive (false);}
		if (ButtonItem7 != null) {ButtonItem7.SetActive (false);}
		if (ButtonItem8 != null) {ButtonItem8.SetActive (true);}
	}

	// For Button Buy;
	public void ButtonBuy ()
	{
		// The else-if chain tests the flags in index order and stops at the first true one;
		// because the select handlers leave at most one set, only one branch can match. Example:
		// after Button4, checkButton4 is the sole true flag, so the chain reaches the fifth
		// branch, clears it and calls BuyButtonClick(5).
		if (checkButton == true) 
		{
			// The flag is cleared before the call, so a second buy press without a new selection
			// falls through every branch and sends nothing.
			checkButton = false;

			ShopManager.instance.BuyButtonClick (1);
		} 
		else if (checkButton1 == true) 
		{
			checkButton1 = false;

			ShopManager.instance.BuyButtonClick (2);
		}
		else if (checkButton2 == true) 
		{
			checkButton2 = false;

			ShopManager.instance.BuyButtonClick (3);
		}
		else if (checkButton3 == true) 
		{
			checkButton3 = false;

			ShopManager.instance.BuyButtonClick (4);
		}
		else if (checkButton4 == true) 
		{
			checkButton4 = false;

			ShopManager.instance.BuyButtonClick (5);
		}
		else if (checkButton5 == true) 
		{
			checkButton5 = false;

			ShopManager.instance.BuyButtonClick (6);
		}
		else if (checkButton6 == true) 
		{
			checkButton6 = false;

			ShopManager.instance.BuyButtonClick (7);
		}
		else if (checkButton7 == true) 
		{
			checkButton7 = false;

			ShopManager.instance.BuyButtonClick (8);
		}
		else if (checkButton8 == true) 
		{
			checkButton8 = false;

			ShopManager.instance.BuyButtonClick (9);
		}
	}

	/// <summary>
	/// Loads the scene named "world Map" by name; that name must match a scene included in the
	/// build.
	/// </summary>
	public void ButtonBack()
	{
		Application.LoadLevel ("world Map");
	}
}
