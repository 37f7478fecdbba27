/*
 * Diamond icon. When state becomes true through SetDiamond, it shows and animates the empty icon.
 * After 0.5 s it shows the full icon and removes the empty one. While state is false, the empty
 * image is just shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine ;
using UnityEngine.UI;

public class UiDiamondIcon : MonoBehaviour {
    public Image DiamondEmty;
    public Image DiamondFull;
    public bool state;
    bool check ;
    float i;
    void Start () {
        DiamondEmty.GetComponent<Image>().enabled = false;
        DiamondFull.GetComponent<Image>().enabled = false;
        DiamondEmty.GetComponent<Animator>().enabled = false;
    }
	void Update () {
        if (state)
        {
            // check makes the animation sequence start only once, even though state stays true on
            // later frames.
            if (!check)
            {
                check = true;
                if (DiamondEmty != null)
                {
                    DiamondEmty.GetComponent<Image>().enabled = true;
                    DiamondEmty.GetComponent<Animator>().enabled = true;
                    StartCoroutine("WaitForDiamond");
                }
            }   
        }
        else
        {
            DiamondEmty.GetComponent<Image>().enabled = true;
        }
    }
    IEnumerator WaitForDiamond()
    {
        yield return new WaitForSeconds(.5f);
        DiamondFull.GetComponent<Image>().enabled = true;
        // Destroy on an Image removes only that component, not its GameObject.
        Destroy(DiamondEmty);
    }
    public void SetDiamond(bool x)
    {
        state = x;
    }
}
