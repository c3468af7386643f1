/*
 * Opens a share dialog through the Prime31 Facebook plugin, carrying a link, a title and a message
 * built from the stored high score.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FacebookButton : MonoBehaviour {
	
	Dictionary<string,object> parameters;

    void Awake()
    {
      

    }
	// Use this for initialization
	void  Start (){
	
	}
	
	// Update is called once per frame
	void  Update (){
	
	}
	
	void  Click (){
        parameters = new Dictionary<string,object>();
		parameters["link"] = "http://flickrugby.example/share";
		parameters["name"] = "Fenmevio Flick Rugby";
		// PlayerPrefs.GetInt returns 0 when no high_score key exists, so the message then shows 0.
		parameters["description"] ="My highest score is " +PlayerPrefs.GetInt("high_score").ToString()+ " on the Fenmevio Flick Rugby, Can you beat me? #FenmevioFlickRugby";
        Prime31.FacebookCombo.showFacebookShareDialog(parameters);
	}
}
