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

	public void createPlayer(){
		// gap: player
	}

	public void enableWaitAndUpdateMethod(int id){
		// gap: player
	}

	public void openPopupForMat(){
		// gap: player
	}

	public void closePopupForMat(){
		// gap: player
	}

	public void Reset(){
		// gap: player
	}

	public void ResetAllEqupAinms(){
		// gap: player
	}

	// A raid starts with the player standing idle at the gym's centre, touching nothing.
	public void movePlayerToBattlePoint(){
		transform.position = Vector3.zero;
		player_state = PlayerState.Idle;
		touchedEquipmentTag = "";
	}

	public void hidePopupButtons(){
		// gap: player
	}

	public void deleteEquipment(){
		// gap: player
	}

	public void closeInfoScreen(){
		// gap: player
	}
}
