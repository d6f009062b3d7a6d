using UnityEngine;

public class footboard_plane_right : MonoBehaviour {

	public float _Speed =1;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		this.transform.Translate(Vector3.right*_Speed*Time.deltaTime);
		
		// Destroyed once it is a unit past the right camera edge, out of view.
		if(this.transform.position.x > Helper.OrthographicBounds(Camera.main).max.x+1){
			GameObject.Destroy(this.gameObject);
		}
		
	}
}
