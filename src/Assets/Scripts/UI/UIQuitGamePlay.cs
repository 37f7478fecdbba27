/*
 * In-game quit panel: confirming costs one life and loads the world map scene, while cancelling
 * closes the panel and resumes play through UIManager and GameManager. As with the other panels,
 * SetActiveUI and the cancel button only set flags, and Update applies them on the following
 * frame. When both flags are set, Update shows the panel first and hides it second.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIQuitGamePlay : MonoBehaviour
{
    public Image imageQuitGame;
    public Image imageLife;
    public Text textQuit;
    public Text textLife;
    public GameObject ButtonOK;
    public GameObject ButtonKO;
    bool activeUI;
    public AudioClip ClickSound;
    bool check;
    public Image whiteImage;

    // Use this for initialization
    void Start()
    {
        imageQuitGame.GetComponent<Image>().enabled = false;
        imageLife.GetComponent<Image>().enabled = false;
        textQuit.GetComponent<Text>().enabled = false;
        textLife.GetComponent<Text>().enabled = false;
        ButtonOK.SetActive(false);
        ButtonKO.SetActive(false);
        whiteImage.GetComponent<Image>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (activeUI)
        {
            activeUI = false;
            imageQuitGame.GetComponent<Image>().enabled = true;
            imageLife.GetComponent<Image>().enabled = true;
            textQuit.GetComponent<Text>().enabled = true;
            textLife.GetComponent<Text>().enabled = true;
            ButtonOK.SetActive(true);
            ButtonKO.SetActive(true);
            whiteImage.GetComponent<Image>().enabled = true;
        }

        // Resuming restores the pause button, clears UIManager.pauseGame and calls
        // GameManager.UnPause in the same frame that hides the panel, so the pause state and the
        // visible UI change together.
        if (check)
        {
            check = false;
            UIManager.Instance.SetActiveUIButtonPause(true);
            UIManager.Instance.pauseGame = false;
            PersistentSingleton<GameManager>.Instance.UnPause();
            imageQuitGame.GetComponent<Image>().enabled = false;
            imageLife.GetComponent<Image>().enabled = false;
            textQuit.GetComponent<Text>().enabled = false;
            textLife.GetComponent<Text>().enabled = false;
            ButtonOK.SetActive(false);
            ButtonKO.SetActive(false);
            whiteImage.GetComponent<Image>().enabled = false;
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

        // Leaving mid-level counts as one lost life (AddLifes with -1), taken before the "World
        // map" scene is loaded by name.
        PersistentSingleton<GameManager>.Instance.AddLifes(-1);
        Application.LoadLevel("World map");
    }

    public void UIButtonKO()
    {
        if (ClickSound != null)
        {
            PersistentSingleton<SoundsManager>.Instance.PlaySound(ClickSound, transform.position);
        }

        check = true;
    }
}
