using System.IO;
using UnityEngine;

/// <summary>
/// Reads and saves small text files, such as setting.txt and Score.txt, under
/// Application.persistentDataPath.
/// </summary>
public class ReadWriteFileText {
    // The text of the file, or string.Empty when there is none.
    public static string GetStringFromPrefab(string name) {
        string path = Path.Combine(Application.persistentDataPath, name);
        if (!File.Exists(path)) {
            return string.Empty;
        }
        return File.ReadAllText(path);
    }

    public static void SaveStringToPrefab(string name, string text) {
        File.WriteAllText(Path.Combine(Application.persistentDataPath, name), text);
    }
}
