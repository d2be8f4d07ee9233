using UnityEngine;
using System.Collections;

// Sits on each stat bar of the HUD. LBUIManager hands it the bar, the value shown last and the
// new value; the bar then glides from one to the other, taking a new target mid-way.
public class ProgressMenu : MonoBehaviour {

	public tk2dUIProgressBar barSprite;
	public float currentValue;
	public float destinationValue;
	// bar units per second
	float speed = 1f;

	void Update () {
		if(barSprite == null)
			return;
		if(currentValue < destinationValue)
			currentValue = Mathf.Min(currentValue + speed*Time.deltaTime, destinationValue);
		else if(currentValue > destinationValue)
			currentValue = Mathf.Max(currentValue - speed*Time.deltaTime, destinationValue);
		barSprite.Value = currentValue;
	}
}
