/*
 * Shows and hides a quit-confirmation panel whose OK button closes the application. Callers
 * request the panel through SetActiveUI, and the cancel button only sets a flag. Update does the
 * actual showing and hiding from these one-shot flags, so each change appears on the frame after
 * the request. If both flags are set in the same frame, the panel is shown and then hidden again.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIQuitGame : MonoBehaviour
{
    public GameObject ImageQuitGame;
    public GameObject Image;
    public GameObject ButtonOK;
    public GameObject ButtonKO;
    public GameObject TextQuit;
    bool activeUI;
    public AudioClip ClickSound;
    bool check;
    public Image WhiteImage;

    // Use this for initialization
    void Start()
    {
        ImageQuitGame.SetActive(false);
        Image.SetActive(false);
        ButtonOK.SetActive(false);
        ButtonKO.SetActive(false);
        TextQuit.SetActive(false);
        WhiteImage.GetComponent<Image>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The flag is cleared before it is used, so the panel is enabled once per request and not
        // on every frame.
        if (activeUI)
        {
            activeUI = false;
            ImageQuitGame.SetActive(true);
            Image.SetActive(true);
            ButtonOK.SetActive(true);
            ButtonKO.SetActive(true);
            TextQuit.SetActive(true);
            WhiteImage.GetComponent<Image>().enabled = true;
        }

        if (check)
        {
            check = false;
            ImageQuitGame.SetActive(false);
            Image.SetActive(false);
            ButtonOK.SetActive(false);
            ButtonKO.SetActive(false);
            TextQuit.SetActive(false);
            WhiteImage.GetComponent<Image>().enabled = false;
        }
    }

    public void SetActiveUI(bool i)
    {
        activeUI = i;
    }

    public void UIButtonOK()
    {
        if (ClickSound != null)
        {
            PersistentSingleton<SoundsManager>.Instance.PlaySound(ClickSound, transform.position);
        }

        Application.Quit();
    }

    public void UIButtonKO()
    {
        if (ClickSound != null)
        {
            PersistentSingleton<SoundsManager>.Instance.PlaySound(ClickSound, transform.position);
        }

        // Only records the request; Update hides the panel on the next frame.
        check = true;
    }
}
