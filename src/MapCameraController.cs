/*
 * Scrolls an orthographic map camera vertically. Until the first press it follows the active
 * level's Y each frame; after that, mouse drags set a per-frame step that keeps moving and decays
 * after release. UpdateCameraSize fits the map width to the screen and derives the Y limits that
 * SetInBoundsPosition clamps to every frame. Listeners get OnCameraMoved with the move direction,
 * OnCameraMovingFinished when momentum ends and OnCameraSizeChanged after orientation changes;
 * SetSlowdownPosition makes the camera stop at a given Y.
 */
using UnityEngine;
using System;
using System.Linq;

public class MapCameraControler : MonoBehaviour {
	public float MouseSensitivity;

	private Camera mainCamera;

	private int rowsCount;
	private float mapWidth;
	private float mapHeight;
	private bool isPortrait;
	private float cameraX;
	private float minCameraY;
	private float maxCameraY;

	// for throttled camera position tracking
	private float lastPositionUpdateFrequency = 0.005f;
	private float lastThrottledPosition;
	private float lastImmediatePosition;
	private float lastPositionUpdateTime;

	private float translationStep;

	/// <summary>
	/// False until the first press; while false, Update snaps the camera to the active level and
	/// reports direction 0.
	/// </summary>
	private bool cameraMoved = false;

	/// <summary>
	/// Optional Y where momentum stops; cleared whenever the camera comes to rest.
	/// </summary>
	private float? slowdownPosition;

	public bool MoveEnabled { get; set; }

	public event Action<Vector3, int> OnCameraMoved;
	public event Action<Vector3> OnCameraMovingFinished;
	public event Action<float> OnCameraSizeChanged;

	// Use this for initialization
	void Start () {
		mainCamera = this.GetComponent<Camera>();
		MoveEnabled = true;

		var map = GameObject.Find("Map").GetComponent<MapScript>();
		rowsCount = map.Rows;
		mapWidth = map.TileWidth;
		mapHeight = map.MaxCameraY;

		cameraX = mapWidth / 2f;

		isPortrait = mainCamera.aspect < 1;

		GlobalVar.checkOrientation(isPortrait, 
		() => {
			turnedToLandscape();
		}, 
		() => {
			turnedToPortrait();
		}, true);
	}

	void Update () {
		if (!cameraMoved) {
			var yPos = LevelPointScript.GetPositionOfActiveLevel().y;
			transform.position = new Vector3(cameraX, yPos, transform.position.z);
			
			if (OnCameraMoved != null)
			{
				OnCameraMoved(transform.position, 0);
			}
		}

		GlobalVar.checkOrientation(isPortrait, 
		() => {
			turnedToLandscape();
		}, 
		() => {
			turnedToPortrait();
		}, false);


		UpdateCameraPosition();
	}

	void OnApplicationFocus(bool pauseStatus) {
        if (pauseStatus != true) {
			isPortrait = mainCamera.aspect < 1;
			GlobalVar.checkOrientation(isPortrait, 
			() => { 
				turnedToLandscape();
			}, 
			() => {
				turnedToPortrait();
			}, true);
		}
    }
	
	void UpdateCameraSize() {
		// The half-height is chosen so the visible width equals mapWidth. A mapWidth of 10 and
		// aspect 0.5 give size 10, a view 20 high and 10 wide, and Y limits of 10 and mapHeight
		// minus 10.
		mainCamera.orthographicSize = mapWidth / mainCamera.aspect / 2;
		minCameraY = mainCamera.orthographicSize;
		maxCameraY = mapHeight - mainCamera.orthographicSize;
		SetInBoundsPosition();

		if (OnCameraSizeChanged != null)
		{
			OnCameraSizeChanged(mainCamera.orthographicSize);
		}
	}

	private void UpdateCameraPosition() {

		var mousePosition = Input.mousePosition;

		if (Input.GetMouseButtonDown(0) && MoveEnabled) {
			cameraMoved = true;
			lastImmediatePosition = lastThrottledPosition = mousePosition.y;
		}

		if (Input.GetMouseButton(0) && MoveEnabled) {			
			// Drag distance as a share of screen height, scaled by view size and sensitivity, and
			// negated so dragging up moves the camera down. A 50 px drag on a 1000 px screen, with
			// size 10 and sensitivity 2, gives -1 per frame.
			translationStep = -((mousePosition.y - lastImmediatePosition) / Screen.height) * mainCamera.orthographicSize * MouseSensitivity;
		}

		// Updated every frame, so the next step uses only that frame's drag.
		lastImmediatePosition = mousePosition.y;

		var translationSign = Math.Sign(translationStep);

		if (translationStep != 0) {

			transform.Translate(0, translationStep, 0);

			if (OnCameraMoved != null)
			{
				OnCameraMoved(transform.position, Math.Sign(translationStep));
			}

			var velocity = 0f;
			// Momentum: velocity starts at 0 each frame, so the step shrinks toward 0 a little per
			// frame and keeps moving the camera after release.
			translationStep = Mathf.SmoothDamp(translationStep, 0, ref velocity, 0.1f);

			var needsMapMovementStopping = false;
			float delta;

			if (slowdownPosition != null) {
				delta = Mathf.SmoothDamp(transform.position.y, slowdownPosition.Value, ref velocity, 0.05f) - transform.position.y;
				// When the remaining distance to the slowdown Y is in the same direction and no
				// larger than the step, the step is cut to that distance so the camera does not
				// pass it.
				if (translationSign == Mathf.Sign(delta) && Mathf.Abs(translationStep) >= Mathf.Abs(delta)) {
					needsMapMovementStopping = true;
					translationStep = delta;
				}
			}			

			// Below 0.001 the camera counts as stopped: it snaps to the slowdown Y if one was
			// reached, clears it and raises OnCameraMovingFinished.
			if (Math.Abs(translationStep) < 0.001f) {
				translationStep = 0;

				if (needsMapMovementStopping) {
					transform.position = new Vector3(transform.position.x, slowdownPosition.Value, transform.position.z);
				}
				
				slowdownPosition = null;
				if (OnCameraMovingFinished != null)
				{
					OnCameraMovingFinished(transform.position);
				}
			}
		} 
		else {
			lastPositionUpdateTime = 0;
		}

		SetInBoundsPosition();
	}

	/// <summary>
	/// Returns true only when the state changes; disabling also drops any remaining momentum.
	/// </summary>
	public bool SetMovementEnabled(bool enabled) {
		if (MoveEnabled == enabled) {
			return false;
		}

		MoveEnabled = enabled;

		if (!enabled) {
			translationStep = 0;
		}

		return true;
	}

	public void SetSlowdownPosition(float? slowdownPosition) {
		this.slowdownPosition = slowdownPosition;
	}

	private void SetInBoundsPosition() {
		var position = mainCamera.transform.position;
		// X is always cameraX. Y is clamped between minCameraY and maxCameraY; if the map is
		// shorter than the view (max below min), Y ends at minCameraY.
		mainCamera.transform.position = new Vector3(cameraX, Mathf.Max(Mathf.Min(maxCameraY, position.y), minCameraY), position.z);
	}

	public void turnedToLandscape(){
		isPortrait = false;
		// ResetAspect makes the camera follow the current screen shape before the size is
		// recomputed.
		mainCamera.ResetAspect();
		UpdateCameraSize();
	}
	
	public void turnedToPortrait(){
		isPortrait = true;
		mainCamera.ResetAspect();
		UpdateCameraSize();
	}
}
