/*
 * Moves this foreground layer up each frame and spawns footboards as its children, so they scroll
 * with it. InitFootboard picks a random board prefab and places it _DistanceInit below the given
 * position, at a random x that keeps it on screen. Boards other than start boards may also carry
 * an element and up to three coins, except boards of type 5. FootboardControler calls it when a
 * board reaches the spawn trigger, so each board seeds the next.
 */
using UnityEngine;

public class Bg_FontControler : MonoBehaviour {
	
	public GameObject _Coin;
	public GameObject[] _ListFootboard;
	public GameObject[] _ListEle;
	public float _DistanceInit=1.7f;
	public float _Speed=1.5f;
	
	void Awake () {
	
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		this.transform.Translate(Vector3.up*_Speed*Time.deltaTime);
		
	}
	
	public void InitFootboard(Vector3 pos,bool isStart){
		
		int _i=Random.Range(0,_ListFootboard.Length);
		
		// Collider size times x scale gives the world width. A width of 1 lets x range from the
		// view's left edge plus 0.5 to its right edge minus 0.5.
		Vector2 _size = _ListFootboard[_i].GetComponent<BoxCollider2D>().size*_ListFootboard[_i].transform.localScale.x;
		Bounds bounds = Helper.OrthographicBounds(Camera.main);
		float _x = Random.Range(bounds.min.x+_size.x/2,bounds.max.x-_size.x/2);
		float _y = pos.y-_DistanceInit;		
		
		if(isStart){
			
			// Start boards go one unit lower and get no extras.
			GameObject _controler = Instantiate(_ListFootboard[_i],new Vector3(_x,_y-1,0),Quaternion.identity);
			_controler.transform.parent=this.gameObject.transform;
			
		}else{
			
			GameObject _controler = Instantiate(_ListFootboard[_i],new Vector3(_x,_y,0),Quaternion.identity);
			
			// Integer Random.Range excludes its max, so this is 0 to 2, and an element is added
			// one time in three.
			int _randomEle = Random.Range(0,3);
			FootboardControler _FootboardControler = _controler.GetComponent<FootboardControler>();
			if(_randomEle==1 && _FootboardControler._Type!=5){
				
				
				int _j=Random.Range(0,_ListEle.Length);
				
				float _x2 = Random.Range(_controler.transform.position.x - _size.x/2+0.1f,_controler.transform.position.x + _size.x/2-0.1f);
				GameObject _contro2 = Instantiate(_ListEle[_j],new Vector3(_x2,_y+0.5f,0),Quaternion.identity);
				_contro2.transform.SetParent(_controler.transform);
				
			}
			
			_controler.transform.parent=this.gameObject.transform;
			
			if(_FootboardControler._Type!=5){
				
				// Each coin has a one-in-two chance; the middle coin rises another 0.2 when
				// _random4 is 1.
				int _random1 = Random.Range(0,2);
				int _random2 = Random.Range(0,2);
				int _random3 = Random.Range(0,2);
				int _random4 = Random.Range(0,2);
				
				//Controller coin
				if(_random1==1){
					GameObject _controler1 = Instantiate(_Coin,new Vector3(_x-0.5f,_y+0.3f,0),Quaternion.identity);
					_controler1.gameObject.tag="Coin";
					_controler1.transform.SetParent(this.gameObject.transform);
				}
				
				
				if(_random2==1){
					GameObject _controler2 = Instantiate(_Coin,new Vector3(_x,_y+0.3f+(0.2f*_random4),0),Quaternion.identity);
					_controler2.gameObject.tag="Coin";
					_controler2.transform.SetParent(this.gameObject.transform);
				}
				
				
				if(_random3==1){
					GameObject _controler3 = Instantiate(_Coin,new Vector3(_x+0.5f,_y+0.3f,0),Quaternion.identity);
					_controler3.gameObject.tag="Coin";
					_controler3.transform.SetParent(this.gameObject.transform);
				}
			
			}
			
			
		}
		
		
		
	}
	
	public void InitFootboardByIndex(int index, Vector3 pos){
		
		GameObject _controler = Instantiate(_ListFootboard[index],pos,Quaternion.identity);
		_controler.transform.parent=this.gameObject.transform;
		
	}

}
