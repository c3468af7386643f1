/*
 * Enlarges the object by a tenth in MouseDown and, in MouseUp, restores the scale saved when Start
 * ran.
 */
using UnityEngine;

[System.Serializable]
public class ButtonClick : MonoBehaviour {
	
	Vector3 scale;
	
	void  Start (){
		scale = transform.localScale;
	}
	
	void  Update (){
	
	}
	
	void  MouseDown (){
		print ("mouse down");
		transform.localScale *= 1.1f;
	}
	
	void  MouseUp (){
		print ("mouse up");
		transform.localScale = scale;
    	
	}
}
