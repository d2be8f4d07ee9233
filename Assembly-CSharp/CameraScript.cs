/*
 * Moves and zooms an orthographic camera from touch input, and can orbit it around a target
 * player. Update reads the touch count each frame. One finger pans so that the touched world point
 * stays under the finger. Two fingers either pinch-zoom or, when rotation mode is on, orbit the
 * camera. Each gesture records its start state on its first frame, tracked by the drag, zoom and
 * Rotation flags, and measures later frames against it; a change in touch count clears those
 * flags. GetScaleFactor keeps zoom between a quarter of the starting size and the starting size,
 * and OnGUI's button toggles rotation mode.
 */
using UnityEngine;

public class CameraScript: MonoBehaviour
{
		private bool drag = false;
		private bool zoom = false;
		private bool Rotation = false;
		private Vector3 initialTouchPosition;
		private Vector3 initialCameraPosition;
		private Vector3 initialTouch0Position;
		private Vector3 initialTouch1Position;
		private Vector3 initialMidPointScreen;
		private float initialOrthographicSize;
		private float lastCameraOrthographicSize;

		private static float lastdistance;

		public GameObject targetPlayer;
		public Vector2 intialtouchRotatePosition;
		private float initialAngle;
		private float currentAngle;
		Vector3 initialTouchTargetDir1 = Vector3.zero;
		Vector3 currentTouchTargetDir1 = Vector3.zero;
		private SingletonClass gameManagerRef;
		private PlayerController playerscriptobj;
		private bool isCameraRotation = false;
		private string buttonText = "CameraRotation OFF";

		/// <summary>
		/// Orthographic size captured in Awake and truncated to int. It is the upper zoom limit,
		/// and a quarter of it is the lower one (integer division, e.g. 9/4 = 2). It is static, so
		/// every instance and the static GetScaleFactor share it.
		/// </summary>
		static int initialCameraorthographicSize = 0;

		// Use this for initialization
		void Start ()
		{
				print ("calling game manager from start camera ");
				gameManagerRef = SingletonClass.GetInstance ();
		}

		void Awake ()
		{ 
				Debug.Log (" Camera.main.orthographicSize->> " + Camera.main.orthographicSize);
				initialCameraorthographicSize = (int)Camera.main.orthographicSize;
		}
	
