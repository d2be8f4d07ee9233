/*
 * Drives a perspective camera from touch. One finger pans it in its own axes. Two fingers are
 * watched for 0.2 s and then treated either as a rotation, which orbits the ground point at the
 * screen centre, or as a zoom, which steps the field of view. Every LateUpdate finds the ground
 * point under the screen centre and casts forward against the CamBoundary layers. It remembers the
 * last in-bounds position and, once all fingers lift, eases the camera back there.
 * updateTransfromPosition is the working position written back in LateUpdate, except while a
 * rotation runs, because the RotateObject coroutines move the transform directly.
 */
using UnityEngine;
using System.Collections;

public class PerspectiveCameraController : MonoBehaviour
{
    public LayerMask CamBoundary;
    
    private float startTime;
	private bool isCamMoving;
	private bool isGestureClassified;

	/// <summary>
	/// isCamOutofbounds becomes true one frame after the forward ray first misses. isCanMove is
	/// true only on frames with no touches, so the camera only returns while untouched.
	/// </summary>
	private bool isCamOutofbounds;
    private bool isCanMove;

	private bool isDragging = false;
	
	//=========== ROATION ==========
	private float startRotationAngle;
	public Vector3 camCenterpos = Vector3.zero;

	/// <summary>
	/// Ground point at the screen centre from the last in-bounds frame. It is used as the rotation
	/// pivot.
	/// </summary>
	private Vector3 camCenterPosInsideBoundry = Vector3.zero;
	private Vector3 updateTransfromPosition = Vector3.zero;
	/// <summary>
	/// camPosition is the last in-bounds camera position and the target of the return.
	/// camCurrentPosition is the camera position while out of bounds and the start of that return.
	/// </summary>
	private Vector3 camPosition = Vector3.zero;
	private Vector3 camCurrentPosition = Vector3.zero;
	
	private bool isDoRotation = false;
	private bool isRotation = false;
	
	//========= ZOOM =================
	private float initialZoomDistance;
	/// <summary>
	/// Working field of view. It moves in steps of one between minZoomFileOfView and
	/// maxZoomFileOfView.
	/// </summary>
	private float ZoomFileOfView;
	private bool isDoZooming;
	private bool isZooming;
	private float distance = Mathf.Infinity;
	/// <summary>
	/// Seconds the return takes to reach camPosition.
	/// </summary>
	private float journeyTime = 1.0f;
	private bool isCamProperOnMAP = true;
	private float distanceToStopOFB = 20.0f;

    private Vector2 initialPanPosition = Vector2.zero;
    private float panSpeed = 0.1f;

	private float initRotationAngle = 0;
	/// <summary>
	/// Number of RotateObject coroutines still running. Rotation mode ends when it falls back to
	/// zero.
	/// </summary>
	private int coroutineCount = 0;

	public float rotateSpeed = 90.0f;

	public int minZoomFileOfView = 10;
	public int maxZoomFileOfView = 22;
	
	private bool isSmoothPanBackOver = true;
    
    void Awake() {
   
    }

   
    void Start()
	{
		// Starts fully zoomed out.
		Camera.main.fieldOfView = maxZoomFileOfView;
		
		updateTransfromPosition = transform.position;
		ZoomFileOfView = Camera.main.fieldOfView;
		getCamBoundaries();
	}

	void LateUpdate()
    {
		// Syncs the working position with the transform before the bounds check and the return use
		// it.
		updateTransfromPosition = transform.position;
		getCamBoundaries();
		
		// The return runs only with no fingers down and after the camera was found out of bounds.
		if (isCamOutofbounds && isCanMove) {
			smoothCamCenterMove();
		}
		else
		{
			isSmoothPanBackOver = false;
		}
		// Skipped while rotating, so the write does not undo the rotation coroutines' movement.
		if(!isDoRotation)
		{
			transform.position = updateTransfromPosition;
		}
	}

