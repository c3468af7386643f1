using UnityEngine;

[System.Serializable]
public class SensorMiss : MonoBehaviour {
	
			
	public GameObject ui;
	public GameObject game;
	// Use this for initialization
	void  Start (){
	
	}
	
	// Update is called once per frame
	void  Update (){
	
	}
	
	void  OnTriggerEnter ( Collider  col   ){
		// There is no check that the ball is still in the air, so every entry calls BallMiss.
		ui.GetComponent<UIMain>().BallMiss();	
		game.GetComponent<FlickManager>().ballInTheAir = false;
	}
}
