using UnityEngine;

public class footboard_plane_left : MonoBehaviour {
	
	public float _Speed =1;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		this.transform.Translate(Vector3.left*_Speed*Time.deltaTime);
		
		// Destroyed once it is a unit past the left camera edge, out of view.
		if(this.transform.position.x < Helper.OrthographicBounds(Camera.main).min.x-1){
			GameObject.Destroy(this.gameObject);
		}
		
	}
}
