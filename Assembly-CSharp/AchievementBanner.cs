/*
 * Slides a banner down from where it was placed, holds it for three seconds, slides it back up and
 * then destroys it. Start fixes the path and Update moves the banner along it, counting each
 * arrival. WaitAndUpdate swaps the two markers, so the same Update code drives the return trip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementBanner : MonoBehaviour {

	public EasyFontTextMesh achievementName;
	private Vector3 startMarker;
	private Vector3 endMarker;
	private float startTime;
	private float journeyLength;

	private int count;

	private float distToCover;

	private int isMovingDown = 1;
	private float speed = 50.0f;
	private SingletonClass gameManagerRef = SingletonClass.GetInstance();

	// Use this for initialization
	void Start () {


		// Scene type 2 gets a shorter drop. At speed 50 one leg takes 2.2 s there and 3.6 s
		// anywhere else.
		if (gameManagerRef.scenetypeNumber == 2) {
				distToCover = 110f;
		} else {

				distToCover = 180f;
		}


		startMarker = transform.position;
		endMarker = new Vector3(this.transform.position.x, this.transform.position.y - distToCover, this.transform.position.z);
		startTime = Time.time;
		journeyLength = Vector3.Distance (startMarker, endMarker);

	
	}

	void setAchievementName(string achievementString){
		achievementName.Text = achievementString;
	}
	

	// Update is called once per frame
	void Update () {

		float len = (Time.time - startTime) * speed;
		if (isMovingDown == 1 && len < distToCover) {

						float fracJourney = len / journeyLength;
						this.transform.position = Vector3.Lerp (startMarker, endMarker, fracJourney);

				} else if (isMovingDown != 2){

						print ("in else condition");
						// State 2 stops this branch from running again while the coroutine waits.
						// The first arrival starts the pause and the second one destroys the
						// banner.
						isMovingDown = 2;

						count++;
						if(count == 1){
				StartCoroutine("WaitAndUpdate");
				}
						else{
				Destroy(this.gameObject);
				}
						

		}
	
	}
	
	IEnumerator WaitAndUpdate(){

		yield return new WaitForSeconds(3);	
				Vector3 temp = startMarker;
				startMarker = endMarker;
				endMarker = temp;
				startTime = Time.time;
				isMovingDown = 1;


	}
}
