/*
 * Steers a perspective camera over a map from touch input. In Update, one finger pans along the
 * camera's right and up axes, two fingers pinch the field of view one degree per frame, and the
 * rotate buttons queue one-degree turns around the ground point under the screen centre.
 * LateUpdate then casts the screen centre onto the ground plane, records the last in-bounds pose,
 * and once fingers lift slides the camera back to that pose if its forward ray misses the
 * CamBoundary layers. Update and LateUpdate share updateTransfromPosition, and the rotation
 * coroutines report back through coroutineCount and isCorotineFinish. The shared singleton's
 * tutorial step and shouldDetectTouch flag are updated by pan, pinch and rotate.
 */
using UnityEngine;
using System.Collections;

public class PerspectiveCameraController1 : MonoBehaviour {
	/// <summary>
	/// Point where the screen-centre ray meets the y = 0 plane, recomputed by getCamBoundaries.
	/// </summary>
	public Vector3 camCenterpos = Vector3.zero;
	/// <summary>
	/// Ground centre recorded the last time the camera was in bounds; button rotations pivot around
	/// it.
	/// </summary>
	private Vector3 camCenterPosInsideBoundry = Vector3.zero;
	/// <summary>
	/// Position LateUpdate writes back to the transform, replaced by the slide-back value while
	/// returning into bounds.
	/// </summary>
	private Vector3 updateTransfromPosition = Vector3.zero;
	/// <summary>
	/// Last in-bounds camera position, the target of the slide back.
	/// </summary>
	private Vector3 camPosition = Vector3.zero;
	private Vector3 camCurrentPosition = Vector3.zero;
	private float distance = Mathf.Infinity;
	/// <summary>
	/// Seconds the slide back takes, so the fraction is elapsed time divided by 1.
	/// </summary>
	private float journeyTime = 1.0f;
	private float startTime;
	private bool isCamMoving = false;
	private bool isCamProperOnMAP = true;
	public LayerMask CamBoundary;
	
	private bool isGestureClassified = false;
	private float distanceToStopOFB = 20f;
	private bool isCamOutofbounds = false;
	private bool isCanMove = false;
	private bool isDragging = false;
	private float startRotationAngle = 0;
	private bool isDoRotation = false;
	private bool isRotation = false;
	private float initialZoomDistance = 0f;
	private bool canPanCamera = true;
	private bool isDoZooming = false;
	private Vector2 initialPanPosition = Vector2.zero;
	private float panSpeed = 0.05f;
	public float rotateSpeed = 5.0f;
	private bool isZooming = false;
	private bool isTouchStartedOnUI = false;
	private bool isSmoothPanBackOver = true;
	private bool isCorotineFinish = true;
	private bool isDrag;
	public tk2dCamera UICamera;
	/// <summary>
	/// Pinch limits in degrees; the camera opens at the maximum of 22 and can be pinched down to 7.
	/// </summary>
	public int minZoomFileOfView = 7;
	public int maxZoomFileOfView = 22;
	private SingletonClass gameManagerRef = SingletonClass.GetInstance();
	
	void Awake () {
		
	}

	// Use this for initialization
	void Start () {
		// Set before ZoomFileOfView copies it, so the zoom value starts at 22.
		Camera.main.fieldOfView = maxZoomFileOfView;
		updateTransfromPosition = transform.position;
		ZoomFileOfView = Camera.main.fieldOfView;		
		getCamBoundaries();
		baseFloor = GameObject.Find("BaseFloor");
		playerObj = GameObject.Find("PlayerObject");
	}
	
	// Update is called once per frame
	void LateUpdate () {
		
		updateTransfromPosition = transform.position;
		// Skipped while rotating so the in-bounds pivot and target do not shift mid-turn.
		if(!isDoRotation) getCamBoundaries();
		// isCanMove is only true after every finger has lifted, so the slide back never fights a
		// drag.
		if(isCamOutofbounds && isCanMove){
			smoothCamCenterMove();
		}
		else{
		}		
		
		if(!isDoRotation){
			transform.position = updateTransfromPosition;	
		} 
		// While zoomToPlayer is animating, the camera keeps facing the player object.
		if(startZoom){
			transform.LookAt(playerObj.transform);
		}
		
	}