	void Update()
    {
		if(Input.touchCount>0)
		{
			// Any touch stops the return.
			isCanMove = false;

			if(Input.touchCount == 1 && !isDoRotation){
				PAN();
				isGestureClassified = false;
			}
			else if(Input.touchCount == 2)
            {

                isCanMove = false;
                // A two-finger gesture is classified only once, when it first moves. isGestureClassified
                // stays true until all fingers lift or a single-finger pan runs.
                if (!isGestureClassified)
				{
				   if( Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved )
					{
                        // The angle is taken when the gesture first moves and is compared 0.2 s
                        // later by checkRoatationOrZoom.
                        float angle = getTouchAngle(Input.GetTouch(0).position, Input.GetTouch(1).position);
                        StartCoroutine(checkRoatationOrZoom(angle));
						isGestureClassified = true;
					}
                }
                // Until the coroutine decides, neither flag is set, so the first 0.2 s of a
                // two-finger gesture does nothing.
                if (isDoRotation)
				{
					print("initRotationAngle ->> "+initRotationAngle);
                    ROTATION(camCenterPosInsideBoundry, initRotationAngle);
                }
                else if (isDoZooming)
                {
                    ZOOM();
                }
            }
		}
            else if(Input.touchCount == 0)
            {
				// Lifting every finger allows the next two-finger gesture to be classified again
				// and allows the return.
				isGestureClassified = false;
				isCanMove = true;

				// Clears the rotate and zoom modes when all fingers lift and isSmoothPanBackOver
				// is false.
				if(!isSmoothPanBackOver)
				{
					isDoRotation = false;
					isDoZooming = false;
				}
			}
    }

	private void PAN()
	{
      
		if (Input.touchCount == 0)
		{
			return;
		}
		
	
		// A stationary finger ends the drag and re-anchors at its current position.
		if (Input.GetTouch(0).phase == TouchPhase.Moved)
		{
			if (!isDragging)
			{
                // Position minus delta is the finger's position on the previous frame.
                initialPanPosition = Input.touches[0].position - Input.touches[0].deltaPosition;
				isDragging = true;
				
	
			} else {
				
				// value is the finger's velocity in pixels per second, between successive
				// previous-frame positions. Example: 10 px over a touch deltaTime of 0.02 s gives
				// 500. Times panSpeed 0.1 and a frame time of 0.016 s, that moves the camera about
				// 0.8 units against the finger.
				Vector2 pos = Input.touches[0].position - Input.touches[0].deltaPosition;
				Vector2 value = (initialPanPosition - pos) / Input.touches[0].deltaTime;
				Vector3 newValue = Vector3.zero;
				newValue.x = value.x;
				newValue.y = value.y;
				
				// Space.Self moves along the camera's own right and up axes, not the world's.
				transform.Translate(newValue * panSpeed * Time.deltaTime, Space.Self);
				
				initialPanPosition = pos;
			}
		} else {
			isDragging = false;
            initialPanPosition = Input.GetTouch(0).position;
        }
    }

    // Zoom
	private void ZOOM()
	{
		if (Input.touchCount != 2)
		{
			return;
		}
		
		// Zooms by one degree per moving frame, however far the fingers moved. The next frame
		// compares against this frame's distance.
		if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
		{
			if (!isZooming) {
				initialZoomDistance = Vector3.Distance (Input.GetTouch (0).position, Input.GetTouch (1).position);
				isZooming = true;
				
			} else {
				
				float currentDistance = Vector3.Distance (Input.GetTouch (0).position, Input.GetTouch (1).position);
				float value = currentDistance - initialZoomDistance;
				
				ZoomFileOfView = Camera.main.fieldOfView;
				
				// Fingers moving apart narrow the view (zoom in); fingers moving together widen
				// it.
				if (value > 0 && ZoomFileOfView > minZoomFileOfView) {
					ZoomFileOfView -= 1;
				} else if (value < 0 && ZoomFileOfView < maxZoomFileOfView) {
					ZoomFileOfView += 1;
				}
				
				initialZoomDistance = currentDistance;
				Camera.main.fieldOfView = ZoomFileOfView;
				
			}
		} else {
			initialZoomDistance = Vector3.Distance (Input.GetTouch (0).position, Input.GetTouch (1).position);
			isZooming = false;
		}
	}

