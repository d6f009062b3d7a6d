/*
 * A crumbling board. A player landing on it starts its shake clip, and once the player has stood
 * on it for more than _TimeMax seconds in total, it is destroyed. The Foot power makes the player
 * skip both the clip and the timer.
 */
using UnityEngine;

public class footboard_unstable : MonoBehaviour {
	
	private Animator ani;
	public float _TimeMax=5;
	private float _timeCount=0;
	private bool _IsAni=false;

	// Use this for initialization
	void Start () {
		
		ani = this.gameObject.GetComponent<Animator>();
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnCollisionEnter2D(Collision2D other){
		
		if(other.gameObject.tag=="Player"){
			
			PlayerControler _PlayerControler = other.gameObject.GetComponent<PlayerControler>();
			
			if(_PlayerControler._Power==PlayerControler.Power.Foot)
			{
			
				return;
			}
			
			ani.Play ("Footboard_Unstable");
			_IsAni=true;
			
		}
		
	}
	
	void OnCollisionStay2D(Collision2D other){
		
		if(other.gameObject.tag=="Player"){
			
			PlayerControler _PlayerControler = other.gameObject.GetComponent<PlayerControler>();
			
			if(_PlayerControler._Power==PlayerControler.Power.Foot)
			{
				return;
			}
			
			// Replays the clip when a stay arrives without the enter having started it.
			if(!_IsAni){
				ani.Play ("Footboard_Unstable");
			}
			
			// Time adds up across separate stays, since _timeCount is never reset.
			_timeCount+=Time.deltaTime;
			if(_timeCount>_TimeMax){
			
			GameObject.Destroy(this.gameObject);
			
			}
			
		}
		
	}
	
}
