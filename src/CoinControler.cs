/*
 * Caches the first GameControler and PlayerControler found in the scene when the coin object
 * starts.
 */
using UnityEngine;

public class CoinControler : MonoBehaviour {
	
	private GameControler _GameControler;
	private PlayerControler _PlayerControler;

	// Use this for initialization
	void Start () {
		
		_GameControler = GameObject.FindObjectOfType<GameControler>();
		_PlayerControler = GameObject.FindObjectOfType<PlayerControler>();
		
	}
	
}
