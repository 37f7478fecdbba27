/*
 * Purchase confirmation dialog. Callers set one of the flags check to check8 and show the dialog
 * with SetActiveUIXacNhan(true). OK buys the item numbered by the flag's position plus one, so
 * check gives 1, check1 gives 2 and check8 gives 9, then hides the dialog. KO clears every flag
 * and hides it without buying.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIXacNhan : MonoBehaviour {

    public bool check, check1, check2, check3, check4, check5, check6, check7, check8;
    public Text textBuy;
    public Image imageBoard;
    public GameObject ButtonOK;
    public GameObject ButtonKO;
    public Image imageWhite;
    public Image imageTitle;
    void Start () {
		textBuy.GetComponent<Text> ().enabled = false;
		imageBoard.GetComponent<Image> ().enabled = false;
		imageTitle.GetComponent<Image> ().enabled = false;
		imageWhite.GetComponent<Image> ().enabled = false;
		ButtonOK.SetActive (false);
		ButtonKO.SetActive (false);
	}
	/// <summary>
	/// This shows or hides the text, the three images and both buttons together.
	/// </summary>
	public void SetActiveUIXacNhan(bool x)
	{
		textBuy.GetComponent<Text> ().enabled = x;
		imageBoard.GetComponent<Image> ().enabled = x;
		imageTitle.GetComponent<Image> ().enabled = x;
		imageWhite.GetComponent<Image> ().enabled = x;
		ButtonOK.SetActive (x);
		ButtonKO.SetActive (x);
	}
	public void PressButtonOK()
	{
        // Only the first set flag in this chain is used and cleared. For example, if check2 and
        // check5 are both set, OK buys item 3 and leaves check5 set, so the next OK buys item 6.
        // If no flag is set, OK does nothing and the dialog stays open.
        if (check)
        {
            check=false;
            SetActiveUIXacNhan(false);
            ShopManager.instance.BuyButtonClick(1);
        }
        else
        if (check1)
        {
            check1=false;
            ShopManager.instance.BuyButtonClick(2);
            SetActiveUIXacNhan(false);
        }
        else if (check2)
        {
            check2 = false;
            ShopManager.instance.BuyButtonClick(3);
            SetActiveUIXacNhan(false);
        }
        else if (check3)
        {
            check3 = false;
            ShopManager.instance.BuyButtonClick(4);
            SetActiveUIXacNhan(false);
        }
        else if (check4)
        {
            check4 = false;
            ShopManager.instance.BuyButtonClick(5);
            SetActiveUIXacNhan(false);
        }
        else if (check5)
        {
            check5 = false;
            ShopManager.instance.BuyButtonClick(6);
            SetActiveUIXacNhan(false);
        }
        else if (check6)
        {
            check6 = false;
            ShopManager.instance.BuyButtonClick(7);
            SetActiveUIXacNhan(false);
        }
        else if (check7)
        {
            check7 = false;
            ShopManager.instance.BuyButtonClick(8);
            SetActiveUIXacNhan(false);
        }
        else if (check8)
        {
            check8 = false;
            ShopManager.instance.BuyButtonClick(9);
            SetActiveUIXacNhan(false);
        }
    }
	/// <summary>
	/// Clearing every flag makes sure no purchase is left pending for a later OK.
	/// </summary>
	public void PressButtonKO()
	{
		check = false;
		check1=false;
		check2=false;
		check3=false;
		check4=false;
		check5=false;
		check6=false;
		check7=false;
		check8=false;
		SetActiveUIXacNhan (false);
	}
}
