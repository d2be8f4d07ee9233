using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the hours and minutes left until one venue opens, refreshed about once a second.
/// </summary>
public class WorldGymsTimerScript : MonoBehaviour {

	private SingletonClass gameManagerRef = SingletonClass.GetInstance();

	//1 -> World Gym, 2 -> Boxing Gym, 3 -> Swimming Pool
	public int worldType=0;
	public tk2dTextMesh hoursText;
	public tk2dTextMesh minsText;
	// Use this for initialization
	void Start () {
		StartCoroutine ("CountSecond");
	}

	IEnumerator CountSecond() {
		yield return new WaitForSeconds (1);

		long openTime = 0;
		
		if (worldType == 1) {
			openTime = System.Convert.ToInt64 (gameManagerRef.worldGymOpenTime);
		} else if (worldType == 2) {
			openTime = System.Convert.ToInt64 (gameManagerRef.boxingGymOpenTime);
		} else if (worldType == 3) {
			openTime = System.Convert.ToInt64 (gameManagerRef.swimmingPoolTime);
		}

		// The open time is stored as a DateTime.ToBinary value; openTime stays 0 for an unknown
		// worldType.
		System.DateTime finishTime = System.DateTime.FromBinary (openTime);
		System.TimeSpan difference = finishTime - System.DateTime.Now;
		// Hours is the hours component only, not total hours, so with 1 day 2 h left this shows
		// 02; after the open time passes both parts go negative.
		int hours = difference.Hours;
		int mins = difference.Minutes;
		
		// Reschedules itself each tick; it runs until the object is disabled or destroyed.
		StartCoroutine("CountSecond");

		//		Constructing hours string with leading 0
		string hourString;
		// Pads one-digit values, e.g. 5 becomes 05; 12 stays as is.
		if (hours.ToString ().Length == 1) {
			hourString = "0" + hours.ToString ();
		} else {
			hourString = hours.ToString ();
		}

		//		Constructing minutes string with leading 0
		string minString;
		if (mins.ToString ().Length == 1) {
			minString = "0" + mins.ToString ();
		} else {
			minString = mins.ToString ();
		}

		hoursText.text = hourString;
		minsText.text = minString;
		
	}
	
	// Update is called once per frame
	void Update () {

	}
}
