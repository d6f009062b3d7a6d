using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one scene for the whole process, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the example's scene, with its files in a fresh folder, and runs its first frame.
public abstract class SceneTest : IDisposable {
    protected readonly string DataPath = Directory.CreateTempSubdirectory("game-test").FullName;
    protected Scene scene;
    protected GameControler Game => scene.Game;
    protected UIManager UI => scene.UI;
    protected PlayerControler Player => scene.Player;

    protected SceneTest() {
        Application.persistentDataPath = DataPath;
        Load();
    }

    public void Dispose() {
        Directory.Delete(DataPath, true);
    }

    protected void Load() {
        UnityEngine.Random.InitState(7);
        scene = Scene.Load();
        Frame();
    }

    protected static void Frame() {
        Engine.Frame(Scene.FrameSeconds);
    }

    protected void Run(float seconds) {
        scene.Run(seconds);
    }

    protected void StartRun() {
        UI.btnStartGame();
        UI.btnGogogo();
    }

    // Removes the drops' spawner, for tests whose health must not change by chance; gives the drop.
    protected static GameObject NoDrops() {
        DropInitControler drops = UnityEngine.Object.FindObjectOfType<DropInitControler>();
        UnityEngine.Object.Destroy(drops.gameObject);
        return drops._ListDrop[0];
    }

    protected static void Tap(float x = 360) {
        Input.Tap(new Vector3(x, 640, 0));
        Frame();
    }

    protected bool Shown(int panel) => scene.Panels[panel].activeSelf;

    protected static bool Played(AudioSource source, string clip) => source.Played.Any(c => c.name == clip);

    protected string ReadFile(string name) => File.ReadAllText(Path.Combine(DataPath, name));

    protected void WriteFile(string name, string text) => File.WriteAllText(Path.Combine(DataPath, name), text);

    // Puts a copy of the prefab at the position, as the game's spawners do, for the next frame.
    protected static GameObject Put(GameObject prefab, float x, float y) =>
        UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);

    // Puts item id (1 to 6) on the player and lets the player take it.
    protected GameObject Take(int id) {
        GameObject item = Put(UnityEngine.Object.FindObjectOfType<InitFood>()._ListFood[id - 1],
            Player.transform.position.x, Player.transform.position.y);
        Frame();
        return item;
    }

    protected static T[] All<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>();
}
