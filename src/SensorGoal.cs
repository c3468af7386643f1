using UnityEngine;

[System.Serializable]
public class SensorGoal : MonoBehaviour {

	public GameObject ui;
	public GameObject game;
	public GameObject sensor_other;
	// Use this for initialization
	void  Start (){
	
	}
	
	// Update is called once per frame
	void  Update (){
	
	}
	
	void  OnTriggerEnter ( Collider col   ){
		print("collision");
		// Passes this sensor's object name, so renaming the trigger in the scene changes what
		// BallHit receives.
		ui.GetComponent<UIMain>().BallHit(gameObject.name);
		ui.GetComponent<UIMain>().UpdateScore(1);
		game.GetComponent<FlickManager>().ballInTheAir = false;
        // Disables the paired sensor so a ball that passes through counts only once.
        sensor_other.SetActive(false);
	}
}
