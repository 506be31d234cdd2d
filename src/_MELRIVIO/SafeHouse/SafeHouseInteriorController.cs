/*
 * Handles the inside door of a safe house and mirrors the outside door. Entering its trigger fades
 * the prompt in without touching input, and leaving fades it out. Pressing A starts the exit blur
 * on the object named SafeHouse Camera and refreshes the player HUD. The blur's callback chooses
 * the music, moves the player outside and unlocks input.
 */
using UnityEngine;
using System.Collections;

namespace LorriFen.MeldaTor
{
	public class SafeHouseInteriorController : MonoBehaviour
	{
		/// <summary>
		/// True while a child collider of the Player object is inside this door trigger.
		/// </summary>
		private bool _safeHouseDoorActivated = false;
		private SafeHouseCamera _cameraController;
		private Renderer _messageRenderer;
		private bool _safeHouseActivated = false;
		public Vector2 cameraOutsidePosition;
		public Vector2 playerOutsidePosition;
		private Player _player;
		public Level _levelManagerComponent;
		public float fadeMessageSpeed = 5.0f;
		public float lateralFadeSpeed = 50.0f;

		// Use this for initialization
		void Awake()
		{
			//Get camera Reference
			_cameraController = GameObject.Find("SafeHouse Camera").GetComponent<SafeHouseCamera>();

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
				_safeHouseDoorActivated = true;
				StopCoroutine("hideMessage");
				StartCoroutine("showMessage");
			}
		}

		void OnTriggerExit2D(Collider2D collider)
		{
			if (collider.transform.parent != null && collider.transform.parent.tag == "Player")
			{
				_safeHouseDoorActivated = false;
				StopCoroutine("showMessage");
				StartCoroutine("hideMessage");
			}
		}

		private IEnumerator showMessage()
		{
			// Same exponential fade as the outside door: it starts from the current alpha, stops
			// above 0.99 and then snaps to full white.
			Vector4 colorVector = new Vector4(1.0f, 1.0f, 1.0f, _messageRenderer.material.color.a);

			float alpha = _messageRenderer.material.color.a;
			var waitForEndOfFrame = new WaitForEndOfFrame();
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

		/// <summary>
		/// Reads A directly from Input, so it works while player input is locked from entering the
		/// safe house.
		/// </summary>
		void Update()
		{
			//if player is in door and presses A
			if (_safeHouseDoorActivated && Input.GetKeyDown(KeyCode.A))
			{
				_safeHouseActivated = true;
				_cameraController.showBlurInSafeHouseExit(lateralFadeSpeed, relocatePlayerOutsideSafeHouse, cameraOutsidePosition);
				// Runs when A is pressed, before the relocation callback, so the HUD shows
				// inventory counts changed inside.
				_player.updateHud();
			}
		}

		/// <summary>
		/// Called by the safe house camera when the exit blur is ready. This object's x position
		/// decides the music: exactly 447 picks the level 1 track, and any other value calls
		/// whitOutMusic.
		/// </summary>
		void relocatePlayerOutsideSafeHouse()
		{
			//Set music According to X position
			if (gameObject.transform.position.x == 447f)//hardcode for use at casa inicial at level1
			{
				_levelManagerComponent.musicLvl1();
			}
			else
			{
				_levelManagerComponent.whitOutMusic();
			}
			_player.transform.position = playerOutsidePosition;
			// Unlocks the input that the outside door locked on the way in.
			_player.activeInput(true);
			_safeHouseActivated = false;
		}
	}
}