	/// <summary>
	/// Update starts a new one-degree turn every frame while isRotationStarted is set, so holding
	/// for 60 frames queues 60 coroutines totalling 60 degrees.
	/// </summary>
	public void rotateLeft() {
		print("Rotate left called");
		isRotationStarted = true;
		isLeftRotation = true;
		// Tutorial step 9 waits for the gym to be turned either way.
		if(gameManagerRef.isInTutorialMode && gameManagerRef.tutorialStep == 9){
			gameManagerRef.tutorialStep++;
			gameManagerRef.loadNextStep = true;
		}
	}
	
	public void rotateRight() {
		print("Rotate right called");
		isRotationStarted = true;
		isLeftRotation = false;
		// Tutorial step 9 waits for the gym to be turned either way.
		if(gameManagerRef.isInTutorialMode && gameManagerRef.tutorialStep == 9){
			gameManagerRef.tutorialStep++;
			gameManagerRef.loadNextStep = true;
		}
	}
	
	/// <summary>
	/// Turns already started still run to completion.
	/// </summary>
	public void stopRotation() {
		print("Stop rotation called");
		isRotationStarted = false;
	}
	
	private bool isRotationStarted = false;
	private bool isLeftRotation;
	private float initRotationAngle = 0f;
	/// <summary>
	/// Number of RotateObject coroutines that have not finished; ROTATION raises it and each
	/// completed turn lowers it.
	/// </summary>
	private int coroutineCount = 0;
	// Update is called once per frame
	void Update () {
		if(isRotationStarted) {
			ROTATION(camCenterPosInsideBoundry);
		}
		if(Input.touchCount > 0)
		{
		    Touch touch = Input.GetTouch(0);
			
			if(touch.phase == TouchPhase.Began)
		    {
				// A touch that begins on a UI collider blocks panning and pinching until a later
				// touch begins elsewhere.
				isTouchStartedOnUI = CheckForCollisionWithUI();
			}
			
			// Lifting the first finger ends a held rotate button.
			if(touch.phase == TouchPhase.Ended) {
				isRotationStarted = false;
			}
		}
		
		if(canPanCamera && !isTouchStartedOnUI) {
			if(Input.touchCount > 0) {
				isCanMove = false;
				if(Input.touchCount == 1 && !isDoRotation) {
					// Halts running rotation coroutines, leaving the camera at its partial angle.
					StopAllCoroutines();
					if(!gameManagerRef.isInTutorialMode) {
						PAN();
					}
				} else if(Input.touchCount == 2) {
					if(!gameManagerRef.isInTutorialMode) {
						ZOOM();
					} else if (gameManagerRef.isInTutorialMode && gameManagerRef.tutorialStep >= 8) {
						ZOOM();
					}
					
					isDoZooming = true;
					print("in zoom method");
				} else if(Input.touchCount > 2){
					// Three or more fingers set isDoRotation, which blocks panning and boundary
					// checks without starting a turn.
					isDoRotation = true;
					print("Input.touchCount: "+Input.touchCount);
				}
			}else if(Input.touchCount == 0){
				isGestureClassified = false;
				isCanMove = true;
				// Rotation state and the stored position are reset only once the last rotation
				// coroutine has finished.
				if(isCorotineFinish) {
					isDoRotation = false;
					updateTransfromPosition = transform.position;
				}
			    stopCorotine();
			}
		}

		
	}
	/// <summary>
	/// Keeps the grabbed ground point under the pointer: moving by initial minus current makes the
	/// next hit land on the initial point again if the pointer holds still.
	/// </summary>
	void Panning() {
		if (Input.touchCount > 0 && Input.touchCount < 2) {
			if(Input.GetTouch(0).phase == TouchPhase.Began) {
			}
			
			if (Input.GetTouch(0).phase == TouchPhase.Moved) {
				
				Vector3 pos = Vector3.zero;
				Ray ray = camera.ScreenPointToRay (new Vector3 (Input.touches [0].position.x, Input.touches [0].position.y, 0));
				RaycastHit hit;
				if (!isDrag) {
					if (Physics.Raycast (ray, out hit, Mathf.Infinity)) {
						Debug.DrawRay(ray.origin, ray.direction * 10, Color.red);
						initialPos = hit.point;
					}
					isDrag = true;
				} else {
					
					if (Physics.Raycast (ray, out hit, Mathf.Infinity)) {
						Debug.DrawRay(ray.origin, ray.direction * 10, Color.red);
						currentPos = hit.point;
					}
					//Distance is distance between two points
					
					pos.x = initialPos.x - currentPos.x;
					// Zeroed so dragging never changes the camera height.
					pos.y = 0;
					pos.z = initialPos.z - currentPos.z;
					
				}
				
				transform.position += pos;
			} else {
				isDrag = false;
			}
		}
		
		if (Input.GetMouseButton (0)) {
			
			Vector3 pos = Vector3.zero;
			
			if (!isDrag) {					
				Ray ray = camera.ScreenPointToRay (new Vector3 (Input.mousePosition.x, Input.mousePosition.y,0));
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit, Mathf.Infinity)) {
					Debug.DrawRay(ray.origin, ray.direction * 10, Color.red);
					initialPos = hit.point;
				}
				isDrag = true;
			} else {
				Ray ray = camera.ScreenPointToRay (new Vector3 (Input.mousePosition.x, Input.mousePosition.y,0));
				RaycastHit hit;
				
				if (Physics.Raycast (ray, out hit, Mathf.Infinity)) {
					Debug.DrawRay(ray.origin, ray.direction * 10, Color.red);
					currentPos = hit.point;
				}
				//Distance is distance between two points
				pos.x = initialPos.x - currentPos.x;
				pos.y = 0;
				pos.z = initialPos.z - currentPos.z;
			}
			
