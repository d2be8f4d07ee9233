using UnityEngine;

public class TouchDetector : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void testMethod(){ 
		print("Touch detected in button");
	}
	
	// Update is called once per frame
	void Update () {
		// loop over all touches
		foreach (Touch theTouch in Input.touches)
		{
			// check if player touched the screen
			if (theTouch.phase == TouchPhase.Began)
			{
				// Needs a camera tagged MainCamera.
				Ray theRay = Camera.main.ScreenPointToRay(theTouch.position);
				RaycastHit theRayHit;
				
				// Logs only when a new touch hits a 3D collider.
				if (Physics.Raycast(theRay, out theRayHit))
				{
					Debug.Log("touch detedte");
				}
			}			
		}		
	}
}
