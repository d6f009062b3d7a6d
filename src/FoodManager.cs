/*
 * Holds only a food ID number set in the inspector.
 */
using UnityEngine;

public class FoodManager : MonoBehaviour {

	public int _FoodID=0;
	
}
