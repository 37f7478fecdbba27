/*
 * Settings panel with music and sound-effect sliders, mute toggles, help and back-to-menu buttons.
 * Opening is requested through SetActiveUI and carried out in Update, which hides the pause
 * button, may show an ad banner and loads the sliders from SoundsManager. The sliders are
 * inverted: each value is 1 minus the volume, so 1 means silent. OK writes both volumes back to
 * SoundsManager and cancel leaves them unchanged. Either button unpauses the game and sets
 * checkUI, so the panel is hidden on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISetting : MonoBehaviour
{
    public GameObject Setting;
    public GameObject SettingBoard;
    public GameObject ButtonOK;
    public GameObject ButtonKO;
    public GameObject ButtonHelp;
    public GameObject ButtonMenu;

    public GameObject SoundBar;
    public GameObject ButtonSound;

    public GameObject MusicBar;
    public GameObject ButtonMusic;

    public AudioClip ClickSound;

    bool activeUI;

    /// <summary>
    /// True while the matching mute toggle is on, that is, after the button handler has saved the
    /// slider value and pushed the slider to 1.
    /// </summary>
    public bool checkButtonSound;
    public bool checkButtonMusic;

    /// <summary>
    /// Slider values saved just before muting, and restored when the same toggle is pressed again.
    /// </summary>
    float valueSoundBar;
    float valueMusicBar;

    public string BackToMenu;

    bool checkUI;
    public Image whiteImage;

    // Use this for initialization
    void Start()
    {
        valueSoundBar = SoundBar.GetComponent<Slider>().value;
        whiteImage.GetComponent<Image>().enabled = false;
        Setting.SetActive(false);
        SettingBoard.SetActive(false);
        ButtonOK.SetActive(false);
        ButtonKO.SetActive(false);
        ButtonHelp.SetActive(false);
        ButtonMenu.SetActive(false);
        SoundBar.SetActive(false);
        ButtonSound.SetActive(false);
        MusicBar.SetActive(false);
        ButtonMusic.SetActive(false);
    }


    // Update is called once per frame
    void Update()
    {
        if (activeUI)
        {
            activeUI = false;
            UIManager.Instance.SetActiveUIButtonPause(false);
            Setting.SetActive(true);
            SettingBoard.SetActive(true);
            ButtonOK.SetActive(true);
            ButtonKO.SetActive(true);
            ButtonHelp.SetActive(true);

            // PlayerPrefs.GetInt returns 0 for a missing key, so the banner is shown unless NoAds
            // has been stored as 1.
            if (PlayerPrefs.GetInt("NoAds") != 1)
            {
                GoogleMobileAdsScript.ShowBanner();
            }

            // The back-to-menu button is offered only away from the world map.
            if (UIManager.Instance.atWorldMap == false)
            {
                ButtonMenu.SetActive(true);
            }
            else
            {
                ButtonMenu.SetActive(false);
            }

            SoundBar.SetActive(true);
            ButtonSound.SetActive(true);
            MusicBar.SetActive(true);
            ButtonMusic.SetActive(true);
            whiteImage.GetComponent<Image>().enabled = true;

            if (MusicBar != null)
            {
                // Example: a music volume of 0.3 puts the slider at 0.7, and OK later converts it
                // back as 1 minus 0.7.
                MusicBar.GetComponent<Slider>().value = 1 - PersistentSingleton<SoundsManager>.Instance.MusicVolume;
            }
            if (SoundBar != null)
            {
                SoundBar.GetComponent<Slider>().value = 1 - PersistentSingleton<SoundsManager>.Instance.SfxVolume;
            }
        }

        // Runs every frame, not only while the panel is open: any slider below 1, meaning a volume
        // above zero, calls SetCheck(false) on the matching ButtonChange.
        if (MusicBar.GetComponent<Slider>().value < 1f)
        {
            ButtonMusic.GetComponent<ButtonChange>().SetCheck(false);
        }

        if (SoundBar.GetComponent<Slider>().value < 1f)
        {
            ButtonSound.GetComponent<ButtonChange>().SetCheck(false);
        }

        if (checkUI == true)
        {
            checkUI = false;
            Setting.SetActive(false);
            SettingBoard.SetActive(false);
            ButtonOK.SetActive(false);
            ButtonKO.SetActive(false);
            ButtonHelp.SetActive(false);
            ButtonMenu.SetActive(false);
            SoundBar.SetActive(false);
            ButtonSound.SetActive(false);
            MusicBar.SetActive(false);
            ButtonMusic.SetActive(false);
            whiteImage.GetComponent<Image>().enabled = false;

        }
    }

    public void UIButtonOK()
    {
        if (ClickSound != null)
        {
            PersistentSingleton<SoundsManager>.Instance.PlaySound(ClickSound, transform.position);
        }

        checkUI = true;
        // The banner is hidden only inside levels; at the menu or on the world map it is left as
        // it is.
        if (PlayerPrefs.GetInt("NoAds") != 1)
        {
            if (UIManager.Instance.atMenu == false && UIManager.Instance.atWorldMap == false)
            {
                GoogleMobileAdsScript.HideBanner();
            }
        }

        // Volumes are applied only here, so slider changes have no lasting effect until confirmed.
        // Cancel skips these calls, and the next opening reloads both sliders from SoundsManager.
        PersistentSingleton<SoundsManager>.Instance.SetMusicVolume(1 - MusicBar.GetComponent<Slider>().value);
        PersistentSingleton<SoundsManager>.Instance.SetSfxVolume(1 - SoundBar.GetComponent<Slider>().value);
        UIManager.Instance.pauseGame = false;
        PersistentSingleton<GameManager>.Instance.UnPause();
        UIManager.Instance.SetActiveUIButtonPause(true);
    }

    public void UIButtonKO()
    {
        if (ClickSound != null)
        {
            PersistentSingleton<SoundsManager>.Instance.PlaySound(ClickSound, transform.position);
        }

        checkUI = true;
        if (PlayerPrefs.GetInt("NoAds") != 1)
        {
            if (UIManager.Instance.atMenu == false && UIManager.Instance.atWorldMap == false)
            {
                GoogleMobileAdsScript.HideBanner();
            }
        }

        UIManager.Instance.pauseGame = false;
        PersistentSingleton<GameManager>.Instance.UnPause();
        UIManager.Instance.SetActiveUIButtonPause(true);
    }

    public void UIButtonMenu()
    {
        if (ClickSound != null)
        {
            PersistentSingleton<SoundsManager>.Instance.PlaySound(ClickSound, transform.position);
        }

        UIManager.Instance.pauseGame = false;
        PersistentSingleton<GameManager>.Instance.UnPause();
        // Hands over to the quit-gameplay panel after unpausing; checkUI is not set, so this panel
        // stays shown.
        UIManager.Instance.SetActiveUIQuitGamePlay(true);
    }

    public void UIButtonSound()
    {
        if (ClickSound != null)
        {
            PersistentSingleton<SoundsManager>.Instance.PlaySound(ClickSound, transform.position);
        }

        // Example: with the slider at 0.4 and the toggle off, 0.4 is saved and the slider goes to
        // 1 (silent); pressing again restores 0.4. ChangeButtonSoundOnOff flips the flag after
        // either branch.
        if (checkButtonSound == false)
        {
            valueSoundBar = SoundBar.GetComponent<Slider>().value;
            SoundBar.GetComponent<Slider>().value = 1;
        }
        else
        {
            SoundBar.GetComponent<Slider>().value = valueSoundBar;
        }

        ChangeButtonSoundOnOff();
    }

    void ClickButtonSound()
    {
        if (checkButtonSound == false)
        {
            checkButtonSound = true;
            SoundBar.GetComponent<Slider>().value = 1;
        }
    }

    public void UIButtonMusic()
    {
        if (ClickSound != null)
        {
            PersistentSingleton<SoundsManager>.Instance.PlaySound(ClickSound, transform.position);
        }

        // Same save-and-restore scheme as UIButtonSound, using valueMusicBar and checkButtonMusic.
        if (checkButtonMusic == false)
        {
            valueMusicBar = MusicBar.GetComponent<Slider>().value;
            MusicBar.GetComponent<Slider>().value = 1;
        }
        else
        {
            MusicBar.GetComponent<Slider>().value = valueMusicBar;
        }


        ChangeButtonMusicOnOff();
    }

    public void ChangeButtonMusicOnOff()
    {
        checkButtonMusic = !checkButtonMusic;
    }

    public void ChangeButtonSoundOnOff()
    {
        checkButtonSound = !checkButtonSound;
    }

    public void SetActiveUI(bool i)
    {
        activeUI = i;
    }

    public void UIButtonHelp()
    {
        if (ClickSound != null)
        {
            PersistentSingleton<SoundsManager>.Instance.PlaySound(ClickSound, transform.position);
        }

        // Opens the tutorial help and hides this panel on the next frame, without unpausing or
        // restoring the pause button.
        UIManager.Instance.SetHelpUITutorial(true);
        checkUI = true;
    }
}
