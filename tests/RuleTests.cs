/*
 * Checks one rule or branch per test, in four classes built on SceneTest: starting and saved
 * files, damage, platform kinds, and powers and scores. The tests use the same helpers as the play
 * tests. A few are local: DieAfterTwoMetres ends a short run on the game-over panel, and
 * PlatformRules sets a fixed platform under the player with Kind and LandOn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules and branches that the play tests rest on, related cases grouped.
public class StartAndFileRules : SceneTest {
    [Fact]
    public void GogogoDuringARunIsIgnored() {
        StartRun();
        Run(1.1f);
        GameObject bar = Game._top_bar;
        // Gogogo pressed during a run keeps the same bar and the 2 m already run.
        UI.btnGogogo();
        Assert.Same(bar, Game._top_bar);
        Assert.Equal(2, Game._Score);
    }

    [Fact]
    public void EscapeOnTheStartPanelIsIgnored() {
        // Escape with no run started must leave quit panel 7 hidden and the start panel shown.
        Input.PressKey(KeyCode.Escape);
        Frame();
        Assert.False(Shown(7));
        Assert.True(Shown(0));
    }

    [Fact]
    public void AnEmptySettingFileMeansBothOn() {
        // An empty setting.txt is read as sound and vibrate both on.
        WriteFile("setting.txt", "");
        Load();
        Assert.True(Game._IsSound);
        Assert.True(Game._IsVibrate);
        Assert.Equal("vibrate_on", UI._ImgPopupSetting[1].sprite.name);
    }

    // Runs 2 m, then dies on the spike bar and taps through to the game-over panel.
    void DieAfterTwoMetres() {
        NoDrops();
        StartRun();
        Run(1.1f);
        Player._Health = 1;
        Player.transform.position = new Vector3(0, 4.8f, 0);
        // 1.2 s covers the hit on the spike bar and the 1.1 s before a tap is taken on the
        // game-over screen.
        Run(1.2f);
        Tap();
    }

    [Fact]
    public void AnEmptyScoreFileCountsAsZero() {
        // An empty Score.txt counts as a best of 0, so the 2 m run becomes the best and is
        // written.
        WriteFile("Score.txt", "");
        DieAfterTwoMetres();
        Assert.Equal("2 m", Game._lbScoreOver[1].text);
        Assert.Equal("2", ReadFile("Score.txt"));
    }

    [Fact]
    public void ABestScoreNotBeatenStays() {
        // Label 0 shows this run and label 1 the best; a stored 100 beats 2 and stays in the file.
        WriteFile("Score.txt", "100");
        DieAfterTwoMetres();
        Assert.Equal("2 m", Game._lbScoreOver[0].text);
        Assert.Equal("100 m", Game._lbScoreOver[1].text);
        Assert.Equal("100", ReadFile("Score.txt"));
    }
}

public class DamageRules : SceneTest {
    [Fact]
    public void FallingBelowTheScreenEndsTheRunOnce() {
        NoDrops();
        StartRun();
        // At y -4.9 the player is below the screen, and the run ends with a single over clip
        // although 0.5 s more is run.
        Player.transform.position = new Vector3(2, -4.9f, 0);
        Run(0.5f);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown(4));
        Assert.Single(scene.PlayerSounds.Played, c => c.name == "over");
    }

    [Fact]
    public void TheShieldBlocksTheSpikeBar() {
        NoDrops();
        StartRun();
        Take(1);
        // Shine keeps all 7 health on the spike bar and plays no hurt clip.
        Player.transform.position = new Vector3(0, 4.8f, 0);
        Frame();
        Assert.Equal(7, Player._Health);
        Assert.False(Played(scene.PlayerSounds, "hurt"));
    }

    [Fact]
    public void TheShieldBlocksADrop() {
        GameObject dropPrefab = NoDrops();
        StartRun();
        Take(1);
        GameObject drop = Put(dropPrefab, Player.transform.position.x, Player.transform.position.y);
        Frame();
        Assert.True(drop == null);
        Assert.Equal(7, Player._Health);
    }

    [Fact]
    public void HealthNeverGoesAboveTheMaximum() {
        NoDrops();
        StartRun();
        // From 6 health, item 5 stops at the maximum of 7 and the bar is full.
        Player._Health = 6;
        Take(5);
        Assert.Equal(7, Player._Health);
        Assert.Equal(1, Player._ScrollbarHealth.size);
    }
}

public class PlatformRules : SceneTest {
    GameObject Kind(int index) => scene.BgFont._ListFootboard[index];

    // A fixed platform of the kind under the player, who lands on it; the front layer stands still.
    GameObject LandOn(int index) {
        // The front layer's speed is set to 0 so that the platform stays at (2, 0). A player at y
        // 0.4 stands on it, and 0.04 s lets the landing register.
        scene.BgFont._Speed = 0;
        GameObject platform = Put(Kind(index), 2, 0);
        Player.transform.position = new Vector3(2, 0.4f, 0);
        Run(0.04f);
        return platform;
    }

    [Fact]
    public void AnUnstablePlatformBreaksAfterFiveSecondsOfContactInAll() {
        NoDrops();
        StartRun();
        GameObject platform = LandOn(4);
        Assert.Equal("Footboard_Unstable", platform.GetComponent<Animator>().State);
        // Contact time adds up: 3 s on and 1 s off leave the platform standing, and 2.1 s more,
        // 5.1 s of contact in all, breaks it.
        Run(3);
        Player.transform.position = new Vector3(-2, 3, 0);
        Run(1);
        Assert.False(platform == null);
        Player.transform.position = new Vector3(2, 0.4f, 0);
        Run(2.1f);
        Assert.True(platform == null);
    }

    [Fact]
    public void FootPowerHoldsAnUnstablePlatform() {
        NoDrops();
        StartRun();
        // With Foot taken, 6 s of contact leave the unstable platform whole, and its animator
        // never plays.
        Take(2);
        GameObject platform = LandOn(4);
        Run(6);
        Assert.False(platform == null);
        Assert.Null(platform.GetComponent<Animator>().State);
    }

    [Fact]
    public void TheSpringPushesUpAndGoesBackToIdle() {
        NoDrops();
        StartRun();
        // The spring (kind 3) throws the player up faster than 5 and goes back to its idle
        // animation within 0.4 s.
        GameObject spring = LandOn(3);
        Assert.True(Player.GetComponent<Rigidbody2D>().velocity.y > 5);
        Assert.Equal("Footboard_Spring", spring.GetComponent<Animator>().State);
        Run(0.4f);
        Assert.Equal("Footboard_Spring_Idle", spring.GetComponent<Animator>().State);
    }

    [Fact]
    public void SlidingPlatformsGoAUnitPastTheEdge() {
        StartRun();
        // Kind 5 slides left and kind 6 right: from x ±2 they reach ±3 in 1 s and are destroyed a
        // second later.
        GameObject left = Put(Kind(5), -2, 0), right = Put(Kind(6), 2, 0);
        Run(1);
        Assert.Equal(-3, left.transform.position.x, 0.05f);
        Assert.Equal(3, right.transform.position.x, 0.05f);
        Run(1);
        Assert.True(left == null && right == null);
    }

    [Fact]
    public void ANormalPlatformLetsASaiyanPlayerThrough() {
        NoDrops();
        StartRun();
        Take(6);
        Tap();
        // A normal platform put 0.35 under a player in super mode becomes a trigger and is below
        // the player after one frame.
        BoxCollider2D platform = Put(Kind(2), 0, Player.transform.position.y - 0.35f).GetComponent<BoxCollider2D>();
        Frame();
        Assert.True(platform.transform.position.y < Player.transform.position.y);
        Assert.True(platform.isTrigger);
    }

    [Fact]
    public void ItemsAndCoinsComeByChanceButNotOnSlidingPlatforms() {
        // With only normal platforms, 300 spawns at y -6 must give 70 to 130 attached items and
        // 390 to 510 coins, about one item per three platforms and one and a half coins per
        // platform.
        scene.BgFont._ListFootboard = new[] { Kind(2) };
        for (int i = 0; i < 300; i++) {
            scene.BgFont.InitFootboard(new Vector3(0, -6, 0), false);
        }
        Assert.InRange(All<FoodManager>().Count(f => f.transform.parent != null), 70, 130);
        Assert.InRange(GameObject.FindGameObjectsWithTag("Coin").Length, 390, 510);

        // After Load no coins are left, and 30 sliding platforms (kind 5) get neither coins nor
        // items.
        Load();
        scene.BgFont._ListFootboard = new[] { Kind(5) };
        for (int i = 0; i < 30; i++) {
            scene.BgFont.InitFootboard(new Vector3(0, -6, 0), false);
        }
        Assert.Empty(GameObject.FindGameObjectsWithTag("Coin"));
        Assert.DoesNotContain(All<FoodManager>(), f => f.transform.parent != null);
    }
}

public class PowerAndScoreRules : SceneTest {
    [Fact]
    public void TheFortyFirstCoinGrantsTheHintAndTheBarThenStaysFull() {
        StartRun();
        // At 40 coins the next one grants the hint and resets the count to 0. While the hint
        // waits, a further coin counts as 1 but the bar stays full.
        Game._Coin = 40;
        foreach (int expected in new[] { 0, 1 }) {
            GameObject coin = Put(scene.BgFont._Coin, 0, -3);
            coin.tag = "Coin";
            Frame();
            Assert.Equal(expected, Game._Coin);
            Assert.True(Game._ShowHint);
            Assert.Equal(1, Game._PowerCoin.size);
        }
        Assert.NotNull(GameObject.FindGameObjectWithTag("Power_Hint"));
    }

    [Fact]
    public void ANewPowerReplacesTheShownOne() {
        NoDrops();
        StartRun();
        // Foot is taken at 0 s and Shine at 5 s, so a single Power object, Power_Shine, remains.
        // At 10.5 s Shine is still on, so the Foot timer does not end it.
        Take(2);
        Run(5);
        Take(1);
        Assert.Equal("Power_Shine", GameObject.FindGameObjectsWithTag("Power").Single().name);
        Run(5.5f);
        Assert.Equal(PlayerControler.Power.Shine, Player._Power);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Power"));
    }

    [Fact]
    public void BackgroundsCycleAndTheBarStopsDroppingAtThree() {
        StartRun();
        // From 3.1 the first change drops the bar 0.2 to 2.9, under 3, and the next two leave it
        // there. Setting the score to ScoreMax forces a change each 0.6 s, and the backgrounds go
        // 1, 2, then back to 0.
        Game._top_bar.transform.position = new Vector3(0, 3.1f, 0);
        foreach (int sprite in new[] { 1, 2, 0 }) {
            Game._Score = Game._ScoreMax;
            Run(0.6f);
            Assert.Same(Game._ListBg[sprite], All<Bg_LastControler>()[0].GetComponent<SpriteRenderer>().sprite);
        }
        Assert.Equal(2.9f, Game._top_bar.transform.position.y, 0.001f);
    }
}
