/*
 * Moves five child planes in each LateUpdate so that their x follows the camera's x scaled by a
 * per-plane speed, while each plane keeps its own y. The children must be in the order front1,
 * front2, back1, back2, back3.
 */
using UnityEngine;
using System;

namespace LorriFen.MeldaTor
{
	[Serializable]
	public class ParallaxController : MonoBehaviour
	{

		//----- atributes --------------------

		//|--- Public ---
		public GameObject parallaxCamera;
		
		public float front1Speed;
		public float front2Speed;
		public float back1Speed;
		public float back2Speed;
		public float back3Speed;
		
		//|--- Private ---
		private Transform _front1Plane;
		private Transform _front2Plane;
		private Transform _back1Plane;
		private Transform _back2Plane;
		private Transform _back3Plane;
		
		private Transform _camera;
		private bool _initialized;

		Vector3 _planePosition;


		//----- methods ----------------------

		void Awake ()
		{
			_front1Plane = transform.GetChild (0);
			_front2Plane = transform.GetChild (1);
			_back1Plane = transform.GetChild (2);
			_back2Plane = transform.GetChild (3);
			_back3Plane = transform.GetChild (4);
			
			// initialize can be called again later to follow a different camera transform.
			initialize (Camera.main.transform);

		}
		
		public void initialize (Transform camera)
		{
			_camera = camera;
			
			_initialized = true;
		}

		/// <summary>
		/// LateUpdate runs after every Update, so the planes use this frame's camera position.
		/// </summary>
		void LateUpdate ()
		{

			if (!_initialized)
				return;
			_front1Plane.position = getPlanePosition (front1Speed, _front1Plane.position);
			_front2Plane.position = getPlanePosition (front2Speed, _front2Plane.position);
			_back1Plane.position = getPlanePosition (back1Speed, _back1Plane.position);
			_back2Plane.position = getPlanePosition (back2Speed, _back2Plane.position);
			_back3Plane.position = getPlanePosition (back3Speed, _back3Plane.position);

		}
		

		public Vector3 getPlanePosition (float speed, Vector3 position)
		{
			// x is the camera's x times speed: camera x 10 with speed 0.5 gives 5, speed 1 keeps
			// the plane with the camera, and 0 pins it at x 0. z is forced to 0.
			_planePosition = _camera.position;
			_planePosition.x *= speed;
			
			_planePosition.y = position.y;
			_planePosition.z = 0;
			return _planePosition;
		}
	}
}
