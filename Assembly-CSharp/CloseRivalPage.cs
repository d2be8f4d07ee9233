using UnityEngine;

public class CloseRivalPage : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Closes the rival page by destroying its backgrounds, the destroy button and this page;
	/// Destroy ignores a missing object.
	/// </summary>
	void  onPress ()
	{
				Destroy (GameObject.Find ("BattleModeBg.png"));
				Destroy (GameObject.Find ("Characters.png"));
				Destroy (GameObject.Find ("DestroyBtn"));
				Destroy (GameObject.Find ("CloseRivalPage")); 
		}
}
