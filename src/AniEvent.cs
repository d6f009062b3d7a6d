/*
 * Handlers meant to be called from animation clips: reset the spring clip, show or hide the
 * continue button, or destroy this object.
 */
using UnityEngine;

public class AniEvent : MonoBehaviour {
	
	public GameObject _btnTapToContinues;
	private Animator _ani;

	// Use this for initialization
	void Start () {
		_ani = this.gameObject.GetComponent<Animator>();
	}
	
	public void HideFootboard_spring(){
		
		_ani.Play("Footboard_Spring_Idle");
		
	}
	
	public void ShowbtnTapToContinues(){
		
		_btnTapToContinues.SetActive(true);
		// Showing the button also marks the game as over on the scene's GameControler.
		GameControler _GameControler = GameObject.FindObjectOfType<GameControler>();
		
		_GameControler._OverGame=true;
		
	}
	
	public void HinebtnTapToContinues(){
		
		_btnTapToContinues.SetActive(false);
		
	}
	
	public void Destroy(){
		
		GameObject.Destroy (this.gameObject);
		
	}
	
}