			transform.position += pos;
		} else {
			// On release the start point takes the last hit so the next drag starts from it.
			initialPos = currentPos;
			isDrag = false;
		}		
			
	}
	
	void PAN() {
		if (Input.touchCount == 0) {
			return;
		}
		
        // For every phase other than Moved, the reference becomes the previous-frame position, so
        // the first Moved frame measures from where the finger was.
        if (Input.GetTouch(0).phase != TouchPhase.Moved) {
            initialPanPosition = Input.touches[0].position - Input.touches[0].deltaPosition;
            return;
        }
		
		if(Input.GetTouch(0).phase == TouchPhase.Canceled) {
			print("touches cancelled");
		}
		
		float tScreenSize = 1.0f;
        // Position minus delta is the finger's previous-frame position.
        Vector2 tCurPos = Input.touches[0].position - Input.touches[0].deltaPosition;
        Vector2 tDiff = (initialPanPosition - tCurPos) / Input.touches[0].deltaTime; //velocity
        Vector3 _speed = Vector3.zero;
		float distance = Vector2.Distance(initialPanPosition, tCurPos);
		
		print("Distance is "+distance);
        // A 10-pixel dead zone; slow drags build up until they pass it because the reference only
        // advances after a move.
        if (distance > 10.0f && !startZoom) {
            // The clamp scales with zoom: at field of view 22 the limit is 1.5 units, at 11 it is
            // 1.5 / (22 / 11) = 0.75, so zoomed-in pans move less.
            _speed.x = Mathf.Clamp(tDiff.x * panSpeed * Time.deltaTime, -1.5f/(maxZoomFileOfView/ZoomFileOfView), 1.5f/(maxZoomFileOfView/ZoomFileOfView));
            _speed.y = Mathf.Clamp(tDiff.y * panSpeed * Time.deltaTime, -1.5f/(maxZoomFileOfView/ZoomFileOfView), 1.5f/(maxZoomFileOfView/ZoomFileOfView));

			// A zero deltaTime with no finger change gives 0 / 0 = NaN, which would corrupt the
			// position.
			if(!float.IsNaN(_speed.x) && !float.IsNaN(_speed.y)) {
				print("diff.x  "+_speed.x +"  diff.y "+_speed.y);
          
		        // Shift the object along the camera's right and up vectors.
		        transform.position += transform.right * _speed.x + transform.up * _speed.y;
		
				initialPanPosition = tCurPos;
				print("assigning false in pan");
				gameManagerRef.shouldDetectTouch = false;
			}
        
		}
		
	}
	private void ZOOM() {
		if (Input.touchCount != 2) {
			return;
		}
		
        // Store both touches.
		if(Input.GetTouch(0).phase != TouchPhase.Moved || Input.GetTouch(1).phase != TouchPhase.Moved) {
			initialZoomDistance = Vector3.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
			print("assign false in zoom");
			gameManagerRef.shouldDetectTouch = false;
			return;
		}
		
		float currentZoomDistance = Vector3.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);					
		float zoomOffset = currentZoomDistance - initialZoomDistance;
		
		ZoomFileOfView = Camera.main.fieldOfView;
		
		// Only the sign of the spread change counts: fingers moving apart by any amount take 22
		// down to 21 (zoom in), pinching together raises it, within 7..22.
		if(zoomOffset > 0 && ZoomFileOfView > minZoomFileOfView) {
			ZoomFileOfView--;
			if(gameManagerRef.isInTutorialMode &&
				gameManagerRef.tutorialStep == 8){
				gameManagerRef.tutorialStep++;
				gameManagerRef.loadNextStep = true;					
			}
		} else if(zoomOffset < 0 && ZoomFileOfView < maxZoomFileOfView) {
			ZoomFileOfView++;
			if(gameManagerRef.isInTutorialMode &&
				gameManagerRef.tutorialStep == 8){
				gameManagerRef.tutorialStep++;
				gameManagerRef.loadNextStep = true;					
			}
		}
		
		initialZoomDistance = currentZoomDistance;
		
		Camera.main.fieldOfView = ZoomFileOfView;
		
	}

	void ROTATION(Vector3 _camCenterPos) {
		float curAngle = 0;
		float initAngle = 0;
		isDoRotation = true;
		gameManagerRef.shouldDetectTouch = false;

		
		Debug.DrawLine(updateTransfromPosition, _camCenterPos, Color.green, 5.0f);
 		coroutineCount++;
		// Left buttons turn by -1 degree and right buttons by +1 around world up through the
		// pivot, over one second.
		float _rotateAmount = 1.0f;
		
		if(isLeftRotation) {
			_rotateAmount = -1.0f;
		} else {
			_rotateAmount = +1.0f;
		}
		
		StartCoroutine(RotateObject(_camCenterPos, Vector3.up, _rotateAmount, 1.0f));
		// Cleared here and set again by RotateObject when no turns remain.
		isCorotineFinish = false;
		startRotationAngle = curAngle;
		
	}
	
	IEnumerator stopCorotine() {
		yield return new WaitForSeconds(1f);
		print (" ------- StopAllCoroutines -> "+coroutineCount);
		isDoRotation = false;
		isRotation = false;
		StopAllCoroutines();
		
	}
	
	IEnumerator RotateObject (Vector3 point, Vector3 axis, float rotateAmount, float rotateTime) {
		float step = 0.0f;
		float rate = 1.0f / rotateTime;
		
		float smoothStep = 0f;
		float lastStep = 0f;
		while (step < 1.0f) {
			step += Time.deltaTime * rate;
			// Eased progress; only the change since the last frame is applied, so the per-frame
			// amounts add up to rotateAmount.
			smoothStep = Mathf.SmoothStep(0.0f, 1.0f, step);
			transform.transform.RotateAround(point, axis, rotateAmount * (smoothStep - lastStep));
			lastStep = smoothStep;
			
			yield return null;
		}
		
		// The loop ends with step at or above 1, so each finished rotation lowers the counter.
		if(step >= 1.0f) { 
			// Adds the remainder that the eased steps have not yet applied, so each turn totals
			// exactly rotateAmount.
			transform.transform.RotateAround(point, axis, rotateAmount * (1f - lastStep));
			coroutineCount--;
		}
		
		// Only reports completion when no other queued turn is still running.
		if(coroutineCount <= 0) isCorotineFinish = true;
			
	}
	
	/// <summary>
	/// Returns the direction from point1 to point2 in 0..360 degrees, e.g. (0,0) to (0,-1) gives
	/// atan2 = -90, shifted to 270.
	/// </summary>
	float getTouchAngle (Vector2 point1, Vector2 point2){
		Vector3 direction = point2 - point1;
		float dirFacing = Mathf.Atan2(direction.y, direction.x);
		dirFacing *= Mathf.Rad2Deg;
		if(dirFacing<0)
			dirFacing= 360+dirFacing;
		return dirFacing;
	}
	
	/// <summary>
	/// After 0.05 s, a twist of more than 2 degrees counts as rotation, exactly 0 as neither, and
	/// anything else as zoom; with other than two touches the current angle is taken as 0.
	/// </summary>
	IEnumerator checkRoatationOrZoom(float initialAngle){
		yield return new WaitForSeconds(0.05f);
		float currentAngle = 0;
		
		if(Input.touchCount == 2) {
			currentAngle = getTouchAngle(Input.GetTouch(0).position, Input.GetTouch(1).position);
		}
		
		float angle = currentAngle - initialAngle;
		
		print("angle"+angle);
		if(angle==0){
			isDoRotation = false;
			isDoZooming = false;
		}else if(angle > 2 || angle < -2){
			isDoRotation = true;
			initRotationAngle = angle;
		}else{
			isDoZooming = true;
		}
       
        yield return null;
	}
	
	void getCamBoundaries() {
		// Horizontal ground plane through the world origin.
		Plane surfacePlane = new Plane(Vector3.up, Vector3.zero);
		Ray center = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
		surfacePlane.Raycast(center, out distance);
		camCenterpos = center.GetPoint(distance);
		getBoundsOfCenter(camCenterpos);
	}	
	
	void getBoundsOfCenter(Vector3 _camCenterpos) {
		RaycastHit hit;
		// A camera whose forward ray hits a CamBoundary collider is in bounds, and its pose
		// becomes the new pivot and slide target.
		if(Physics.Raycast(updateTransfromPosition, transform.forward, out hit, Mathf.Infinity, CamBoundary.value)) {
			isCamProperOnMAP = true;
			isCamOutofbounds = false;
			isCamMoving = false;
			camCenterPosInsideBoundry = _camCenterpos;
			camPosition = transform.position;
			Debug.DrawLine(updateTransfromPosition, _camCenterpos, Color.green, 1.0f);			
		} else {
			isCamProperOnMAP = false;
			Debug.DrawLine(updateTransfromPosition, _camCenterpos, Color.red, 1.0f);			
			// The slide back starts from the camera's current position.
			camCurrentPosition = transform.position;
			isCamOutofbounds = true;
			camCurrentPosition = transform.position;
			Debug.DrawLine(updateTransfromPosition, _camCenterpos, Color.magenta, 1.0f);
		}
	}	
	
	/// <summary>
	/// The first call only stamps the start time; from the next frame the position moves from the
	/// out-of-bounds spot to the last in-bounds one, halfway after 0.5 s.
	/// </summary>
	void smoothCamCenterMove(){
		if(!isCamMoving) {
			startTime = Time.time;
			isCamMoving = true;
		} else {
			float journeyFraction = (Time.time - startTime) / journeyTime;
			updateTransfromPosition = Vector3.Slerp(camCurrentPosition, camPosition, journeyFraction);
			// Within one unit (squared distance below 1) it snaps to the target and stops sliding.
			if( (updateTransfromPosition - camPosition).sqrMagnitude < 1.0f ){
				updateTransfromPosition = camPosition;
				isCamOutofbounds = false;
				isCamProperOnMAP = true;
				isCanMove = false;
			}
		}
	}
	
	bool CheckForCollisionWithUI() {
		// Any collider the UI camera's ray through the pointer hits counts as UI.
		Ray ray = UICamera.camera.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		if(Physics.Raycast (ray, out hit)) {
			return true;
		}
		return false;
	}
	
	void CanPanCamera(bool _canPan) {
		print("CanPanCamera is "+_canPan);
		// Gates all of Update's pan, pinch and release handling.
		canPanCamera = _canPan;
	}
	
	private bool isZoomingIn = true;
	private float ZoomFileOfView;
	private GameObject baseFloor;
	private Vector3 initialPos = Vector3.zero;
	private Vector3 currentPos = Vector3.zero;
	private bool startZoom;
	private GameObject playerObj;
	
	void startZoomToPlayer(){
		startZoom = true;
		// Calls zoomToPlayer repeatedly until it cancels itself.
		InvokeRepeating("zoomToPlayer", 0.02f, 0.001f);
	}
	
	/// <summary>
	/// Steps the field of view down by 0.1 until it is 7 or less, then back up past 23, then stops;
	/// from 22 that is about 150 steps in and 160 out.
	/// </summary>
	void zoomToPlayer(){
		
		print("Invoking");
		
		if(isZoomingIn){
			if(ZoomFileOfView>7){
				ZoomFileOfView -= 0.1f;
			}else{
				isZoomingIn = false;
			}
		}else{
			if(ZoomFileOfView<=23){
				ZoomFileOfView += 0.1f;
			}else{
				isZoomingIn = true;
				
				startZoom = false;
				// Cancels every pending Invoke on this behaviour, not only zoomToPlayer.
				CancelInvoke();
			}
		}
		Camera.main.fieldOfView = ZoomFileOfView;
	}
}
