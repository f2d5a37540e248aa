/*
 * Drives the main menu: a singleton that restores saved settings in Awake, builds the play-mode
 * gun selection in Start, and switches between tabs. Each tab switch goes through an Activate
 * method that shares four pieces of state: the active button, the sprite to restore on it, the
 * enlarged icon and the visible right-slot screen. This keeps one screen shown and at most one
 * icon enlarged. Gun choices are kept as one index per GunTypeEnum, mirrored into UtilityTools'
 * weapon list and saved to PrefsManager as a '/'-terminated string. Other members forward
 * settings, sounds and purchases to PrefsManager, the AudioSources and UtilityTools.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; PressPlay reaches the menu's sounds and panels through
    /// it.
    /// </summary>
    static public UIController Instance;

    /// <summary>
    /// These are the bounds ScaleUp and ScaleDown use for the tab icons. scalingSpeed is the share
    /// of the way covered per second, so 0.5 makes a full grow take about two seconds.
    /// </summary>
    public float maxScale = 1.1f;
    public float minScale = 1.0f;
    public float scalingSpeed = 0.5f;

    [Header("Right Slot Screens")]
    public GameObject playScreen;
    public GameObject settingsScreen;
    public GameObject LeaderboardScreen;
    public GameObject storeScreen;
    public GameObject inventoryScreen;
    public GameObject creditsScreen;

    [Header("Buttons")]
    public GameObject settingButton;
    public GameObject leaderboardButton;
    public GameObject storeButton;
    public GameObject inventoryButton;
    public GameObject playButton;
    public GameObject creditsButton;


    [Header("Base Button Sprites")]
    public Sprite settingButtonActive;
    public Sprite inventoryButtonActive;
    public Sprite storeButtonActive;
    public Sprite leaderboardButtonActive;
    public Sprite playButtonActive;

    [Header("Icons")]
    public GameObject settingsIcon;
    public GameObject leaderboardIcon;
    public GameObject inventoryIcon;
    public GameObject storeIcon;

    [Header("Tilt Buttons")]
    public GameObject tapButton;
    public GameObject tiltButton;


    [Header("Language Change Button")]
    public GameObject englishLanguageButton;
    public GameObject portugueseLanguageButton;


    [Header("Button Tap Sounds")]
    public AudioClip buttonTapSound;
    public AudioClip beginTapSound;
    public AudioClip weaponsUpgradeSound;

    [Header("Button Tap Sounds (Bottom Buttons)")]
    public AudioClip settingsTapSound;
    public AudioClip inventoryTapSound;
    public AudioClip playTapSound;
    public AudioClip leaderboardTapSound;
    public AudioClip storeTapSound;

    [Header("Buttons Certain Bool Values")]
    private GameObject activeButton;
    private GameObject activeRightSlotScreen;
    /// <summary>
    /// The icon last enlarged, which is shrunk on the next tab switch; it is null while the play or
    /// credits tab is active.
    /// </summary>
    private GameObject previousIcon;
    [HideInInspector] public GameObject previousInventoryGunPressed;
    

    //Disabled Sprites
    private Sprite disabledButtonSprite;

    [Header("Button Sound Sources")]
    public AudioSource buttonSoundSource;
    public AudioSource bgMusicSource;

    [Header("Inventory Preview Details")]
    public Image inventoryPreviewGun;
    public Text inventoryPreviewGunText;

    [Header("Transition")]
    public CanvasGroup leftSlotCanvasGroup;
    public CanvasGroup rightSlotCanvasGroup;
    public Image blackPanel;
    public CanvasGroup progressBarSlot;
    public Image progressBar;

    [Header("Setting Sliders")]
    public Slider settingMusicSlider;
    public Slider settingSoundSlider;

    [Header("Play Mode Guns Container")]
    public Transform playModeGunsContainerT;

    [Header("Score Happy Screen")]

    public Text distanceCoveredText;
    public Text zombiesKilledText;
    public Text zTagsValueText;

    [Header("Target Screen")]
    public Text targetDistanceText;
    public Text targetZombieDeathCountText;

    [Header("Standard Gun Stats Score sliders")]
    public Image fireRateSliderImage;
    public Image damageSliderImage;
    public Image capacitySliderImage;

    [Header("Upgrade Gun Panel")]
    public Button upgradeGunButton;
    public Text upgradeGunCost;

    /// <summary>
    /// Filled in Start from the guns container's children. Each child is expected to carry a
    /// PlayModeGunSelection, as the loops read its fields.
    /// </summary>
    private List<PlayModeGunSelection> allPlayModeGuns;
    /// <summary>
    /// Maps each gun type to the gunIndex chosen for it, so at most one gun per type is selected.
    /// </summary>
    private Dictionary<GunTypeEnum, int> selectedGunsDictIndex;

    private void Awake()
    {
        if(Instance == null)
        {
            Instance = this;
        }
        else
        {
            // A second copy removes its whole GameObject, so the scene keeps one menu controller.
            Destroy(gameObject);
        }

        settingMusicSlider.value = PrefsManager.musicVolume;
        settingSoundSlider.value = PrefsManager.soundVolume;

        // Child 0 of each mode button is its selected mark. Only Tap and Tilt are handled, so any
        // other saved value leaves both marks as in the scene and StaticClass.shootMode unchanged.
        if (PrefsManager.shootMode.Equals("Tap"))
        {
            tapButton.transform.GetChild(0).gameObject.SetActive(true);
            tiltButton.transform.GetChild(0).gameObject.SetActive(false);
            StaticClass.shootMode = "Tap";
        }
        else if (PrefsManager.shootMode.Equals("Tilt"))
        {
            tiltButton.transform.GetChild(0).gameObject.SetActive(true);
            tapButton.transform.GetChild(0).gameObject.SetActive(false);
            StaticClass.shootMode = "Tilt";
        }

        // false means English. The button of the current language is disabled so it cannot be
        // pressed again, and for Portuguese the language is applied right away.
        if(PrefsManager.languageMode == false)
        {
            englishLanguageButton.GetComponent<Button>().enabled = false;
            portugueseLanguageButton.GetComponent<Button>().enabled = true;
        }
        else
        {
            englishLanguageButton.GetComponent<Button>().enabled = true;
            portugueseLanguageButton.GetComponent<Button>().enabled = false;
            OnPressedLanguageChangeToPortugese();
        }

        // Created here so that Start, which runs after every Awake, can fill them.
        allPlayModeGuns = new List<PlayModeGunSelection>();
        selectedGunsDictIndex = new Dictionary<GunTypeEnum, int>();

        // Keeps the screen from dimming or sleeping while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

    }
    private void OnEnable()
    {
        // Restores normal time and a free, visible cursor each time this object is enabled,
        // whatever earlier code left set.
        Time.timeScale = 1.0f;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }
    void Start()
    {
        var width = Screen.width;
        var height = Screen.height;
        var r = (float)width / height;

        // Both ratios are rounded to whole numbers, so any ratio that rounds to 1 counts as 4:3.
        // For example, 1024x768 gives 1.33, which rounds to 1 and gets a field of view of 75,
        // while 1920x1080 gives 1.78, which rounds to 2 and keeps the camera's own.
        if(Mathf.Round(r) == Mathf.Round(4.0f /3.0f))
        {
            Camera.main.fieldOfView = 75;
        }    

        //Activate Leaderboard
        LeaderboardHandler.Activate();

        //Activate Play Button
        ActivatePlayButton();

       // This must run before the saved string is parsed, since matching looks guns up in this
       // list.
       for(int i = 0; i < playModeGunsContainerT.childCount; i++)
        {
            allPlayModeGuns.Add(playModeGunsContainerT.GetChild(i).GetComponent<PlayModeGunSelection>());
        }


        // The saved string holds gun indexes, each ended by '/', as written by
        // SetGunSelectionPlayMode: "3/7/" selects guns 3 and 7. Digits after the last '/' are
        // never parsed, and an empty segment such as in "3//" makes int.Parse throw.
        string gunsIndexString = PrefsManager.selectedGunsIndex;
        string individualSelectedGunIndex = string.Empty;
        for(int i = 0; i < gunsIndexString.Length; i++)
        {
            char currentChar = gunsIndexString[i];
            if(currentChar != '/')
            {
                individualSelectedGunIndex = individualSelectedGunIndex + currentChar;
            }
            else
            {
                int indexInt = int.Parse(individualSelectedGunIndex);
                individualSelectedGunIndex = string.Empty;

                // The first gun whose gunIndex matches is recorded under its type, its prefab is
                // added to UtilityTools' weapons, and its selection is shown; an index with no
                // match is dropped. Dictionary.Add throws if two saved indexes belong to the same
                // gun type.
                foreach (PlayModeGunSelection playModeGun in allPlayModeGuns)
                {
                    if(playModeGun.gunIndex == indexInt)
                    {
                        selectedGunsDictIndex.Add(playModeGun.gunType, indexInt);
                        UtilityTools.instance.weapons.Add(playModeGun.gunPrefab);
                        playModeGun.ActivateGunSelection();
                        break;
                    }
                } 
            }
        }


        // Fills the target and best-score texts once at start; only the ZTags text has a refresh
        // method, UpdateZTagsAmountUI.
        targetDistanceText.text = UtilityTools.instance.targetDistance.ToString();
        targetZombieDeathCountText.text = UtilityTools.instance.targetZombieDeathCount.ToString();

        distanceCoveredText.text = PrefsManager.distanceCoveredScore.ToString();
        zombiesKilledText.text = PrefsManager.zombiesKilledScore.ToString();
        zTagsValueText.text = PrefsManager.zTagsAmount.ToString();



    }

    private void Update()
    {
        // Escape, which on Android is also the back key, quits the app.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void OnPressedPlay()
    {
        // Pressing the tab already shown does nothing, not even the sound; the other guarded tab
        // handlers work the same way.
        if (activeButton == playButton)
            return;

        ActivatePlayButton();
        PlayButtonTapSound();
    }

    public void OnPressedSettings()
    {
        if (activeButton == settingButton)
            return;

        ActivateSettingsButton();
        PlaySettingsButtonTapSound();
    }

    public void OnPressedLanguageChangeToEnglish()
    {
        // Both language handlers save the choice as a bool and swap which button can be pressed.
        Localization.ChangeLanguage("English");
        PrefsManager.languageMode = false;

        englishLanguageButton.GetComponent<Button>().enabled = false;
        portugueseLanguageButton.GetComponent<Button>().enabled = true;
    }
    public void OnPressedLanguageChangeToPortugese()
    {
        Localization.ChangeLanguage("Portugese");
        PrefsManager.languageMode = true;

        englishLanguageButton.GetComponent<Button>().enabled = true;
        portugueseLanguageButton.GetComponent<Button>().enabled = false;
    }

    public void OnPressedInventory()
    {
        if (activeButton == inventoryButton)
            return;

        ActivateInventoryButton();
        PlayInventoryButtonTapSound();

    }

    public void OnPressedLeaderboard()
    {
        // Unlike the other tab handlers, this one has no guard and leaves tab state alone, showing
        // the leaderboard through LeaderboardHandler.
        LeaderboardHandler.ShowLeaderboard();
        PlayLeaderboardButtonTapSound();

    }

    public void OnPressedStoreButton()
    {
        if (activeButton == storeButton)
            return;

        ActivateStoreButton();
        PlayStoreButtonTapSound();
    }

    public void OnPressedCreditsScreen()
    {
        if (activeButton == creditsButton)
            return;

        ActivateCreditsButton();
        PlayButtonTapSound();
    }

    void ActivateCreditsButton()
    {
        // Unlike the other tabs, credits puts no active sprite on its button and saves none, so
        // disabledButtonSprite still holds the sprite saved by the previous tab.
        if (activeButton != null)
        {
            activeButton.GetComponent<Image>().sprite = disabledButtonSprite;

        }

        if (previousIcon != null)
        {
            StartCoroutine(ScaleDown(previousIcon));
            Debug.Log(previousIcon);
            Debug.Log("print");
        }
        // Credits has no icon, so nothing is left enlarged.
        previousIcon = null;


        activeButton = creditsButton;


        if (activeRightSlotScreen != null)
        {
            activeRightSlotScreen.SetActive(false);
            Debug.Log("ppp");
        }
            

        activeRightSlotScreen = creditsScreen;
        activeRightSlotScreen.SetActive(true);
    }

    void ActivatePlayButton()
    {
        if (activeButton != null)
        {
            activeButton.GetComponent<Image>().sprite = disabledButtonSprite;
        }

        if(previousIcon != null)
        {
            StartCoroutine(ScaleDown(previousIcon));
        }
        previousIcon = null;
        

        activeButton = playButton;
        // Saved before the swap so the next tab switch can put this button's own sprite back.
        disabledButtonSprite = activeButton.GetComponent<Image>().sprite;
        activeButton.GetComponent<Image>().sprite = playButtonActive;

        if (activeRightSlotScreen != null)
            activeRightSlotScreen.SetActive(false);

        activeRightSlotScreen = playScreen;
        activeRightSlotScreen.SetActive(true);
    }

    void ActivateSettingsButton()
    {
        if (activeButton != null)
        {
            activeButton.GetComponent<Image>().sprite = disabledButtonSprite;

        }

        if (previousIcon != null)
        {
            StartCoroutine(ScaleDown(previousIcon));
        }

        // The new icon grows while the old one shrinks, with both running at once.
        StartCoroutine(ScaleUp(settingsIcon));
        previousIcon = settingsIcon;


        activeButton = settingButton;
        disabledButtonSprite = activeButton.GetComponent<Image>().sprite;
        activeButton.GetComponent<Image>().sprite = settingButtonActive;


        if (activeRightSlotScreen != null)
            activeRightSlotScreen.SetActive(false);

        activeRightSlotScreen = settingsScreen;
        activeRightSlotScreen.SetActive(true);
    }

    /// <summary>
    /// Same steps as the settings tab, for the leaderboard button, icon and screen.
    /// </summary>
    void ActivateLeaderboardButton()
    {
        if(activeButton != null)
        {
            activeButton.GetComponent<Image>().sprite = disabledButtonSprite;
        }

        if(previousIcon != null)
        {
            StartCoroutine(ScaleDown(previousIcon));
        }
        StartCoroutine(ScaleUp(leaderboardIcon));
        previousIcon = leaderboardIcon;

        activeButton = leaderboardButton;
        disabledButtonSprite = activeButton.GetComponent<Image>().sprite;
        activeButton.GetComponent<Image>().sprite = leaderboardButtonActive;

        if(activeRightSlotScreen != null)
            activeRightSlotScreen.SetActive(false);

        activeRightSlotScreen = LeaderboardScreen;
        activeRightSlotScreen.SetActive(true);
    }

    void ActivateInventoryButton()
    {
        if(activeButton != null)
        {
            activeButton.GetComponent<Image>().sprite = disabledButtonSprite;
        }

        if (previousIcon != null)
        {
            StartCoroutine(ScaleDown(previousIcon));
        }

        StartCoroutine(ScaleUp(inventoryIcon));
        previousIcon = inventoryIcon;
        
        activeButton = inventoryButton;
        disabledButtonSprite = activeButton.GetComponent<Image>().sprite;
        activeButton.GetComponent<Image>().sprite = inventoryButtonActive;

        if (activeRightSlotScreen != null)
            activeRightSlotScreen.SetActive(false);

        activeRightSlotScreen = inventoryScreen;
        activeRightSlotScreen.SetActive(true);
    }

    void ActivateStoreButton()
    {
        if(activeButton != null)
        {
            activeButton.GetComponent<Image>().sprite = disabledButtonSprite;
        }

        if (previousIcon != null)
        {
            StartCoroutine(ScaleDown(previousIcon));
        }

        StartCoroutine(ScaleUp(storeIcon));
        previousIcon = storeIcon;
        
        activeButton = storeButton;
        disabledButtonSprite = activeButton.GetComponent<Image>().sprite;
        activeButton.GetComponent<Image>().sprite = storeButtonActive;

        if (activeRightSlotScreen != null)
            activeRightSlotScreen.SetActive(false);

        activeRightSlotScreen = storeScreen;
        activeRightSlotScreen.SetActive(true);
    }

    IEnumerator ScaleUp(GameObject gobj)
    {
        // Starts from the icon's current size, so an icon caught mid-shrink grows from where it
        // is. The loop stops when t reaches 1 or the size is already at least maxScale. For
        // example, from 1.0 with speed 0.5 it takes about two seconds to reach 1.1.
        float initialScale = gobj.transform.localScale.x;
        float t = 0.0f;
        while(t < 1 && gobj.transform.localScale.x < maxScale)
        {
            t = t + Time.deltaTime * scalingSpeed;
            float tempScaleVal = Mathf.Lerp(initialScale, maxScale, t);
            gobj.transform.localScale = new Vector3(tempScaleVal, tempScaleVal, tempScaleVal);
            yield return null;
        }
    }

    /// <summary>
    /// Mirror of ScaleUp toward minScale. Switching quickly can leave a ScaleUp and ScaleDown on
    /// the same icon running together; each ends once its t reaches 1, so the later one sets the size.
    /// </summary>
    IEnumerator ScaleDown(GameObject gobj)
    {
        float initialScale = gobj.transform.localScale.x;
        float t = 0.0f;

        while(t < 1 && gobj.transform.localScale.x > minScale)
        {
            t = t + Time.deltaTime * scalingSpeed;
            float tempScaleVal = Mathf.Lerp(initialScale, minScale, t);
            gobj.transform.localScale = new Vector3(tempScaleVal, tempScaleVal, tempScaleVal);
            yield return null;
        }
    }

    /// <summary>
    /// All tap sounds share buttonSoundSource, so a new tap cuts off a sound still playing.
    /// </summary>
    void PlayButtonTapSound()
    {
        buttonSoundSource.clip = buttonTapSound;
        buttonSoundSource.Play();
    }

    void PlayInventoryButtonTapSound()
    {
        buttonSoundSource.clip = inventoryTapSound;
        buttonSoundSource.Play();
    }

    void PlaySettingsButtonTapSound()
    {
        buttonSoundSource.clip = settingsTapSound;
        buttonSoundSource.Play();
    }

    void PlayLeaderboardButtonTapSound()
    {
        buttonSoundSource.clip = leaderboardTapSound;
        buttonSoundSource.Play();
    }
    void PlayStoreButtonTapSound()
    {
        buttonSoundSource.clip = storeTapSound;
        buttonSoundSource.Play();
    }


    void PlayBeginTapSound()
    {
        buttonSoundSource.clip = beginTapSound;
        buttonSoundSource.Play();
    }
    public void PlayUpgradeTapSound()
    {
        buttonSoundSource.clip = weaponsUpgradeSound;
        buttonSoundSource.Play();
    }


    public void OnPressedTap()
    {
        // Tap and tilt update the marks, the saved mode and StaticClass.shootMode together,
        // keeping all three in step.
        tiltButton.transform.GetChild(0).gameObject.SetActive(false);
        tapButton.transform.GetChild(0).gameObject.SetActive(true);
        PrefsManager.shootMode = "Tap";
        StaticClass.shootMode = "Tap";
    }
    public void OnPressedTilt()
    {
        tapButton.transform.GetChild(0).gameObject.SetActive(false);
        tiltButton.transform.GetChild(0).gameObject.SetActive(true);

        PrefsManager.shootMode = "Tilt";
        StaticClass.shootMode = "Tilt";
    }


    public void SetMusicVolume()
    {
        // AudioSource clamps volume to the range 0 to 1, and the saved value is read back from the
        // source, so the clamped value is the one stored.
        bgMusicSource.volume = settingMusicSlider.value;
        PrefsManager.musicVolume = bgMusicSource.volume;
    }

    public void SetSoundVolume()
    {
        buttonSoundSource.volume = settingSoundSlider.value;
        PrefsManager.soundVolume = buttonSoundSource.volume;
    }

    public void SetGunSelectionPlayMode(int gunIndex, GunTypeEnum guntype)
    {
        // Only a type that already has a gun selected can change. For any other type the
        // selections stay as they are and only the saved string is rewritten.
        if (selectedGunsDictIndex.ContainsKey(guntype))
        {
            foreach (PlayModeGunSelection playModeGun in allPlayModeGuns)
            {
                // The deactivate check comes before the activate check, so choosing the gun
                // already selected leaves it active.
                if (playModeGun.gunIndex == selectedGunsDictIndex[guntype])
                {
                    playModeGun.DeactivateGunSelection();
                    Debug.Log(playModeGun);
                }
                if (playModeGun.gunIndex == gunIndex)
                {
                    playModeGun.ActivateGunSelection();
                    Debug.Log(playModeGun);
                }
            }

            // The weapon list is rebuilt from every entry in the dictionary's enumeration order.
            // For example, {A:2, B:5} with gun 4 picked for A gives weapons for guns 4 and 5 and
            // saves "4/5/".
            selectedGunsDictIndex[guntype] = gunIndex;
            UtilityTools.instance.weapons.Clear();
            foreach (KeyValuePair<GunTypeEnum, int> entry in selectedGunsDictIndex)
            {
                foreach (PlayModeGunSelection playModeGun in allPlayModeGuns)
                {
                    if (entry.Value == playModeGun.gunIndex)
                    {
                        UtilityTools.instance.weapons.Add(playModeGun.gunPrefab);
                    }
                }
            }
        }

        string tempSelectedGunsIndex = string.Empty;

        // Writes the '/'-terminated format that Start parses, one index per gun type.
        foreach(KeyValuePair<GunTypeEnum, int> entry in selectedGunsDictIndex)
        {
            tempSelectedGunsIndex = tempSelectedGunsIndex + entry.Value.ToString() + "/";
        }
        PrefsManager.selectedGunsIndex = tempSelectedGunsIndex;

    }

    /// <summary>
    /// Re-reads the saved ZTags amount; call it after anything that changes that amount.
    /// </summary>
    public void UpdateZTagsAmountUI()
    {
        zTagsValueText.text = PrefsManager.zTagsAmount.ToString();
    }

    /// <summary>
    /// The purchase handlers only forward to UtilityTools; the ZTags text is not refreshed here.
    /// </summary>
    public void OnClickPurchase50ZTags()
    {
        UtilityTools.instance.Purchase50ZTags();
    }
    public void OnClickPurchase150ZTags()
    {
        UtilityTools.instance.Purchase150ZTags();
    }
    public void OnClickPurchase250ZTags()
    {
        UtilityTools.instance.Purchase250ZTags();
    }
    public void OnClickPurchase350ZTags()
    {
        UtilityTools.instance.Purchase350ZTags();
    }
    public void OnClickPurchase500ZTags()
    {
        UtilityTools.instance.Purchase500ZTags();
    }
    public void OnClickPurchase750ZTags()
    {
        UtilityTools.instance.Purchase750ZTags();
    }
}
