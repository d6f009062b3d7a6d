/*
 * While the player touches it, moves the player toward a point one unit right, at most _Power
 * times deltaTime per step, so the player drifts right steadily.
 */
using UnityEngine;

public class footboard_moving_right : MonoBehaviour {

	public float _Power=1;
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	void OnCollisionStay2D(Collision2D other){
		
		if(other.gameObject.tag=="Player"){
		
			other.transform.position = Vector3.MoveTowards(other.transform.position, new Vector3(other.transform.position.x+1,other.transform.position.y,other.transform.position.z),_Power*Time.deltaTime);
		}
		
	}
		
}
