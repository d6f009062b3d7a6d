/*
 * Keeps at most one food pickup on screen. On the first frame, and then whenever _TimeMax seconds
 * of scaled time pass, it destroys every "Food" object and spawns a random _ListFood prefab. The
 * prefab lands inside the camera view, kept 0.5 units from the sides and 1 unit from the top and
 * bottom.
 */
using UnityEngine;

public class InitFood : MonoBehaviour {

    public GameObject[] _ListFood;

    float _TimeCount;
    public float _TimeMax = 10f;


    /// <summary>
    /// Starts true so a pickup spawns on the first frame.
    /// </summary>
    bool _Init = true;


    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        if (_Init) {
            _Init = false;

            //hủy thức ăn cũ
            GameObject[] food = GameObject.FindGameObjectsWithTag("Food");
            for (int i = 0; i < food.Length; i++)
            {
                Destroy(food[i]);
            }

            //Random ra thức ăn
            int indexFood = Random.Range(0, _ListFood.Length);


            Bounds bounds = Helper.OrthographicBounds(Camera.main);
            float r_X = Random.Range(bounds.min.x + 0.5f, bounds.max.x - 0.5f);

            float r_Y = Random.Range(bounds.min.y + 1, bounds.max.y - 1);


            Instantiate(_ListFood[indexFood], new Vector3(r_X, r_Y, 0), Quaternion.identity);

        } else {
            _TimeCount += Time.deltaTime;
            // The spawn itself takes a frame, so each cycle lasts _TimeMax plus one frame.
            if (_TimeCount > _TimeMax) {
                _Init = true;
                _TimeCount = 0;
            }

        }
    }
}
