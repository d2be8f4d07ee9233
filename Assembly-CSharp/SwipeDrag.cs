/*
 * Turns a one-finger horizontal swipe into a single move of the target's ObjectTransition, only
 * while the singleton reports being logged into the server.
 */
using UnityEngine;
public class SwipeDrag : MonoBehaviour {
	
	public GameObject target;
    bool isSwiped = false;

	SingletonClass gameManagerRef = SingletonClass.GetInstance();

	void CheckTouch()
	{
		if(gameManagerRef.isLoggedIntoServer){
		foreach (Touch theTouch in Input.touches){
			if(theTouch.phase == TouchPhase.Moved){
				// Latched after a move and cleared in Update once no finger touches, so one swipe
				// gives one move.
				if(!isSwiped){
					Vector3 deltaPosition = theTouch.deltaPosition;
					print ("deltaPosition " + deltaPosition);


					// A frame delta above 5, such as 8, moves right unless ismoveleft is set.
					if(deltaPosition.x > 5){
						ObjectTransition theObj = target.GetComponent<ObjectTransition>();
						if(!theObj.ismoveleft){
							theObj.MoveRight();
							isSwiped = true;
						}
						print ("position 0 right");
						
					}else if(deltaPosition.x < -5){
						ObjectTransition theObj = target.GetComponent<ObjectTransition>();
						if(!theObj.ismoveRight){
							theObj.MoveLeft();
							isSwiped = true;
						}
						print ("Position x < left " );
						
						
					}
				}
			}

		}
		}
	}
	
	void Update()
	{
		if(Input.touchCount == 0){
			isSwiped = false;
		}
		if (Input.touchCount >0 && Input.touchCount <= 1){
			CheckTouch();
		}
	}		
}
