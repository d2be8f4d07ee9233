/*
 * Counts down from 60 seconds while running and writes the time as mm:ss to a tk2d text mesh every
 * frame.
 */
using UnityEngine;
public class Timer : MonoBehaviour {
	
	public tk2dTextMesh timerDisplay ;

	private float timeLimit ;
	bool showTimer = false;
	string countDownTime ;
	float minutes ;
	float seconds =60f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(showTimer){
			// At zero a remaining minute is taken and seconds restart at 59; with none left both
			// stay at zero.
			if(seconds<=0){
				seconds = 59f;
				if(minutes>=1){
					minutes --;
				}else{
					minutes = 0f;
					seconds = 0f;
				}
				
			}else
				seconds -= Time.deltaTime;
			
		}
		// Values rounding to 9 or less are padded by hand, so 7.4 shows 00:07; otherwise 60 after
		// stopTimer shows 01:00.
		if(Mathf.Round(seconds)<=9){
			countDownTime = "0"+minutes.ToString("f0")+":0"+seconds.ToString("f0");
			timerDisplay.text = countDownTime ;
			timerDisplay.Commit();
		}else{
			countDownTime = string.Format("{0:00}:{1:00}", Mathf.Floor(Mathf.Round(minutes*60+seconds)/60), Mathf.Round(minutes*60+seconds)%60);
			timerDisplay.text = countDownTime ;
			timerDisplay.Commit();
		}
	}
	
	public void ShowTimer(){
		seconds =60f;
		Debug.Log("timer starting");
		showTimer = true;
	}
	
	public void stopTimer(){
		showTimer =false;
		seconds =60f;
	}
}
