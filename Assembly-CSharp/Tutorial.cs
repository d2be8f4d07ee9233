/*
 * Runs a fourteen-step guided introduction. Each step sets the instruction text and usually places
 * a pointing-hand prefab at coordinates chosen by the singleton's scenetypeNumber. Start seeds the
 * tutorial inventory, shows step one and turns off swipe scrolling. After that, Update watches the
 * singleton's loadNextStep flag and loads whichever step tutorialStep names. Step fourteen undoes
 * the setup, fills in the remaining food entries, marks the tutorial finished, asks BaseFloor to
 * save and destroys this object.
 */
using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour {
	/// <summary>
	/// All tutorial progress, inventory and layout values are read and written through this shared
	/// instance, so other scripts see the same tutorialStep and flags.
	/// </summary>
	private SingletonClass gameManagerRef = SingletonClass.GetInstance();
	private GameObject handObj;
	private bool loadNextStep=true;
	/// <summary>
	/// Its parity picks which hand prefab LoadPinchZoom shows next. It starts odd, so the first
	/// swap shows Tutorial_Hand2.
	/// </summary>
	private int pinchZoomCount = 1;

	private GameObject transImageObj;
	/// <summary>
	/// Both references must be assigned on the component, since every step writes instructionText
	/// and Start moves stripImage.
	/// </summary>
	public EasyFontTextMesh instructionText;
	public tk2dSprite stripImage;

	private float startTime;
	private float journeyLength;
	private Vector3 startPosition = new Vector3(-222.1277f,-268.5141f,-2073f);
	private Vector3 endPosition = new Vector3(203.4693f,-268.5141f,-2073.368f);
	private float speed = 50f;

	private GameObject baseFloor;


	// Use this for initialization
	void Start () {
		print ("Loading tutorial here");
		// BaseFloor receives several SendMessage calls here and in step fourteen. By default
		// SendMessage requires a receiver, so a missing handler logs an error.
		baseFloor = GameObject.Find ("BaseFloor");
		gameManagerRef.isInTutorialMode = true;
		gameManagerRef.tutorialStep = 1;

//		Destroying Chinups from tutorial equipments if user starts the game in new game initially
		GameObject[] equipments = GameObject.FindGameObjectsWithTag ("Chinups");
		foreach (GameObject equipment in equipments) {
			Destroy(equipment);
		}
		// Set before the store refresh message on the next line, so the refresh runs with chinups
		// already listed as available.
		gameManagerRef.availableEquipments ["Chinups"] = "Available";
		
		baseFloor.SendMessage ("assignStateOfEquipmentsInitiallyOnStore");

		gameManagerRef.bananaCount = 1;
		// The banana count is copied into the food dictionary before the fridge is refreshed, so
		// the fridge starts with one banana.
		gameManagerRef.availableFoodItems ["Banana"] = gameManagerRef.bananaCount;
		baseFloor.SendMessage ("activateFoodItemsOnFridgeInitially");

//		Load tutorial Step 1
		LoadStepOne ();

//		Disable Letting user to scroll or change Tabs, until tutorial completes
		GameObject equipScrollpanelObj = GameObject.Find ("EquipScrollableArea");
		tk2dUIScrollableArea equipScrollarea = (tk2dUIScrollableArea)equipScrollpanelObj.GetComponent ("tk2dUIScrollableArea");
		equipScrollarea.allowSwipeScrolling = false;

		GameObject popUpScrollableAreaTutorialObj = GameObject.Find ("popupScrollableArea");
		tk2dUIScrollableArea popUpScrollableArea = (tk2dUIScrollableArea)popUpScrollableAreaTutorialObj.GetComponent ("tk2dUIScrollableArea");
		popUpScrollableArea.allowSwipeScrolling = false;

		// Only scene types 1 to 3 move the strip. Any other value leaves its position unchanged,
		// and the hand positions below behave the same way.
		if (gameManagerRef.scenetypeNumber == 1) {
			stripImage.transform.localPosition = new Vector3(0,461.8947f,-50);
		} else if (gameManagerRef.scenetypeNumber == 2) {
			stripImage.transform.localPosition = new Vector3(0,531.8328f,-50);
		} else if (gameManagerRef.scenetypeNumber == 3) {
			stripImage.transform.localPosition = new Vector3(0,471.8151f,-50);
		}
	}
	//	Loading Step1 of tutorial
	void LoadStepOne () {
		instructionText.Text = "Enter the store";
		// This hand is created once here and reused by steps two to seven, which only move or
		// rotate it.
		handObj = (GameObject)Instantiate(Resources.Load("Models/Prefabs/Tutorial_Hand1"));
		handObj.transform.rotation = Quaternion.Euler(new Vector3(0,0,180));
		if (gameManagerRef.scenetypeNumber == 1) {
			handObj.transform.position = new Vector3(418.5177f,-217.2258f,-2073.368f);
		} else if (gameManagerRef.scenetypeNumber == 2) {
			handObj.transform.position = new Vector3(438.0425f,-280.0317f,-2073.368f);
		} else if (gameManagerRef.scenetypeNumber == 3) {
			handObj.transform.position = new Vector3(479.8818f,-220.0358f,-2073.368f);
		}
	}
	
//	Loading Step2 of tutorial
	void LoadStepTwo () {
		instructionText.Text = "Purchase Equipment";

		handObj.transform.position = new Vector3(-188.6592f,-35.93443f,-2073.368f);
		handObj.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
	}

//	Loading Step3 of tutorial
	void LoadStepThree () {
		instructionText.Text = "Tap on the ground to place the item";
		handObj.transform.position = new Vector3(128.7717f,-35.93443f,-2073.368f);
	}

//	Loading Step4 of tutorial
	void LoadStepFour () {
		instructionText.Text = "Double tap item to bring up options";
		handObj.transform.position = new Vector3(15.02602f,-48.96777f,-2073.368f);
	}

//	Loading Step5 of tutorial
	void LoadStepFive () {
		instructionText.Text = "Tap on the ground to end the edit mode";
		handObj.transform.position = new Vector3(128.7717f,-35.93443f,-2073.368f);
	}

//	Loading Step6 of tutorial
	void LoadStepSix () {
		instructionText.Text = "Tap on the fridge to eat food purchased from the store!";
		if (gameManagerRef.scenetypeNumber == 1) {
			handObj.transform.position = new Vector3(41.28433f,74.18893f,-2073.368f);
		} else if (gameManagerRef.scenetypeNumber == 2) {
			handObj.transform.position = new Vector3(50.71539f,91.18651f,-2073.368f);
		} else if (gameManagerRef.scenetypeNumber == 3) {
			handObj.transform.position = new Vector3(41.86825f,65.94474f,-2073.368f);
		}
	}

	void LoadStepSeven () {
		instructionText.Text = "Eat food to gain Energy, Fat & XP";
		handObj.transform.position = new Vector3(115.099f,8.926025f,-2073.368f);
	}

	void LoadStepEight () {
		instructionText.Text = "Pinch two fingers to zoom in and out";
		Destroy(handObj);

		// Started by name so LoadStepNine can stop it with StopCoroutine by the same name.
		StartCoroutine("LoadPinchZoom", 0.5f);
	}

	void LoadStepNine () {
		instructionText.Text = "Tap on rotate button & Choose direction to rotate the Gym";
		// Stopping first keeps a pending LoadPinchZoom from destroying the new hand and spawning
		// its own pinch hand after this step.
		StopCoroutine("LoadPinchZoom");
		Destroy (handObj);
		handObj = (GameObject)Instantiate(Resources.Load("Models/Prefabs/Tutorial_Hand1"));
		if (gameManagerRef.scenetypeNumber == 1) {
			handObj.transform.position = new Vector3(-422.9131f,226.6489f,-2073.368f);
		} else if (gameManagerRef.scenetypeNumber == 2) {
			handObj.transform.position = new Vector3(-443.386f,288.6561f,-2073.368f);
		} else if (gameManagerRef.scenetypeNumber == 3) {
			handObj.transform.position = new Vector3(-488.7714f,217.9964f,-2073.368f);
		}
	}

	void LoadStepTen () {
		instructionText.Text = "Double tap character to show Body and Level indicator";
		// Step ten shows no hand, and step eleven creates a fresh one.
		Destroy (handObj);
	}
//	Loading Step11 of tutorial
	void LoadStepEleven () {
		instructionText.Text = "Enter Rival mode to destroy rival gyms";
		handObj = (GameObject)Instantiate(Resources.Load("Models/Prefabs/Tutorial_Hand1"));
		handObj.transform.rotation = Quaternion.Euler(new Vector3(0,0,129.637f));
		if (gameManagerRef.scenetypeNumber == 1) {
			handObj.transform.position = new Vector3(-278.5942f,-233.8517f,-2073.368f);
		} else if (gameManagerRef.scenetypeNumber == 2) {
			handObj.transform.position = new Vector3(-318.5058f,-289.1649f,-2073.368f);
		} else if (gameManagerRef.scenetypeNumber == 3) {
			handObj.transform.position = new Vector3(-355.92f,-222.4971f,-2073.368f);
		}
	}

	void LoadStepTwelve () {
		instructionText.Text = "Side bar includes chat, crew, log and leaderboards";
		handObj.transform.rotation = Quaternion.Euler(new Vector3(0,0,250));
		if (gameManagerRef.scenetypeNumber == 1) {
			handObj.transform.position = new Vector3(403.0598f,197.62f,-2073.368f);
		} else if (gameManagerRef.scenetypeNumber == 2) {
			handObj.transform.position = new Vector3(392.818f,242.6f,-2073.368f);
		} else if (gameManagerRef.scenetypeNumber == 3) {
			handObj.transform.position = new Vector3(460f,182.8f,-2073.368f);
		}
	}

	void LoadStepThirteen () {
		instructionText.Text = "Tap to get more info about game";
		handObj.transform.rotation = Quaternion.Euler(new Vector3(0,0,79.62076f));
		if (gameManagerRef.scenetypeNumber == 1) {
			handObj.transform.position = new Vector3(-373.874f,47.78961f,-2073.368f);
		} else if (gameManagerRef.scenetypeNumber == 2) {
			handObj.transform.position = new Vector3(-408.4944f,-22.01504f,-2073.368f);
		} else if (gameManagerRef.scenetypeNumber == 3) {
			handObj.transform.position = new Vector3(-467.7516f,46.52429f,-2073.368f);
		}
	}
	//	Tutorial is almost over; do a final clean up
	void LoadStepFourteen () {
		// Undoes the swipe-scroll lock applied in Start.
		GameObject equipScrollpanelObj = GameObject.Find ("EquipScrollableArea");
		tk2dUIScrollableArea equipScrollarea = (tk2dUIScrollableArea)equipScrollpanelObj.GetComponent ("tk2dUIScrollableArea");
		equipScrollarea.allowSwipeScrolling = true;
		
		GameObject popUpScrollableAreaTutorialObj = GameObject.Find ("popupScrollableArea");
		tk2dUIScrollableArea popUpScrollableArea = (tk2dUIScrollableArea)popUpScrollableAreaTutorialObj.GetComponent ("tk2dUIScrollableArea");
		popUpScrollableArea.allowSwipeScrolling = true;

		// The ContainsKey guards skip foods already present, since Add fails on a key that already
		// exists. Counts are stored as strings.
		if(!gameManagerRef.availableFoodItems.ContainsKey("Burger")){
			gameManagerRef.availableFoodItems.Add("Burger", ""+gameManagerRef.burgerCount);
		}
		
		if(!gameManagerRef.availableFoodItems.ContainsKey("Pizza")){
			gameManagerRef.availableFoodItems.Add("Pizza", ""+gameManagerRef.pizzaCount);
		}
		
		if(!gameManagerRef.availableFoodItems.ContainsKey("Chicken")){
			gameManagerRef.availableFoodItems.Add("Chicken", ""+gameManagerRef.chickenCount);
		}
		
		if(!gameManagerRef.availableFoodItems.ContainsKey("Water")){
			gameManagerRef.availableFoodItems.Add("Water", "0");
		}

		// Chinups switch from Available to Used, closing the entry that Start opened.
		gameManagerRef.availableEquipments ["Chinups"] = "Used";


		// Step 0 falls to the default branch in Update, so further flag raises load nothing.
		gameManagerRef.isTutorialOver = 1;
		gameManagerRef.tutorialStep = 0;

		baseFloor.SendMessage ("activateFoodItem");
		baseFloor.SendMessage ("activateFoodItemsOnFridgeInitially");
		baseFloor.SendMessage ("saveDataToServer", "ADSF");

		// The tutorial hand is a separate object and is not removed when this component's object
		// is destroyed, so it is destroyed explicitly.
		Destroy (handObj);

		gameManagerRef.isInTutorialMode = false;

		// Destroy takes effect at the end of the frame, so the line after it still runs.
		Destroy (gameObject);

		gameManagerRef.isStartingNewGame = false;
	}
	// Update is called once per frame
	void Update () {
		// The flag is cleared before dispatch, so each raise loads exactly one step.
		if (gameManagerRef.loadNextStep) {
			gameManagerRef.loadNextStep = false; //reset the flag
			switch (gameManagerRef.tutorialStep) {
			// Step one was already shown by Start, so nothing is reloaded here.
			case 1:
				break;
			case 2:
				LoadStepTwo ();
				break;
			case 3:
				LoadStepThree ();
				break;
			case 4:
				LoadStepFour ();
				break;
			case 5:
				LoadStepFive ();
				break;
			case 6:
				LoadStepSix ();
				break;
			case 7:
				LoadStepSeven ();
				break;
			case 8:
				LoadStepEight ();
				break;
			case 9:
				LoadStepNine ();
				break;
			case 10:
				LoadStepTen ();
				break;
			case 11:
				LoadStepEleven ();
				break;
			case 12:
				LoadStepTwelve ();
				break;
			case 13:
				LoadStepThirteen ();
				break;
			case 14:
				LoadStepFourteen ();
				break;
			default:
				//do nothing
				break;
			}
		}
	}

	/// <summary>
	/// Each run waits, swaps the hand prefab and restarts itself, alternating until stopped. Trace:
	/// after 0.5s the count is 1 (odd), so Hand2 appears and the next wait is 0.2s. Then the count
	/// is 2 (even), so Hand3 appears for 0.7s, and the cycle repeats.
	/// </summary>
	IEnumerator LoadPinchZoom(float time) {
		yield return new WaitForSeconds(time);
		if(pinchZoomCount % 2 == 0){
			pinchZoomCount ++;
			Destroy (handObj);
			handObj = (GameObject)Instantiate(Resources.Load("Models/Prefabs/Tutorial_Hand3"));
			StartCoroutine("LoadPinchZoom", 0.7f);
		} else {
			pinchZoomCount ++;
			Destroy (handObj);
			handObj = (GameObject)Instantiate(Resources.Load("Models/Prefabs/Tutorial_Hand2"));
			StartCoroutine("LoadPinchZoom", 0.2f);
		}
	}
}