	// Roatation
	private void ROTATION(Vector3 _camCenterPos, float _initAngle)
	{
		float currentAngle;
		float angleToRotate;
		if(Input.touchCount != 2)
		{
			coroutineCount++;
			StartCoroutine(RotateObject(_camCenterPos, Vector3.up, _initAngle* rotateSpeed , 2.0f));
			return ;
		}
		
		if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
		{
			// The first moving frame only records the finger angle.
			if (!isRotation) {
				isRotation = true;
				startRotationAngle = getTouchAngle(Input.GetTouch(0).position, Input.GetTouch(1).position);
			} else {

                currentAngle = getTouchAngle(Input.GetTouch(0).position, Input.GetTouch(1).position);

                // On the first rotation frame, the angle measured during classification is applied
                // once and then cleared. Later frames use the frame-to-frame change.
                if (_initAngle != 0)
				{
					angleToRotate = _initAngle;
					print(" angleToRotate ->>"+ angleToRotate);
					initRotationAngle = 0.0f;
				}
				else
				{
					angleToRotate = Mathf.DeltaAngle(startRotationAngle, currentAngle);
					print(" ------- angleToRotate :  "+angleToRotate);
				}
				Debug.DrawLine(updateTransfromPosition, _camCenterPos,Color.green,5);
				coroutineCount++;
				// Each frame starts its own coroutine that spreads the turn over 2 s, so several
				// can overlap. A 2 degree finger turn times rotateSpeed 90 yields 180 degrees
				// about the world up axis.
				StartCoroutine(RotateObject(_camCenterPos, Vector3.up, angleToRotate * rotateSpeed, 2.0f));
				print(" ------- Rotation ------- "+angleToRotate);

				startRotationAngle = currentAngle;
			}
		} else {
            startRotationAngle = getTouchAngle(Input.GetTouch(0).position, Input.GetTouch(1).position); // initial angle at pan 
            isRotation = false;


        }
	}

	
	/// <summary>
	/// Turns about point by rotateAmount over rotateTime seconds with smoothstep easing. Each frame
	/// applies the change in eased progress, so the turns add up to rotateAmount. The last
	/// coroutine to finish leaves rotation mode and syncs updateTransfromPosition, so LateUpdate
	/// does not snap the camera back.
	/// </summary>
	private IEnumerator RotateObject(Vector3 point, Vector3 axis, float rotateAmount, float rotateTime)
	{
		float step = 0;
		float rate = 1 / rotateTime;
		float smoothStep = 0;
		var lastStep = 0.0f;

		while (step < 1.0) {
			step += Time.deltaTime * rate;
			smoothStep = Mathf.SmoothStep (0, 1, step);
			transform.RotateAround (point, axis, rotateAmount * (smoothStep - lastStep));
			lastStep = smoothStep;

			yield return null;
		}
		if(step >= 1)
		{
			// Applies whatever part of rotateAmount the eased steps did not reach.
			transform.RotateAround (point, axis, rotateAmount * (1 - lastStep));
			coroutineCount--;
        }
        if (coroutineCount == 0)
        {
            isDoRotation = false;
            updateTransfromPosition = transform.position;
        }
	}
	
	float getTouchAngle(Vector2 point1, Vector2 point2)
	{
		Vector3 V = (point2 - point1);
		
		// Atan2 returns -180 to 180 degrees. Fingers with the second one straight below the first
		// give -90, which the mapping below turns into 270.
		float angle = Mathf.Atan2(V.y, V.x);
		
		// convert to degrees
		angle *= Mathf.Rad2Deg;
		
		// Angle is mapped to 0–360; callers take differences through Mathf.DeltaAngle, so a pair
		// rotating across the 0/360 line turns by the small angle, not by nearly 360.
		if (angle < 0) {
			angle = 360 + angle;
		}
		
		return angle;
	}
	
