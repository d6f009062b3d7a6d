/*
 * A falling hazard that is removed at the spawn trigger. On touching the player or a Power_Line,
 * it leaves an explosion and destroys itself.
 */
using UnityEngine;

public class DropControler : MonoBehaviour {

	public GameObject _Explosion;
	private SoundPlayerControler _Player_Sound;
	private GameControler _GameControler;
	
	// Use this for initialization
	void Start () {
		
		_Player_Sound = GameObject.FindObjectOfType<SoundPlayerControler>();
		_GameControler = GameObject.FindObjectOfType<GameControler>();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
	}
	
	void OnTriggerEnter2D (Collider2D other)
	{
		
		if(other.gameObject.name=="Nood_Bg_Font_Init"){
			
			GameObject.Destroy(this.gameObject);
			
		}
		
		if(other.gameObject.tag=="Player"){
			
			PlayerControler _Player = GameObject.FindObjectOfType<PlayerControler>(); 
						
			// Under the Shine power the player takes no damage, though the drop still explodes.
			if(_Player._Power!=PlayerControler.Power.Shine)
			{
				_Player._Health-=1;
				Instantiate(_Player._HurtAni);
				if(_GameControler._IsVibrate){
						Handheld.Vibrate();
					}
				_Player_Sound.PlayHurt(true);
				// The cast to float avoids integer division for the bar fraction; 2 of 3 health
				// gives about 0.667.
				_Player._ScrollbarHealth.size=_Player._Health/(float)_Player._MaxHealth;
			}
			
			GameObject _explo = Instantiate(_Explosion, this.transform.position, Quaternion.identity);
			Bg_FontControler _Bg_Font = GameObject.FindObjectOfType<Bg_FontControler>();
			// Parenting to the foreground layer makes the explosion scroll with the platforms.
			_explo.transform.SetParent(_Bg_Font.gameObject.transform);
			GameObject.Destroy(this.gameObject);
			
		}
		
		
		if(other.gameObject.tag=="Power_Line"){
			
			
			GameObject _explo = Instantiate(_Explosion, this.transform.position, Quaternion.identity);
			Bg_FontControler _Bg_Font = GameObject.FindObjectOfType<Bg_FontControler>();
			_explo.transform.SetParent(_Bg_Font.gameObject.transform);
			GameObject.Destroy(this.gameObject);
			
		}
		
	}
	
}
