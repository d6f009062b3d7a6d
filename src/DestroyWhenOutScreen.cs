/*
 * Destroys this object when it enters the trigger named Nood_Bg_Font_Destroy.
 */
using UnityEngine;

public class DestroyWhenOutScreen : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D other)
	{
		
		if(other.gameObject.name=="Nood_Bg_Font_Destroy"){
			
			GameObject.Destroy(this.gameObject);
			
		}
		
	}
}
