using UnityEngine;
using System.Collections;

// On the scene object "PlayerObject": the player's figure, its state, and the equipment it uses.
public class PlayerController : MonoBehaviour {

	public enum PlayerState
	{
		Idle, Fight, doingExercise, Sleeping, Swimming
	};

	public PlayerState player_state = PlayerState.Idle;
	public string touchedEquipmentTag = "";
	public GameObject currentEquipment;
	public Transform parentEquipmentTransform;
	public GameObject player;
	public GameObject baseFloorObj;
	public bool isEquipmentPoint;
	public bool isChangeEquipmentPosition;
	public bool isNewEquipmentFromStore;
	public bool isPlayerVisibleFirsttime = true;

	public bool isDumbell;
	public bool isBenchPress;
	public bool isSquats;
	public bool isSitups;
	public bool isSholderPress;
	public bool isLegPress;
	public bool isChinups;
	public bool isByCycle;
	public bool isThreadMill;
	public bool isBed;
	public bool isPunchBag;

	public GameObject dumbellObj;
	public GameObject squat;
	public GameObject shoulderpress;
	public GameObject legpress;
	public GameObject cycle;
	public GameObject punchBag;
	public int animationStepNumber = 1;
	public float gravity = 20f;

	SingletonClass gameManagerRef = SingletonClass.GetInstance();

	// One exercise tick: every exerciseTickSeconds the player pays exercisePoints of energy and of
	// hunger, gains them in muscle and XP and loses them in fat.
	const float exerciseTickSeconds = 1f;
	const int exercisePoints = 1;
	// Two taps on the same equipment within this time are a double tap.
	const float doubleTapSeconds = 0.5f;
	// units per second
	const float walkingSpeed = 5f;

	Vector3 walkTarget;
	bool isWalking;
	float fallSpeed;
	float lastTapTime = -1f;
	float lastCharacterTapTime = -1f;
	GameObject openMatPopup;
	bool isDraggingEquipment;

