using UnityEngine;

/// <summary>
/// Small helpers shared by the game's scripts.
/// </summary>
public class Helper {
    /// <summary>
    /// The world rectangle that an orthographic camera shows: centred on the camera, 2 x
    /// orthographicSize high and that height times the screen's width / height wide.
    /// </summary>
    public static Bounds OrthographicBounds(Camera camera) {
        float screenAspect = Screen.width / (float)Screen.height;
        float cameraHeight = camera.orthographicSize * 2;
        return new Bounds(camera.transform.position, new Vector3(cameraHeight * screenAspect, cameraHeight, 0));
    }
}
