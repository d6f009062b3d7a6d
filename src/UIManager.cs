/*
 * Switches the game's panels and stores settings. Each panel is a fixed slot in ListPopup, as
 * listed below, and each button plays a click, hides one panel and shows the next. Play goes from
 * start to instructions to btnGogogo, which calls GameControler.StartGame. Start loads the sound
 * and vibrate flags from setting.txt. Each toggle writes both flags back and changes its button
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {
    GameControler _GameControler;

    //pannel
    //set 0 =start game
    //1 = set
    //2 = gameover
    //3 = instruction
    //4 = slide
    //5 = pause
    //6 = power
    //7 = exit
    public GameObject[] ListPopup;

    //secting sprite
    public Sprite[] _SpritePopupSetting;
    /// <summary>
    /// Slot 0 shows sound with sprites 0 (on) and 1 (off). Slot 1 shows vibrate with sprites 2 (on)
    /// and 3 (off).
    /// </summary>
    public Image[] _ImgPopupSetting;


    SoundControler _Game_Sound;

    // Use this for initialization
    void Start() {
        _GameControler = FindObjectOfType<GameControler>();
        _Game_Sound = FindObjectOfType<SoundControler>();

        //read file sound setting
        string textRead = ReadWriteFileText.GetStringFromPrefab("setting.txt");
        // The stored text looks like "True#False": the sound flag, then the vibrate flag, as
        // written by btnSound and btnVibrate.
        if (textRead.Trim() != string.Empty) {//load file
            string[] txt = textRead.Split('#');
            _GameControler._IsSound = bool.Parse(txt[0]);
            _GameControler._IsVibrate = bool.Parse(txt[1]);
        } else {//if File sound not exit
            _GameControler._IsSound = true;
            _GameControler._IsVibrate = true;
        }

        //set sprite btn setting
        if (_GameControler._IsSound) {
            _ImgPopupSetting[0].sprite = _SpritePopupSetting[0];
        } else {
            _ImgPopupSetting[0].sprite = _SpritePopupSetting[1];
        }
        if (_GameControler._IsVibrate) {
            _ImgPopupSetting[1].sprite = _SpritePopupSetting[2];
        } else {
            _ImgPopupSetting[1].sprite = _SpritePopupSetting[3];
        }
    }


    public void btnStartGame() {
        _Game_Sound.PlayClickSound(true);

        HidePannelStartGame();
        ShowPannelInstruetion();
    }

    public void btnSetting() {
        _Game_Sound.PlayClickSound(true);

        HidePannelStartGame();
        ShowPannelSetting();
    }

    public void btnRateGame() {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample_Games&hl=en");
    }

    public void btnMoreGame() {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample_Games&hl=en");
    }
    public void btnExitGame() {
        Application.Quit();
    }

    /// <summary>
    /// GameControler uses this so Escape does nothing on the start menu.
    /// </summary>
    public bool CheckShowPannelStarGame() {
        if (ListPopup[0].activeSelf) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The instructions are hidden before StartGame runs; StartGame does nothing if time is already
    /// running.
    /// </summary>
    public void btnGogogo() {
        _Game_Sound.PlayClickSound(true);

        HidePannelInstruetion();

        _GameControler.StartGame();
    }

    public void btnSound() {
        _Game_Sound.PlayClickCheck(true);

        //check sound
        if (_GameControler._IsSound) {
            // Both flags are written on every toggle, so the file always holds the current pair.
            _GameControler._IsSound = false;
        } else {
            _GameControler._IsSound = true;
        }
        //save file
        ReadWriteFileText.SaveStringToPrefab("setting.txt",
        _GameControler._IsSound + "#" + _GameControler._IsVibrate);
        //set sprite btn
        if (_GameControler._IsSound) {
            _ImgPopupSetting[0].sprite = _SpritePopupSetting[0];
        } else {
            _ImgPopupSetting[0].sprite = _SpritePopupSetting[1];
        }


    }

    public void btnVibrate() {
        _Game_Sound.PlayClickCheck(true);

        //check Vibrate
        if (_GameControler._IsVibrate) {
            // Same save format as btnSound, so either toggle keeps the other flag.
            _GameControler._IsVibrate = false;
        } else {
            _GameControler._IsVibrate = true;
        }
        //save file
        ReadWriteFileText.SaveStringToPrefab("setting.txt",
        _GameControler._IsSound + "#" + _GameControler._IsVibrate);
        //set sprite btn
        if (_GameControler._IsVibrate) {
            _ImgPopupSetting[1].sprite = _SpritePopupSetting[2];
        } else {
            _ImgPopupSetting[1].sprite = _SpritePopupSetting[3];
        }

    }


    public void btnBack() {
        _Game_Sound.PlayClickSound(true);

        HidePannelSetting();
        ShowPannelStartGame();
    }

    public void btnMenu() {
        _Game_Sound.PlayClickSound(true);

        HidePannelGameOver();
        ShowPannelStartGame();
    }

    /// <summary>
    /// Replay goes back through the instructions, so a new run still starts through btnGogogo.
    /// </summary>
    public void btnReplay() {
        _Game_Sound.PlayClickSound(true);

        HidePannelGameOver();
        ShowPannelInstruetion();
    }

    /// <summary>
    /// Confirms the exit prompt. Time stays frozen and every in-game panel is hidden before the
    /// start menu shows.
    /// </summary>
    public void btnYes() {
        Time.timeScale = 0;
        _Game_Sound.PlayClickSound(true);


        HidePannelGameOver();
        HidePannelInstruetion();
        HidePannelPower();
        HidePannelSetting();
        HidePannelPause();
        HidePannelSlide();
        HidePannelExit();

        ShowPannelStartGame();
    }

    /// <summary>
    /// Cancels the exit prompt. Escape froze time, so time restarts and any pause state is cleared
    /// too.
    /// </summary>
    public void btnNo() {
        Time.timeScale = 1;
        HidePannelPause();
        _GameControler._IsPause = false;
        _Game_Sound.PlayClickSound(true);

        HidePannelExit();
    }




    #region 
    /// <summary>
    /// Each show or hide sets one fixed ListPopup slot, so ListPopup needs all 8 slots in the order
    /// listed above.
    /// </summary>
    public void ShowPannelStartGame() {
        ListPopup[0].SetActive(true);
    }
    public void HidePannelStartGame() {
        ListPopup[0].SetActive(false);
    }

    public void ShowPannelSetting() {
        ListPopup[1].SetActive(true);
    }

    public void HidePannelSetting() {
        ListPopup[1].SetActive(false);
    }

    public void ShowPannelGameOver() {
        ListPopup[2].SetActive(true);
    }
    public void HidePannelGameOver() {
        ListPopup[2].SetActive(false);
    }


    public void ShowPannelInstruetion() {
        ListPopup[3].SetActive(true);
    }
    public void HidePannelInstruetion() {
        ListPopup[3].SetActive(false);
    }

    public void ShowPannelSlide() {
        ListPopup[4].SetActive(true);
    }
    public void HidePannelSlide() {
        ListPopup[4].SetActive(false);
    }

    public void ShowPannelPause() {
        ListPopup[5].SetActive(true);
    }
    public void HidePannelPause() {
        ListPopup[5].SetActive(false);
    }

    public void ShowPannelPower() {
        ListPopup[6].SetActive(true);
    }
    public void HidePannelPower() {
        ListPopup[6].SetActive(false);
    }
    public void ShowPannelExit() {
        ListPopup[7].SetActive(true);
    }
    public void HidePannelExit() {
        ListPopup[7].SetActive(false);
    }

    #endregion
}