	private IEnumerator checkRoatationOrZoom(float initialAngle)
	{
		// Waits 0.2 s and compares finger angles. A turn above 3 degrees either way means
		// rotation, a smaller nonzero turn means zoom, and exactly zero (or a finger gone, which
		// reads as no turn) means neither.
		yield return new WaitForSeconds(0.2f);

        // If a finger has lifted, currentAngle stays at the start value and the result counts as
        // no turn.
        float currentAngle = initialAngle;
		if(Input.touchCount == 2)
		{
			currentAngle = getTouchAngle(Input.GetTouch(0).position, Input.GetTouch(1).position); // initial angle at pan 
		}
		float angle = Mathf.DeltaAngle(initialAngle, currentAngle);
		print("angle"+ angle);
        if (angle == 0)
        {
            isDoRotation = false;
            isDoZooming = false;
        }
        else if(angle >3.0f || angle < -3.0f)
        {
            isDoRotation = true;
            // Stored so that ROTATION applies the turn made during the wait on its first frame.
            initRotationAngle = angle;
        }
        else
        {
            isDoZooming = true;
        }
        print(" checkRoatationOrZoom angle : " + angle);
        yield return null;
        
    }
	
	//========================== Get Cam center To get offset with w.r.t ground	==============================
	void getCamBoundaries()
	{

		// The ground is taken as the world plane y = 0.
		Plane tempPlane = new Plane(Vector3.up, Vector3.zero);
		Ray centerRay =  Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
		// The return value is ignored, so a ray that misses the plane still yields a point from
		// whatever distance the Raycast wrote.
		tempPlane.Raycast(centerRay, out distance);
		camCenterpos = centerRay.GetPoint(distance);

		  getBoundsOfCenter(camCenterpos);
	}
	
	//========================================================================
	/// <summary>
	/// Gets the bounds of center.
	/// </summary>
	/// <param name="_camCenterpos">_cam centerpos.</param>
	//========================================================================
	void getBoundsOfCenter(Vector3 _camCenterpos)
	{
		    // While in bounds, every frame that the forward ray hits CamBoundary refreshes the
		    // in-bounds snapshot. The first miss only flips isCamProperOnMAP. The next frame then
		    // marks the camera out of bounds.
		    if(isCamProperOnMAP)
            {
                RaycastHit HIT;
                if (Physics.Raycast(updateTransfromPosition, transform.forward, out HIT, Mathf.Infinity, CamBoundary.value))
                {
                    isCamProperOnMAP = true;
                    isCamOutofbounds = false;
                    isCamMoving = false;
                    camCenterPosInsideBoundry = _camCenterpos;
                    camPosition = transform.position;
                    Debug.DrawLine(updateTransfromPosition,_camCenterpos,Color.green, 1);
                }
                else
                {
                    isCamProperOnMAP = false;
                    Debug.DrawLine(updateTransfromPosition, _camCenterpos, Color.red, 1);
                    camCurrentPosition = transform.position;
                }
            }

            else
            {
                isCamOutofbounds = true;
                // Refreshed every frame while out of bounds, so each step of the return starts
                // from where the camera already is.
                camCurrentPosition = transform.position;
                Debug.DrawLine(updateTransfromPosition,_camCenterpos,Color.magenta,1);
            }
    }
	
	void smoothCamCenterMove()
    {
        // The first call only records the start time, so movement begins on the following frame.
        if (!isCamMoving)
        {
            startTime = Time.time;
            isCamMoving = true;
        }

        else
        {
            float timeSinceStarted = Time.time - startTime;
            float percentageComplete = timeSinceStarted / journeyTime;

            // The fraction reaches 1 after journeyTime. Because the start point is refreshed each
            // frame, the camera eases into camPosition rather than following one fixed path.
            updateTransfromPosition = Vector3.Slerp(camCurrentPosition, camPosition, percentageComplete);

            // Within one unit of the target, the camera snaps onto it and the in-bounds state is
            // restored.
            if ((updateTransfromPosition - camPosition).sqrMagnitude < 1)
            {
                updateTransfromPosition = camPosition;
                isCamOutofbounds = false;
                isCamProperOnMAP = true;
                isCanMove = false;
				isSmoothPanBackOver = false;
            }
        }
    }
}
