/*
 * Controls the player's movement, health and powers. Each frame, Update steers from tilt or from
 * the side of the screen being touched, drifts along with a moving footboard, runs the Saiyan
 * climb, counts down the power bar and reports death to GameControler. Collisions handle
 * footboards and top-bar damage, and triggers handle coins and food. Foot, Shine and Saiyan each
 * replace the current "Power" object, show the power panel and start a 10-second coroutine. That
 * coroutine clears the power only if _Power still holds the same kind. GameControler reads _Power
 * too.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerControler : MonoBehaviour {
    public Scrollbar _ScrollbarHealth;

    /// <summary>
    /// ShowPower picks from this by index: 0 foot, 1 shine, 2 Saiyan, 3 hint.
    /// </summary>
    public GameObject[] _ListPower;//ani health
    public Scrollbar _ScrollPower;
    public Text _lbTest;


    public GameObject _HurtAni;

    public int _MaxHealth = 7;
    public int _Health = 7;


    /// <summary>
    /// Seconds left on the power bar. ShowPower resets it to 10, Update removes one per second, and
    /// the bar shows _PowerNum / 10.
    /// </summary>
    public int _PowerNum = 10;


    public float _Speed = 2;

    Animator ani;

    /// <summary>
    /// True between touching a footboard and leaving it.
    /// </summary>
    bool _IsIdle;

    /// <summary>
    /// Camera bounds taken once at Start, used for the side clamp and the fall-death check.
    /// </summary>
    Bounds bound;
    GameControler _GameControler;

    public enum Power {
        None,
        Foot,
        Shine,
        Saiyan
    }
    public Power _Power;

    /// <summary>
    /// The last footboard touched. It keeps its value after leaving, but Update uses it only while
    /// _IsIdle.
    /// </summary>
    GameObject _Footboard;

    SoundPlayerControler _Player_Sound;
    SoundControler _Game_Sound;

    /// <summary>
    /// One handle per timed power, so picking up the same power again can stop the older timer.
    /// </summary>
    Coroutine _FootRoutine;
    Coroutine _ShineRoutine;
    Coroutine _SaiyanRoutine;





    // Use this for initialization
    void Start() {
        _GameControler = FindObjectOfType<GameControler>();
        _Game_Sound = FindObjectOfType<SoundControler>();
        _Player_Sound = FindObjectOfType<SoundPlayerControler>();

        ani = gameObject.GetComponent<Animator>();

        bound = Helper.OrthographicBounds(Camera.main);

    }

    // Update is called once per frame
    void Update() {

        // Touch replaces tilt with a full push to the right or left, depending on which side of
        // world x 0 is pressed.
        Vector3 Acce = Input.acceleration;

        //Check mouse
        if (Input.GetMouseButton(0)) {
            if (Camera.main.ScreenToWorldPoint(Input.mousePosition).x > 0) {
                Acce = new Vector3(1, 0, 0);
            } else {
                Acce = new Vector3(-1, 0, 0);
            }
        }


        Move(Acce);

        //Check test
        if (_IsIdle) {
            if (_Footboard != null) {
                FootboardControler _FootboardControler = _Footboard.GetComponent<FootboardControler>();
                // Type 0 footboards carry the player left and type 1 right, at 1 unit per second.
                if (_FootboardControler._Type == 0) {//move left
                    gameObject.transform.Translate(Vector3.left * 1f * Time.deltaTime);
                }
                if (_FootboardControler._Type == 1) {//move right
                    gameObject.transform.Translate(Vector3.right * 1f * Time.deltaTime);
                }
            }
        }

        //Check power
        if (_Power == Power.Saiyan) {
            //di chuyển lên trên
            if (Mathf.Abs(transform.position.y - (_GameControler._top_bar.transform.position.y - 4)) > 0.5f) {
                // Moves 30% of the gap per second toward 4 units below the top bar, and stops
                // within 0.5 of it.
                transform.Translate(new Vector3(0, _GameControler._top_bar.transform.position.y - 4 - transform.position.y, 0) * Time.deltaTime * 0.3f);
            }

            //Check line
            GameObject[] powerLine = GameObject.FindGameObjectsWithTag("Power_Line");
            // Keeps power lines coming for the whole Saiyan power.
            if (powerLine.Length == 0) {
                _GameControler.InitPowerLine();
            }

        }

        //Check count power
        if (_Power != Power.None) {
            // Example: 10 seconds into a power, _PowerNum has gone from 10 to 0 and the bar is
            // empty, about when the 10-second coroutine ends it.
            _TimePowerCount += Time.deltaTime;
            if (_TimePowerCount > 1) {
                _TimePowerCount = 0;
                _PowerNum--;
                _ScrollPower.size = _PowerNum / 10f;
            }
        }


        //Check die
        if (CheckDie()) {
            _GameControler.OverGame();
        }
    }

    float _TimePowerCount;
    /// <summary>
    /// The clamp runs before this frame's step, so the player can sit past the edge by one step
    /// until the next frame.
    /// </summary>
    void Move(Vector3 Acce) {

        //check bound
        if (transform.position.x > bound.max.x) {
            transform.position = new Vector3(bound.max.x - 0.1f, transform.position.y, transform.position.z);
        }
        if (transform.position.x < bound.min.x) {
            transform.position = new Vector3(bound.min.x + 0.1f, transform.position.y, transform.position.z);
        }

        //Check move
        if (Acce.x > 0.2f) {
            transform.Translate(Vector3.right * _Speed * Time.deltaTime);
            ani.Play("Player_MoveRight");

        } else if (Acce.x < -0.2f) {
            transform.Translate(Vector3.left * _Speed * Time.deltaTime);
            ani.Play("Player_MoveLeft");
        } else {
            if (!_IsIdle) {//Freefall
                ani.Play("Player_FreeFall");
            } else {
                ani.Play("Player_Idle");//Idle
            }
        }


    }

    private void OnCollisionEnter2D(Collision2D other) {
        if (other.gameObject.tag == "Footboard") {
            _IsIdle = true;
            // No vibration when Saiyan, since the Saiyan power destroys footboards through its
            // lines.
            if (_Power != Power.Saiyan) {
                if (_GameControler._IsVibrate) {
                    Handheld.Vibrate();
                }
            }

            _Footboard = other.gameObject;
            ani.Play("Player_Idle");
        }
        //Top_Bar
        if (other.gameObject.tag == "Top_bar") {
            // Shine blocks damage. Without it, each contact with the top bar costs one health.
            if (_Power != Power.Shine) {//Neu khong bat khien
                _Health--;
                Instantiate(_HurtAni);
                _Player_Sound.PlayHurt(true);

                if (_GameControler._IsVibrate) {
                    Handheld.Vibrate();
                }


                _ScrollbarHealth.size = _Health / (float)_MaxHealth;
                Debug.Log(_ScrollbarHealth.size);

                if (_Health <= 0) {
                    _GameControler.OverGame();
                }

            }

        }
    }

    private void OnCollisionExit2D(Collision2D other) {
        if (other.gameObject.tag == "Footboard") {
            _IsIdle = false;
            ani.Play("Player_FreeFall");
        }
    }

    private void OnTriggerEnter2D(Collider2D other) {
        //Coin
        if (other.gameObject.tag == "Coin") {
            _Game_Sound.PlayCoinSound(true);
            //counting
            _GameControler._Coin++;
            // Integer division: every 4 coins adds a tenth to the bar. At 40 coins it is full, and
            // the 41st coin goes past _CoinMax 40, gives a hint and sets the count back to 0.
            int _IndexText = _GameControler._Coin / 4;
            //set ui
            if (!_GameControler._ShowHint) {
                _GameControler._PowerCoin.size = _IndexText / 10f;
            }
            //check specify power hint
            if (_GameControler._Coin > _GameControler._CoinMax) {
                _GameControler._Coin = 0;
                Power_Hint();
            }

            //set ani
            Animator _CoinAni = other.gameObject.GetComponent<Animator>();
            _CoinAni.Play("CoinDestroy");
        }


        //Specify Power
        if (other.gameObject.tag == "Food") {
            //find id power
            FoodManager _FoodManager = other.gameObject.GetComponent<FoodManager>();
            // Food IDs other than 1–6 do nothing, but the food is still destroyed.
            switch (_FoodManager._FoodID) {
                case 1:
                    Power_Shine();
                    break;
                case 2:
                    Power_foot();
                    break;
                case 3:
                    _GameControler.InitPowerLine();
                    break;
                case 4:
                    CollectHealth(1);
                    break;
                case 5:
                    CollectHealth(3);
                    break;
                case 6:
                    Power_Hint();
                    break;
            }

            Destroy(other.gameObject);

        }



    }

    /// <summary>
    /// Death is health at 0 or less, or falling below the bottom of the camera.
    /// </summary>
    bool CheckDie() {

        if (_Health <= 0) {
            return true;
        }
        if (gameObject.transform.position.y < bound.min.y) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Attaches the power effect as a child so it follows the player.
    /// </summary>
    void ShowPower(int index) {
        GameObject temp = Instantiate(_ListPower[index], transform.position, Quaternion.identity);
        temp.transform.SetParent(transform);

        // The hint has no timer, so the power panel and bar stay with the timed powers.
        if (index == 3) {
            return;
        }

        //show pannel power
        UIManager _UIManager = FindObjectOfType<UIManager>();
        _UIManager.ShowPannelPower();

        _TimePowerCount = 0;
        _PowerNum = 10;
        _ScrollPower.size = _PowerNum / 10f;



    }
    //Specify power = foot
    public void Power_foot() {
        _Game_Sound.PlayPower_On(true);

        // Stopping the old timer lets a repeat pickup start a full new 10 seconds.
        if (_FootRoutine != null) {
            StopCoroutine(_FootRoutine);
        }
        // Keeps at most one "Power" effect object.
        if (_Power != Power.None) {
            Destroy(GameObject.FindGameObjectWithTag("Power"));
        }



        ShowPower(0);

        // Foot and Shine undo any Saiyan physics and background speed.
        gameObject.GetComponent<Rigidbody2D>().isKinematic = false;

        BackgroundSpeedDefault();

        _Power = Power.Foot;


        _FootRoutine = StartCoroutine(waitDestroyPowerFoot(10));
    }

    IEnumerator waitDestroyPowerFoot(float seconds) {
        yield return new WaitForSeconds(seconds);

        // The check stops an old timer from clearing a power that has replaced this one.
        if (_Power == Power.Foot) {
            UIManager _UIManager = FindObjectOfType<UIManager>();
            _UIManager.HidePannelPower();

            _Game_Sound.PlayPower_Off(true);


            _Power = Power.None;

            Destroy(GameObject.FindGameObjectWithTag("Power"));
        }

    }

    //Specify power = shine
    public void Power_Shine() {
        _Game_Sound.PlayPower_On(true);


        if (_ShineRoutine != null) {
            StopCoroutine(_ShineRoutine);
        }
        if (_Power != Power.None) {
            Destroy(GameObject.FindGameObjectWithTag("Power"));
        }


        ShowPower(1);



        gameObject.GetComponent<Rigidbody2D>().isKinematic = false;

        BackgroundSpeedDefault();

        _Power = Power.Shine;
        _ShineRoutine = StartCoroutine(waitDestroyPowerShine(10));
    }

    IEnumerator waitDestroyPowerShine(float seconds) {
        yield return new WaitForSeconds(seconds);

        if (_Power == Power.Shine) {
            UIManager _UIManager = FindObjectOfType<UIManager>();
            _UIManager.HidePannelPower();

            _Game_Sound.PlayPower_Off(true);

            _Power = Power.None;

            Destroy(GameObject.FindGameObjectWithTag("Power"));
        }

    }

    //Specify power = Hint
    public void Power_Hint() {

        GameObject PowerHintTemp = GameObject.FindGameObjectWithTag("Power_Hint");
        if (PowerHintTemp != null) {
            Destroy(PowerHintTemp);//only 1
        }


        ShowPower(3);




        _GameControler._PowerCoin.size = 1;
        _GameControler._ShowHint = true;
        _GameControler._ImgTapToSceen.SetActive(true);
    }

    public void Destroy_Power_Hint() {
        GameObject PowerHintTemp = GameObject.FindGameObjectWithTag("Power_Hint");
        if (PowerHintTemp != null) {
            Destroy(PowerHintTemp);//only 1
        }
    }

    //Specify power = saiyan
    public void Power_Saiyan() {
        _Game_Sound.PlayPower_On(true);

        if (_SaiyanRoutine != null) {
            StopCoroutine(_SaiyanRoutine);
        }
        if (_Power != Power.None) {
            Destroy(GameObject.FindGameObjectWithTag("Power"));
        }
        Destroy(GameObject.FindGameObjectWithTag("Power_Hint"));

        ShowPower(2);


        _Power = Power.Saiyan;

        gameObject.GetComponent<Rigidbody2D>().isKinematic = true;

        //background speed
        Bg_FontControler _bg_fontControler = FindObjectOfType<Bg_FontControler>();
        _bg_fontControler._Speed = 3;

        Bg_LastControler[] _bg_lastControler = FindObjectsOfType<Bg_LastControler>();
        foreach (Bg_LastControler item in _bg_lastControler) {
            item._Speed = 3;
        }


        _SaiyanRoutine = StartCoroutine(waitDestroyPowerSaiyan(10));
    }

    //btn food - red
    public void CollectHealth(int num) {
        _Health += num;
        if(_Health > _MaxHealth){
            _Health = _MaxHealth;
        }
        _ScrollbarHealth.size = _Health / (float)_MaxHealth;
    }

    IEnumerator waitDestroyPowerSaiyan(float seconds) {
        yield return new WaitForSeconds(seconds);

        if (_Power == Power.Saiyan) {
            UIManager _UIManager = FindObjectOfType<UIManager>();
            _UIManager.HidePannelPower();

            _Game_Sound.PlayPower_Off(true);


            gameObject.GetComponent<Rigidbody2D>().isKinematic = false;

            _Power = Power.None;

            BackgroundSpeedDefault();

            Destroy(GameObject.FindGameObjectWithTag("Power"));
        }

    }

    /// <summary>
    /// The normal speeds: 2 for the front background and 1.5 for the back ones. Used by StartGame,
    /// Foot, Shine and the end of Saiyan.
    /// </summary>
    public void BackgroundSpeedDefault() {
        Bg_FontControler _bg_fontControler = FindObjectOfType<Bg_FontControler>();
        _bg_fontControler._Speed = 2;

        Bg_LastControler[] _bg_lastControler = FindObjectsOfType<Bg_LastControler>();
        foreach (Bg_LastControler item in _bg_lastControler) {
            item._Speed = 1.5f;
        }
    }




}
