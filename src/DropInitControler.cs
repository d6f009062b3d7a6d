/*
 * Spawns a random drop at the top edge of the camera view after a random delay, then draws a new
 * delay.
 */
using UnityEngine;

public class DropInitControler : MonoBehaviour {
	
	public GameObject[] _ListDrop;
	private float _TimeRandom=0;
	public float _TimeRandomMax=5;
	private float _TimeCount=0;
	private bool _Random=true;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		InitDrop();
		
	}
	
	void InitDrop(){
		
		// The frame that draws a delay (0 to _TimeRandomMax seconds) adds no time. Later frames
		// count until the delay is exceeded.
		if (_Random)
		{
			_Random=false;
			_TimeRandom = Random.Range(0f,_TimeRandomMax);
		}else{
			
			_TimeCount+=Time.deltaTime;
			
			if(_TimeCount>_TimeRandom){
				
				int _i = Random.Range(0,_ListDrop.Length);
				Bounds bounds = Helper.OrthographicBounds(Camera.main);
				float _randomX = Random.Range(bounds.min.x+0.5f, bounds.max.x-0.5f);
				float _y = bounds.max.y;
				
				Instantiate(_ListDrop[_i],new Vector3(_randomX,_y,0),Quaternion.identity);
				
				_TimeCount=0;
				_Random=true;
				
				
			}
			
		}
		
		
	}
	
}
