/*
 * Initializes the Prime31 Twitter plugin on Awake, then on Click shows the login dialog and posts
 * a status with the stored high score.
 */
using UnityEngine;

[System.Serializable]
public class TwitterButton : MonoBehaviour {

    void Awake()
    {
        Prime31.TwitterCombo.init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");

    }
	// Use this for initialization
	void  Start (){
	
	}
	
	// Update is called once per frame
	void  Update (){
	
	}
	
	void  Click (){
		string linkUrl = "http://flickrugby.example/share";
        
		Prime31.TwitterCombo.showLoginDialog();
        // PlayerPrefs.GetInt gives 0 when no high_score is saved.
        Prime31.TwitterCombo.postStatusUpdate("My highest score is " + PlayerPrefs.GetInt("high_score").ToString() + " on the Fenmevio Flick Rugby, Can you beat me? " + linkUrl + " #FenmevioFlickRugby");
	}
}
