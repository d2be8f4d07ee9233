/*
 * Moves an orthographic camera over a tilted ground view from touch or mouse. One finger or the
 * held Fire1 button drags the view, and the drag keeps gliding after release with decaying speed.
 * Two fingers pinching, or the scroll wheel, zoom around a screen point. UpdateInput runs first in
 * every Update and turns touch or mouse into currentInputState, currentInputPosition and
 * inputDeltaPosition, which the drag and zoom blocks then read. Both gestures snapshot the camera
 * and input point when they begin and rebuild the camera from that snapshot each frame. LateUpdate
 * then clamps the camera so its view stays inside initialBoundary, which Start captures from the
 * launch view.
 */
using UnityEngine;

public class OrthoCameraController : MonoBehaviour {

    /// <summary>
    /// A view rectangle on the ground plane, in the parent's local units: left and right are x
    /// limits, bottom and top are z limits.
    /// </summary>
    public class Boundary {
        public float top;
        public float bottom;
        public float left;
        public float right;
    }

    /// <summary>
    /// Lower limit for the orthographic size while zooming. Once no zoom is running, the size is
    /// pulled back up to this plus minZoomOffset (150 with the defaults).
    /// </summary>
    public float minOrthoCameraSize = 100f;
    public float minZoomOffset = 50f;
    public float maxPanSpeed = 2f;
    public float mouseWheelStrength = 20f;
    public float isometricAngle = 45f;

    /// <summary>
    /// Static, so setting it stops drag, glide and zoom on every instance at once.
    /// </summary>
    public static bool isCameraLocked = false;
	private bool isMouseButtonDown = false;

    private bool isMouseWheelRotating = false;

    private bool isDragging = false;

    private bool isZooming = false;
    public bool isPanning = false;

    private bool isZoomAnimationActive = false;

    /// <summary>
    /// The screen point and camera position captured when a drag starts. The drag and the later
    /// glide both rebuild the camera position from this pair rather than from the previous frame.
    /// </summary>
    private Vector3 initialInputPosition;
    private Vector3 initialCameraPosition;

    private Vector3 OnStartCameraPosition;

    private Vector3 initialTouch0Position;
    private Vector3 initialTouch1Position;

    private Vector3 initialMidPointScreen;

    private float initialOrthographicSize;

    /// <summary>
    /// Glide velocity in screen pixels per frame. It is taken from the last drag frame's input
    /// delta and decays after release.
    /// </summary>
    private Vector2 currentSpeed = Vector2.zero;

    private Vector2 inputDeltaPosition = Vector2.zero;
    private Vector2 lastActiveInputPosition = Vector2.zero;

    /// <summary>
    /// Accumulated zoom factor for the current wheel gesture; see GetScaleFactorForMouse.
    /// </summary>
    private float mouseWheelFactor = 1f;

    /// <summary>
    /// Orthographic size at Awake, used as the largest size that zooming may reach.
    /// </summary>
    float OnStartCameraOrthographicSize;

    float cameraYpoint;
	private InputState currentInputState = InputState.Ended;
	private Vector2 currentInputPosition = Vector2.zero;
    private float scaleFactor = 1f;

    private Vector2 lastMousePosition;

    private bool canPan = true;
    public Boundary initialBoundary;

    public enum InputState {
        Began,
        Moved,
        Ended,
        Stationary
    }
    // Use this for initialization
    void Awake () {
        OnStartCameraOrthographicSize = GetComponent<Camera> ().orthographicSize;
        OnStartCameraPosition = this.gameObject.transform.position;
        initialCameraPosition = OnStartCameraPosition;
        lastMousePosition = Input.mousePosition;
	}

    Boundary cameraBoundary() {
        return CameraBoundaryForPosition( this.gameObject.transform.localPosition );
	}

