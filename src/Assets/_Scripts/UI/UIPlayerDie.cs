/*
 * Death panel with retry and quit-to-map buttons. Start hides it, SetActiveUIPlayerDie shows it at
 * once rather than through a deferred flag, and Retry hides it again before asking LevelManager to
 * respawn the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayerDie : MonoBehaviour
{
    public Image imageWhite;
    public Image imageTitle;
    public Image imageSettingBoard;
    public GameObject ButtonRetry;
    public GameObject ButtonQuit;
    public Text textQuit;
    public AudioClip ClickSound;

    bool active;

    // Use this for initialization
    void Start()
    {
		imageWhite.GetComponent<Image>().enabled = false;
		imageTitle.GetComponent<Image>().enabled = false;
		imageSettingBoard.GetComponent<Image>().enabled = false;
        ButtonRetry.SetActive(false);
        ButtonQuit.SetActive(false);
		textQuit.GetComponent<Text>().enabled = false;
    }

    /// <summary>
    /// Enables every part of the panel in the same frame it is called, unlike the flag-driven
    /// panels, which wait for the next Update.
    /// </summary>
    public void SetActiveUIPlayerDie(bool x)
    {
		active = true;
		imageWhite.GetComponent<Image>().enabled = true;
		imageTitle.GetComponent<Image>().enabled = true;
		imageSettingBoard.GetComponent<Image>().enabled = true;
        ButtonRetry.SetActive(true);
        ButtonQuit.SetActive(true);
        textQuit.GetComponent<Text>().enabled = true;

    }

    public void Retry()
    {
        if (ClickSound != null)
        {
            PersistentSingleton<SoundsManager>.Instance.PlaySound(ClickSound, transform.position);
        }

		imageWhite.GetComponent<Image>().enabled = false;
		imageTitle.GetComponent<Image>().enabled = false;
		imageSettingBoard.GetComponent<Image>().enabled = false;
        ButtonRetry.SetActive(false);
        ButtonQuit.SetActive(false);
        textQuit.GetComponent<Text>().enabled = false;

        // The respawn runs only while GameManager still has lives left, but checkRetry is set in
        // either case.
        if (PersistentSingleton<GameManager>.Instance.Lifes > 0)
        {
            LevelManager.Instance.RespawmPlayerDie();
        }

        PersistentSingleton<GameManager>.Instance.checkRetry = true;
    }

    public void QuitMap()
    {
        if (ClickSound != null)
        {
            PersistentSingleton<SoundsManager>.Instance.PlaySound(ClickSound, transform.position);
        }

        // Unlike the in-game quit panel, returning to the map from here does not subtract a life.
        Application.LoadLevel("World map");
    }
}
