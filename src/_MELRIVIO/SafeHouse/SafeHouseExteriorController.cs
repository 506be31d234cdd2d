/*
 * Handles the outside door of a safe house. When a child collider of the Player object enters the
 * trigger, the prompt fades in and player input is locked; leaving unlocks input and fades the
 * prompt out. Pressing A at the door starts the main camera's entrance blur, whose callback moves
 * the player inside and switches the music. The fades are started by name so the opposite fade can
 * be stopped by name before it runs.
 */
using UnityEngine;
using System.Collections;

namespace LorriFen.MeldaTor
{
	public class SafeHouseExteriorController : MonoBehaviour
	{
		/// <summary>
		/// Set by entering the door trigger, and cleared on exit or after relocating inside.
		/// </summary>
		private bool _playerInDoor = false;
		private CameraMovement _cameraController;
		private Renderer _messageRenderer;
		/// <summary>
		/// Prevents another transition from starting while one is running; it resets in the
		/// relocation callback.
		/// </summary>
		private bool _safeHouseActivated = false;
		public Vector2 safeHouseCameraPosition;
		private Player _player;
		public Vector2 playerInsidePosition;
		public Level _levelManagerComponent;
		public float fadeMessageSpeed = 5.0f;
		public float lateralFadeSpeed = 50.0f;

		// Use this for initialization
		void Awake()
		{
			//Get camera Reference
			_cameraController = Camera.main.GetComponent<CameraMovement>();

			//Get Message text reference
			_messageRenderer = transform.GetChild(0).GetComponent<Renderer>();

			//Set message to be transparent
			_messageRenderer.material.color = Vector4.zero;

			//Get Player reference
			_player = GameObject.Find("Player").GetComponent<Player>();
		}

		void OnTriggerEnter2D(Collider2D collider)
		{
			// Player colliders sit on child objects, so the parent's tag is checked.
			if (collider.transform.parent != null && collider.transform.parent.tag == "Player")
			{
				_playerInDoor = true;
				StopCoroutine("hideMessage");
				StartCoroutine("showMessage");
			}
		}

		void OnTriggerExit2D(Collider2D collider)
		{
			if (collider.transform.parent != null && collider.transform.parent.tag == "Player")
			{
				// Input is unlocked only while the door flag is still set, so an exit after the
				// relocation callback leaves it locked.
				if (_playerInDoor) _player.activeInput(true);
				_playerInDoor = false;
				StopCoroutine("showMessage");
				StartCoroutine("hideMessage");
			}
		}

		/// <summary>
		/// Exponential ease from the current alpha, so a fade interrupted halfway resumes from
		/// where it stopped. At speed 5 and about 60 fps each step closes roughly 8% of the gap;
		/// the loop ends above 0.99 and then snaps to full white.
		/// </summary>
		private IEnumerator showMessage()
		{
			Vector4 colorVector = new Vector4(1.0f, 1.0f, 1.0f, _messageRenderer.material.color.a);

			float alpha = _messageRenderer.material.color.a;
			var waitForEndOfFrame = new WaitForEndOfFrame();
			//Disable Input
			_player.activeInput(false);

			while (alpha < 0.99f)
			{
				alpha = Mathf.Lerp(alpha, 1.0f, fadeMessageSpeed * Time.deltaTime);
				colorVector.w = alpha;
				_messageRenderer.material.color = colorVector;
				yield return waitForEndOfFrame;
			}

			_messageRenderer.material.color = Vector4.one;
		}

		private IEnumerator hideMessage()
		{
			Vector4 colorVector = new Vector4(1.0f, 1.0f, 1.0f, _messageRenderer.material.color.a);

			float alpha = _messageRenderer.material.color.a;
			var waitForEndOfFrame = new WaitForEndOfFrame();
			while (alpha > 0.01f)
			{
				alpha = Mathf.Lerp(alpha, 0.0f, fadeMessageSpeed * Time.deltaTime);
				colorVector.w = alpha;
				_messageRenderer.material.color = colorVector;
				yield return waitForEndOfFrame;
			}

			_messageRenderer.material.color = Vector4.zero;
		}

		void Update()
		{
			//if player is in door and presses A
			if (_playerInDoor && Input.GetKeyDown(KeyCode.A) && !_safeHouseActivated)
			{
				_safeHouseActivated = true;
				_cameraController.showBlurInSafeHouseEntrance(lateralFadeSpeed, relocatePlayerInsideSafeHouse, safeHouseCameraPosition);
			}
		}

		/// <summary>
		/// Called by the camera once the blur covers the screen. Input stays locked and the door
		/// flag is cleared, so the later trigger exit will not unlock it.
		/// </summary>
		void relocatePlayerInsideSafeHouse()
		{
			//Enable Music
			_levelManagerComponent.musicSafeHouse();
			_player.transform.position = playerInsidePosition;
			_player.activeInput(false);
			_playerInDoor = false;
			_safeHouseActivated = false;
		}
	}
}
