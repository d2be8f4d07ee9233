/*
 * Handlers for a chat list entry that open a popup on BaseFloor's _GameSaveLoad for the entry's
 * player or crew, after moving any open chat popup out of the way. The IDs are strings parsed with
 * int.Parse, which throws on empty or non-numeric text.
 */
using UnityEngine;

public class ChatPrefabScript : MonoBehaviour {
	public string playerID = string.Empty;
	public string groupID = string.Empty;
	private SingletonClass gameManagerRef = SingletonClass.GetInstance ();
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void openPopup() {
		_GameSaveLoad gameSaveLoadScript = GameObject.Find("BaseFloor").GetComponent<_GameSaveLoad>();
		print("clicked on prefab");
		print("player is " + playerID);
		print("Group is " + groupID);
		gameSaveLoadScript.placeChatPopupOutside ();
		// An entry belonging to the local user opens nothing. A groupID other than "0" opens the
		// crew chat popup with both IDs; "0" opens the player popup.
		if(gameManagerRef.serverUserID != int.Parse(playerID)) {
			if(groupID.CompareTo ("0") != 0 ) {
				gameSaveLoadScript.placeChatPopup(transform.position);
				gameSaveLoadScript.chatPlayerID = int.Parse(playerID);
				gameSaveLoadScript.chatCrewID = int.Parse(groupID);
			}
			else {
				gameSaveLoadScript.placePlayerPopup(transform.position);
				gameSaveLoadScript.chatPlayerID = int.Parse(playerID);
			}
		}
	}

	public void openCrewPopup() {
		_GameSaveLoad gameSaveLoadScript = GameObject.Find("BaseFloor").GetComponent<_GameSaveLoad>();
		print("Group is " + groupID);
		gameSaveLoadScript.placeChatPopupOutside ();
		gameSaveLoadScript.placeCrewPopup(transform.position);
		gameSaveLoadScript.chatCrewID = int.Parse(groupID);
	}

	public void openPlayerPopup() {
		// Same own-user check as openPopup, so the local user gets no player popup.
		if(gameManagerRef.serverUserID != int.Parse(playerID)) {
				_GameSaveLoad gameSaveLoadScript = GameObject.Find("BaseFloor").GetComponent<_GameSaveLoad>();
				gameSaveLoadScript.placeChatPopupOutside ();
				gameSaveLoadScript.placePlayerPopup(transform.position);
				gameSaveLoadScript.chatPlayerID = int.Parse(playerID);
		}
	}
}
