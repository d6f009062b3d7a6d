// The engine's part: builds, in code, the objects that the game's scene holds (shared/scene.md),
// once, for the example and the tests alike. Art and sound are blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build fills every public field, so a Scene made with new but not built has them all null.
/// </summary>
public class Scene {
    /// <summary>
    /// At 0.02 s a frame, one second of game is 50 frames, and Run(FrameSeconds) runs exactly one
    /// frame.
    /// </summary>
    public const float FrameSeconds = 1 / 50f;
    /// <summary>
    /// The camera's visible width: orthographicSize 5 gives a height of 10, and 10 × 720 / 1280 =
    /// 5.625, as Helper.OrthographicBounds computes; the figure only holds while Load sets that
    /// screen size.
    /// </summary>
    const float ViewWidth = 5.625f;

    public GameControler Game;
    public UIManager UI;
    public PlayerControler Player;
    public Bg_FontControler BgFont;
    public AudioSource Sounds, PlayerSounds, Music;
    /// <summary>
    /// In the order of the names in Build: 0 Start, 1 Setting, 2 GameOver, 3 Instruction, 4 Slide,
    /// 5 Pause, 6 Power, 7 Exit; the example reads index 4 to tell whether the run has ended.
    /// </summary>
    public GameObject[] Panels;
    /// <summary>
    /// A child of the Slide panel, hidden at first and shown by the Slide clip's event once that
    /// clip has played for a second.
    /// </summary>
    public GameObject TapToContinue;

    // Empties the engine's scene and builds the game's objects in it.
    public static Scene Load() {
        // Destroys whatever an earlier Load built and resets time and input, so each test starts
        // from one scene rather than two stacked copies.
        Engine.Reset();
        // The screen size feeds ViewWidth and Camera.ScreenToWorldPoint, so the example's tap at
        // (360, 640) maps to the camera's centre.
        Screen.width = 720;
        Screen.height = 1280;
        Scene scene = new Scene();
        scene.Build();
        return scene;
    }

    // Runs frames of 1/50 s for the given seconds of real time.
    public void Run(float seconds) {
        // Rounding rather than truncating keeps a float quotient such as 49.999 from dropping a
        // frame; 1 s gives 50 frames, and any time under 0.01 s gives none.
        for (int i = 0; i < (int)System.Math.Round(seconds / FrameSeconds); i++) {
            Engine.Frame(FrameSeconds);
        }
    }

    static GameObject Make(string name, float x, float y, string tag = "Untagged", GameObject parent = null) {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        if (parent != null) {
            go.transform.SetParent(parent.transform);
        }
        return go;
    }

    static GameObject Prefab(string name, string tag = "Untagged") {
        GameObject go = GameObject.Prefab(name);
        go.tag = tag;
        return go;
    }

