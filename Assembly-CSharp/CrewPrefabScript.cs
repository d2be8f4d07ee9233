using UnityEngine;

/// <summary>
/// Crew list entry that opens the crew view for its crewID.
/// </summary>
public class CrewPrefabScript : MonoBehaviour {
	public string crewID;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void viewClan() {
		_GameSaveLoad gameSaveLoadScript = GameObject.Find("BaseFloor").GetComponent<_GameSaveLoad>();
		// Set before visitCrew so the view uses this crew; int.Parse throws on a non-numeric
		// crewID.
		gameSaveLoadScript.chatCrewID = int.Parse(crewID);
		gameSaveLoadScript.visitCrew();
		print("view clan " + crewID);
	}
}
