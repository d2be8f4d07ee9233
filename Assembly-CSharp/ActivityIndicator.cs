using UnityEngine;

public class ActivityIndicator : MonoBehaviour {
	
	GameObject transScreen;
	GameObject transScreen1;
	
	// Use this for initialization
	void Start () {
		// The overlay lives exactly as long as the spinner; OnDestroy removes it.
		transScreen = (GameObject)Instantiate( Resources.Load( "Models/Prefabs/TransparentBg" ) );
		transScreen.transform.position = new Vector3(0,0,-2221.024f);
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 10 degrees per frame, so spin speed follows the frame rate.
		this.transform.Rotate(0,0,-10);
	
	}
	void OnDestroy() {
		Destroy (transScreen);
		Destroy (transScreen1);
	}
	
}