	void Update () {
		if(isChangeEquipmentPosition && currentEquipment){
			dragEquipment();
		}
		if(Input.GetMouseButtonDown(0)){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit)){
				GameObject tapped = hit.collider.gameObject;
				if(tapped == baseFloorObj){
					// A tap on the ground ends the placement of an item from the store there;
					// otherwise the player walks to it.
					if(isNewEquipmentFromStore){
						currentEquipment.transform.position = new Vector3(hit.point.x, currentEquipment.transform.position.y, hit.point.z);
						isNewEquipmentFromStore = false;
						advanceTutorialFrom(3);
					}
					else{
						// It also ends the edit mode of the equipment the buttons were up for.
						hidePopupButtons();
						advanceTutorialFrom(5);
						walkTo(hit.point);
					}
				}
				else if(tapped.CompareTag("Player")){
					// A double tap on the character (tutorial step 10).
					if(Time.time - lastCharacterTapTime <= doubleTapSeconds){
						advanceTutorialFrom(10);
					}
					lastCharacterTapTime = Time.time;
				}
				else if(!isNewEquipmentFromStore && !tapped.CompareTag("Untagged")){
					if(tapped == currentEquipment && Time.time - lastTapTime <= doubleTapSeconds && !gameManagerRef.isVisitingOthersGym){
						GameObject.Find("Code").GetComponent<LBUIManager>().StartCoroutine("showButtons", true);
						advanceTutorialFrom(4);
					}
					else{
						// A tap on the fridge opens it.
						if(tapped.CompareTag("Fridge")){
							GameObject.Find("Code").GetComponent<LBUIManager>().DisplayfoodPage(true);
						}
						// The player goes to the equipment's play point, where its exercise starts.
						currentEquipment = tapped;
						CollisionDetector[] playPoints = tapped.GetComponentsInChildren<CollisionDetector>();
						walkTo(playPoints.Length > 0 ? playPoints[0].transform.position : tapped.transform.position);
					}
					lastTapTime = Time.time;
				}
			}
		}

		Vector3 pos = transform.position;
		if(isWalking){
			Vector3 target = new Vector3(walkTarget.x, pos.y, walkTarget.z);
			pos = Vector3.MoveTowards(pos, target, walkingSpeed*Time.deltaTime);
			isWalking = Vector3.Distance(pos, target) > 0;
		}
		// Gravity pulls the player down to the floor; equipment sets it to 0 to hold the player on
		// a seat or the bed.
		float floorY = baseFloorObj.transform.position.y;
		if(pos.y > floorY){
			fallSpeed += gravity*Time.deltaTime;
			pos.y = Mathf.Max(floorY, pos.y - fallSpeed*Time.deltaTime);
		}
		else{
			fallSpeed = 0;
		}
		transform.position = pos;
	}

	// The tutorial step that waits for the action just done moves on to the next.
	void advanceTutorialFrom(int step){
		if(gameManagerRef.isInTutorialMode && gameManagerRef.tutorialStep == step){
			gameManagerRef.tutorialStep++;
			gameManagerRef.loadNextStep = true;
		}
	}

	void walkTo(Vector3 point){
		walkTarget = point;
		isWalking = true;
		// A fight lasts only while the player stays.
		if(player_state == PlayerState.Fight){
			player_state = PlayerState.Idle;
		}
	}

	void OnTriggerEnter(Collider other){
		if(other.GetComponent<EquipmentCollision>()){
			touchedEquipmentTag = other.tag;
			isEquipmentPoint = true;
		}
	}

	// The figure for the player's gender, type and body state, in place of the one before.
	public void createPlayer(){
		if(player){
			Destroy(player);
		}
		string figureName = gameManagerRef.playerGender + "_" + gameManagerRef.PlayerType + "_" + gameManagerRef.PlayerState;
		player = (GameObject)Instantiate(Resources.Load("Models/Characters/" + figureName), transform.position, transform.rotation);
		player.transform.parent = transform;
		StartCoroutine("figureAppeared");
	}

	// Triggers from the figure's appearance come before this, so equipment ignores them.
	IEnumerator figureAppeared(){
		yield return null;
		isPlayerVisibleFirsttime = false;
	}

	public void enableWaitAndUpdateMethod(int id){
		print("exercise " + id);
		StopCoroutine("WaitAndUpdate");
		StartCoroutine("WaitAndUpdate", id);
	}

	// Runs while the player stays in doingExercise; ends in Idle once the next tick cannot be paid.
	IEnumerator WaitAndUpdate(int id){
		yield return new WaitForSeconds(exerciseTickSeconds);
		while(player_state == PlayerState.doingExercise){
			if(gameManagerRef.PlayerEnergy < exercisePoints || gameManagerRef.PlayerHunger < exercisePoints){
				print("exercise " + id + " ended");
				player_state = PlayerState.Idle;
				ResetAllEqupAinms();
				yield break;
			}
			gameManagerRef.PlayerEnergy -= exercisePoints;
			gameManagerRef.PlayerHunger -= exercisePoints;
			gameManagerRef.PlayerMuscle += exercisePoints;
			baseFloorObj.SendMessage("addXP", exercisePoints);
			gameManagerRef.PlayerFat -= exercisePoints;
			// The stats run from 0 to 100.
			if(gameManagerRef.PlayerMuscle > 100){
				gameManagerRef.PlayerMuscle = 100;
			}
			if(gameManagerRef.PlayerFat < 0){
				gameManagerRef.PlayerFat = 0;
			}
			yield return new WaitForSeconds(exerciseTickSeconds);
		}
	}

	// The sit-ups mat's popup, on the mat the player is using.
	public void openPopupForMat(){
		openMatPopup = parentEquipmentTransform.GetComponent<EquipmentCollision>().matPopup;
		openMatPopup.SetActive(true);
	}

	// The mat popup's button: the sit-ups start (exercise 7) as the other play points start theirs.
	public void startSitups(){
		if(!openMatPopup){
			return;
		}
		player_state = PlayerState.doingExercise;
		enableWaitAndUpdateMethod(7);
		baseFloorObj.SendMessage("createExternNotification", 7);
		closePopupForMat();
	}

	public void closePopupForMat(){
		if(openMatPopup){
			openMatPopup.SetActive(false);
		}
		openMatPopup = null;
	}

	// Ends the current equipment use.
	public void Reset(){
		StopCoroutine("WaitAndUpdate");
		player_state = PlayerState.Idle;
		gravity = 20f;
		isDumbell = false;
		isBenchPress = false;
		isSquats = false;
		isSitups = false;
		isSholderPress = false;
		isLegPress = false;
		isChinups = false;
		isByCycle = false;
		isThreadMill = false;
		isBed = false;
		isPunchBag = false;
		baseFloorObj.GetComponent<_GameSaveLoad>().cancelExternNotification();
	}

	public void ResetAllEqupAinms(){
		GameObject[] equipments = { dumbellObj, squat, shoulderpress, legpress, cycle, punchBag };
		foreach(GameObject equipment in equipments){
			if(equipment){
				equipment.animation.Stop();
			}
		}
	}

	// A raid starts with the player standing idle at the gym's centre, touching nothing.
	public void movePlayerToBattlePoint(){
		transform.position = Vector3.zero;
		isWalking = false;
		player_state = PlayerState.Idle;
		touchedEquipmentTag = "";
	}

	public void hidePopupButtons(){
		GameObject.Find("Code").GetComponent<LBUIManager>().StartCoroutine("showButtons", false);
	}

	// The edit popup's delete button: the confirmation, whose destroyEquipment deletes the selected equipment.
	public void confirmDeleteEquipment(){
		Instantiate(Resources.Load("Models/Prefabs/DeleteConfirmation"));
	}

	// The selected equipment leaves the gym and the store offers it again; a decoration goes by its
	// store key back to bought and unused.
	public void deleteEquipment(){
		string key = _GameSaveLoad.placedKey(currentEquipment);
		baseFloorObj.SendMessage("removeItemFromCurrentList", key);
		if(gameManagerRef.availableEquipments.ContainsKey(key)){
			gameManagerRef.availableEquipments[key] = "Available";
			baseFloorObj.SendMessage("callBuyButtonInEquipmentToChangeState", key);
		}
		if(gameManagerRef.availableDecorations.ContainsKey(key)){
			gameManagerRef.availableDecorations[key] = "Purchased";
			baseFloorObj.SendMessage("changeStateOfDecorationOnStore", key);
		}
		Destroy(currentEquipment);
		currentEquipment = null;
	}

	// The edit popup's move button: a one-finger drag moves the selected equipment.
	public void changeEquipmentPosition(){
		isChangeEquipmentPosition = currentEquipment != null;
		isDraggingEquipment = false;
	}

	// While a finger is down the equipment stands on the floor point under it; lifting the finger
	// ends the move.
	void dragEquipment(){
		if(Input.touchCount == 1 && Input.GetTouch(0).phase != TouchPhase.Ended && Input.GetTouch(0).phase != TouchPhase.Canceled){
			isDraggingEquipment = true;
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			RaycastHit hit;
			if(Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, 1 << baseFloorObj.layer)){
				currentEquipment.transform.position = new Vector3(hit.point.x, currentEquipment.transform.position.y, hit.point.z);
			}
		}
		else if(isDraggingEquipment){
			isDraggingEquipment = false;
			isChangeEquipmentPosition = false;
		}
	}

	public void closeInfoScreen(){
		baseFloorObj.GetComponent<_GameSaveLoad>().infoScreen.SetActive(false);
	}
}
