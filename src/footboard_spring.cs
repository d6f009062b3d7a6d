using UnityEngine;

public class footboard_spring : MonoBehaviour {
	
	private Animator _ani;
	public float _Power=2;

	// Use this for initialization
	void Start () {
		
		_ani = this.gameObject.GetComponent<Animator>();
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnCollisionEnter2D(Collision2D other){
		
		if(other.gameObject.tag=="Player"){
			
			// Force mode acts for one physics step only, so _Power must be sized for a single
			// short push.
			other.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0,1)*_Power,ForceMode2D.Force);
			_ani.Play("Footboard_Spring");
			
		}
		
	}
	
}
