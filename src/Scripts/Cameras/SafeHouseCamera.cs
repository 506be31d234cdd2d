/*
 * Drives the safe house exit transition. A child fade object slides left across this camera, and
 * between its two legs the player is relocated and the in-game camera takes over at a given
 * position. Start disables this camera, hides the fade and records its local start position so
 * each run can restore it.
 */
using UnityEngine;
using System;
using System.Collections;

namespace LorriFen.MeldaTor {

	public class SafeHouseCamera : MonoBehaviour {
	
		Camera _camera;
		Transform _lateralFade;
		Vector3 _lateralFadeInitialPosition;

		Camera _ingameCamera;
	
		// Use this for initialization
		void Start() {
			_camera = GetComponent<Camera>();
			_camera.enabled = false;

			_lateralFade = transform.GetChild(0);
			_lateralFade.gameObject.SetActive(false);

			_lateralFadeInitialPosition = _lateralFade.localPosition;

			GameObject mainCameraReference = GameObject.Find("Main Camera");
			if (mainCameraReference != null)
				_ingameCamera = mainCameraReference.GetComponent<Camera>();
		}
		
		public void showBlurInSafeHouseExit(float movementSpeed, Action relocatePlayerHandler, Vector2 cameraOutsidePosition) {
			StartCoroutine(fadeLateralMovement(movementSpeed, relocatePlayerHandler, cameraOutsidePosition));
		}

		IEnumerator fadeLateralMovement(float movementSpeed, Action relocatePlayerHandler, Vector2 cameraOutsidePosition) {
			_lateralFade.gameObject.SetActive(true);
			WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

			// The first leg ends once the fade passes local x 26.8; the speed is in units per
			// second because it is scaled by deltaTime.
			while (_lateralFade.localPosition.x > 26.8f) {
				_lateralFade.Translate(-movementSpeed * Time.deltaTime, 0, 0, Space.Self);
				yield return waitForEndOfFrame;
			}

			// Relocation and the camera switch happen between the two legs of the slide.
			relocatePlayerHandler();
			setCameraInIngameMode(cameraOutsidePosition);

			while (_lateralFade.localPosition.x > -95.0f) {
				_lateralFade.Translate(-movementSpeed * Time.deltaTime, 0, 0);
				yield return waitForEndOfFrame;
			}

			_lateralFade.gameObject.SetActive(false);
			// Restoring the recorded start lets the next exit run the full slide again.
			_lateralFade.localPosition = _lateralFadeInitialPosition;
		}

		void setCameraInIngameMode(Vector2 cameraOutsidePosition) {
			_camera.enabled = false;
	
			_ingameCamera.enabled = true;
			_ingameCamera.transform.position = new Vector3(cameraOutsidePosition.x, cameraOutsidePosition.y, 
			                                                _ingameCamera.transform.position.z);
	
			_ingameCamera.GetComponent<CameraMovement>().continueCameraOutsideSafeHouse();
		}
	
	}

}
