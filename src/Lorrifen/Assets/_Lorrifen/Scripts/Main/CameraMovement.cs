/*
 * Drives the main orthographic camera and its overlay effects. In LateUpdate it either follows the
 * player rightward at a fixed height, halting at each station x taken in order from
 * stationPosition, or runs a scripted move set by moveCameraToPosition. Both modes share
 * _targetPosition and _cameraSpeedSmooth. Children 0 to 3 are a full-screen alpha overlay, a
 * lateral sliding panel, a game-over screen and a level-achieved screen; coroutines animate them
 * and then call the caller's handler.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CameraMovement: MonoBehaviour {
	
	private const float CAMERA_SPEED = 5f;

	public float leftLimit;
	public float rightLimit;
	public List<float> stationPosition;

	private Camera _camera;
	private Transform _targetObject;
	private Vector3 _targetPosition;
	private float _nextStationPosition;
	private float _cameraSpeedSmooth;
	private int _nextStationIndex;
	private bool _movementEnabled;
	private bool _fixedMovementEnabled;
	private float _fixedMovementSpeed;
	private Action _onCompleteMovementHandler;
	private float _cameraHeight;

	private Renderer _alphaFade;
	private Transform _lateralFade;
	private Vector3 _lateralFadeInitialPosition;
	private Camera _safeHouseCamera;

	private Transform _gameOverScreen;
	private Vector3 _gameOverScreenInitialPosition;

	private Renderer _levelAchievedScreen;

	private Action _fadeCompletedHandler;
	// Use this for initialization
	void Start() {
		_targetObject = GameObject.Find ("Player").transform;
		_camera = GetComponent<Camera>();
		// The follow height is locked to the starting y; continueCameraOutsideSafeHouse reads it
		// again.
		_cameraHeight = transform.position.y;

		_nextStationPosition = getInitialStationPosition();

		_alphaFade = transform.GetChild(0).GetComponent<Renderer>();
		_alphaFade.gameObject.SetActive(false);

		_lateralFade = transform.GetChild(1);
		_lateralFade.gameObject.SetActive(false);
		_lateralFadeInitialPosition = _lateralFade.localPosition;

		_gameOverScreen = transform.GetChild (2);
		_gameOverScreen.gameObject.SetActive (false);
		_gameOverScreenInitialPosition = _gameOverScreen.localPosition;

		_levelAchievedScreen = transform.GetChild(3).GetComponent<Renderer>();
		_levelAchievedScreen.gameObject.SetActive(false);

		GameObject tempSafeHouseCameraObject = GameObject.Find ("SafeHouse Camera");
		if (tempSafeHouseCameraObject != null) {
			_safeHouseCamera = tempSafeHouseCameraObject.GetComponent<Camera> ();
			_safeHouseCamera.enabled = false;
		}

		enableMovement();
	}

	public void enableMovement() {
		_movementEnabled = true;
	}

	public void continueCameraOutsideSafeHouse() {
		_movementEnabled = true;
		_cameraHeight = transform.position.y;
	}
	// LateUpdate is called once per frame
	void LateUpdate () {
		if(_movementEnabled) {
			cameraMovement();
		}
		else if(_fixedMovementEnabled) {
			fixedCameraMovement();
		}
	}

	private void cameraMovement() {
		_targetPosition.x = _targetObject.position.x;
		_targetPosition.y = _cameraHeight;
		_targetPosition.z = transform.position.z;

		// Passing the station snaps the camera onto it and stops following. Following resumes only
		// after enableMovement or continueCameraOutsideSafeHouse.
		if (transform.position.x > _nextStationPosition) {
			transform.position = new Vector3(_nextStationPosition, _targetPosition.y, _targetPosition.z); // para para que el player recorra la camara
			_nextStationPosition = getNextStationPosition();
			_movementEnabled = false;
		}
		else {
			// Only rightward following is done. Mathf.Sign returns 1 for zero, so an exact match
			// also lands here and moves by zero.
			if(displacementSign() > 0) { // derechal
				if(transform.position.x < rightLimit) {
					// Speed is proportional to the gap. A player 2 units ahead gives 2 * 5 = 10
					// units per second, about 0.17 units in a 60 fps frame, and the camera eases
					// in as the gap closes.
					_cameraSpeedSmooth = _targetPosition.x - transform.position.x;
					_cameraSpeedSmooth = _cameraSpeedSmooth * CAMERA_SPEED;
					transform.position += new Vector3(_cameraSpeedSmooth * Time.deltaTime, 0, 0);	

				}
			}
		}
	}

	//obtiene el primer safehouse que encuentra que este delante de la posision actual
	private float getInitialStationPosition() {
		float initialStationPosition;

		// Pops entries until one is at or ahead of the player. For [10, 30, 50] with the player at
		// 25, it removes 10 and 30 and returns 30. For [10], the list empties and rightLimit is
		// used.
		if (stationPosition.Count > 0) {
			do {
				initialStationPosition = stationPosition[0];
				stationPosition.RemoveAt(0);
				
				if (stationPosition.Count <= 0) {
					break;
				}
			} while(initialStationPosition < _targetObject.position.x);

			if (initialStationPosition < _targetObject.position.x) {
				initialStationPosition = rightLimit;
			}
		}
		else {
			initialStationPosition = rightLimit;
		}

		return initialStationPosition;
	}

	private float getNextStationPosition() {
		
		float newStationPosition;

		if (stationPosition.Count > 0) {
			newStationPosition = stationPosition[0];
			stationPosition.RemoveAt(0);
		}
		else {
			newStationPosition = rightLimit;
		}

		return newStationPosition;
	}

	private float displacementSign() {
		return Mathf.Sign (_targetPosition.x - transform.position.x);
	}
	
	public void showFadeInGameOver(Action fadeCompletedHandler) {
		_fadeCompletedHandler = fadeCompletedHandler;
		// Slides the game-over screen down at 25 units per second until its local y reaches -31.
		// It then chains into the white overlay fade, which finally calls the stored handler.
		StartCoroutine (fadeLateralInGameOver (25, showFadeOutGameOver));
	}

	private IEnumerator fadeLateralInGameOver(float movementSpeed, Action fadeCompletedHandler) {
		_gameOverScreen.gameObject.SetActive (true);				
		
		WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame ();
		
		while(_gameOverScreen.localPosition.y > -31f) {
			_gameOverScreen.Translate(0, -movementSpeed * Time.deltaTime, 0, Space.Self);
			yield return waitForEndOfFrame;
		}
		
		fadeCompletedHandler();
	}

	private void showFadeOutGameOver () {
		_alphaFade.gameObject.SetActive (true);
		// Sets the overlay to opaque white. fadeAlphaTransition then forces its alpha to 0 and,
		// after one second, raises it toward 1.
		_alphaFade.material.color = Color.white;
		_gameOverScreen.gameObject.SetActive (true);
		StartCoroutine (fadeAlphaTransition (false, 3f, _alphaFade, 1f, _fadeCompletedHandler));
	}

	public void showFadeInFinalScreen(Action fadeCompletedHandler) {
		_fadeCompletedHandler = fadeCompletedHandler;
		// The level screen fades in after two seconds. Then showFadeOutFinalScreen turns on the
		// white overlay at full opacity and fades the level screen out after four seconds before
		// calling the stored handler.
		_levelAchievedScreen.gameObject.SetActive(true);
		StartCoroutine (fadeAlphaTransition (false, 2f, _levelAchievedScreen, 2f, showFadeOutFinalScreen)); // 2f speed, 2f startDelay
	}

	private void showFadeOutFinalScreen() {
		_alphaFade.gameObject.SetActive(true);
		_alphaFade.material.color = Color.white;
		_levelAchievedScreen.gameObject.SetActive(true);
		StartCoroutine(fadeAlphaTransition(true, 2f, _levelAchievedScreen, 4f, _fadeCompletedHandler)); // 4f startDelay
	}

	/// <summary>
	/// Sets the start alpha at once and waits startDelay. Each frame it then lerps the alpha toward
	/// the end value by fadeSpeed * deltaTime of the remaining gap, and snaps once within 0.01. At
	/// speed 2 and 60 fps, each frame closes 1/30 of the gap, so 0 to 1 takes about 136 frames.
	/// </summary>
	private IEnumerator fadeAlphaTransition(bool isFadeIn, float fadeSpeed, Renderer renderer, float startDelay, Action fadeCompletedHandler = null) {
		float initAlpha = isFadeIn ? 1f : 0f;
		float endAlpha = isFadeIn ? 0f : 1f;
		
		Color tempColor = renderer.material.color;
		tempColor.a = initAlpha;
		renderer.material.color = tempColor;
		
		WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame ();
		
		yield return new WaitForSeconds(startDelay);
		
		while (Mathf.Abs(renderer.material.color.a - endAlpha) > .01f) {
			float tempAlpha = Mathf.Lerp (renderer.material.color.a, endAlpha, fadeSpeed * Time.deltaTime);
			tempColor.a = tempAlpha;
			renderer.material.color = tempColor;
			yield return waitForEndOfFrame;
		}
		
		tempColor.a = endAlpha;
		renderer.material.color = tempColor;
		
		if (fadeCompletedHandler != null) {
			fadeCompletedHandler();
		}
	}

	public void showBlurInSafeHouseEntrance(float movementSpeed, Action relocatePlayerHandler, Vector2 safeHouseCameraPosition) {
		StartCoroutine(fadeLateralInSafeHouse(movementSpeed, relocatePlayerHandler, safeHouseCameraPosition));
	}
	
	private IEnumerator fadeLateralInSafeHouse(float movementSpeed, Action relocatePlayerHandler, Vector2 safeHouseCameraPosition) {
		_lateralFade.gameObject.SetActive(true);
		
		WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame ();
		
		// First leg: slides the panel left until its local x reaches 26.8. Only then are the
		// player relocated and the cameras switched, before the slide continues to -95 and the
		// panel is reset.
		while(_lateralFade.localPosition.x > 26.8f) {
			_lateralFade.Translate(-movementSpeed * Time.deltaTime, 0, 0, Space.Self);
			yield return waitForEndOfFrame;
		}
		
		relocatePlayerHandler();
		activateSafeHouseCamera(safeHouseCameraPosition);
		
		while(_lateralFade.localPosition.x > -95f) {
			_lateralFade.Translate(-movementSpeed * Time.deltaTime, 0, 0);
			yield return waitForEndOfFrame;
		}
		
		_lateralFade.gameObject.SetActive(false);
		_lateralFade.localPosition = _lateralFadeInitialPosition;
	}
	
	private void activateSafeHouseCamera(Vector2 safeHouseCameraPosition) {
		_camera.enabled = false;
		_safeHouseCamera.enabled = true;
		_safeHouseCamera.transform.position = new Vector3(safeHouseCameraPosition.x, safeHouseCameraPosition.y, _safeHouseCamera.transform.position.z);
	}

	public void moveCameraToPosition(float newPosition, float cameraSpeed, Action onCompletedCameraMovement) {
		_movementEnabled = false;
		// Turns off player following; LateUpdate then runs fixedCameraMovement until it arrives.
		// Neither mode runs afterwards until movement is enabled again.
		_fixedMovementEnabled = true;
		_fixedMovementSpeed = cameraSpeed;
		_onCompleteMovementHandler = onCompletedCameraMovement;
		
		_targetPosition = new Vector3(newPosition, transform.position.y, transform.position.z);
	}
	
	private void fixedCameraMovement() {
		// Proportional approach while the camera is more than one unit away and not past the limit
		// in the direction of travel. For a camera at 0, a target at 10 and a speed of 2, the
		// first frame moves at 20 units per second.
		if (Mathf.Abs (transform.position .x- _targetPosition.x) > 1 && (displacementSign () > 0 && transform.position.x < rightLimit || displacementSign () < 0 && transform.position.x > leftLimit)) {
			_cameraSpeedSmooth = _targetPosition.x - transform.position.x;
			_cameraSpeedSmooth = _cameraSpeedSmooth * _fixedMovementSpeed;
			transform.position += new Vector3 (_cameraSpeedSmooth * Time.deltaTime, 0, 0);
		} else {
			// Once either condition fails, the last speed is kept without checking limits again,
			// until the gap is smaller than one step. The camera then snaps to the target, calls
			// the handler once and ends the move.
			if (Mathf.Abs (transform.position.x - _targetPosition.x) > Math.Abs (_cameraSpeedSmooth * Time.deltaTime)) {
				transform.position += new Vector3 (_cameraSpeedSmooth * Time.deltaTime, 0, 0);
			} else {
				transform.position = _targetPosition;
				if (_onCompleteMovementHandler != null) {
					_onCompleteMovementHandler ();
				}
				_onCompleteMovementHandler = null;
				_fixedMovementEnabled = false;
			}
		}
	}
	
	public float minCameraX {
		get {
			return transform.position.x - halfCameraWidth;
		}
	}

	public float maxCameraX {
		get {
			return transform.position.x + halfCameraWidth;
		}
	}

	public float halfCameraWidth {
		get {
			// Half the visible width in world units: an orthographic size of 5 at a 16:9 aspect
			// gives about 8.89.
			return _camera.orthographicSize * _camera.aspect;
		}
	}

	public float halfCameraHeight {
		get {
			return _camera.orthographicSize;
		}
	}
}
