// Stand-in for the Unity engine, not the engine: time, input, screen, camera and the phone. The host
// sets input and the screen; there is no device.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    public static class Time {
        public static float timeScale { get; set; } = 1;
        // The frame's seconds times timeScale.
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }

    public enum KeyCode {
        None,
        Escape
    }

    // Set by the host; the "down" presses last one frame.
    public static class Input {
        public static Vector3 acceleration { get; set; }
        public static Vector3 mousePosition { get; set; }
        // Stand-in only: a touch held down.
        public static bool MouseHeld { get; set; }
        static bool mouseDown;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetMouseButton(int button) => MouseHeld || mouseDown;
        public static bool GetMouseButtonDown(int button) => mouseDown;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        // Stand-in only: a tap at a screen pixel, for the next frame.
        public static void Tap(Vector3 position) {
            mousePosition = position;
            mouseDown = true;
        }

        // Stand-in only: a key pressed for the next frame.
        public static void PressKey(KeyCode key) {
            keysDown.Add(key);
        }

        internal static void EndFrame() {
            mouseDown = false;
            keysDown.Clear();
        }
    }

    public static class SleepTimeout {
        public const int NeverSleep = -1;
    }

    public static class Screen {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
        public static int sleepTimeout { get; set; }
    }

    public class Camera : Behaviour {
        public float orthographicSize = 5;

        public static Camera main => FindObjectOfType<Camera>();

        // Maps a screen pixel through the orthographic view.
        public Vector3 ScreenToWorldPoint(Vector3 position) {
            float height = orthographicSize * 2, width = height * Screen.width / Screen.height;
            Vector3 center = transform.position;
            return new Vector3(center.x + (position.x / Screen.width - 0.5f) * width,
                center.y + (position.y / Screen.height - 0.5f) * height, center.z + position.z);
        }
    }

    public static class Application {
        static string dataPath = Path.Combine(Path.GetTempPath(), "unity-stand-in");
        // Stand-in only: the last address opened, and whether the game has quit.
        public static string OpenedURL { get; set; }
        public static bool HasQuit { get; set; }

        public static string persistentDataPath {
            get {
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set => dataPath = value;
        }

        public static void OpenURL(string url) {
            OpenedURL = url;
            Console.WriteLine("open " + url);
        }

        public static void Quit() {
            HasQuit = true;
        }
    }

    public static class Handheld {
        // Stand-in only: how many times the phone has vibrated.
        public static int VibrateCount { get; set; }

        public static void Vibrate() {
            VibrateCount++;
        }
    }
}
