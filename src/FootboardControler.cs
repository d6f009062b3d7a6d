/*
 * Keeps a footboard solid only while it is at or below the player, so the player can pass up
 * through it. At the named trigger nodes it spawns the next board or removes itself.
 */
using UnityEngine;

public class FootboardControler : MonoBehaviour {

	public int _Type=0;
	public bool _IsStart=false;
	private PlayerControler _PlayerControler;
	
	// Use this for initialization
	void Start () {
		
		_PlayerControler = GameObject.FindObjectOfType<PlayerControler>();
		
	}
	
	// Update is called once per frame
	void Update () {
	
		// Strictly above the player it is a trigger; at equal height it stays solid.
		if(this.gameObject.transform.position.y>_PlayerControler.gameObject.transform.position.y){
			
			this.gameObject.GetComponent<BoxCollider2D>().isTrigger=true;
			
		}else{
			
			this.gameObject.GetComponent<BoxCollider2D>().isTrigger=false;
			
		}
		
	}
	
	void OnTriggerEnter2D (Collider2D other)
	{
		
		if(other.gameObject.name=="Nood_Bg_Font_Init"){
			
			Bg_FontControler _Bg_FontControler = GameObject.FindObjectOfType<Bg_FontControler>();
			_Bg_FontControler.InitFootboard(this.gameObject.transform.position, this._IsStart);
			
		}
		
		if(other.gameObject.name=="Nood_Bg_Font_Destroy"){
			
			GameObject.Destroy(this.gameObject);
			
		}
		
	}
	
}
