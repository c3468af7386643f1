/*
 * Turns the object one degree about its Y and Z axes each frame.
 */
using UnityEngine;

[System.Serializable]
public class Rotate : MonoBehaviour {
	
	void  Start (){
	
	}
	
	void  Update (){
		transform.Rotate (0,1,1);
	}
}
