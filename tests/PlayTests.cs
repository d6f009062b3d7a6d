/*
 * Plays the game's scripts through whole scenarios and checks what they leave behind. Each test
 * sets up with base helpers such as StartRun and NoDrops, and moves time on with Frame or Run. It
 * acts through the UI and Game button methods, Tap, Take and Put. It then reads fields, panel
 * visibility through Shown, played clips, vibrations and saved files. Expected positions, scores
 * and timers are tied to the seconds run before them, so changing a Run length changes what a
 * check can expect.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One short test for each thing the game does, through the example's scene.
public class PlayTests : SceneTest {
    [Fact]
    public void MenuAndStartOfARun() {
        // The start button only swaps panel 0 for panel 3; the run itself begins with btnGogogo.
        UI.btnStartGame();
        Assert.False(Shown(0));
        Assert.True(Shown(3));

        UI.btnGogogo();
        Assert.False(Shown(3));
        Assert.Equal(new Vector3(0, 5.2f, 0), Game._top_bar.transform.position);
        Assert.Single(GameObject.FindGameObjectsWithTag("Map"));
        Assert.Equal(new Vector3(0, -3, 0), Player.transform.position);
        Assert.Equal(7, Player._Health);
        Assert.Equal(PlayerControler.Power.None, Player._Power);
        Assert.Equal("0 m", Game._lbScore.text);
        Assert.Equal(0, Game._PowerCoin.size);
        Assert.Equal(1, Time.timeScale);
        Assert.True(scene.Music.isPlaying);
    }

    [Fact]
    public void Settings() {
        UI.btnSetting();
        Assert.True(Shown(1));
        // setting.txt holds sound and vibrate as two booleans joined by '#', so sound off gives
        // False#True and then vibrate off gives False#False.
        UI.btnSound();
        Assert.Equal("sound_off", UI._ImgPopupSetting[0].sprite.name);
        Assert.Equal("False#True", ReadFile("setting.txt"));
        UI.btnVibrate();
        Assert.Equal("vibrate_off", UI._ImgPopupSetting[1].sprite.name);
        Assert.Equal("False#False", ReadFile("setting.txt"));
        UI.btnBack();
        Assert.True(Shown(0));

        // After Load the off states and icons must come from setting.txt, and a run started then
        // plays no music or clips and never vibrates.
        Load();
        Assert.False(Game._IsSound);
        Assert.False(Game._IsVibrate);
        Assert.Equal("sound_off", UI._ImgPopupSetting[0].sprite.name);
        StartRun();
        Run(0.5f);
        Assert.False(scene.Music.isPlaying);
        Assert.Empty(scene.Sounds.Played.Concat(scene.Music.Played));
        Assert.Equal(0, Handheld.VibrateCount);
    }

    [Fact]
    public void DistanceAndSceneChange() {
        StartRun();
        // At normal speed 1.1 s is expected to cover 2 m.
        Run(1.1f);
        Assert.Equal(2, Game._Score);
        Assert.Equal("2 m", Game._lbScore.text);

        // From 450, 0.6 s adds one metre, 451, and the test expects that to bring the scene
        // change: its clip, a fading effect, the second background on every back layer, the bar
        // dropping 0.2 from 5.2 to 5.0, and a ScoreMax of 950.
        Game._Score = 450;
        Run(0.6f);
        Assert.Equal("451 m", Game._lbScore.text);
        Assert.True(Played(scene.Sounds, "scene_change"));
        Assert.Contains(All<D2D_DestroyAfterTime>(), e => e.FadeOut);
        Assert.All(All<Bg_LastControler>(), b => Assert.Same(Game._ListBg[1], b.GetComponent<SpriteRenderer>().sprite));
        Assert.Equal(5.0f, Game._top_bar.transform.position.y, 0.001f);
        Assert.Equal(950, Game._ScoreMax);
    }

    [Fact]
    public void Steering() {
        StartRun();
        Frame();
        // A tilt of 0.5 moves the player 0.04 in one frame and plays the right-move animation.
        Input.acceleration = new Vector3(0.5f, 0, 0);
        Frame();
        Assert.Equal(0.04f, Player.transform.position.x, 0.001f);
        Assert.Equal("Player_MoveRight", Player.GetComponent<Animator>().State);

        // A tilt of 0.1 moves nothing and goes back to idle, so small tilts count as none.
        Input.acceleration = new Vector3(0.1f, 0, 0);
        Frame();
        Assert.Equal(0.04f, Player.transform.position.x, 0.001f);
        Assert.Equal("Player_Idle", Player.GetComponent<Animator>().State);

        // A touch held at x 700 steers right against a left tilt, adding another 0.04, so the
        // touch wins over the accelerometer.
        Input.acceleration = new Vector3(-0.5f, 0, 0);
        Input.MouseHeld = true;
        Input.mousePosition = new Vector3(700, 640, 0);
        Frame();
        Assert.Equal(0.08f, Player.transform.position.x, 0.001f);

        // With the touch at x 10 and the player moved to x -2.5, the left-move animation plays and
        // half a second later the player must be inside the camera's bounds.
        Input.mousePosition = new Vector3(10, 640, 0);
        Player.transform.position = new Vector3(-2.5f, 2, 0);
        Frame();
        Frame();
        Assert.Equal("Player_MoveLeft", Player.GetComponent<Animator>().State);
        Run(0.5f);
        Assert.True(Player.transform.position.x >= Helper.OrthographicBounds(Camera.main).min.x);

        // With neither touch nor tilt, and the player in the air, the free-fall animation is
        // expected.
        Input.MouseHeld = false;
        Input.acceleration = new Vector3();
        Frame();
        Assert.Equal("Player_FreeFall", Player.GetComponent<Animator>().State);
    }

    [Fact]
    public void EndlessPlatforms() {
        NoDrops();
        StartRun();
        FootboardControler first = All<FootboardControler>().Single(f => f._IsStart);
        Run(0.1f);
        // The second platform shares the first one's parent and is spawned 2.7 below it.
        FootboardControler next = All<FootboardControler>().Single(f => f.transform.parent == first.transform.parent && f != first);
        Assert.Equal(first.transform.position.y - 2.7f, next.transform.position.y, 0.001f);
        Assert.Empty(All<CoinControler>());

        Run(1.5f);
        // The third platform sits 1.7 below the second, at an x within ±2.1.
        FootboardControler third = All<FootboardControler>().Single(f => f.transform.position.y < next.transform.position.y);
        Assert.Equal(next.transform.position.y - 1.7f, third.transform.position.y, 0.001f);
        Assert.InRange(third.transform.position.x, -2.1f, 2.1f);

        // After 7.1 s in all the first platform has scrolled off and been destroyed, and the back
        // layer with index 0 has moved below y 0.
        Run(5.5f);
        Assert.True(first == null);
        Assert.True(All<Bg_LastControler>().Single(b => b._Index == 0).transform.position.y < 0);
    }

    [Fact]
    public void PlatformKinds() {
        NoDrops();
        StartRun();
        // A conveyor (kind 0) at y 1 and a normal platform (kind 2) at y 3.5 bracket the player at
        // y 2. The one above must be a trigger the player passes through, while the conveyor stays
        // solid, holds the player about 0.4 above it and carries them left past x -0.3.
        scene.BgFont.InitFootboardByIndex(0, new Vector3(0, 1, 0));
        scene.BgFont.InitFootboardByIndex(2, new Vector3(0, 3.5f, 0));
        Player.transform.position = new Vector3(0, 2, 0);
        Run(0.5f);
        Assert.True(All<footboard_normal>().Single(f => f.transform.position.y > 3).GetComponent<BoxCollider2D>().isTrigger);
        FootboardControler conveyor = All<FootboardControler>().Single(f => f._Type == 0);
        Assert.False(conveyor.GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal(conveyor.transform.position.y + 0.4f, Player.transform.position.y, 0.1f);
        Assert.True(Player.transform.position.x < -0.3f);
    }

    [Fact]
    public void Coins() {
        StartRun();
        Game._Coin = 7;
        // A coin tagged Coin at the player's start point is taken in one frame: 7 coins become 8,
        // the bar shows 8/40 = 0.2, and the coin plays its destroy animation and is gone within
        // 0.3 s.
        GameObject coin = Put(scene.BgFont._Coin, 0, -3);
        coin.tag = "Coin";
        Frame();
        Assert.Equal(8, Game._Coin);
        Assert.Equal(0.2f, Game._PowerCoin.size, 0.001f);
        Assert.True(Played(scene.Sounds, "coin"));
        Assert.Equal("CoinDestroy", coin.GetComponent<Animator>().State);
        Run(0.3f);
        Assert.True(coin == null);
    }

    [Fact]
    public void Items() {
        // A _TimeMax of 1 makes a loose item, one with no parent, appear within 1.1 s inside the
        // view with a margin of 1; a second later that one is gone and a single new one stands.
        All<InitFood>().Single()._TimeMax = 1;
        NoDrops();
        StartRun();
        Run(1.1f);
        FoodManager first = All<FoodManager>().Single(f => f.transform.parent == null);
        Bounds view = Helper.OrthographicBounds(Camera.main);
        Assert.InRange(first.transform.position.y, view.min.y + 1, view.max.y - 1);
        Run(1);
        Assert.True(first == null);
        Assert.Single(All<FoodManager>(), f => f.transform.parent == null);

        // Take picks the item kind by index: 4 adds one health and is used up, 1 gives Shine, 2
        // gives Foot, 3 makes two power lines and 6 sets the hint.
        Player._Health = 5;
        GameObject item = Take(4);
        Assert.Equal(6, Player._Health);
        Assert.True(item == null);
        Take(1);
        Assert.Equal(PlayerControler.Power.Shine, Player._Power);
        Take(2);
        Assert.Equal(PlayerControler.Power.Foot, Player._Power);
        Take(3);
        Assert.Equal(2, All<LineControler>().Length);
        Take(6);
        Assert.True(Game._ShowHint);
    }

    [Fact]
    public void TimedPowers() {
        NoDrops();
        StartRun();
        Take(1);
        Assert.Equal(PlayerControler.Power.Shine, Player._Power);
        Assert.Same(Player.transform, GameObject.FindGameObjectWithTag("Power").transform.parent);
        Assert.True(Shown(6));
        Assert.Equal(1, Player._ScrollPower.size);
        // The power bar falls by 0.1 per whole second of a 10 s power, so 1.1 s leaves 0.9.
        Run(1.1f);
        Assert.Equal(0.9f, Player._ScrollPower.size, 0.001f);

        // Shine is taken again at 9.1 s, before the first 10 s end. It is still on 5 s later and
        // off 10.2 s later, so taking it again restarts the full time.
        Run(8);
        Take(1);
        Run(5);
        Assert.Equal(PlayerControler.Power.Shine, Player._Power);
        Run(5.2f);
        Assert.Equal(PlayerControler.Power.None, Player._Power);
        Assert.True(Played(scene.Sounds, "power_off"));
        Assert.False(Shown(6));
        Assert.Null(GameObject.FindGameObjectWithTag("Power"));
    }

    [Fact]
    public void HintAndSuperMode() {
        NoDrops();
        StartRun();
        // The hint fills the coin bar and shows the tap prompt. A tap turns it into super mode,
        // with a kinematic body and front and back layer speeds of 3.
        Take(6);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Power_Hint"));
        Assert.Equal(1, Game._PowerCoin.size);
        Assert.True(Game._ImgTapToSceen.activeSelf);

        Tap();
        Assert.Equal(PlayerControler.Power.Saiyan, Player._Power);
        Assert.False(Game._ImgTapToSceen.activeSelf);
        Assert.True(Player.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Equal(3, scene.BgFont._Speed);
        Assert.All(All<Bg_LastControler>(), b => Assert.Equal(3, b._Speed));
        Frame();
        Assert.NotEmpty(All<LineControler>());
        // Super mode is expected to add 14 or 15 metres in 5 s, against 2 m in 1.1 s at normal
        // speed, and to hold the player about 4 below the bar.
        int score = Game._Score;
        Run(5);
        Assert.InRange(Game._Score - score, 14, 15);
        Run(4);
        Assert.InRange(Player.transform.position.y, Game._top_bar.transform.position.y - 4.6f, Game._top_bar.transform.position.y - 3.4f);
        Assert.True(scene.Sounds.Played.Count(c => c.name == "power_on") >= 3);

        // At 10.1 s super mode has ended, so speeds are back to 2 and 1.5 and gravity acts again.
        Run(1.1f);
        Assert.Equal(2, scene.BgFont._Speed);
        Assert.All(All<Bg_LastControler>(), b => Assert.Equal(1.5f, b._Speed));
        Assert.False(Player.GetComponent<Rigidbody2D>().isKinematic);

        // Super mode taken again before the first one's 10 s are up keeps its own full 10 s.
        Take(6);
        Tap();
        Run(5);
        Take(2);
        Take(6);
        Tap();
        // The first super mode began 11 s before this check, so it would already have ended; only
        // the second, tapped 5 s in, can still be running.
        Run(6);
        Assert.Equal(PlayerControler.Power.Saiyan, Player._Power);
    }

    [Fact]
    public void PowerLines() {
        GameObject dropPrefab = NoDrops();
        StartRun();
        // Two lines appear: one 0.5 above the player moving up, and one at the player's height
        // that does not.
        Take(3);
        LineControler[] lines = All<LineControler>();
        Assert.Equal(Player.transform.position.y + 0.5f, lines[0].transform.position.y, 0.01f);
        Assert.Equal(Player.transform.position.y, lines[1].transform.position.y, 0.01f);
        Assert.Equal(new[] { true, false }, lines.Select(l => l._MoveUp));

        // Under the lines, the drop at x 1.5 is destroyed with an explosion and no damage. Within
        // 0.5 s the unstable platform (kind 4) there is replaced by a kind 2 platform at the same
        // x.
        scene.BgFont.InitFootboardByIndex(4, new Vector3(1.5f, -4, 0));
        GameObject drop = Put(dropPrefab, 1.5f, -2.5f);
        Frame();
        Assert.True(drop == null);
        Assert.Contains(All<D2D_DestroyAfterTime>(), e => e.gameObject.name == "Explosion");
        Assert.Equal(7, Player._Health);
        Run(0.5f);
        Assert.Empty(All<footboard_unstable>());
        Assert.Contains(All<FootboardControler>(), f => f._Type == 2 && f.transform.position.x == 1.5f);
        // One line stops after 1.5 s, and 4 s later no Power_Line object is left.
        Run(1);
        Assert.Single(All<LineControler>(), l => !l._IsMove);
        Run(4);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Power_Line"));
    }

    [Fact]
    public void FallingDrops() {
        StartRun();
        GameObject dropPrefab = All<DropInitControler>().Single()._ListDrop[0];
        // Up to 260 frames are run until the spawner makes its first drop, which must appear at y
        // 5.
        for (int i = 0; i < 260 && All<DropControler>().Length == 0; i++) {
            Frame();
        }
        DropControler drop = All<DropControler>().Single();
        Assert.Equal(5, drop.transform.position.y, 0.05f);
        // The spawned drop is removed so that it cannot touch the player during the checks below.
        UnityEngine.Object.Destroy(drop.gameObject);

        int vibrations = Handheld.VibrateCount;
        // A drop put on the player costs one health, 7 to 6, and the bar shows 6/7. The hit also
        // brings the hurt clip, one vibration, a hurt animation and an explosion parented to the
        // front layer.
        GameObject hit = Put(dropPrefab, Player.transform.position.x, Player.transform.position.y);
        Frame();
        Assert.True(hit == null);
        Assert.Equal(6, Player._Health);
        Assert.Equal(6 / 7f, Player._ScrollbarHealth.size, 0.001f);
        Assert.True(Played(scene.PlayerSounds, "hurt"));
        Assert.Equal(vibrations + 1, Handheld.VibrateCount);
        Assert.Contains(All<D2D_DestroyAfterTime>(), e => e.gameObject.name == "HurtAni");
        Assert.Same(scene.BgFont.transform, All<D2D_DestroyAfterTime>().Single(e => e.gameObject.name == "Explosion").transform.parent);

        // A drop at y -5.3 is destroyed without an explosion of its own; the only Explosion left
        // is the one from the hit above.
        GameObject low = Put(dropPrefab, 2, -5.3f);
        Frame();
        Assert.True(low == null);
        Assert.Single(All<D2D_DestroyAfterTime>(), e => e.gameObject.name == "Explosion");
    }

    [Fact]
    public void DamageAndGameOver() {
        NoDrops();
        StartRun();
        Run(1.1f);
        // With one health left, y 4.8 touches the spike bar: health reaches 0, time stops, panel 4
        // shows and the music stops.
        Player._Health = 1;
        Player.transform.position = new Vector3(0, 4.8f, 0);
        Frame();
        Assert.Equal(0, Player._Health);
        Assert.Equal(0, Player._ScrollbarHealth.size);
        Assert.True(Played(scene.PlayerSounds, "hurt"));
        Assert.Contains(All<D2D_DestroyAfterTime>(), e => e.gameObject.name == "HurtAni");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Played(scene.PlayerSounds, "over"));
        Assert.True(Shown(4));
        Assert.False(scene.Music.isPlaying);

        // A tap right after death is ignored. Even with timeScale 0, 1.1 s brings up the tap
        // prompt, and a tap then opens panel 2 with 2 m as both this run and the best, which is
        // saved to Score.txt.
        Tap();
        Assert.False(Shown(2));
        Run(1.1f);
        Assert.True(scene.TapToContinue.activeSelf);
        Tap();
        Assert.True(Shown(2));
        Assert.False(Shown(4));
        Assert.Equal("2 m", Game._lbScoreOver[0].text);
        Assert.Equal("2 m", Game._lbScoreOver[1].text);
        Assert.Equal("2", ReadFile("Score.txt"));
    }

    [Fact]
    public void Pause() {
        StartRun();
        // Pause stops time, so a second of Run adds no metre; pressing pause again, or a tap,
        // resumes.
        Game.btnPause();
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown(5));
        Run(1);
        Assert.Equal(0, Game._Score);
        Game.btnPause();
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown(5));

        Game.btnPause();
        Tap();
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown(5));
    }

    [Fact]
    public void BackKey() {
        StartRun();
        Game.btnPause();
        // Escape while paused opens panel 7. No resumes and closes both panels, while Yes leaves
        // only panel 0 shown with time still stopped.
        Input.PressKey(KeyCode.Escape);
        Frame();
        Assert.True(Shown(7));
        UI.btnNo();
        Assert.Equal(1, Time.timeScale);
        Assert.False(Game._IsPause);
        Assert.False(Shown(7));
        Assert.False(Shown(5));

        Game.btnPause();
        Input.PressKey(KeyCode.Escape);
        Frame();
        UI.btnYes();
        Assert.Equal(new[] { true, false, false, false, false, false, false, false }, scene.Panels.Select(p => p.activeSelf));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void AfterARun() {
        StartRun();
        GameObject bar = Game._top_bar, map = GameObject.FindGameObjectWithTag("Map");
        Take(3);
        Take(6);
        Take(2);
        // Lines, a hint, a power and a loose item are all live when the run ends, so the next run
        // must clear every one of these tags.
        Put(UnityEngine.Object.FindObjectOfType<InitFood>()._ListFood[0], 2, 0);
        GameOverPanel();
        // Replay goes through panel 3 like a first start, and Gogogo destroys the old bar and map
        // and makes one of each.
        UI.btnReplay();
        Assert.False(Shown(2));
        Assert.True(Shown(3));
        UI.btnGogogo();
        Assert.True(bar == null && map == null);
        Assert.Single(GameObject.FindGameObjectsWithTag("Map"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Top_bar"));
        foreach (string tag in new[] { "Power_Hint", "Power_Line", "Power", "Food" }) {
            Assert.Empty(GameObject.FindGameObjectsWithTag(tag));
        }
        Assert.Equal(PlayerControler.Power.None, Player._Power);
        Assert.Equal(1, Time.timeScale);

        GameOverPanel();
        UI.btnMenu();
        Assert.False(Shown(2));
        Assert.True(Shown(0));

        // A run that ended in super mode leaves the next one with gravity and normal speeds.
        StartRun();
        Take(6);
        Tap();
        GameOverPanel();
        UI.btnReplay();
        UI.btnGogogo();
        Assert.False(Player.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Equal(2, scene.BgFont._Speed);
    }

    /// <summary>
    /// Ends the run directly, waits the 1.1 s before taps count and taps through to panel 2.
    /// </summary>
    void GameOverPanel() {
        Game.OverGame();
        Run(1.1f);
        Tap();
    }

    [Fact]
    public void StoreAndExit() {
        UI.btnRateGame();
        Assert.Equal("https://play.google.com/store/apps/developer?id=Sample_Games&hl=en", Application.OpenedURL);
        // OpenedURL is cleared so that the next check proves More Games opened the same store
        // page.
        Application.OpenedURL = null;
        UI.btnMoreGame();
        Assert.Equal("https://play.google.com/store/apps/developer?id=Sample_Games&hl=en", Application.OpenedURL);
        UI.btnExitGame();
        Assert.True(Application.HasQuit);
    }

    [Fact]
    public void Effects() {
        NoDrops();
        StartRun();
        // The background fade is half transparent after 0.5 s and gone by 1.1 s. By then a coin at
        // y 6 has been removed, and so has one that played its destroy animation.
        GameObject fade = Put(Game._BgChange, 0, 0);
        Run(0.5f);
        Assert.Equal(0.5f, fade.GetComponent<SpriteRenderer>().color.a, 0.1f);
        GameObject coin = Put(scene.BgFont._Coin, 0, 6);
        GameObject spent = Put(scene.BgFont._Coin, 2, 0);
        spent.GetComponent<Animator>().Play("CoinDestroy");
        Run(0.6f);
        Assert.True(fade == null);
        Assert.True(coin == null);
        Assert.True(spent == null);
    }
}
