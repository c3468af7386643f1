/*
 * Plays one kick at a time: the ball rests at its spot until a press and an upward release launch
 * it, then wind adds to its sideways speed each frame until other code clears ballInTheAir, and
 * the next Update resets spot, speed and gravity, draws new wind and reactivates every sensor.
 */
using UnityEngine;

[System.Serializable]
public class FlickManager : MonoBehaviour {

	public GameObject ballInitial;
	public bool ballInTheAir;
	public float hWindValue;
	public GameObject[] sensors;

	public float windMax = 5;
	public float kickPower = 0.05f;

	Vector3 ballSpot;
	Vector3 swipeStart;
	bool kicked;

	void  Start (){
		ballSpot = ballInitial.transform.localPosition;
		NextKick();
	}

	void  Update (){
		if (kicked && !ballInTheAir)
			NextKick();

		Rigidbody ball = ballInitial.GetComponent<Rigidbody>();
		if (ballInTheAir) {
			ball.velocity += new Vector3(hWindValue * Time.deltaTime, 0, 0);
			return;
		}
		if (Input.GetMouseButtonDown(0))
			swipeStart = Input.mousePosition;

		if (Input.GetMouseButtonUp(0)) {
			Vector3 swipe = Input.mousePosition - swipeStart;
			if (swipe.y > 0) {
				ball.useGravity = true;
				// The vertical swipe drives both height and depth: (40, 200) at 0.05 gives (2, 10,
				// 10).
				ball.velocity = new Vector3(swipe.x, swipe.y, swipe.y) * kickPower;
				ballInTheAir = true;
				kicked = true;
			}
		}
	}

	void  NextKick (){
		kicked = false;
		ballInitial.SetActive(true);
		ballInitial.transform.localPosition = ballSpot;
		Rigidbody ball = ballInitial.GetComponent<Rigidbody>();
		ball.velocity = Vector3.zero;
		ball.useGravity = false;
		hWindValue = Random.Range(-windMax, windMax);
		for (var i = 0; i < sensors.Length; i++)
			sensors[i].SetActive(true);
	}
}
