/*
 * Runs a fight at one piece of equipment while the player visits another gym. Entering this
 * trigger with the matching equipment touched arms a steal. Update starts the steal once the
 * player is idle, and a one-second coroutine chain then wears down the security-guard counter
 * first and the equipment's shared health after it. When health is gone, completeDestroy lowers
 * the equipment level, awards coins and appends the equipment to the battle log. Leaving the
 * trigger cancels everything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattlePoint : MonoBehaviour {

	/// <summary>
	/// Serves both as the tag used to find the equipment object and as the key in every switch
	/// here, so it must match names such as "Dumbell" exactly.
	/// </summary>
	public string equipmentName;
	GameObject playerObj ;
	PlayerController scriptObj;
	GameObject targetEquipment;
	GameObject fightParticle;
	/// <summary>
	/// Set by OnTriggerEnter and consumed once by Update. itemId selects which health field
	/// reduceHealthOfEquipment lowers.
	/// </summary>
	bool shouldStartSteal = false;
	int itemId = 0;
	private SingletonClass gameManagerRef = SingletonClass.GetInstance();
	RandomMovementController randomMovementScript;

	static Dictionary<string,int> maxLvlEquipmentHealth;
	static Dictionary<string,int> medLvlEquipmentHealth;
	static Dictionary<string,int> minLvlEquipmentHealth;


	// Use this for initialization
	void Start () {
		
		// Each object is found by name. If one is absent, Find returns null and the following
		// GetComponent call throws.
		playerObj = GameObject.Find("PlayerObject");
		scriptObj = playerObj.GetComponent<PlayerController>();
		fightParticle = GameObject.Find("CFXM2_Fight_Particle");
		
		GameObject securityGuard = GameObject.Find ("SecurityGuard");
		randomMovementScript = securityGuard.GetComponent<RandomMovementController>();
	
	}

	void OnTriggerEnter (Collider other)
	{
		// The lookup runs for any collider, before the player check, so a missing tagged object
		// throws even for non-player colliders.
		GameObject equipmentObj = GameObject.FindGameObjectWithTag(equipmentName);
		EquipmentCollision equipment = equipmentObj.GetComponent<EquipmentCollision>();

		if (other.gameObject.CompareTag("Player") && gameManagerRef.isVisitingOthersGym && !gameManagerRef.justVisitingGym) {
			// Item ids are Cycle 1, Threadmill 2, Chinups 3, LegPress 4, PunchBag 5, ShoulderPress
			// 6, Situps 7, Squats 8, BenchPress 9 and Dumbell 11. A case arms only when the
			// touched tag equals this point's own name.
			switch(equipmentName){
			case "Dumbell":
				if(scriptObj.touchedEquipmentTag.CompareTo("Dumbell") == 0){

				
					print("inside dumbell battle point");
					shouldStartSteal = true;
					itemId = 11;
					equipment.EnableHealthBar();
				}
				break;
			case "BenchPress":
				if(scriptObj.touchedEquipmentTag.CompareTo("BenchPress") == 0){
					
					shouldStartSteal = true;
					itemId = 9;
					equipment.EnableHealthBar();
				}
				break;
			case "Squats":
				if(scriptObj.touchedEquipmentTag.CompareTo("Squats") == 0){
					
					shouldStartSteal = true;
					itemId = 8;
					equipment.EnableHealthBar();
				}
				break;
			case "Situps":
				if(scriptObj.touchedEquipmentTag.CompareTo("Situps") == 0){
					
					shouldStartSteal = true;
					itemId = 7;
					equipment.EnableHealthBar();		
				}
				break;
			case "ShoulderPress":
				if(scriptObj.touchedEquipmentTag.CompareTo("ShoulderPress") == 0){
					shouldStartSteal = true;
					itemId = 6;
					equipment.EnableHealthBar();
				}
				break;
			case "LegPress":
				if(scriptObj.touchedEquipmentTag.CompareTo("LegPress") == 0){
					
					shouldStartSteal = true;
					itemId = 4;
					equipment.EnableHealthBar();
				}
				break;
				
			case "Chinups":
				if(scriptObj.touchedEquipmentTag.CompareTo("Chinups") == 0){
					
					shouldStartSteal = true;
					itemId = 3;
					equipment.EnableHealthBar();
				}
				break;
				
			case "Cycle":
				if(scriptObj.touchedEquipmentTag.CompareTo("Cycle") == 0){
					
					shouldStartSteal = true;
					itemId = 1;
					equipment.EnableHealthBar();
				}
				break;
				
			case "Threadmill":
				if(scriptObj.touchedEquipmentTag.CompareTo("Threadmill") == 0){
					
					shouldStartSteal = true;
					itemId = 2;
					equipment.EnableHealthBar();
				}
				break;
				
			case "PunchBag":
				if(scriptObj.touchedEquipmentTag.CompareTo("PunchBag") == 0){
					
					shouldStartSteal = true;
					itemId = 5;
					equipment.EnableHealthBar();
				}
				break;
			default:
				break;
			}
		}

	}

	void OnTriggerExit(Collider other){
		if (!other.gameObject.CompareTag("Player"))
			return;
		GameObject equipmentObj = GameObject.FindGameObjectWithTag(equipmentName);
		EquipmentCollision equipment = equipmentObj.GetComponent<EquipmentCollision>();
		equipment.DisableHealthBar();

		// The point at y -40.4 is the spot where this class parks the particle whenever no fight
		// is shown.
		fightParticle.transform.position = new Vector3(0,-40.4f,0);
		shouldStartSteal = false;
		// Stopping by name only reaches coroutines started by name, which is how startStealing is
		// always started here. Its end is not reached then, so the guard is called off here.
		StopCoroutine("startStealing");
		randomMovementScript.isPlayerHittingEquipment = false;
		
	}
	// Update is called once per frame
	void Update () {

		// Waiting for Idle delays the fight until the player has stopped. Clearing the flag makes
		// each arming start at most one chain.
		if (shouldStartSteal && scriptObj.player_state == PlayerController.PlayerState.Idle) {

			print("Start stealing dumbell");
			shouldStartSteal = false;
			// The touched tag matched equipmentName when the steal was armed, so this normally
			// finds the same object.
			targetEquipment = GameObject.FindWithTag(scriptObj.touchedEquipmentTag);
			scriptObj.parentEquipmentTransform = targetEquipment.transform;
			scriptObj.player.transform.rotation = this.gameObject.transform.rotation;
			fightParticle.transform.position = new Vector3(targetEquipment.transform.position.x,1.8f,targetEquipment.transform.position.z);
			scriptObj.player_state  = PlayerController.PlayerState.Fight;
		    // The chain is started by name with the item id so that it can be stopped by name.
		    StartCoroutine("startStealing",itemId);

				}

		// This also parks the particle after completeDestroy returns the player to Idle.
		if (scriptObj.player_state != PlayerController.PlayerState.Fight) {
			fightParticle.transform.position = new Vector3(0,-40.4f,0);
		}


		// Leaving visit mode cancels a steal that was armed but not yet started.
		if (gameManagerRef.isVisitingOthersGym == false) {
			shouldStartSteal = false;
				}

	
	}

	/// <summary>
	/// Each run waits one second, acts once, then starts a fresh copy of itself, giving one tick
	/// per second for as long as the player stays in Fight.
	/// </summary>
	IEnumerator startStealing(int type){

		yield return new WaitForSeconds(1);

		if(scriptObj.player_state == PlayerController.PlayerState.Fight){
			// While the counter is positive, the guard is sent to this equipment on every tick
			// before the hit is applied.
			if(gameManagerRef.isSecurityGuardPresent >  0){


				randomMovementScript.setGameObjectPosition(transform.parent.gameObject);
				randomMovementScript.isPlayerHittingEquipment = true;
				targetEquipment.GetComponent<Pathfinding.NavmeshCut>().enabled = false;
			}
			reduceHealthOfEquipment(type);
			// This restart still runs after a destroy. That next tick finds the player Idle,
			// unless a new fight has begun, and ends the chain through the else branch.
			StartCoroutine("startStealing",type);
		}

		else{

			// The guard sent here goes back to wandering, also when the hits have brought its counter to 0.
			randomMovementScript.isPlayerHittingEquipment = false;
			StopCoroutine("startStealing");
		}
	
	}

	/// <summary>
	/// The local scriptObj hides the field but refers to the same player object.
	/// </summary>
	void reduceHealthOfEquipment(int type){

		GameObject player = GameObject.Find("PlayerObject");
		PlayerController scriptObj = player.GetComponent<PlayerController>();

		// The guard counter absorbs whole ticks, 10 each, with no health loss and no data store.
		// Example: 25 goes to 15, 5 and then -5, so three ticks are absorbed before health starts
		// to drop.
		if (gameManagerRef.isSecurityGuardPresent > 0) {
			gameManagerRef.isSecurityGuardPresent -= 10;
			print("gameManagerRef.isSecurityGuardPresent "+gameManagerRef.isSecurityGuardPresent);
						return;
				}


		// This is sent on every tick that gets past the guard, before the health change, and again
		// at the end of a destroy.
		scriptObj.baseFloorObj.SendMessage ("prepOpponentDataAndStore");

		// Each tick subtracts PlayerLevel. A destroy happens only when health is already at or
		// below 0 when a tick starts. Example: health 5 and level 2 give 3, 1 and -1, and the
		// fourth tick destroys. No equipment is given id 10, and that case does nothing.
		switch(type){
		case 1:
			if(gameManagerRef.equipmentCycleHealth > 0)
			{
				gameManagerRef.equipmentCycleHealth += -gameManagerRef.PlayerLevel;
			}
			else{
				completeDestroy();
			}
			print("equipmentCycleHealth is "+gameManagerRef.equipmentCycleHealth);
			break;
		case 2:
			if(gameManagerRef.equipmentThreadMillHealth > 0)
			{
				gameManagerRef.equipmentThreadMillHealth += -gameManagerRef.PlayerLevel;
			}
			else{
				completeDestroy();
			}
			print("equipmentThreadMillHealth is "+gameManagerRef.equipmentThreadMillHealth);
			break;
		case 3:
			if(gameManagerRef.equipmentChinupsHealth > 0)
			{
				gameManagerRef.equipmentChinupsHealth += -gameManagerRef.PlayerLevel;
			}
			else{
				completeDestroy();
			}
			print("equipmentChinupsHealth is "+gameManagerRef.equipmentChinupsHealth);
			break;
		case 4:
			if(gameManagerRef.equipmentLegpressHealth > 0)
			{
				gameManagerRef.equipmentLegpressHealth += -gameManagerRef.PlayerLevel;
			}
			else{
				completeDestroy();
			}
			print("equipmentLegpressHealth is "+gameManagerRef.equipmentLegpressHealth);
			break;
		case 5:
			if(gameManagerRef.equipmentPunchBagHealth > 0)
			{
				gameManagerRef.equipmentPunchBagHealth += -gameManagerRef.PlayerLevel;
			}
			else{
				completeDestroy();
			}
			print("equipmentLegpressHealth is "+gameManagerRef.equipmentPunchBagHealth);
			break;
		case 6:
			if(gameManagerRef.equipmentShoulderPressHealth > 0)
			{
				gameManagerRef.equipmentShoulderPressHealth += -gameManagerRef.PlayerLevel;
			}
			else{
				completeDestroy();
			}
			print("equipmentShoulderPressHealth is "+gameManagerRef.equipmentShoulderPressHealth);
			break;
		case 7:
			if(gameManagerRef.equipmentSitupsHealth > 0)
			{
				gameManagerRef.equipmentSitupsHealth += -gameManagerRef.PlayerLevel;
			}
			else{
				completeDestroy();
			}
			print("equipmentSitupsHealth is "+gameManagerRef.equipmentSitupsHealth);
			break;
		case 8:
			if(gameManagerRef.equipmentSquatHealth > 0)
			{
				gameManagerRef.equipmentSquatHealth += -gameManagerRef.PlayerLevel;
			}
			else{
				completeDestroy();
			}
			print("equipmentSquatHealth is "+gameManagerRef.equipmentSquatHealth);
			break;
		case 9:
			if(gameManagerRef.equipmentBenchPressHealth > 0)
			{
				gameManagerRef.equipmentBenchPressHealth += -gameManagerRef.PlayerLevel;
			}
			else{
				completeDestroy();
			}
			print("equipmentBenchPressHealth is "+gameManagerRef.equipmentBenchPressHealth);
			break;
		case 10:
			break;
		case 11:
			if(gameManagerRef.equipmentDumbellHealth > 0)
			{
				gameManagerRef.equipmentDumbellHealth += -gameManagerRef.PlayerLevel;
			}
			else{
				completeDestroy();
			}

			print("equipmentDumbellHealth is "+gameManagerRef.equipmentDumbellHealth);
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Ends the fight. It hides the equipment by scaling it to zero, clears the player's current
	/// equipment and returns the player to Idle.
	/// </summary>
	void completeDestroy(){

		int level = reduceCurrentEquipmentLevelByOne();
		targetEquipment.transform.localScale = Vector3.zero;
		scriptObj.baseFloorObj.SendMessage ("unlockAchievement", "Destroy an equipment item");
		scriptObj.isEquipmentPoint = false;
		scriptObj.currentEquipment = null;
		scriptObj.player_state  = PlayerController.PlayerState.Idle;
		StopCoroutine ("startStealing");
		fightParticle.transform.position = new Vector3(0,-40.4f,0);

		// A fixed 35 coins is added to the locally saved CoinsEarned total and is also passed on
		// to the opponent.
		int coins = 35;
		print("Coins to Add "+coins);
		int coinSoFar = PlayerPrefs.GetInt ("CoinsEarned");
		coinSoFar = coinSoFar + coins;
		PlayerPrefs.SetInt ("CoinsEarned",coinSoFar);
		scriptObj.baseFloorObj.SendMessage("addCoinsToOpponentAfterDestroyingEquipment",coins);

		// Builds the same comma-separated shape that BattleLogScript.setLogDetailString splits.
		// Example: "Cycle" becomes "Cycle,Dumbell", and the first entry gets no leading comma.
		if (string.IsNullOrEmpty(gameManagerRef.battleModeLogString) )
			gameManagerRef.battleModeLogString = equipmentName;
		else
			gameManagerRef.battleModeLogString = gameManagerRef.battleModeLogString + "," + equipmentName;

		scriptObj.baseFloorObj.SendMessage ("prepOpponentDataAndStore");
	}
	/// <summary>
	/// Value is a per-equipment base plus 60 per level. Example: Dumbell at level 2 gives 180 + 120
	/// = 300. PunchBag and unknown names give 0.
	/// </summary>
	int getCurrentCoinOfEquipment(){
		int coins = 0;
		switch(equipmentName){
		case "Dumbell":
			coins = 180 + gameManagerRef.equipmentDumbellLevel * 60;
			break;
		case "BenchPress":
			coins =  360 + gameManagerRef.equipmentBenchPressLevel * 60;
			break;
		case "Squats":
			coins =  360 + gameManagerRef.equipmentSquatLevel * 60;
			break;
		case "Situps":
			coins =  0 + gameManagerRef.equipmentSitupsLevel * 60;
			break;
		case "ShoulderPress":
			coins =  260 + gameManagerRef.equipmentShoulderPressLevel * 60;
			break;
		case "LegPress":
			coins =  340 + gameManagerRef.equipmentLegpressLevel * 60;
			break;
			
		case "Chinups":
			coins =  120 + gameManagerRef.equipmentChinupsLevel * 60;
			break;
			
		case "Cycle":
			coins =  160 + gameManagerRef.equipmentCycleLevel * 60;

			break;
			
		case "Threadmill":
			coins =  240 + gameManagerRef.equipmentThreadMillLevel * 60;

			break;
			
		case "PunchBag":
			coins =  0;

			break;
		}

		return coins;
	}
	/// <summary>
	/// Lowers the named equipment's level but never below 0, and returns the new level. PunchBag
	/// and unknown names change nothing and return 0.
	/// </summary>
	int reduceCurrentEquipmentLevelByOne(){
		int level = 0;
		switch(equipmentName){
		case "Dumbell":

			if(gameManagerRef.equipmentDumbellLevel > 0) { gameManagerRef.equipmentDumbellLevel--; }

			level = gameManagerRef.equipmentDumbellLevel;
			break;
		case "BenchPress":

			if(gameManagerRef.equipmentBenchPressLevel > 0) { gameManagerRef.equipmentBenchPressLevel--; }
			level = gameManagerRef.equipmentBenchPressLevel;
			break;
		case "Squats":

			if(gameManagerRef.equipmentSquatLevel > 0) { gameManagerRef.equipmentSquatLevel--; }
			level = gameManagerRef.equipmentSquatLevel;
			break;
		case "Situps":

			if(gameManagerRef.equipmentSitupsLevel > 0) { gameManagerRef.equipmentSitupsLevel--; }
			level = gameManagerRef.equipmentSitupsLevel;
			break;
		case "ShoulderPress":

			if(gameManagerRef.equipmentShoulderPressLevel > 0) { gameManagerRef.equipmentShoulderPressLevel--; }
			level = gameManagerRef.equipmentShoulderPressLevel;
			break;
		case "LegPress":

			if(gameManagerRef.equipmentLegpressLevel > 0) { gameManagerRef.equipmentLegpressLevel--; }
			level = gameManagerRef.equipmentLegpressLevel;
			break;
			
		case "Chinups":

			if(gameManagerRef.equipmentChinupsLevel > 0) { gameManagerRef.equipmentChinupsLevel--; }
			level = gameManagerRef.equipmentChinupsLevel;
			break;
			
		case "Cycle":
			if(gameManagerRef.equipmentCycleLevel > 0) { gameManagerRef.equipmentCycleLevel--; }
			level = gameManagerRef.equipmentCycleLevel;
			break;
			
		case "Threadmill":

			if(gameManagerRef.equipmentThreadMillLevel > 0) { gameManagerRef.equipmentThreadMillLevel--; }
			level = gameManagerRef.equipmentThreadMillLevel;
			break;
			
		case "PunchBag":

			break;
		}

		return level;

	}
}
