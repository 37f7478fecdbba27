/*
 * Switches the sprite of the Image on the same GameObject: SetCheck(true) shows SpriteOff,
 * SetCheck(false) shows SpriteOn, and check keeps the last value.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonChange : MonoBehaviour
{
    public Sprite SpriteOn;
    public Sprite SpriteOff;

    public bool check;

    // check : the sound or the music is off
    public void SetCheck(bool x)
    {
        check = x;
        if (check)
        {
            GetComponent<Image>().sprite = SpriteOff;
        }
        else
        {
            GetComponent<Image>().sprite = SpriteOn;
        }
    }
}
