using UnityEngine;
using System.Collections;

// The security guard: wanders around where it stands, and goes to the equipment that is being
// hit while isPlayerHittingEquipment is set.
public class RandomMovementController : MonoBehaviour {

	public bool isPlayerHittingEquipment;
	float speed = 2f;
	float wanderRadius = 3f;
	GameObject targetObject;
	Vector3 homePosition;
	Vector3 wanderPoint;
	System.Random random = new System.Random();

	void Start(){
		homePosition = transform.position;
		wanderPoint = homePosition;
	}

	public void setGameObjectPosition(GameObject target){
		targetObject = target;
	}

	void Update(){
		Vector3 destination;
		if(isPlayerHittingEquipment && targetObject){
			destination = targetObject.transform.position;
		}else{
			if((transform.position - wanderPoint).magnitude < 0.1f){
				wanderPoint = homePosition + new Vector3((float)(random.NextDouble()*2-1)*wanderRadius, 0, (float)(random.NextDouble()*2-1)*wanderRadius);
			}
			destination = wanderPoint;
		}
		transform.position = Vector3.MoveTowards(transform.position, destination, speed*Time.deltaTime);
	}
}