		void Update ()
		{      
				// Fetched every frame; Update reads the player's isChangeEquipmentPosition flag
				// from it, and OnGUI writes to the same reference.
				playerscriptobj = targetPlayer.GetComponent ("PlayerController") as PlayerController;
				// for handling touches
				if (Input.touchCount == 1) {
						zoom = false;
						Touch touch = Input.GetTouch (0);
						// Panning is blocked while the player is repositioning equipment. An Ended
						// or Canceled touch drops the drag, so the next touch records a fresh
						// start.
						if (IsTouching (touch) && (!playerscriptobj.isChangeEquipmentPosition)) {
								if (!drag) {  
										initialTouchPosition = touch.position;
										initialCameraPosition = transform.position;
										drag = true;
								} else {
					
										// Difference between the world points under the current
										// and the starting touch. Subtracting it from the camera's
										// start position keeps the grabbed point under the finger:
										// a finger moved 2 world units right puts the camera 2
										// units left of where it started.
										Vector2 dist = camera.ScreenToWorldPoint (touch.position) - camera.ScreenToWorldPoint (initialTouchPosition);
										Vector3 translation = initialCameraPosition;
										translation.x -= dist.x;
										translation.y -= dist.y;
										transform.position = translation;
								}
						} else {
								drag = false;
						}
				} else {
						drag = false;
				}
	
	
				//for pinch /zoom 
				if (Input.touchCount == 2) {
						drag = false;
						Touch touch0 = Input.GetTouch (0);
						Touch touch1 = Input.GetTouch (1);
						if (isCameraRotation) {
								if (!Rotation) {
										// On the first two-finger frame in rotation mode, record
										// the vector between the fingers. Later frames take the
										// angle to it as acos of the normalized dot product, 0 to
										// 180 degrees, and log it.
										initialTouchTargetDir1 = touch0.position - touch1.position;
										Rotation = true;
								} else {
										currentTouchTargetDir1 = touch0.position - touch1.position;
										float dotProduct = Vector3.Dot (initialTouchTargetDir1, currentTouchTargetDir1); 
										dotProduct /= (initialTouchTargetDir1.magnitude * currentTouchTargetDir1.magnitude);
										float angle = Mathf.Acos (dotProduct);
										currentAngle = angle * 180 / Mathf.PI; //convert to degrees
										Debug.Log ("angle "+currentAngle );
								}
				
								// The orbit does not depend on finger movement: while two fingers
								// stay down, the camera turns around the player's position about
								// world up at 20 degrees per second.
								transform.RotateAround (targetPlayer.transform.position, Vector3.up, 20 * Time.deltaTime);
				
						} else {
								if (!zoom) {
										initialTouch0Position = touch0.position;
										initialTouch1Position = touch1.position;
										initialCameraPosition = transform.position;
										intialtouchRotatePosition = touch0.position; 
										// A pinch can only begin while the size lies within
										// initial/4 to initial. Otherwise zoom stays false and the
										// check repeats next frame.
										if (Camera.main.orthographicSize <= initialCameraorthographicSize && Camera.main.orthographicSize >= (initialCameraorthographicSize / 4)) {
												initialOrthographicSize = Camera.main.orthographicSize;
												initialMidPointScreen = (touch0.position + touch1.position) / 2;
												zoom = true;

										}
								} else {

										Vector3 translation = initialCameraPosition;
										// Ceil and Floor widen the bounds by rounding, so clamped
										// sizes such as 7.9 or 2.1 still pass on the next frame.
										if (Mathf.Ceil (Camera.main.orthographicSize) <= initialCameraorthographicSize && Mathf.Floor (Camera.main.orthographicSize) >=(initialCameraorthographicSize/4)) {
												// Restore the pinch's start position and size first,
												// so the scale factor and the world-point
												// conversions below are measured against the start
												// state instead of compounding frame over frame.
												transform.position = initialCameraPosition;
												camera.orthographicSize = initialOrthographicSize;
												float scaleFactor = GetScaleFactor (
						touch0.position,
						touch1.position,
						initialTouch0Position,
						initialTouch1Position);

												Vector2 touchMidPointScreen = (touch0.position + touch1.position) / 2.0f;

												Vector3 oldTouchMidPointWorld = camera.ScreenToWorldPoint (initialMidPointScreen);

												// 10 and 100 are GetScaleFactor's out-of-range
												// markers. When this is the main camera, take
												// initial size 8 (limits 2 to 8) and a pinch
												// starting at size 6. Fingers going from 100 to 200
												// px give factor 2, so the size becomes 3. From 100
												// to 50 px the size would be 12, so 100 is returned
												// and the size becomes 7.9. From 100 to 400 px it
												// would be 1.5, so 10 is returned and the size
												// becomes 2.1.
												if (scaleFactor == 10) {
														Camera.main.orthographicSize = initialCameraorthographicSize / 4 + 0.1f;
												} else if (scaleFactor == 100) {
														Camera.main.orthographicSize = initialCameraorthographicSize - 0.1f;


												} else {
														Camera.main.orthographicSize = initialOrthographicSize / scaleFactor;
												}
												lastCameraOrthographicSize = Camera.main.orthographicSize;
												Vector3 midPointWorld = camera.ScreenToWorldPoint (initialMidPointScreen);
												// After the resize, the start midpoint's screen
												// position maps to a different world point. This
												// offset keeps that world spot under the midpoint,
												// and the next vector adds the midpoint's own
												// movement, which pans the camera during the pinch.
												Vector2 worldOffsetToKeepMidPointSameOnScreen = oldTouchMidPointWorld - midPointWorld;
    
												Vector2 cameraShiftCompensationIfZoomedAtScreenSpot =
						camera.ScreenToWorldPoint (touchMidPointScreen) -
					
						camera.ScreenToWorldPoint (initialMidPointScreen);
					
												translation.x -= cameraShiftCompensationIfZoomedAtScreenSpot.x -
						worldOffsetToKeepMidPointSameOnScreen.x;
												translation.y -= cameraShiftCompensationIfZoomedAtScreenSpot.y -
						worldOffsetToKeepMidPointSameOnScreen.y;

										} else {
												// Size already outside the limits: roll back to the
												// last accepted size and end the gesture, so the
												// next frame starts a new one. translation is still
												// the start position, so the assignment below also
												// returns the camera there.
												if (Mathf.Ceil (Camera.main.orthographicSize) >= initialCameraorthographicSize) {
														Camera.main.orthographicSize = lastCameraOrthographicSize;
												} else if (Mathf.Floor (Camera.main.orthographicSize) <= initialCameraorthographicSize/4) {
													Camera.main.orthographicSize = lastCameraOrthographicSize;

												}
												zoom = false;  
										}
										transform.position = translation;
       
								}
						}
				} else {
						// Any touch count other than two ends the pinch and orbit gestures, so the
						// next two-finger touch records fresh start values.
						zoom = false;
						Rotation = false;
				}        
		}


		private static bool IsTouching (Touch touch)
		{
				return touch.phase == TouchPhase.Began ||
			touch.phase == TouchPhase.Moved ||
			touch.phase == TouchPhase.Stationary;
		}


		/// <summary>
		/// Returns how much farther apart the fingers are than at the start (100 to 150 px gives
		/// 1.5), or 1 if either distance is zero. If dividing Camera.main's current size by that
		/// factor would go above the starting size, it returns 100; below a quarter of it, 10. The
		/// result is also stored in lastdistance.
		/// </summary>
		public static float GetScaleFactor (Vector2 position1, Vector2 position2, Vector2 oldPosition1, Vector2 oldPosition2)
		{
				// Find the magnitude of the vector (the distance) between the touches in each frame.
				float distance = Vector2.Distance (position1, position2);
				float oldDistance = Vector2.Distance (oldPosition1, oldPosition2);
				if (oldDistance == 0f || distance == 0f) {
						return 1f;
				}
		
				// Find the ratio between the two distances.
				float distanceFactor = distance / oldDistance;

				float scaleAfter = Camera.main.orthographicSize / distanceFactor;

				if (scaleAfter > initialCameraorthographicSize) {
						lastdistance = 100f;
				} else if (scaleAfter < (initialCameraorthographicSize / 4) ) {
						lastdistance = 10f;
				} else {
						lastdistance = distanceFactor;
				}
				return lastdistance;
		}

		void  OnGUI ()
		{
			// if button is clicked camera is rotation false dont allow to change equipment
			// if the equipment camera is not rotating give the option to change the equipment position
				if (!gameManagerRef.isVisitingOthersGym) {
						if (GUI.Button (new Rect (10, 50, 200, 30), buttonText)) {
								Debug.Log (" Button Clicked");
								// Turning rotation on also clears the player's equipment-moving
								// flag, which otherwise blocks single-finger panning. The button
								// is not drawn while visiting another gym.
								isCameraRotation = !isCameraRotation;
								if (isCameraRotation) {
										playerscriptobj.isChangeEquipmentPosition = false;
										buttonText = "CameraRotation ON";
								} else {
										buttonText = "CameraRotation OFF";
								}
               
						}
				}
		}
}
