/*
 * Holds the game's shared state as plain public fields, which any script reads and writes
 * directly. GetInstance creates the object on its first call and returns that same object on every
 * later call, so all callers share one set of values. Nothing resets these fields, so a value
 * stays until some script writes it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// The game's shared state. One instance lives for the whole run, so what one scene sets
// (nextLevelName, the player's stats) the next scene reads.
public class SingletonClass
{
	static SingletonClass instance;

	public static SingletonClass GetInstance ()
	{
		if (instance == null)
			instance = new SingletonClass ();
		return instance;
	}

	// scene variant 1-3, appended to the scene and background names
	public int scenetypeNumber = 1;
	// the game server; it must end with '/' because the request names are appended
	public string baseURL = "http://127.0.0.1:8642/";
	/// <summary>
	/// Appended as the APIKey query value to the server requests that _GameSaveLoad builds.
	/// </summary>
	public string APIKey = "";
	public int serverUserID;
	public bool isLoggedIntoServer;
	public string playerFBID = "";
	public string playerFBName = "";
	public string playerFBGender = "";
	public string playerEscapedName = "";
	public string playerPicURL = "";
	/// <summary>
	/// Holds the last snapshot saved to the server. loadOpponentGym swaps in the rival's details
	/// while prepareEquipments runs, then puts this value back.
	/// </summary>
	public string userDetailsString = string.Empty;
	public string fileStoragePath = "";
	public string nextLevelName = "";
	public bool isSharedOnFacebook;

	/// <summary>
	/// addCoinData adds to PlayerCoins and writes the new total to PlayerPrefs at once.
	/// </summary>
	public int PlayerCoins;
	/// <summary>
	/// Each exercise tick costs one point of PlayerEnergy and one of PlayerHunger. The exercise
	/// ends once either is below that cost.
	/// </summary>
	public int PlayerEnergy;
	public int PlayerFat;
	public int PlayerMuscle;
	public int PlayerXP;
	public int PlayerHunger;
	public int PlayerHealth;
	public int PlayerLevel;
	public int PlayerMaxLevel;
	// body state code: 0 unset, 1 thin, 7 fat
	public int PlayerState;
	/// <summary>
	/// playerGender, PlayerType and PlayerState are joined with '_' to name the character model
	/// that createPlayer loads.
	/// </summary>
	public int PlayerType;
	public string playerGender = "Male";

	public bool isInTutorialMode;
	/// <summary>
	/// A tutorial action advances tutorialStep by one only when it equals that action's step, and
	/// then sets loadNextStep.
	/// </summary>
	public int tutorialStep;
	public bool loadNextStep;
	public int isTutorialOver;
	public bool isStartingNewGame;
	public bool shouldDetectTouch = true;

	public bool isVisitingOthersGym;
	public bool justVisitingGym;
	public bool isVisitingWorldGym;
	public bool amIGroupOwner;
	public string battleModeLogString = "";
	public List<object> battleLogList = new List<object> ();

	/// <summary>
	/// Equipment values are the strings "Available", "Used" or "Locked". Food values hold counts,
	/// as strings when first added and as ints when set from positive counts.
	/// </summary>
	public Dictionary<string, object> availableEquipments = new Dictionary<string, object> ();
	public Dictionary<string, object> availableFoodItems = new Dictionary<string, object> ();
	public Dictionary<string, object> availableDecorations = new Dictionary<string, object> ();
	public List<string> availableCharacters = new List<string> ();

	public int bananaCount;
	public int broccoliCount;
	public int burgerCount;
	public int chickenCount;
	public int energyDrinkCount;
	public int fatBurnerPillCount;
	public int muscleBoosterPillCount;
	public int pizzaCount;
	public int proteinShakeCount;
	public int steakCount;
	public int cakeCount;
	public int iceCreamCount;
	/// <summary>
	/// These two fields and isSecurityGuardPresent are read and written by field name through
	/// reflection during a raid, so their names must match those lookups.
	/// </summary>
	public int isCakeDropped;
	public int isIceCreamDropped;
	public string bananaPurchaseTime;

	public int DJBooth1Count;
	public int DJBooth2Count;
	public int LightStand1Count;
	public int LightStand2Count;
	public int LightStand3Count;
	public int LightStand4Count;
	public int Speaker1Count;
	public int Speaker2Count;
	public int Speaker3Count;
	public int Statue1Count;
	public int Statue2Count;

	// venue windows: the end time as DateTime.ToBinary() in string form, null when never bought
	public string worldGymOpenTime;
	public string boxingGymOpenTime;
	public string swimmingPoolTime;
	public int worldGymCount;
	public int boxingGymCount;
	public int swimmingPoolCount;

	public int isSecurityGuardPresent;
	// seconds of shield left
	public int remainingShieldTime;

	public int equipmentCycleHealth;
	public int equipmentThreadMillHealth;
	public int equipmentChinupsHealth;
	public int equipmentLegpressHealth;
	public int equipmentPunchBagHealth;
	public int equipmentShoulderPressHealth;
	public int equipmentSitupsHealth;
	public int equipmentSquatHealth;
	public int equipmentBenchPressHealth;
	public int equipmentDumbellHealth;

	public int equipmentDumbellLevel;
	public int equipmentBenchPressLevel;
	public int equipmentSquatLevel;
	public int equipmentSitupsLevel;
	public int equipmentShoulderPressLevel;
	public int equipmentLegpressLevel;
	public int equipmentChinupsLevel;
	public int equipmentCycleLevel;
	public int equipmentThreadMillLevel;
}
