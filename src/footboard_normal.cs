/*
 * When the player lands on this board with the Saiyan power, its collider is switched to a trigger
 * so it no longer blocks.
 */
using UnityEngine;

public class footboard_normal : MonoBehaviour {

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	void OnCollisionEnter2D(Collision2D other){
		
		if(other.gameObject.tag=="Player"){
			
			PlayerControler _PlayerControler = other.gameObject.GetComponent<PlayerControler>();
			
			if(_PlayerControler._Power==PlayerControler.Power.Saiyan){
				
				this.gameObject.GetComponent<BoxCollider2D>().isTrigger=true;
				
			}
			
		}
		
	}
	
}
