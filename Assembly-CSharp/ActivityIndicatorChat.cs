using UnityEngine;

public class ActivityIndicatorChat : MonoBehaviour {
	
	GameObject transScreen;
	
	// Use this for initialization
	void Start () {
		// The chat overlay is removed in OnDestroy together with this spinner.
		transScreen = (GameObject)Instantiate( Resources.Load( "Models/Prefabs/TransparentBgChat" ) );
		transScreen.transform.position = new Vector3(368.2f,0,-1833.024f);
	}
	
	// Update is called once per frame
	void Update () {
		this.transform.Rotate(0,0,-10);
		
	}
	void OnDestroy() {
		Destroy (transScreen);
	}
	
}
