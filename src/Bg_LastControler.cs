/*
 * Scrolls a background tile upward, and when it touches the object named Nood_Bg_Last moves it
 * down by two tile heights, so the two copies leapfrog.
 */
using UnityEngine;

public class Bg_LastControler : MonoBehaviour {
	
	private Vector2 _Size;
	public int _Index=0;
	public float _Speed=2;
	private int _NumBg=2;

	// Use this for initialization
	void Awake () {
		
		_Size = this.gameObject.GetComponent<BoxCollider2D>().size*this.gameObject.transform.localScale.x;
		
		// The second tile starts one tile height below the first.
		if(_Index==1){
			
			this.gameObject.transform.position = new Vector3(0,-_Size.y,0);
			
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		this.gameObject.transform.Translate(Vector3.up*_Speed*Time.deltaTime);
		
	}
	
	void OnTriggerEnter2D (Collider2D other)
	{
		
		if(other.gameObject.name=="Nood_Bg_Last"){
			
			this.gameObject.transform.position = new Vector3(0,this.gameObject.transform.position.y-_Size.y*_NumBg,0);
			
		}
	}
}