    /// <summary>
    /// Half width is size times aspect, and half depth is size divided by the cosine of
    /// isometricAngle. Both are divided by the parent's scale, so a parent transform is required.
    /// Example: size 100, aspect 1.5, angle 45 and scale 1 give a half width of 150 and a half
    /// depth of about 141.4. Around (0, y, 0) that makes left -150, right 150, bottom -141.4 and
    /// top 141.4.
    /// </summary>
    Boundary CameraBoundaryForPosition(Vector3 position) {
        Boundary tempBoundary = new Boundary();
        float orthoCameraSizeX = GetComponent<Camera>().orthographicSize * GetComponent<Camera>().aspect;
        float orthoCameraSizeZ = GetComponent<Camera>().orthographicSize / Mathf.Cos(Mathf.Deg2Rad * isometricAngle);

        orthoCameraSizeX = orthoCameraSizeX / transform.parent.localScale.x;
        orthoCameraSizeZ = orthoCameraSizeZ / transform.parent.localScale.z;
        
        tempBoundary.right = position.x + orthoCameraSizeX;
        tempBoundary.left = position.x - orthoCameraSizeX;
        tempBoundary.top = position.z + orthoCameraSizeZ;
        tempBoundary.bottom = position.z - orthoCameraSizeZ;
        return tempBoundary;

    }

    /// <summary>
    /// Inverts CameraBoundaryForPosition using only right and top. Right minus the half width gives
    /// back x, top minus the half depth gives back z, and y comes from the current local position.
    /// With the numbers above, right 150 and top 141.4 return x 0 and z 0.
    /// </summary>
    Vector3 PositionForCameraBoundary(Boundary boundary) {
        Vector3 position;
        float orthoCameraSizeX = GetComponent<Camera>().orthographicSize * GetComponent<Camera>().aspect;
        float orthoCameraSizeZ = GetComponent<Camera>().orthographicSize / Mathf.Cos(Mathf.Deg2Rad * isometricAngle);

        orthoCameraSizeX = orthoCameraSizeX / transform.parent.localScale.x;
        orthoCameraSizeZ = orthoCameraSizeZ / transform.parent.localScale.z;

        position.x = boundary.right - orthoCameraSizeX;
        position.z = boundary.top - orthoCameraSizeZ;
        position.y = this.gameObject.transform.localPosition.y;
        return position;
    }

    public void PrintBoundary(Boundary tempBoundary) {
        Debug.Log("left : "+tempBoundary.left);
        Debug.Log("right : "+tempBoundary.right);
        Debug.Log("top : "+tempBoundary.top);
        Debug.Log("bottom : "+tempBoundary.bottom);
    }
    // Use this for initialization
    void Start () {
      // Captured once from the launch view. CheckBoundaryConditions keeps the camera's view inside
      // this rectangle from then on.
      initialBoundary =  cameraBoundary();
        PrintBoundary(initialBoundary);
	}

