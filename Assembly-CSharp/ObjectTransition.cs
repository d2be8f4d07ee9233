using UnityEngine;
using System.Collections;

// On the character-select figures: a swipe turns the figure a quarter turn to the right or left.
// ismoveleft / ismoveRight are true while that turn runs.
public class ObjectTransition : MonoBehaviour {

	public bool ismoveleft;
	public bool ismoveRight;
	float turnAngle = 90f;
	float turnSpeed = 180f;
	float angleLeft;

	public void MoveRight(){
		if(ismoveRight || ismoveleft)
			return;
		ismoveRight = true;
		angleLeft = turnAngle;
	}

	public void MoveLeft(){
		if(ismoveRight || ismoveleft)
			return;
		ismoveleft = true;
		angleLeft = turnAngle;
	}

	void Update(){
		if(!ismoveRight && !ismoveleft)
			return;
		float step = Mathf.Min(turnSpeed*Time.deltaTime, angleLeft);
		angleLeft -= step;
		transform.Rotate(0, ismoveRight ? -step : step, 0);
		if(angleLeft <= 0){
			ismoveRight = false;
			ismoveleft = false;
		}
	}
}
