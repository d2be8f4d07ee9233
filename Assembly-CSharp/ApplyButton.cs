/*
 * Sends group actions for the stored id to the _GameSaveLoad component on the BaseFloor object.
 * Start must find that object before any button handler runs.
 */
using UnityEngine;

public class ApplyButton : MonoBehaviour {
	
	public GameObject prefabObj;
	public float id;
	_GameSaveLoad _manager;
	private SingletonClass gameManagerRef = SingletonClass.GetInstance();
	private int joinBtnState;
	
	// Use this for initialization
	void Start () {
		_manager = GameObject.Find ("BaseFloor").GetComponent<_GameSaveLoad> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void GroupId(int idnum)
	{
		this.id = idnum;
	}
	
	public void setJoinButtonState(int state){
		print ("setting state " + state);
		joinBtnState = state;
	}
	
	public void joinToGroup(){
		print ("id is "+id);

		// State 1 applies to the group and state 3 opens a leave confirmation; any other state
		// does nothing. The float id is truncated to an int for every call.
		if (joinBtnState == 1) {
			print ("Applying for the group");
			_manager.Invitefrnds((int)id);
		} else if (joinBtnState == 3) {
			print ("Leaving the group");
			Instantiate(Resources.Load("Models/Prefabs/LeavingConfirmation"));
		}


	}
	public void acceptRequest(){
		_manager.acceptInvitation((int)id);
		Destroy(prefabObj);
	}
	public void rejectRequest(){
		_manager.rejectInvitation((int)id);
		Destroy(prefabObj);
	}
	
}
