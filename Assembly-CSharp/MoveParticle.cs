using UnityEngine;
public class MoveParticle:MonoBehaviour {
	public GameObject targettoMove;
	float t;
	Vector3 temp;
	float speed=800;
	float time=0.1f;
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
		Quaternion tempRot = transform.rotation;
		transform.rotation=Quaternion.identity;
		transform.rotation=tempRot;
		transform.position=Vector3.MoveTowards(transform.position, targettoMove.transform.position, speed*Time.deltaTime);
		// MoveTowards lands exactly on the target; the particle goes once it is there.
		if (Vector3.Distance(transform.position, targettoMove.transform.position) == 0) {
			Destroy(gameObject);
		}

	}
	void OnCollisionEnter(Collision other){
		if(other.collider.name == "Energy" || other.collider.name == "Fat" || other.collider.name =="Muscle" || other.collider.name =="Xp" || other.collider.name =="BottomL"){
			Debug.Log("*******destroy the particle*******");
		}
		
		
	}
}
