/*
 * Pans the object this script is on by touch or mouse drag while anObject's collider bounds lie
 * inside the main camera's view, and eases it back once they leave the view. Each frame, Update
 * rebuilds the frustum planes and tests the bounds against them. While the bounds are in view, it
 * stores the current position in tempTransPos and calls Pan. Otherwise it calls SmoothBackMove,
 * which lerps toward that stored position. Pan turns the pointer into a ray cast against
 * colliders: the first frame of a drag takes an anchor hit, and later frames shift the transform
 * in x and z only. The touch and mouse branches share isDrag.
 */
using UnityEngine;

public class cameraControll : MonoBehaviour 
{

	bool isDrag = false;
	
	Vector3 initialPos  = Vector3.zero;
	Vector3 currentPos = Vector3.zero;
	
	bool doPan = true;
	
	Vector3 tempTransPos = Vector3.zero;
	
	public GameObject anObject;
	
	Camera cam;
	Plane[] planes;
	
	// Use this for initialization
	void Start () 
	{
		cam = Camera.main;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The planes are rebuilt every frame, so the test uses the camera's current pose.
		planes = GeometryUtility.CalculateFrustumPlanes(cam);
		if(GeometryUtility.TestPlanesAABB(planes, anObject.collider.bounds))
		{
			Debug.Log(anObject.collider.bounds + " has been detected!");
			doPan = true;
			// This is only updated while the object is in view, so it holds the last in-view
			// position that SmoothBackMove returns to.
			tempTransPos = this.transform.position;
		}
		else
		{
			doPan = false;
			Debug.Log("Nothing has been detected");
		}
		
		if(doPan == true)
			Pan();
		else
			SmoothBackMove();
	}
	
	void Pan()
	{
		#region TouchCondition
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{	
				Vector3 diff = Vector3.zero;
				
				// The first moved frame only takes the anchor and diff stays zero, so the
				// transform does not jump. If the ray misses, the drag still starts and the
				// previous initialPos is kept.
				if(isDrag == false)
				{				
					Ray ray = camera.ScreenPointToRay(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, 0));
					RaycastHit hitInfo;
					if(Physics.Raycast(ray, out hitInfo, Mathf.Infinity))
					{
						Debug.DrawRay (ray.origin, ray.direction * 10, Color.red);
						initialPos = hitInfo.point;
					}	
					isDrag = true;
				}
				else
				{	
					Ray ray = camera.ScreenPointToRay(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, 0));
					RaycastHit hitInfo;
					if(Physics.Raycast(ray, out hitInfo, Mathf.Infinity))
					{ 
						Debug.DrawRay (ray.origin, ray.direction * 10, Color.red);
						currentPos = hitInfo.point;
					
						// The anchor stays fixed for the whole drag, and moving the camera by anchor
						// minus current hit keeps the grabbed point under the pointer. Example:
						// grabbed at x=5, pointer now hits x=3, so the camera moves +2 in x. Over no
						// collider there is no current hit, and the camera stays.
						diff.x = initialPos.x - currentPos.x;
						// Zeroing y keeps the height unchanged, so panning stays in the horizontal
						// plane.
						diff.y = 0;
						diff.z = initialPos.z - currentPos.z;
					}
				}	
				
				transform.position += diff;
			}	
			else
			{
				// Any phase other than Moved ends the drag, so the next Moved frame takes a fresh
				// anchor.
				initialPos = currentPos;
				isDrag = false;
			}
		}
		#endregion
		
		#region MouseCondition
		// This branch runs in the same frame after the touch branch and uses the same isDrag.
		if(Input.GetMouseButton(0))
		{
			Vector3 diff = Vector3.zero;
				
			if(isDrag == false)
			{				
				Ray ray = camera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
				RaycastHit hitInfo;
				if(Physics.Raycast(ray, out hitInfo, Mathf.Infinity))
				{
					Debug.DrawRay (ray.origin, ray.direction * 10, Color.red);
					initialPos = hitInfo.point;
				}	
				isDrag = true;
			}
			else
			{	
				Ray ray = camera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
				RaycastHit hitInfo;
				if(Physics.Raycast(ray, out hitInfo, Mathf.Infinity))
				{ 
					Debug.DrawRay (ray.origin, ray.direction * 10, Color.red);
					currentPos = hitInfo.point;
				
					diff.x = initialPos.x - currentPos.x;
					diff.y = 0;
					diff.z = initialPos.z - currentPos.z;
				}
			}	
			
			transform.position += diff;
		}
		else
		{
			// This runs on every frame the button is up and clears isDrag.
			initialPos = currentPos;
			isDrag = false;
		}
		
		#endregion
	
	}
	
	void SmoothBackMove()
	{
		// Vector3.Lerp clamps t to 0..1. At 60 fps, t is about 0.17, so about a sixth of the
		// remaining gap closes each frame. Once deltaTime reaches 0.1, t hits 1 and the transform
		// snaps.
		transform.position = Vector3.Lerp(transform.position, tempTransPos, 10 * Time.deltaTime);
		
		Debug.Log(" comming back to proper position ");
	}
}
