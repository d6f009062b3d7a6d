/*
 * Moves a power line up or down at _Speed units per second until it leaves the camera's vertical
 * bounds, then stops it. The last line to stop destroys every line. A footboard the line touches
 * is replaced through InitFootboardByIndex(2) at the same spot.
 */
using UnityEngine;

public class LineControler : MonoBehaviour {
    public bool _IsMove = true;

    public float _Speed = 2;
    public bool _MoveUp;

    Bg_FontControler _bg_fontControler;



    // Use this for initialization
    void Start() {
        _bg_fontControler = FindObjectOfType<Bg_FontControler>();
    }

    // Update is called once per frame
    void Update() {
        if (_IsMove) {
            if (_MoveUp) {
                transform.Translate(Vector3.up * _Speed * Time.deltaTime);
            } else {
                transform.Translate(Vector3.down * _Speed * Time.deltaTime);
            }

            if (transform.position.y < Helper.OrthographicBounds(Camera.main).min.y ||
                transform.position.y > Helper.OrthographicBounds(Camera.main).max.y) {
                _IsMove = false;
                // Only when no line is still moving are all of them removed, so a pair spawned
                // together disappears together.
                if (CheckDestroy()) {
                    LineControler[] line =  FindObjectsOfType<LineControler>();
                    for (int i = 0; i < line.Length; i++) {
                        Destroy(line[i].gameObject);
                    }
                }
            }
        }


    }

    /// <summary>
    /// Any moving LineControler in the scene blocks removal.
    /// </summary>
    bool CheckDestroy() {
        LineControler[] line = FindObjectsOfType<LineControler>();
        for (int i = 0; i < line.Length; i++) {
            if (line[i]._IsMove) {
                return false;
            }
        }
        return true;
    }

    private void OnTriggerEnter2D(Collider2D other) {
        //box footboard
        if (other.gameObject.tag == "Footboard") {
            // Index 2 is passed as is. The footboard that was hit is destroyed after the new one
            // is requested.
            _bg_fontControler.InitFootboardByIndex(2, other.gameObject.transform.position);
            Destroy(other.gameObject);
        }


    }



}
