/*
 * Runs each play session. Awake caches the player, background, UI and sound components, keeps the
 * screen awake and freezes time, so nothing moves until StartGame clears the last run's objects,
 * spawns a new top bar and map, resets the player and sets timeScale to 1. While time runs, Update
 * adds one metre per interval and calls SceenChange whenever the score passes _ScoreMax. Update
 * also reads clicks to use a pending hint, to move from the game-over slide to the score panel, or
 * to leave pause. OverGame, btnPause and StartGame all treat timeScale 0 as stopped and 1 as
 * running.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameControler : MonoBehaviour {
    //sprite bg change
    int _indexSpite = 1;

    /// <summary>
    /// Prefab that StartGame clones into _top_bar at y 5.2.
    /// </summary>
    public GameObject _Top_bar;

    /// <summary>
    /// PlayerControler grants a hint once the coin count goes above this, then sets the count back
    /// to 0.
    /// </summary>
    public int _CoinMax = 40;
    /// <summary>
    /// The next background change fires once the score goes past this. It rises by 500 per change,
    /// so changes come after 451 m, 951 m, 1451 m and so on.
    /// </summary>
    public int _ScoreMax = 450;
    /// <summary>
    /// Seconds per metre at background speed 1. Update divides it by the current speed, so at speed
    /// 2 a metre is added every 0.5 s and at speed 3 every third of a second.
    /// </summary>
    public float _TimeMax = 1f;

    public Scrollbar _PowerCoin;

    //sound
    public bool _IsSound = true;
    public bool _IsVibrate = true;


    //text
    public Text[] _lbScoreOver;//0 current 1 best

    //sprtie
    public Sprite[] _ListBg;

    //sprite bg change
    public GameObject _BgChange;

    //text
    public Text _lbScore;

    public int _Coin;
    public bool _ShowHint;
    public GameObject _Map;
    public int _Score;
    /// <summary>
    /// Builds from scaled frame time, so no score is added while timeScale is 0.
    /// </summary>
    float _TimeCount;
    /// <summary>
    /// While true, the next click in Update clears it and shows the game-over panel and score.
    /// </summary>
    public bool _OverGame;
    public bool _IsPause;

    PlayerControler _PlayerControler;
    Bg_FontControler _bg_fontControler;
    UIManager _UIManager;

    //Sound
    BackgoundSoundControler _Bg_Sound;
    SoundPlayerControler _Player_Sound;
    SoundControler _Game_Sound;

    public GameObject _ImgTapToSceen;



    /// <summary>
    /// The live top bar from StartGame. SceenChange lowers it and PlayerControler aims the Saiyan
    /// climb at 4 units below it.
    /// </summary>
    public GameObject _top_bar;

    public GameObject _PowerLine;

    /// <summary>
    /// Runs before any frame. Time is frozen here so the player and the score stay still behind the
    /// start menu.
    /// </summary>
    private void Awake() {
        //check screen on
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        //find 
        _PlayerControler = FindObjectOfType<PlayerControler>();
        //background with font
        _bg_fontControler = FindObjectOfType<Bg_FontControler>();
        //UI 
        _UIManager = FindObjectOfType<UIManager>();
        //sound
        _Bg_Sound = FindObjectOfType<BackgoundSoundControler>();
        _Player_Sound = FindObjectOfType<SoundPlayerControler>();
        _Game_Sound = FindObjectOfType<SoundControler>();

        //pause
        Time.timeScale = 0f;


    }


    // Update is called once per frame
    void Update() {
        _TimeCount += Time.deltaTime;
        // Example: with _TimeMax 1 and speed 2, the count passes 0.5 s, resets to 0, and the score
        // goes up by one.
        if (_TimeCount > _TimeMax / _bg_fontControler._Speed) {
            _TimeCount = 0;
            _Score++;

            //set text
            _lbScore.text = _Score + " m";

            if (_Score > _ScoreMax) {
                SceenChange();
            }
        }

        if (Input.GetMouseButtonDown(0)) {
            // A tap uses the hint only while running and when the player is not already Saiyan.
            if (_ShowHint && Time.timeScale == 1 && _PlayerControler._Power != PlayerControler.Power.Saiyan) {
                TapToScreenWhenShowHint();
            }
        }

        // The same click can also reach the pause check below. Each handler clears its own flag so
        // it acts once.
        if (_OverGame) {
            if (Input.GetMouseButtonDown(0)) {
                _OverGame = false;
                _UIManager.ShowPannelGameOver();//show pannel restart game
                _UIManager.HidePannelSlide();

                ShowScore();
            }
        }

        //pause
        if (_IsPause) {
            if (Input.GetMouseButtonDown(0)) {
                _IsPause = false;
                _UIManager.HidePannelPause();

                Time.timeScale = 1f;
            }
        }

        OnKeyBack();
    }

    /// <summary>
    /// Clears _ShowHint first, so one tap gives at most one Saiyan power.
    /// </summary>
    void TapToScreenWhenShowHint() {
        _ShowHint = false;
        _PlayerControler.Power_Saiyan();
        _ImgTapToSceen.SetActive(false);

    }

    /// <summary>
    /// Spawns two power lines at x -0.4: one 0.5 above the player that moves up, and one at player
    /// height that moves down. LineControler removes both once neither is moving.
    /// </summary>
    public void InitPowerLine() {
        _Game_Sound.PlayPower_On(true);
        //1
        GameObject temp = Instantiate(_PowerLine, new Vector3(-0.4f,
            _PlayerControler.gameObject.transform.position.y + 0.5f, 0f),
            Quaternion.identity);
        LineControler line = temp.GetComponent<LineControler>();
        line._IsMove = true;
        line._MoveUp = true;

        //2 
        GameObject Powerline2 = Instantiate(_PowerLine, new Vector3(-0.4f,
           _PlayerControler.gameObject.transform.position.y, 0f),
           Quaternion.identity);
        LineControler line2 = Powerline2.GetComponent<LineControler>();
        line2._IsMove = true;
        line2._MoveUp = false;
    }

    /// <summary>
    /// Example: StartGame sets the index to 1. The first change makes it 2 and uses _ListBg[1],
    /// then 3 uses _ListBg[2], then 4 uses _ListBg[0]. Only backgrounds that exist right now get
    /// the new sprite.
    /// </summary>
    void SceenChange() {

        _Game_Sound.PlayScene_Change(true);//sound

        //check and change bg

        if (_top_bar.transform.position.y > 3) {
            // Starting from 5.2, the bar drops 0.2 per change until it reaches about y 3, which
            // narrows the play area.
            _top_bar.transform.position = new Vector3(0, _top_bar.transform.position.y - 0.2f, 0);
        }



        _ScoreMax += 500;

        _indexSpite++;

        Instantiate(_BgChange, new Vector3(0, 0, 0), Quaternion.identity);

        //if _indexSpite % 3 = 1 _ListBg[0]
        if (_indexSpite % 3 == 1) {
            //find all bg and set sprite
            Bg_LastControler[] _BgCtrl = FindObjectsOfType<Bg_LastControler>();
            foreach (Bg_LastControler item in _BgCtrl) {
                item.gameObject.GetComponent<SpriteRenderer>().sprite = _ListBg[0];
            }
        }
        //if _indexSpite % 3 = 2 _ListBg[1]
        else if (_indexSpite % 3 == 2) {
           Bg_LastControler[] _BgCtrl = FindObjectsOfType<Bg_LastControler>();
            foreach (Bg_LastControler item in _BgCtrl) {
                item.gameObject.GetComponent<SpriteRenderer>().sprite = _ListBg[1];
            }
        }
        //another _ListBg[2]
        else {
           Bg_LastControler[] _BgCtrl = FindObjectsOfType<Bg_LastControler>();
            foreach (Bg_LastControler item in _BgCtrl) {
                item.gameObject.GetComponent<SpriteRenderer>().sprite = _ListBg[2];
            }
        }

    }

    /// <summary>
    /// Acts only while running. Freezing time here also keeps later calls, such as those from
    /// PlayerControler each frame while dead, from repeating the sound and panel.
    /// </summary>
    public void OverGame() {
        if (!_OverGame && Time.timeScale == 1) {//if != _OverGame
            Time.timeScale = 0f;
            _Player_Sound.PlayOver(true);
            _UIManager.ShowPannelSlide();
            _Bg_Sound.PlayBackground(false);
        }
    }

    /// <summary>
    /// Uses timeScale, not _IsPause, to decide between pausing and resuming.
    /// </summary>
    public void btnPause() {
        if (Time.timeScale == 0f) {
            Time.timeScale = 1f;
            _UIManager.HidePannelPause();
            _IsPause = false;
        } else {
            Time.timeScale = 0;
            _IsPause = true;
            _UIManager.ShowPannelPause();
        }

    }

    /// <summary>
    /// An empty file counts as best score 0. The file is rewritten only when this run beats the
    /// stored score.
    /// </summary>
    public void ShowScore() {
        string textRead = ReadWriteFileText.GetStringFromPrefab("Score.txt");
        int score = 0;
        if (textRead != string.Empty) {
            score = int.Parse(textRead.Trim());
        }
        //check best score
        if (_Score > score) {
            score = _Score;
            //save score
            ReadWriteFileText.SaveStringToPrefab("Score.txt",
            score + string.Empty);
        }
        _lbScoreOver[0].text = _Score + " m";
        _lbScoreOver[1].text = score + " m";

    }

    /// <summary>
    /// Returns at once if the game is already running, so a second press can't reset a run in
    /// progress. Old tagged objects are destroyed before the new top bar and map are made.
    /// </summary>
    public void StartGame() {
        if (Time.timeScale != 1) {
            _Bg_Sound.PlayBackground(true);
        } else {
            return;
        }

        _UIManager.HidePannelPower();
        _IsPause = false;
        _OverGame = false;
        _ScoreMax = 450;
        _indexSpite = 1;
        _Score = 0;
        _PowerCoin.size = 0;
        _lbScore.text = _Score + " m";
        _ImgTapToSceen.SetActive(false);

        //destroy old top bar
        GameObject topbar = GameObject.FindGameObjectWithTag("Top_bar");
        if (topbar != null) {
           Destroy(topbar);
        }

        GameObject powerHint = GameObject.FindGameObjectWithTag("Power_Hint");
        if (powerHint != null) {
            Destroy(powerHint);
        }

        //destroy old power line
        GameObject[] powerLine = GameObject.FindGameObjectsWithTag("Power_Line");
        for (int i = 0; i < powerLine.Length; i++) {
            Destroy(powerLine[i]);
        }

        //destroy old power
         GameObject[] power = GameObject.FindGameObjectsWithTag("Power");
        for (int i = 0; i < power.Length; i++) {
            Destroy(power[i]);
        }

        //destroy old coin
         GameObject[] _Food = GameObject.FindGameObjectsWithTag("Food");
        for (int i = 0; i < _Food.Length; i++) {
            Destroy(_Food[i]);
        }

        Destroy(GameObject.FindGameObjectWithTag("Map"));

        _top_bar = Instantiate(_Top_bar, new Vector3(0, 5.2f, 0), Quaternion.identity);

        Instantiate(_Map, new Vector3(0, 0, 0), Quaternion.identity);
        

        PlayerControler _player = FindObjectOfType<PlayerControler>();
        _player.gameObject.transform.position = new Vector3(0, -3, 0);
        //health
        _player._Health = _player._MaxHealth;
        _player._ScrollbarHealth.size = _player._Health / (float)_player._MaxHealth;
        //power
        _player._Power = PlayerControler.Power.None;
        // Undoes the kinematic body that Saiyan may have left, so gravity works again.
        _player.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
        _player.BackgroundSpeedDefault();


        _ShowHint = false;


        _Coin = 0;
        //restar time

        Time.timeScale = 1;



    }

    /// <summary>
    /// Escape freezes time and asks about exiting, except on the start menu.
    /// </summary>
    void OnKeyBack() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (!_UIManager.CheckShowPannelStarGame()) {
                Time.timeScale = 0;
                _UIManager.ShowPannelExit();
            }
        }
    }
}
