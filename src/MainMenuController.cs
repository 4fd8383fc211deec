/*
 * Runs the main menu. It loads each game mode's on/off choice and the mute choice from
 * PlayerPrefs, shows them on the settings switches, and saves every change through its properties.
 * Start fades the menu out and hands GameController the enabled modes, logging each mode left out.
 * Drink If and Humdinger stay hidden until ActivateDrinkIf or ActivateHumdinger unlocks them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

public class MainMenuController : MonoBehaviour
{
    /// <summary>
    /// Faded out over two seconds by GameStarter before the game begins.
    /// </summary>
    public CanvasGroup menu;
    /// <summary>
    /// Must hold clips named SettingsSlideIn, SettingsSlideOut, StoreSlideIn and StoreSlideOut,
    /// which the click handlers look up by name.
    /// </summary>
    public Animation anim;
    /// <summary>
    /// Speed multiplier for each slide clip; at 1.5 a clip plays in two thirds of its length.
    /// </summary>
    public float animSpeed = 1.5f;
    public Texture2D ScreenShot;
    /// <summary>
    /// Hidden in Awake and shown again by ActivateDrinkIf; humdingerObject pairs with
    /// ActivateHumdinger the same way.
    /// </summary>
    public GameObject drinkIfObject;
    public GameObject humdingerObject;
    
    [Header("UI Elements")]
    public Switch threeInFive;
    public Switch charades;
    public Switch lotto;
    public Switch rather;
    public Switch drinkIf;
    public Switch humdinger;
    public Switch mute;

    /// <summary>
    /// Backing fields. Assign through the matching properties so PlayerPrefs stays in step.
    /// </summary>
    private bool charadesEnabled;
    private bool threeInFiveEnabled;
    private bool lottoEnabled;
    private bool ratherEnabled;
    private bool drinkIfEnabled;
    private bool humdingerEnabled;
    private bool muted;

    /// <summary>
    /// Each mode setter stores the value, writes it as 1 or 0 under its own key, and saves at once.
    /// </summary>
    public bool CharadesEnabled
    {
        get
        {
            return charadesEnabled;
        }
        set
        {
            charadesEnabled = value;
            PlayerPrefs.SetInt("charades", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
    public bool ThreeInFiveEnabled
    {
        get
        {
            return threeInFiveEnabled;
        }
        set
        {
            threeInFiveEnabled = value;
            PlayerPrefs.SetInt("threeInFive", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
    public bool LottoEnabled
    {
        get
        {
            return lottoEnabled;
        }

        set
        {
            lottoEnabled = value;
            PlayerPrefs.SetInt("lotto", value ? 1 : 0);
            PlayerPrefs.Save();

        }
    }
    public bool RatherEnabled
    {
        get
        {
            return ratherEnabled;
        }
        set
        {
            ratherEnabled = value;
            PlayerPrefs.SetInt("rather", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
    public bool DrinkIfEnabled
    {
        get
        {
            return drinkIfEnabled;
        }
        set
        {
            drinkIfEnabled = value;
            PlayerPrefs.SetInt("drinkIf", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
    public bool HumdingerEnabled
    {
        get
        {
            return humdingerEnabled;
        }
        set
        {
            humdingerEnabled = value;
            PlayerPrefs.SetInt("humdinger", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Saved like the mode flags under the muted key; the setter also sets the global AudioListener
    /// volume from the new value.
    /// </summary>
    public bool Muted
    {
        get
        {
            return muted;
        }
        set
        {
            muted = value;
            PlayerPrefs.SetInt("muted", value ? 1 : 0);
            PlayerPrefs.Save();
            AudioListener.volume = value ? 1 : 0;
        }
    }

    /// <summary>
    /// The setters write every loaded value straight back, so after the first launch all seven keys
    /// exist even if no switch was touched.
    /// </summary>
    public void Awake()
    {
        AudioListener.volume = 1;
        // A missing key reads as the default: the four original modes and mute default to 1, so a
        // fresh install has them on.
        CharadesEnabled = PlayerPrefs.GetInt("charades", 1) == 1;
        ThreeInFiveEnabled = PlayerPrefs.GetInt("threeInFive", 1) == 1;
        LottoEnabled = PlayerPrefs.GetInt("lotto", 1) == 1;
        RatherEnabled = PlayerPrefs.GetInt("rather", 1) == 1;
        Muted = PlayerPrefs.GetInt("muted", 1) == 1;
        // Drink If and Humdinger default to 0 and stay off until unlocked or switched on.
        DrinkIfEnabled = PlayerPrefs.GetInt("drinkIf", 0) == 1;
        HumdingerEnabled = PlayerPrefs.GetInt("humdinger", 0) == 1;

        UpdateSwitches();

        // An Activate call that runs before this Awake is undone here.
        drinkIfObject.SetActive(false);
        humdingerObject.SetActive(false);
    }
    public void Start()
    {
    }

    /// <summary>
    /// Waits ten seconds, then starts a two-second FireTimer whose callback resets it to two
    /// seconds; that reset's callback starts WaitAndFade.
    /// </summary>
    public IEnumerator GifMaker()
    {
        yield return new WaitForSeconds(10);
        StartCoroutine(FireTimer.Instance.StartTimer(2.0f, () =>
            {
                FireTimer.Instance.ResetTimer(2.0f, () =>
               {
                   StartCoroutine(WaitAndFade());
               });
            }));
    }

    public IEnumerator WaitAndFade()
    {
        yield return new WaitForSeconds(3);
        yield return StartCoroutine(FireTimer.Instance.StartTimer(2.0f));
    }
    /// <summary>
    /// Builds the game list in a fixed order, with lotto as GameType.MILLION. The fade is awaited
    /// first, so BeginGame runs only after it ends.
    /// </summary>
    public IEnumerator GameStarter()
    {
        // Example: only Charades and Lotto on gives [CHARADES, MILLION], with skip events for
        // three in five and would you rather.
        if (CharadesEnabled || ThreeInFiveEnabled || LottoEnabled || RatherEnabled || DrinkIfEnabled || HumdingerEnabled)
        {
            yield return StartCoroutine(GameController.Instance.FadeOutCanvasGroup(menu, 2f));
            List<GameType> games = new List<GameType>();
            if (CharadesEnabled)
            {
                games.Add(GameType.CHARADES);
            }
            else
            {
                FirebaseConnector.Instance.LogPlayedGameWithoutCharades();
            }

            if (ThreeInFiveEnabled)
            {
                games.Add(GameType.THREEINFIVE);
            }
            else
            {
                FirebaseConnector.Instance.LogPlayedGameWithoutThreeInFive();
            }

            if (LottoEnabled)
            {
                games.Add(GameType.MILLION);
            }
            else
            {
                FirebaseConnector.Instance.LogPlayedGameWithoutLotto();
            }

            if (RatherEnabled)
            {
                games.Add(GameType.WOULDYOURATHER);
            }
            else
            {
                FirebaseConnector.Instance.LogPlayedGameWithoutWouldYouRather();
            }

            if (DrinkIfEnabled)
            {
                games.Add(GameType.DRINKIF);
            }
            else if (PlayerPrefs.HasKey("DrinkIfEnabled"))
            {
                FirebaseConnector.Instance.LogPlayedGameWithoutDrinkIf();
            }

            if (HumdingerEnabled)
            {
                games.Add(GameType.HUMDINGER);
            }
            else if (PlayerPrefs.HasKey("HumdingerEnabled"))
            {
                FirebaseConnector.Instance.LogPlayedGameWithoutHumdinger();
            }
            GameController.Instance.BeginGame(games);
        }
        else
        {
            // With every mode off, all six modes are queued anyway and no skip events are logged.
            yield return StartCoroutine(GameController.Instance.FadeOutCanvasGroup(menu, 2f));
            List<GameType> games = new List<GameType>();
            games.Add(GameType.CHARADES);
            games.Add(GameType.THREEINFIVE);
            games.Add(GameType.MILLION);
            games.Add(GameType.WOULDYOURATHER);
            games.Add(GameType.DRINKIF);
            games.Add(GameType.HUMDINGER);
            GameController.Instance.BeginGame(games);
        }
    }

    /// <summary>
    /// Called from Awake after loading, so the settings screen opens showing the saved state.
    /// </summary>
    private void UpdateSwitches()
    {
        threeInFive.isOn = ThreeInFiveEnabled;
        charades.isOn = CharadesEnabled;
        lotto.isOn = LottoEnabled;
        rather.isOn = RatherEnabled;
        mute.isOn = Muted;
        drinkIf.isOn = DrinkIfEnabled;
        humdinger.isOn = HumdingerEnabled;
    }

    public void OnClickStart()
    {
        StartCoroutine(GameStarter());
    }

    /// <summary>
    /// The clip speed is set before Play so it runs at animSpeed each time.
    /// </summary>
    public void OnClickSettings()
    {
        anim["SettingsSlideIn"].speed = animSpeed;
        anim.Play("SettingsSlideIn");
    }

    public void OnClickBackFromSettings()
    {
        anim["SettingsSlideOut"].speed = animSpeed;
        anim.Play("SettingsSlideOut");
    }

    /// <summary>
    /// Opening and closing the store each log an analytics event alongside the slide.
    /// </summary>
    public void OnClickStore()
    {
        anim["StoreSlideIn"].speed = animSpeed;
        anim.Play("StoreSlideIn");
        FirebaseConnector.Instance.LogOpenStore();
    }

    public void OnClickBackFromStore()
    {
        anim["StoreSlideOut"].speed = animSpeed;
        anim.Play("StoreSlideOut");
        FirebaseConnector.Instance.LogCloseStore();
    }

    public void OnClickSuggestions()
    {
        FirebaseConnector.Instance.LogSuggestions();
        Application.OpenURL("mailto:contact@partygames.example");
    }

    public void OnClickRate()
    {
        FirebaseConnector.Instance.LogRate();
        NPBinding.Utility.RateMyApp.AskForReviewNow();
    }

    /// <summary>
    /// Shares fixed text with ScreenShot attached; the callback only logs the result.
    /// </summary>
    public void OnClickShare()
    {
        FirebaseConnector.Instance.LogShare();
        ShareSheet shareOperation = new ShareSheet();
        shareOperation.Text = "Check out this awesome game: Camping Party Games!";
        shareOperation.AttachImage(ScreenShot);

        NPBinding.UI.SetPopoverPointAtLastTouchPosition();
        NPBinding.Sharing.ShowView(shareOperation, (eShareResult _result) =>
        {
            Debug.Log("Sharing Finished with result: " + _result);
        });
    }

    /// <summary>
    /// Shows the menu entry on every call, but switches the mode on only while the DrinkIfEnabled
    /// key is absent; later calls keep the player's choice.
    /// </summary>
    public void ActivateDrinkIf()
    {
        drinkIfObject.SetActive(true);
        if (!PlayerPrefs.HasKey("DrinkIfEnabled"))
        {
            DrinkIfEnabled = true;
            // Set by hand because the setter touches only the field and PlayerPrefs, not the UI.
            drinkIf.isOn = true;
        }
        // Marks the mode unlocked; GameStarter checks this key before logging a skipped Drink If.
        PlayerPrefs.SetInt("DrinkIfEnabled", 1);
        PlayerPrefs.Save();
    }

    public void ActivateHumdinger()
    {
        humdingerObject.SetActive(true);
        if (!PlayerPrefs.HasKey("HumdingerEnabled"))
        {
            HumdingerEnabled = true;
            humdinger.isOn = true;
        }
        PlayerPrefs.SetInt("HumdingerEnabled", 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Each toggle handler routes through its property, so the choice is saved immediately.
    /// </summary>
    public void OnClickCharades(bool value)
    {
        CharadesEnabled = value;
    }

    public void OnClickThreeInFive(bool value)
    {
        ThreeInFiveEnabled = value;
    }

    public void OnClickLotto(bool value)
    {
        LottoEnabled = value;
    }

    public void OnClickRather(bool value)
    {
        RatherEnabled = value;
    }

    public void OnClickDrinkIf(bool value)
    {
        DrinkIfEnabled = value;
    }

    public void OnClickHumdinger(bool value)
    {
        HumdingerEnabled = value;
    }

    public void OnClickMute(bool value)
    {
        Muted = value;
    }

    /// <summary>
    /// Each info handler shows a single-button native alert with one mode's rules and an example.
    /// </summary>
    public void OnClickInfo3In5()
    {
        NPBinding.UI.ShowAlertDialogWithSingleButton("Three in Five", "Have one of your friends try to name three of something in only five seconds! For example: Name three Toyota car models.  The timer will start, and the person will have to list 3 Toyota car models before the timer runs out.", "OK");
    }

    public void OnClickInfoCharades()
    {
        NPBinding.UI.ShowAlertDialogWithSingleButton("Charades", "You must act out the item shown and get someone to guess what it is before the time runs out! For example: Walrus.  The timer will start, and the group will have 30 seconds to guess the object or action.", "OK");
    }

    public void OnClickInfoLotto()
    {
        NPBinding.UI.ShowAlertDialogWithSingleButton("Lottery Quandary", "Ask one of your friends whether they would be willing to take a winning lottery ticket with a usually horrifying catch! Group discussion of the Quandary is highly encouraged as well! For example: Win the lottery, but you lose an arm...", "OK");
    }

    public void OnClickedInfoRather()
    {
        NPBinding.UI.ShowAlertDialogWithSingleButton("Would you rather", "Ask one of your friends which of two choices they would rather take. Group discussion is encouraged, of course! For example: Would you rather eat the spiciest pepper in the world or the sourest candy in the world?", "OK");
    }

    public void OnClickInfoDrinkIf()
    {
        NPBinding.UI.ShowAlertDialogWithSingleButton("Drink If...", "Ask everyone in the group \"Drink If...\" followed by a statement. Anyone who the statement applies to must drink! For example: Drink if you've ever broken a bone", "OK");
    }

    public void OnClickInfoHumdinger()
    {
        NPBinding.UI.ShowAlertDialogWithSingleButton("Humdinger", "You will be shown a song on screen and must hum or whistle the tune in an attempt to have someone guess it. For example: Hum or whistle - Thunderstruck by AC/DC", "OK");
    }
}
