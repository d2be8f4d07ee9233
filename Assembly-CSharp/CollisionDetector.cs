/*
 * Starts an exercise, sleep or swim when a collider enters a trigger whose name marks a play
 * point. On each entry it looks up the player and BaseFloor, then matches this object's name
 * together with the player's matching equipment flag; each branch needs a different name, so at
 * most one runs. Most exercise branches share one sequence: store an ID under CurrentStateID in
 * PlayerPrefs, turn the player to the point's rotation, set doingExercise, and pass the same ID to
 * enableWaitAndUpdateMethod and to BaseFloor's createExternNotification.
 */
using UnityEngine;

public class CollisionDetector : MonoBehaviour
{
		GameObject baseFloorObj;
		PlayerController playerScriptObj;
		SingletonClass gameManagerRef = SingletonClass.GetInstance ();
		// Use this for initialization
		void Start ()
		{
				GameObject player = GameObject.Find ("PlayerObject");
				playerScriptObj = player.GetComponent<PlayerController> ();
		}

		void OnTriggerEnter (Collider other)
		{   
				// Looked up again on every entry, so the references match whatever objects carry
				// these names at that moment.
				GameObject player = GameObject.Find ("PlayerObject");
				playerScriptObj = player.GetComponent<PlayerController> ();
				baseFloorObj = GameObject.Find ("BaseFloor");
				
				// BenchPress
				if (playerScriptObj.isBenchPress && this.gameObject.name == "BenchPressPlayPoint") {
						print ("inside BenchPressPlayPoint");
					
						// ID 9 here. The other branches use 8 squats, 7 sit-ups, 6 shoulder press,
						// 4 leg press, 3 chin-ups, 1 ByCycle, 2 ThreadMill, 10 bed, 5 punch bag
						// and 11 dumbbell. Each branch uses the same number everywhere it passes
						// one.
						PlayerPrefs.SetInt ("CurrentStateID", 9);
						playerScriptObj.transform.localEulerAngles = this.gameObject.transform.eulerAngles;
						playerScriptObj.player_state = PlayerController.PlayerState.doingExercise;
						playerScriptObj.enableWaitAndUpdateMethod (9);
						baseFloorObj.SendMessage ("createExternNotification", 9);
				}

				// Squats
				if (playerScriptObj.isSquats && this.gameObject.name == "SquatsPlayPoint") {
						PlayerPrefs.SetInt ("CurrentStateID", 8);
						playerScriptObj.transform.localEulerAngles = this.gameObject.transform.eulerAngles;
						playerScriptObj.player_state = PlayerController.PlayerState.doingExercise;

						playerScriptObj.enableWaitAndUpdateMethod (8);
						baseFloorObj.SendMessage ("createExternNotification", 8);
				}

				//Situps
				if (playerScriptObj.isSitups && this.gameObject.name == "SitUpsPlayPoint") {
						Debug.Log (" <<--- SitUps PlayPoint -->> ");
						// Sit-ups set no state, wait method or notification here; only the ID and
						// facing are set before openPopupForMat.
						PlayerPrefs.SetInt ("CurrentStateID", 7);
						playerScriptObj.transform.localEulerAngles = this.gameObject.transform.eulerAngles;
						playerScriptObj.openPopupForMat ();
				}
				// ShoulderPress
				if (playerScriptObj.isSholderPress && this.gameObject.name == "SholderPressPlayPoint") {
						// Shoulder press sets the state first, then starts the equipment
						// animation, then follows the usual sequence.
						playerScriptObj.player_state = PlayerController.PlayerState.doingExercise;
						Debug.Log (" <<--- SholderPress PlayPoint -->> ");
						playerScriptObj.shoulderpress.transform.animation.CrossFade("ShoulderpressAnim");
						PlayerPrefs.SetInt ("CurrentStateID", 6);
						playerScriptObj.transform.localEulerAngles = this.gameObject.transform.eulerAngles;
						playerScriptObj.enableWaitAndUpdateMethod (6);
						baseFloorObj.SendMessage ("createExternNotification", 6);
				}

				//LegPress
				if (playerScriptObj.isLegPress && this.gameObject.name == "LegPressPlayPoint") {
						Debug.Log (" <<--- LegPress PlayPoint -->> ");
						playerScriptObj.legpress.transform.animation.CrossFade("LegpressAnim");
						PlayerPrefs.SetInt ("CurrentStateID", 4);

						playerScriptObj.transform.localEulerAngles = this.gameObject.transform.eulerAngles;
						playerScriptObj.player_state = PlayerController.PlayerState.doingExercise;
						playerScriptObj.enableWaitAndUpdateMethod (4);
					
						baseFloorObj.SendMessage ("createExternNotification", 4);
				}

				//ChinUps
				if (playerScriptObj.isChinups && this.gameObject.name == "ChinUpsPlayPoint") {
						Debug.Log (" <<--- ChinUps PlayPoint -->> ");

						PlayerPrefs.SetInt ("CurrentStateID", 3);
						playerScriptObj.transform.localEulerAngles = this.gameObject.transform.eulerAngles;
						playerScriptObj.player_state = PlayerController.PlayerState.doingExercise;

						playerScriptObj.enableWaitAndUpdateMethod (3);
						baseFloorObj.SendMessage ("createExternNotification", 3);
				}
				
				//Bycycle
				if (playerScriptObj.isByCycle && this.gameObject.name == "ByCyclePlayPoint") {
						Debug.Log (" <<--- ByCycle PlayPoint -->> ");

						playerScriptObj.cycle.transform.animation.CrossFade("ByCycleAnim");
						PlayerPrefs.SetInt ("CurrentStateID", 1);
						playerScriptObj.transform.localEulerAngles = this.gameObject.transform.eulerAngles;
						playerScriptObj.player_state = PlayerController.PlayerState.doingExercise;

						playerScriptObj.enableWaitAndUpdateMethod (1);
						baseFloorObj.SendMessage ("createExternNotification", 1);

				}

				//ThreadMill
				if (playerScriptObj.isThreadMill && this.gameObject.name == "ThreadMillPlayPoint") {
						Debug.Log (" <<--- ThreadMill PlayPoint -->> " + other.gameObject.transform.localEulerAngles);
						PlayerPrefs.SetInt ("CurrentStateID", 2);
						playerScriptObj.transform.localEulerAngles = this.gameObject.transform.eulerAngles;
						playerScriptObj.player_state = PlayerController.PlayerState.doingExercise;
						
						playerScriptObj.enableWaitAndUpdateMethod (2);
						baseFloorObj.SendMessage ("createExternNotification", 2);
				}

				//Sleeping    
				if (playerScriptObj.isBed && this.gameObject.name == "BedPlayPoint") {
						print ("In Bed Play Point");
						PlayerPrefs.SetInt ("CurrentStateID", 10);
						// Bed moves the player object onto the point and switches to Sleeping. It
						// calls no wait method, only the notification with ID 10.
						playerScriptObj.player.transform.position = this.gameObject.transform.position;
						playerScriptObj.transform.localEulerAngles = this.gameObject.transform.eulerAngles;
						playerScriptObj.player_state = PlayerController.PlayerState.Sleeping;
						baseFloorObj.SendMessage ("createExternNotification", 10);
  
				}

				// PunchBag
				if (playerScriptObj.isPunchBag && this.gameObject.name == "PunchBagPlayPoint") {

						PlayerPrefs.SetInt ("CurrentStateID", 5);
						playerScriptObj.punchBag.transform.animation.CrossFade("PunchBagAnimation");
						// The punch bag animation is set to loop so it keeps playing during the
						// exercise.
						playerScriptObj.punchBag.animation.wrapMode = WrapMode.Loop;
						playerScriptObj.transform.localEulerAngles = this.gameObject.transform.eulerAngles;
						playerScriptObj.player_state = PlayerController.PlayerState.doingExercise;
			
						playerScriptObj.enableWaitAndUpdateMethod (5);
						baseFloorObj.SendMessage ("createExternNotification", 5);
				}

				// DumbBell
				if (playerScriptObj.isDumbell && this.gameObject.name == "DumbellPlayPoint" && !gameManagerRef.isVisitingOthersGym) {
						print("inside collision detector dumbell");
						PlayerPrefs.SetInt ("CurrentStateID", 11);
						playerScriptObj.enableWaitAndUpdateMethod (11);
						playerScriptObj.transform.localEulerAngles = this.gameObject.transform.eulerAngles;
						playerScriptObj.player_state = PlayerController.PlayerState.doingExercise;
						baseFloorObj.SendMessage ("createExternNotification", 11);
				}

				//swimming
				if (this.gameObject.name == "StartPoint") {
						playerScriptObj.transform.localEulerAngles = this.gameObject.transform.eulerAngles;
   						print (" ---- Swimming_PlayPoint -----");
						playerScriptObj.player_state = PlayerController.PlayerState.Swimming;
				}
		}
        
}