    void AnDrawGizmosSelected() {
        Vector3 pos = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(lastMousePosition.x, lastMousePosition.y, (camera.nearClipPlane + 10)));
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(pos,10);
    }

	// Update is called once per frame
	void Update () {
        Vector3 cameraPoint1, cameraPoint2, OnScreenZoom;

        cameraPoint1 = Vector3.zero;
        cameraPoint2 = Vector3.zero;
        OnScreenZoom = Vector3.zero;

        // Input is normalized first so that the drag and zoom blocks below read this frame's
        // state.
        UpdateInput();

        // While no zoom gesture runs, a size under minOrthoCameraSize plus minZoomOffset moves 10%
        // of the way toward that value each frame. With the defaults, a size of 100 becomes 105,
        // then 109.5, and so on toward 150.
        if (!isZooming && GetComponent<Camera>().orthographicSize - minZoomOffset < minOrthoCameraSize)
        {
            isZoomAnimationActive = true;
            GetComponent<Camera>().orthographicSize = Mathf.Lerp(GetComponent<Camera>().orthographicSize, minOrthoCameraSize + minZoomOffset, 0.1f);

        }
        else
        {
            isZoomAnimationActive = false;
        }

		// The glide runs only between drags. A zoom gesture stops it outright.
		if (!isDragging && currentSpeed!=Vector2.zero && !isCameraLocked) {


			if (isZooming) {
				currentSpeed = Vector2.zero;

			}
			else {
				//ADD SPEED TO LAST ACTIVE POSITION__________________
				lastActiveInputPosition += currentSpeed;

				//Add Stop Speed ------------------
				currentSpeed *= 0.9f;

				// With a decay of 0.9 per frame, a release speed of 10 px drops to 9, then 8.1,
				// and so on. The virtual finger travels about 100 px in total before both axes
				// fall inside ±0.001 and the speed is zeroed.
				if (currentSpeed.x < 0.001f && currentSpeed.y < 0.001f && currentSpeed.x > -0.001f && currentSpeed.y  > -0.001f)
					currentSpeed = Vector2.zero;
                //-------------------------------------

                Vector3 posDelta = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(lastActiveInputPosition.x, lastActiveInputPosition.y, transform.position.z)) - GetComponent<Camera>().ScreenToWorldPoint(new Vector3(initialInputPosition.x, initialInputPosition.y, transform.position.z));
                // posDelta is the world distance between the drag's start point and the virtual
                // finger. For an orthographic camera this difference does not depend on where the
                // camera is, so it can be measured after the camera has moved. The camera moves
                // against it, with the y part folded into x and z by the isometric angle.
                Vector3 newCameraPos = initialCameraPosition;
                newCameraPos.x -= posDelta.x - posDelta.y * Mathf.Cos(Mathf.Deg2Rad * isometricAngle);
                newCameraPos.z -= posDelta.z + posDelta.y * Mathf.Sin(Mathf.Deg2Rad * isometricAngle);
                transform.position = newCameraPos;



            }
            // isPanning is true only on frames where the glide runs. A new drag uses it to cancel
            // leftover speed, and LateUpdate uses it to decide whether to clamp.
            isPanning = true;
        }
        else {
            isPanning = false;
        }
  		
		// Single-pointer drag. canPan and the lock are checked here, but the glide above ignores
		// canPan.
		if ((Input.touchCount == 1 || isMouseButtonDown)) {
			
			if(!isCameraLocked &&  canPan == true) {
				
				isZooming = false;
				
				
				// A mouse press frame reports Began with no touch, so it fails this test. The
				// mouse drag starts one frame later, when UpdateInput has refreshed
				// currentInputPosition.
				if (currentInputState == InputState.Moved || currentInputState == InputState.Stationary || (currentInputState == InputState.Began && Input.touchCount==1)) {

                    Vector3 posDelta;
                    Vector3 newCameraPos;

                    //  ADD STOP SPEED______________
                    if (isPanning)
						currentSpeed = Vector2.zero;
					
					
					
					
					
					
					//--------------------------------Drag Function Start -----------------------------------
					if (!isDragging) {
						// The first drag frame only records the anchor. Movement is applied from
						// the next frame on.
						initialInputPosition = currentInputPosition;
						initialCameraPosition = transform.position;
						isDragging = true;
						currentSpeed = Vector2.zero;
          
						

					}
					else {
						
						 posDelta = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(currentInputPosition.x, currentInputPosition.y, transform.position.z)) - GetComponent<Camera>().ScreenToWorldPoint(new Vector3(initialInputPosition.x, initialInputPosition.y, transform.position.z));
						 newCameraPos = initialCameraPosition;
						newCameraPos.x -= posDelta.x - posDelta.y * Mathf.Cos(Mathf.Deg2Rad * isometricAngle);
						newCameraPos.z -= posDelta.z + posDelta.y * Mathf.Sin(Mathf.Deg2Rad * isometricAngle);
						transform.position = newCameraPos;
						
						
						//SPEED CALCULATION NEW WAY
						lastActiveInputPosition = currentInputPosition;
						// The speed becomes this frame's input delta, so a release glides at the
						// last frame's movement. A drag that pauses before release leaves little
						// or no speed.
						currentSpeed = inputDeltaPosition ;
						
						
						
					}
					//--------------------------------- Drag Function End --------------------------------------
					
					
					
					
					
				}
                else {
					// Ended, or a mouse Began, ends the drag.
					isDragging = false;
                    
				}
				
				
			}
			else {
				isDragging = false;
				
			}
			
			
		}		
        else {

			isDragging = false;
		}

        // Zoom block. If the wheel moves while two fingers are down, the wheel branch wins.
        if ((Input.touchCount == 2 || isMouseWheelRotating))
        {
			
			if(!isCameraLocked) {
				if(isMouseWheelRotating && !isCameraLocked) {
					isDragging = false;
					
					// The first wheel frame only snapshots position, size and pointer. Zoom is
					// applied on the following consecutive wheel frames, and a frame with no wheel
					// movement ends the gesture through the final else.
					if(!isZooming) {
						
						initialCameraPosition = transform.position;
						initialOrthographicSize = Camera.main.orthographicSize;
						initialMidPointScreen = Input.mousePosition;
						// A new wheel gesture zooms from this size, so the factor starts again at 1.
						mouseWheelFactor = 1;
						
						isZooming = true;
						
					}
					else {
						
						// The snapshot is restored first, so the zoom is recomputed from the
						// gesture start each frame instead of compounding. fixedLandPoint below is
						// then read from the starting view.
						transform.position = initialCameraPosition;
						camera.orthographicSize = initialOrthographicSize;
						
						
						scaleFactor = GetScaleFactorForMouse();
                        Vector3 currentMousePosition = Input.mousePosition;
                        Vector3 fixedLandPoint = camera.ScreenToWorldPoint(initialMidPointScreen);
                        Vector3 newCameraPosition = initialCameraPosition;

                        // Dividing by the factor shrinks the size when the factor is above 1.
                        // Example with a start size of 300: factor 1.5 gives 200, and factor 0.5
                        // gives 600. If 600 exceeds the Awake size, the size is clamped to it and
                        // the camera stays at the restored start position.
                        if (OnStartCameraOrthographicSize < initialOrthographicSize / scaleFactor) {
                            Camera.main.orthographicSize = OnStartCameraOrthographicSize;
                            newCameraPosition = transform.position;
                        }
                        else if (initialOrthographicSize / scaleFactor < minOrthoCameraSize) {
						
							Camera.main.orthographicSize = minOrthoCameraSize;
						
                           
                            newCameraPosition = transform.position;
                            // cameraPoint1 is how far the ground point under the anchor shifted
                            // because of the size change. cameraPoint2 is how far the pointer has
                            // moved from the anchor. Moving the camera by their difference keeps,
                            // in x and z, the gesture's starting ground point under the pointer.
                            Vector3 initialCameraPoint = camera.ScreenToWorldPoint(initialMidPointScreen);
                            cameraPoint1 = fixedLandPoint - initialCameraPoint;
                            cameraPoint2 = camera.ScreenToWorldPoint(currentMousePosition) - camera.ScreenToWorldPoint(initialMidPointScreen);
                            newCameraPosition.x -= cameraPoint2.x - cameraPoint1.x;
                            newCameraPosition.z -= cameraPoint2.z - cameraPoint1.z;

                            newCameraPosition.x += (cameraPoint2.y - cameraPoint1.y) * Mathf.Cos(Mathf.Deg2Rad * isometricAngle);
                            newCameraPosition.z -= (cameraPoint2.y - cameraPoint1.y) *  Mathf.Sin(Mathf.Deg2Rad * isometricAngle);
						
						}
						else {
						
							// Unclamped size, with the same anchoring as the branch above.
							Camera.main.orthographicSize = initialOrthographicSize / scaleFactor;
						

                           
                            Vector3 initialCameraPoint = camera.ScreenToWorldPoint(initialMidPointScreen);
                            cameraPoint1 = fixedLandPoint - initialCameraPoint;
                            cameraPoint2 = camera.ScreenToWorldPoint(currentMousePosition) - camera.ScreenToWorldPoint(initialMidPointScreen);
                            newCameraPosition.x -= cameraPoint2.x - cameraPoint1.x;
                            newCameraPosition.z -= cameraPoint2.z - cameraPoint1.z;

                            newCameraPosition.x += (cameraPoint2.y - cameraPoint1.y) * Mathf.Cos(Mathf.Deg2Rad * isometricAngle);
                            newCameraPosition.z -= (cameraPoint2.y - cameraPoint1.y) * Mathf.Sin(Mathf.Deg2Rad * isometricAngle);
                        }
						this.gameObject.transform.position = newCameraPosition;
					}
					
					
					
					
				}
				else if(Input.touchCount == 2 && !isCameraLocked) {
					isDragging = false;
					
					Touch touch0 = Input.GetTouch(0);
					Touch touch1 = Input.GetTouch(1);
					
					
					
					if(!isZooming) {
						
						// The fingers' start positions fix the reference distance for
						// GetScaleFactor, and their midpoint becomes the zoom anchor.
						initialTouch0Position = touch0.position;
						initialTouch1Position = touch1.position;
						
						initialCameraPosition = transform.position;
						initialOrthographicSize = Camera.main.orthographicSize;
						initialMidPointScreen = (touch0.position + touch1.position) / 2;
						
						
						isZooming = true;
						
					}
					else {
						
						transform.position = initialCameraPosition;
						camera.orthographicSize = initialOrthographicSize;
						
						
						// Spreading the fingers to 1.5 times their start distance gives a factor
						// of 1.5, which divides the starting size by 1.5.
						scaleFactor = GetScaleFactor(touch0.position, touch1.position, initialTouch0Position, initialTouch1Position);
						
						
						// The finger midpoint plays the role that the mouse pointer plays in the
						// wheel branch.
						Vector3 currentMidPointScreen = (touch0.position + touch1.position) / 2;
						Vector3 fixedLandPoint = camera.ScreenToWorldPoint(initialMidPointScreen);
						Vector3 newCameraPosition = initialCameraPosition;
						
					 if(OnStartCameraOrthographicSize < initialOrthographicSize / scaleFactor)
                        {
                            Camera.main.orthographicSize = OnStartCameraOrthographicSize;
                            newCameraPosition = transform.position;
                        }
						 else if(initialOrthographicSize / scaleFactor < minOrthoCameraSize) {
						
							Camera.main.orthographicSize = minOrthoCameraSize;
						
							
							newCameraPosition = transform.position;

                            Vector3 initialCameraPoint = camera.ScreenToWorldPoint(initialMidPointScreen);
                            cameraPoint1 = fixedLandPoint - initialCameraPoint;
                            cameraPoint2 = camera.ScreenToWorldPoint(currentMidPointScreen) - camera.ScreenToWorldPoint(initialMidPointScreen);
                            newCameraPosition.x -= cameraPoint2.x - cameraPoint1.x;
                            newCameraPosition.z -= cameraPoint2.z - cameraPoint1.z;

                            newCameraPosition.x += (cameraPoint2.y - cameraPoint1.y) * Mathf.Cos(Mathf.Deg2Rad * isometricAngle);
                            newCameraPosition.z -= (cameraPoint2.y - cameraPoint1.y) * Mathf.Sin(Mathf.Deg2Rad * isometricAngle);
						
						}
						else {
						
							Camera.main.orthographicSize = initialOrthographicSize / scaleFactor;;
						
							Vector3 initialCameraPoint = camera.ScreenToWorldPoint(initialMidPointScreen);
							cameraPoint1 = fixedLandPoint - initialCameraPoint;
                            cameraPoint2 = camera.ScreenToWorldPoint(currentMidPointScreen) - camera.ScreenToWorldPoint(initialMidPointScreen);
                            newCameraPosition.x -= cameraPoint2.x - cameraPoint1.x;
                            newCameraPosition.z -= cameraPoint2.z - cameraPoint1.z;

                            newCameraPosition.x += (cameraPoint2.y - cameraPoint1.y) * Mathf.Cos(Mathf.Deg2Rad * isometricAngle);
                            newCameraPosition.z -= (cameraPoint2.y - cameraPoint1.y) *  Mathf.Sin(Mathf.Deg2Rad * isometricAngle);
						
                        }
                    

                        this.gameObject.transform.position = newCameraPosition;
					}
				}
				
				
				
			}
			else {
				
				// A locked camera cancels any zoom gesture in progress.
				isZooming = false;
			}
			
		}
        else
        {
			
			isZooming = false;
		}
		
	}




    void LateUpdate()
    {
        // The clamp only runs on frames where something moved the camera or its size.
        if (isZooming || isDragging || isPanning || isZoomAnimationActive)
        {
            Boundary boundary;
            boundary = CameraBoundaryForPosition(this.gameObject.transform.localPosition);

            // This round trip gives back the current x and z, with y from the local position.
            Vector3 pos = PositionForCameraBoundary(boundary);
            CheckBoundaryConditions(pos);
        }

        // Stored after Update has used it, so the next frame's mouse delta covers exactly one
        // frame.
        lastMousePosition = Input.mousePosition;
    }
    /// <summary>
    /// Rebuilds the view rectangle at currentPos and compares each axis with initialBoundary. An
    /// axis that spills over is snapped back and its glide speed is zeroed, so the glide cannot
    /// keep pushing against the edge. The result goes to localPosition, and the current y is kept.
    /// </summary>
    private void CheckBoundaryConditions(Vector3 currentPos)
    {

        Boundary boundary = CameraBoundaryForPosition(currentPos);
        bool resetSpeed = false;
        float orthoCameraSizeX = GetComponent<Camera>().orthographicSize * GetComponent<Camera>().aspect;
        float orthoCameraSizeZ = GetComponent<Camera>().orthographicSize / Mathf.Sin(Mathf.Deg2Rad * isometricAngle);

        orthoCameraSizeX = orthoCameraSizeX / transform.parent.localScale.x;
        orthoCameraSizeZ = orthoCameraSizeZ / transform.parent.localScale.z;


        if (boundary.top > initialBoundary.top)
        {
            currentPos.z = initialBoundary.top - orthoCameraSizeZ * Mathf.Tan(Mathf.Deg2Rad * isometricAngle);
            resetSpeed = true;
            currentSpeed.y = 0;
        }
        else if (boundary.bottom < initialBoundary.bottom)
        {
            currentPos.z = initialBoundary.bottom + orthoCameraSizeZ * Mathf.Tan(Mathf.Deg2Rad * isometricAngle);
            resetSpeed = true;
            currentSpeed.y = 0;
        }

        if (boundary.right > initialBoundary.right)
        {
            // On x the snap puts the view edge exactly on the limit. Example: with a half width of
            // 150 and a right limit of 400, x becomes 250, whose right edge is 400.
            currentPos.x = initialBoundary.right - orthoCameraSizeX ;
            resetSpeed = true;
            currentSpeed.x = 0;
        }
        else if (boundary.left < initialBoundary.left)
        {
            currentPos.x = initialBoundary.left + orthoCameraSizeX ;
            resetSpeed = true;
            currentSpeed.x = 0;
        }

        this.gameObject.transform.localPosition = new Vector3(currentPos.x, this.gameObject.transform.localPosition.y, currentPos.z);
    }

	/// <summary>
	/// Touch, when any is present, overrides the mouse for state and position. Only finger 0 is
	/// read.
	/// </summary>
	void UpdateInput(){
		
		//TOUCH INPUT_________________________________
		if (Input.touches.Length > 0) {
			
			Touch finger0 = Input.GetTouch(0);
			
			// A Canceled phase matches none of these, so the previous state is kept.
			if (finger0.phase == TouchPhase.Began) {
				currentInputState = InputState.Began;
			} else if (finger0.phase == TouchPhase.Moved) {
				currentInputState = InputState.Moved;
			} else if (finger0.phase == TouchPhase.Stationary) {
				currentInputState = InputState.Stationary;
			} else if (finger0.phase == TouchPhase.Ended) {
				currentInputState = InputState.Ended;
			}
			
			currentInputPosition = finger0.position;
			
			
			inputDeltaPosition = finger0.deltaPosition;
			
		}
		
		
		else {
			////MOUSE INPUT____________________________
			
			
			Vector2 currentMousePosition = Input.mousePosition;
			
			// After release the state is Ended, and the mouse position is no longer tracked until
			// the next press.
			if (currentInputState != InputState.Ended) {
				if (currentMousePosition == currentInputPosition) {
					currentInputState = InputState.Stationary;
				} else {
					currentInputState = InputState.Moved;
				}
				currentInputPosition = currentMousePosition;
			}
            

            // Press and release override the Moved or Stationary state set just above.
            if (Input.GetButtonDown("Fire1"))
            {
				currentInputState = InputState.Began;
				isMouseButtonDown = true;
			}
			
			if (Input.GetButtonUp("Fire1")) {
				currentInputState = InputState.Ended;
				isMouseButtonDown = false;
			}
			
			// For the mouse, the delta is the pointer movement since the last LateUpdate.
			inputDeltaPosition = new Vector2 (Input.mousePosition.x, Input.mousePosition.y) - lastMousePosition;
			
		}
		//Mouse Wheel Detection, why here?- incase of touch and scroll wheel both, its All OR Nothing.___________________
		if (Input.GetAxis("Mouse ScrollWheel") < 0  || Input.GetAxis("Mouse ScrollWheel") > 0) {
			isMouseWheelRotating = true;
		} else
			isMouseWheelRotating = false;               
		
		
		
		
	}
	
	/// <summary>
	/// Ratio of the current finger distance to the start distance; 200 px growing to 300 px gives
	/// 1.5. Returns 1 when either distance is 0, which avoids dividing by zero and a zero factor.
	/// </summary>
	float GetScaleFactor(Vector2 position1, Vector2 position2, Vector2 oldPosition1, Vector2 oldPosition2) {
		
		float twoFingerDistance = Vector2.Distance(position1, position2);
		float oldTwoFingerDistance = Vector2.Distance(oldPosition1, oldPosition2);
		
		
		if (oldTwoFingerDistance == 0 || twoFingerDistance == 0)
			return 1;
		
		return twoFingerDistance / oldTwoFingerDistance;
		
		
		
	}
	
	/// <summary>
	/// The factor accumulates over one wheel gesture. Turning the wheel the other way first resets
	/// it to 1. Example: an axis value of -0.01 times the strength of 20 gives 0.8, which enlarges
	/// the size by 1.25. An axis value of 0.1 gives 3, which the clamp to 0.001 to 2 limits to 2,
	/// halving the size.
	/// </summary>
	float GetScaleFactorForMouse() {
		float scrollWheelValue = Input.GetAxis("Mouse ScrollWheel") * mouseWheelStrength;
		if ((scrollWheelValue < 0 & mouseWheelFactor > 1) || (scrollWheelValue > 0 & mouseWheelFactor < 1)) // ASAP Reset if Input Detected;
			mouseWheelFactor = 1;
		
		mouseWheelFactor += scrollWheelValue ;
		mouseWheelFactor = Mathf.Clamp(mouseWheelFactor, 0.001f, 2f);
		return mouseWheelFactor;//MouseWheel Behaviour - Sensitivity
		
	}
	
	/// <summary>
	/// When false, single-pointer drags are ignored and isDragging is cleared. The glide and zoom
	/// are unaffected.
	/// </summary>
	void CanPanCamera(bool canPanCam) {
		canPan = canPanCam;
	}
}