    /// <summary>
    /// Width and height are local sizes; Engine scales them by the object's localScale. A trigger
    /// box gets only an enter message from Engine, never one for a touch that stays.
    /// </summary>
    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger) {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// Each UI element gets its own object at the origin; under a panel it counts as active only
    /// while that panel is, because the engine runs components by activeInHierarchy.
    /// </summary>
    static T Ui<T>(string name, GameObject parent = null) where T : Behaviour, new() {
        return Make(name, 0, 0, parent: parent).AddComponent<T>();
    }

    /// <summary>
    /// The AudioSource shares the controller's object because the sound controllers find it with
    /// GetComponent in Awake; wire fills in the controller's clips.
    /// </summary>
    static AudioSource Sound<T>(string name, System.Action<T> wire) where T : MonoBehaviour, new() {
        GameObject go = new GameObject(name);
        AudioSource source = go.AddComponent<AudioSource>();
        wire(go.AddComponent<T>());
        return source;
    }

    /// <summary>
    /// Returns the component rather than the object, so callers can set more of its fields, as
    /// BgChange does with FadeOut.
    /// </summary>
    static D2D_DestroyAfterTime Effect(string name, float seconds) {
        D2D_DestroyAfterTime effect = Prefab(name).AddComponent<D2D_DestroyAfterTime>();
        effect.Seconds = seconds;
        return effect;
    }

    // A platform prefab of the given kind, with the script of that kind.
    static GameObject Footboard<T>(string name, int type) where T : MonoBehaviour, new() {
        GameObject go = Prefab(name, "Footboard");
        go.AddComponent<FootboardControler>()._Type = type;
        Box(go, 1.6f, 0.2f, false);
        go.AddComponent<T>();
        return go;
    }

    void Build() {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>().orthographicSize = 5;

        // Prefabs
        GameObject explosion = Effect("Explosion", 0.5f).gameObject;
        GameObject hurt = Effect("HurtAni", 0.5f).gameObject;
        D2D_DestroyAfterTime bgChange = Effect("BgChange", 1f);
        bgChange.FadeOut = true;
        bgChange.gameObject.AddComponent<SpriteRenderer>();

        GameObject spring = Footboard<footboard_spring>("footboard_spring", 3);
        spring.GetComponent<footboard_spring>()._Power = 400;
        // The clip is 0.3 s long with its event at the very end; Animator.Advance fires an end
        // event in the frame the clip ends, here the 15th frame of 0.02 s.
        spring.AddComponent<Animator>().AddClip("Footboard_Spring", 0.3f, (0.3f, "HideFootboard_spring"));
        spring.AddComponent<AniEvent>();
        GameObject unstable = Footboard<footboard_unstable>("footboard_unstable", 4);
        unstable.AddComponent<Animator>();
        // The first five entries sit at the index equal to their _Type; the two plane kinds share
        // type 5.
        GameObject[] footboards = {
            Footboard<footboard_moving_left>("footboard_moving_left", 0),
            Footboard<footboard_moving_right>("footboard_moving_right", 1),
            Footboard<footboard_normal>("footboard_normal", 2),
            spring,
            unstable,
            Footboard<footboard_plane_left>("footboard_plane_left", 5),
            Footboard<footboard_plane_right>("footboard_plane_right", 5),
        };

        GameObject coin = Prefab("Coin");
        coin.AddComponent<CoinControler>();
        // 0.2 s, or ten frames, after the clip is played, a message named Destroy goes to the
        // coin's behaviours.
        coin.AddComponent<Animator>().AddClip("CoinDestroy", 0.2f, (0.2f, "Destroy"));
        coin.AddComponent<AniEvent>();
        Box(coin, 0.3f, 0.3f, true);
        coin.AddComponent<DestroyWhenOutScreen>();

        // Six item prefabs, Food1 to Food6, each with a _FoodID from 1 to 6 equal to the number in
        // its name.
        GameObject[] foods = Enumerable.Range(1, 6).Select(id => {
            GameObject food = Prefab("Food" + id, "Food");
            food.AddComponent<FoodManager>()._FoodID = id;
            Box(food, 0.4f, 0.4f, true);
            food.AddComponent<DestroyWhenOutScreen>();
            return food;
        }).ToArray();

        GameObject drop = Prefab("Drop");
        // The drop falls under Engine's gravity because its Rigidbody2D is not kinematic; its box
        // is a trigger, which Engine's resting step skips, so it passes through platforms.
        drop.AddComponent<DropControler>()._Explosion = explosion;
        drop.AddComponent<Rigidbody2D>();
        Box(drop, 0.3f, 0.3f, true);

        GameObject topBar = Prefab("Top_bar", "Top_bar");
        Box(topBar, ViewWidth, 0.4f, false);

        GameObject map = Prefab("Map", "Map");
        // The ledge lies at -3.4; with the player's 0.6-high box and the platform's 0.2-high one,
        // the resting gap is 0.3 + 0.1 = 0.4, so the player made at y -3 starts out standing
        // exactly on it.
        GameObject ledge = Footboard<footboard_normal>("Map_Footboard", 2);
        ledge.transform.position = new Vector3(0, -3.4f, 0);
        ledge.transform.SetParent(map.transform);

        GameObject powerLine = Prefab("PowerLine", "Power_Line");
        powerLine.AddComponent<LineControler>();
        Box(powerLine, ViewWidth, 0.1f, true);

        GameObject[] powers = {
            Prefab("Power_Foot", "Power"), Prefab("Power_Shine", "Power"), Prefab("Power_Saiyan", "Power"),
            Prefab("Power_Hint", "Power_Hint"),
        };

        // Sound
        Sounds = Sound<SoundControler>("SoundControler", s => {
            s._ClickSound = new AudioClip("click");
            s._ClickCheck = new AudioClip("check");
            s._CoinSound = new AudioClip("coin");
            s._Power_On = new AudioClip("power_on");
            s._Power_Off = new AudioClip("power_off");
            s._Scene_Change = new AudioClip("scene_change");
        });
        PlayerSounds = Sound<SoundPlayerControler>("SoundPlayerControler", s => {
            s._Hurt = new AudioClip("hurt");
            s._Over = new AudioClip("over");
        });
        Music = Sound<BackgoundSoundControler>("BackgoundSoundControler", s => s._Background = new AudioClip("music"));
        Music.loop = true;

        // UI: the panels in the order of UIManager's comment, the start panel shown.
        string[] names = { "Start", "Setting", "GameOver", "Instruction", "Slide", "Pause", "Power", "Exit" };
        // Only the Start panel stays active; every other panel starts hidden.
        Panels = names.Select(n => new GameObject("Pannel_" + n)).ToArray();
        foreach (GameObject panel in Panels.Skip(1)) {
            panel.SetActive(false);
        }
        GameObject slide = Panels[4];
        TapToContinue = Make("btnTapToContinue", 0, 0, parent: slide);
        TapToContinue.SetActive(false);
        Animator slideClip = slide.AddComponent<Animator>();
        // The first event, at 0 s, fires in the clip's first frame and hides the button; the
        // second, at 1 s, fires in the frame the clip ends and shows it.
        slideClip.AddClip("Slide", 1f, (0f, "HinebtnTapToContinues"), (1f, "ShowbtnTapToContinues"));
        // The Animator plays this state whenever the panel is set active.
        slideClip.DefaultState = "Slide";
        // Unscaled time lets the clip run while Time.timeScale is 0; the example relies on this
        // when it waits for the button after its loop has stopped on a zero timeScale.
        slideClip.UnscaledTime = true;
        slide.AddComponent<AniEvent>()._btnTapToContinues = TapToContinue;

        UI = new GameObject("UIManager").AddComponent<UIManager>();
        UI.ListPopup = Panels;
        // The order sound on, sound off, vibrate on, vibrate off pairs with the two images below,
        // both children of the Setting panel.
        UI._SpritePopupSetting = new[] { "sound_on", "sound_off", "vibrate_on", "vibrate_off" }.Select(n => new Sprite(n)).ToArray();
        UI._ImgPopupSetting = new[] { Ui<Image>("btnSound", Panels[1]), Ui<Image>("btnVibrate", Panels[1]) };

        // Player
        GameObject player = Make("Player", 0, -3, "Player");
        Player = player.AddComponent<PlayerControler>();
        Player._ScrollbarHealth = Ui<Scrollbar>("HealthBar");
        // A size of 1 is a full bar, matching full health at the start.
        Player._ScrollbarHealth.size = 1;
        Player._ScrollPower = Ui<Scrollbar>("PowerBar", Panels[6]);
        Player._ListPower = powers;
        Player._HurtAni = hurt;
        Player._MaxHealth = 7;
        Player._Speed = 2;
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody2D>();
        Box(player, 0.5f, 0.6f, false);

        // Backgrounds: two tiles that loop at Nood_Bg_Last, placed where a tile that has left the
        // view's top touches it.
        Sprite[] backgrounds = { new Sprite("bg_0"), new Sprite("bg_1"), new Sprite("bg_2") };
        // Each tile's box covers the whole view, ViewWidth × 10. With Nood_Bg_Last's half height
        // of 0.5, a tile overlaps that node once its centre rises above 10 (15.5 − 5.5), which is
        // when its bottom has passed the view's top at 5.
        for (int i = 0; i < 2; i++) {
            GameObject tile = Make("Bg_Last" + i, 0, 0);
            Bg_LastControler last = tile.AddComponent<Bg_LastControler>();
            last._Index = i;
            last._Speed = 1.5f;
            tile.AddComponent<SpriteRenderer>().sprite = backgrounds[0];
            Box(tile, ViewWidth, 10, true);
        }
        Box(Make("Nood_Bg_Last", 0, 15.5f), ViewWidth, 1, true);

        // The front layer, holding the first platform just below Nood_Bg_Font_Init, which lies half
        // a unit below the view, out of reach of a power line stopped at the view's edge.
        GameObject front = Make("Bg_Font", 0, 0);
        BgFont = front.AddComponent<Bg_FontControler>();
        BgFont._Speed = 2;
        BgFont._DistanceInit = 1.7f;
        BgFont._Coin = coin;
        BgFont._ListFootboard = footboards;
        BgFont._ListEle = foods;
        // This platform starts out of touch with Nood_Bg_Font_Init: their centres are 0.3 apart,
        // more than the 0.1 + 0.1 of their half heights.
        GameObject first = Object.Instantiate(footboards[2], new Vector3(0, -5.8f, 0), Quaternion.identity);
        first.GetComponent<FootboardControler>()._IsStart = true;
        first.transform.SetParent(front.transform);
        Box(Make("Nood_Bg_Font_Init", 0, -5.5f), ViewWidth, 0.2f, true);
        // One unit above the view's top edge at y 5.
        Box(Make("Nood_Bg_Font_Destroy", 0, 6), ViewWidth, 0.2f, true);

        DropInitControler drops = new GameObject("DropInitControler").AddComponent<DropInitControler>();
        drops._ListDrop = new[] { drop };
        drops._TimeRandomMax = 5;
        InitFood initFood = new GameObject("InitFood").AddComponent<InitFood>();
        initFood._ListFood = foods;
        initFood._TimeMax = 10;

        Game = new GameObject("GameControler").AddComponent<GameControler>();
        Game._Top_bar = topBar;
        Game._CoinMax = 40;
        Game._ScoreMax = 450;
        Game._TimeMax = 1;
        Game._PowerCoin = Ui<Scrollbar>("PowerCoin");
        Game._lbScoreOver = new[] { Ui<Text>("lbScoreOver", Panels[2]), Ui<Text>("lbBestOver", Panels[2]) };
        Game._ListBg = backgrounds;
        Game._BgChange = bgChange.gameObject;
        Game._lbScore = Ui<Text>("lbScore");
        Game._Map = map;
        Game._ImgTapToSceen = Make("ImgTapToSceen", 0, 0);
        Game._ImgTapToSceen.SetActive(false);
        Game._PowerLine = powerLine;
    }
}
