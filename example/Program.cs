// The start: loads the game's scene on the engine stand-in and plays a run as a player would. Start,
// then Gogogo, then frames of 1/50 s with tilt that changes now and then, printing once a second,
// until the run ends or two minutes of game time pass; then tap-to-continue and the game-over panel.
using System;
using System.Linq;
using UnityEngine;

public static class Program {
    public static void Main() {
        Scene scene = Scene.Load();
        scene.Run(Scene.FrameSeconds);
        scene.UI.btnStartGame();
        scene.UI.btnGogogo();

        float played = 0, nextPrint = 1;
        for (int frame = 0; played < 120 && Time.timeScale > 0; frame++) {
            if (frame % 25 == 0) {
                Input.acceleration = Tilt(scene.Player.transform.position);
            }
            Engine.Frame(Scene.FrameSeconds);
            played += Time.deltaTime;
            if (played >= nextPrint) {
                nextPrint++;
                Console.WriteLine($"{played,5:0} s  distance {scene.Game._lbScore.text,-6}  health {scene.Player._Health}/{scene.Player._MaxHealth}"
                    + $"  coins {scene.Game._Coin,2}  power {scene.Player._Power,-6}"
                    + $"  platforms {UnityEngine.Object.FindObjectsOfType<FootboardControler>().Length}  items {UnityEngine.Object.FindObjectsOfType<FoodManager>().Length}");
            }
        }
        if (!scene.Panels[4].activeSelf) {
            Console.WriteLine("Two minutes played; the run goes on.");
            return;
        }
        while (!scene.TapToContinue.activeSelf) {
            Engine.Frame(Scene.FrameSeconds);
        }
        Console.WriteLine("Game over: tap to continue");
        Input.Tap(new Vector3(Screen.width / 2, Screen.height / 2, 0));
        Engine.Frame(Scene.FrameSeconds);
        Console.WriteLine($"Distance {scene.Game._lbScoreOver[0].text}, best {scene.Game._lbScoreOver[1].text}");
    }

    // Tilts toward the nearest platform below the player, or holds still above it.
    static Vector3 Tilt(Vector3 player) {
        FootboardControler below = UnityEngine.Object.FindObjectsOfType<FootboardControler>()
            .Where(f => f.transform.position.y < player.y - 0.4f).OrderByDescending(f => f.transform.position.y).FirstOrDefault();
        float dx = below == null ? 0 : below.transform.position.x - player.x;
        return new Vector3(Math.Abs(dx) < 0.3f ? 0 : Math.Sign(dx) * 0.5f, 0, 0);
    }
}
