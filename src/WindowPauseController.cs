/*
 * Drives one pause screen shared through a static instance. GeneratePause finds or instantiates it
 * and syncs its music and sound icons. Show then picks the in-game or menu panel and loads the
 * saved inverse and accelerometer settings. The toggle handlers save those settings to PlayerPrefs
 * and apply them live to the fight UI. A static onClose callback stored by Show runs on hide, on
 * leaving for the hangar and on restart; it is not cleared after running, so it stays until the
 * next Show replaces it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CnControls;
using Dordevel;

public class WindowPauseController : MonoBehaviour
{
    /// <summary>
    /// Set by every Show call, to null when none is passed; HideInstance, GoHangar and
    /// RestoreRestart invoke it.
    /// </summary>
    static System.Action onClose;

    private static WindowPauseController instance = null;

    public Text priceRestart;
    public Text continueText;

    public GameObject popupRepeat;
    public GameObject popupLeave;

    public Toggle[] inverseControl;
    public Toggle[] accelerometerControl;
    public Sprite toggleOff;
    public Sprite toggleOn;

    public Sprite soundOff;
    public Sprite soundOn;
    public Sprite musicOff;
    public Sprite musicOn;
    public Image MusicButton;
    public Image SoundButton;

    public GameObject GameWindow;
    public GameObject MenuWindow;

    /// <summary>
    /// True when Show found the game window current; it gates whether the toggle handlers touch the
    /// fight UI and log analytics.
    /// </summary>
    bool inGame;

    private void Awake()
    {
        // Awake runs GeneratePause so the static instance is set, then hides; hiding plays the
        // click sound and runs any stored onClose.
        GeneratePause();

        Hide();
    }

    public static void Show(System.Action onClose = null, bool start = false)
    {
        GeneratePause();

        instance.inGame = (WindowsManager.currentWindow == Constants.Window.Game);
        if (null != instance)
        {
            // Exactly one of the two panels is visible, chosen by inGame.
            instance.GameWindow.SetActive(instance.inGame);
            instance.MenuWindow.SetActive(!instance.inGame);

            WindowPauseController.onClose = onClose;
        
            instance.gameObject.SetActive(true);
            
            // An unset key reads as 1, so both settings start enabled; any stored non-zero value
            // counts as on.
            _inverseActive = PlayerPrefs.GetInt("inverse", 1) != 0;
            _accelerometerActive = PlayerPrefs.GetInt("accel", 1) != 0;

            // Only isOn is set here; the on and off sprites are swapped by the toggle handlers.
            foreach (var itm in instance.inverseControl)
            {
              itm.isOn = _inverseActive;
            }

            foreach (var itm in instance.accelerometerControl)
            {
                itm.isOn = _accelerometerActive;
            }
        
            if(start)
            {
                instance.continueText.text =  Localizator.s("button_more").ToUpper() ;
            }else
            {
                instance.continueText.text =  Localizator.s("continue");
            }
        }


    }

    public void Hide()
    {
        HideInstance();
    }

    /// <summary>
    /// Static so other code can close the pause screen without a reference; the callback runs
    /// before the object is deactivated.
    /// </summary>
    public static void HideInstance()
    {
        Dordevel.SoundManager.Play("click");
        
        if (null != onClose)
        {
            onClose();
        }
        
        if (null != instance)
        {
            instance.gameObject.SetActive(false);
        }
    }

    public void HideButtons()
    {
        popupRepeat.SetActive(false);
        popupLeave.SetActive(false);
    }

    public void ShowButtons()
    {
        popupRepeat.SetActive(true);
        popupLeave.SetActive(true);
    }


    /// <summary>
    /// Runs the stored onClose once and hides this window, with one click sound, before leaving for
    /// the hangar.
    /// </summary>
    public void GoHangar()
    {
        if (null != onClose)
        {
            onClose();
        }
        
        gameObject.SetActive(false);
        
        Dordevel.SoundManager.Play("click");
        
        WorldManager.instance.GoHangar();

        Analytics.LogEvent("Pause_GoHangarClick");
    }

    static bool _inverseActive;
    static bool _accelerometerActive;

    /// <summary>
    /// Flips the cached flag rather than reading the toggle, so it relies on Show having reloaded
    /// the flag from PlayerPrefs.
    /// </summary>
    public void OnToggleInverse()
    {
        _inverseActive = !_inverseActive;
        PlayerPrefs.SetInt("inverse", _inverseActive ? 1 : 0);
        foreach (var itm in inverseControl)
        {
          itm.image.sprite = _inverseActive ? toggleOn : toggleOff;

        }
        
        if (inGame)
        {
            var joystick = WorldManager.instance.fightUI.GetJoystick();
            if (null != joystick)
            {
                // Maps the flag to a sign: on gives 1, off gives -1.
                joystick.inverse = _inverseActive ? 1 : -1;
            }

            var accel = WorldManager.instance.fightUI.GetAccel();
            if (null != accel)
            {
                accel.inverse = _inverseActive ? 1 : -1;
            }

            Analytics.LogEvent("ToggleControleInverse", new Dictionary<string, object>() { {"NewValue", _inverseActive.ToString()} } );
        }
    }

    public void OnToggleAccel()
    {
        _accelerometerActive = !_accelerometerActive;
        PlayerPrefs.SetInt("accel", _accelerometerActive ? 1 : 0);
        foreach (var itm in accelerometerControl)
        {
            itm.image.sprite = _accelerometerActive ? toggleOn : toggleOff;
        }
        

        if (inGame)
        {
            // The accelerometer HUD is switched only where the fight UI has one.
            if (null != WorldManager.instance && null != WorldManager.instance.fightUI.GetJoystick())
            {
                var joystickGO = WorldManager.instance.fightUI.GetJoystick().gameObject;
                if (null != joystickGO)
                {
                    // One control stays visible: with the accelerometer on, the joystick is hidden
                    // and the accelerometer HUD shown, and the reverse when off.
                    joystickGO.SetActive(!_accelerometerActive);
                }

                var accelHud = WorldManager.instance.fightUI.GetAccel();
                if (null != accelHud)
                {
                    accelHud.gameObject.SetActive(_accelerometerActive);
                }
            }
            
           Analytics.LogEvent("ToggleControlAccel", new Dictionary<string, object>() { {"NewValue", _accelerometerActive.ToString()} } );
        }
    }
    
    /// <summary>
    /// Unlike GoHangar, this does not deactivate the pause screen before handing over to
    /// WorldManager.
    /// </summary>
    public void RestoreRestart()
    {
        if(null != onClose)
        {
            onClose();
        }
        SoundManager.Play("click");
        WorldManager.instance.RestoreRestart();
        Analytics.LogEvent("Pause_RestartClick");
    }

    public static void GeneratePause()
    {
        if (null == instance)
        {
            // An existing scene instance is preferred; the UI/PauseScreen resource is instantiated
            // only when none is found.
            instance = FindObjectOfType<WindowPauseController>();
            if (null == instance)
            {
                var obj = Instantiate(Resources.Load("UI/PauseScreen") as GameObject);
                instance = obj.GetComponent<WindowPauseController>();
            }  
        }
        
        // Runs on every call, even with an existing instance, so the icons reflect levels changed
        // elsewhere.
        instance.MusicButton.sprite = SoundManager.GetMusicLevel() == 0 ? instance.musicOff : instance.musicOn;
        instance.SoundButton.sprite = SoundManager.GetSoundLevel() == 0 ? instance.soundOff : instance.soundOn;    
    }
    
    public void OnMusicChanged()
    {
        // Any non-zero level becomes 0 and 0 becomes 1, so a partial level is not kept.
        SoundManager.SetMusicLevel(SoundManager.GetMusicLevel() == 0 ? 1 : 0);

            MusicButton.sprite = SoundManager.GetMusicLevel() == 0 ? musicOff : musicOn;
    }

    public void OnSoundChanged()
    {
        SoundManager.SetSoundLevel(SoundManager.GetSoundLevel() == 0 ? 1 : 0);
        SoundButton.sprite = SoundManager.GetSoundLevel() == 0 ? soundOff : soundOn;
    }
    
    public void MoreGames()
    {
        GameController.instance.MoreGames();
    }
}
