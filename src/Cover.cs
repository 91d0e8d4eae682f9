/*
 * Controls the title screen. Awake runs ModeInfo's GameStartSet before anything else, and Start
 * plays the cover tween and shows the locked or unlocked free-mode image. The buttons toggle the
 * settings panel, set sound and music volumes to 0 or 1, and load the Garage scene through the
 * "Loading" scene. The mode buttons also record pro or free mode in PlayerPrefs, and free mode is
 * entered only when ModeInfo reports it unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cover : MonoBehaviour
{
    void Awake()
    {
        ModeInfo.GetSington().GameStartSet();

    }




    /// <summary>
    /// Tracks whether the Setting panel was last shown, so that OnSetting alternates between show
    /// and hide; OnCloseSetting resets it.
    /// </summary>
    private bool isSettingOpen = false;



    public GameObject LockFreemodeImage;
    public GameObject nomalFreemodeImage;

    public void CheckFreeModeIsUnlock()
    {
        if(!ModeInfo.GetSington().UnlockFreeMode())
        {
            LockFreemodeImage.SetActive(true);
            nomalFreemodeImage.SetActive(false);
        }
        else
        {
            LockFreemodeImage.SetActive(false);
            nomalFreemodeImage.SetActive(true);
        }
    }

    // Use this for initialization
    void Start()
    {
        UITween.ShowTween("Cover");
        CheckFreeModeIsUnlock();
        Main.Sington();
    }

    void Update()
    {
        // Escape is the phone's back key: it opens the exit prompt.
        if (Input.GetKeyDown(KeyCode.Escape) && FindObjectOfType<ExitGame>() == null)
        {
            // The prompt is loaded only when no ExitGame already exists, so repeated Escape
            // presses don't stack copies.
            Instantiate(Resources.Load("ExitGame"));
        }
    }

    public void OnSound(bool ison)
    {
        if (ison)
        {
           
            PersistentAudioSettings.MixerVolume = 1;
        }
        else
        {
           
            PersistentAudioSettings.MixerVolume = 0;
        }
    }
    public void OnMusic(bool ison)
    {
        if (ison)
        {
          
            PersistentAudioSettings.MusicVolume = 1;
        }
        else
        {
           
            PersistentAudioSettings.MusicVolume = 0;
        }


    }

    public void OnSetting()
    {

        if (!isSettingOpen)
        {
            isSettingOpen = true;
            UITween.ShowTween("Setting");
        }
        else
        {
            isSettingOpen = false;
            UITween.HideTween("Setting");
        }


    }
    public void OnCloseSetting()
    {
        isSettingOpen = false;
        UITween.HideTween("Setting");
    }

    public void OnHelp()
    {

        ChangeScene.StartChange("Help", 2);
    }

    public void OnPlayer()
    {
        Loading.LoadScene("Garage", "Loading");
    }
    public void OnProMode()
    {
        Loading.LoadScene("Garage", "Loading");
        
       
        // IsFreeMode holds the PlayerPrefs key; 0 marks pro mode here and 1 marks free mode in
        // OnFreeMode.
        PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 0);
        
    }
    public void  OnFreeMode()
    {
        if (ModeInfo.GetSington().UnlockFreeMode())
        {
            Loading.LoadScene("Garage", "Loading");
        
            PlayerPrefs.SetInt(ModeInfo.GetSington().IsFreeMode, 1);
            // HaveEnteredFreeMode is set only on a successful entry into free mode.
            PlayerPrefs.SetInt(ModeInfo.GetSington().HaveEnteredFreeMode, 1);
        }
        else
        {
            // While free mode is locked, the button shows an explanatory panel instead;
            // HideFreePanel closes it.
            UITween.ShowTween("FreeModePanel");
            
        }
    }
    public void HideFreePanel()
    {
        UITween.HideTween("FreeModePanel");
    }
}
