/*
 * Drives the player character. Start adds the input and movement components, binds named input
 * actions to the handlers below, hooks the body and footer animation-completion callbacks, and
 * seeds the shared inventory with starting counts. Level then has to call init before any movement
 * is allowed. Each Update reads the input axes, tracks falling, and, once movement is enabled,
 * updates facing, aim direction and horizontal and vertical motion. Weapon and grenade selection
 * cycle through three slots via Relations, skipping empty ones; firing and placing grenades
 * consume stacks and refresh the level HUD. A hit plays a dying animation, and when it completes
 * the player is either reborn or the game ends.
 */
using UnityEngine;

namespace LorriFen.MeldaTor
{
	/// <summary>
	/// character VS enemigos balas item
	/// </summary>
	public class Player : MonoBehaviour
	{
		//Inputs
		private float _inputX;
		private float _inputY;

		//Attack Settings
		public EmitterBullet emitterBullets;
		public Body body;
		public Footer footer;
		public int numAttacks;
		private int _weaponSelect;
		private int _counterWeapon;
		private string _currentWeapon;

		//Grenade Settings
		public EmitterGranade emitterGrenade;
		private int _counterGrenade;
		private string _currentGrenade;

		//Move Settings
		public float MOD_POWER = .5f;
		public float speed = 15.0f;
		public int JUMP_POWER = 40;
		private int _counterAppear;
		private string _currentDirection;
		private float _posY;

		//Amount Settings
		[Header("Amount Settings")]
		public int STAKE = 100;
		public int MISIL_SHORT = 100;
		public int MISIL_LONG = 100;
		public int GRENADE_MORTAR = 2;
		public int GRENADE_C4 = 2;
		public int GRENADE_VOLCANO = 2;

		//Private Members
		private int _health = 30;
		private bool _isLeft = false;
		private bool _isGrounded = true; //Patch for Player on the ground
		/// <summary>
		/// Stays false until init runs, so until then Update only reads input and tracks falling.
		/// </summary>
		private bool _canMove = false;
		private bool _isDead = false;
		private bool _isJump;
		private bool _isDown;
		private bool _isDamage;
		private bool _isFalling;
		private bool _isShooting;
		private bool _isPlatform;
		public bool isRun { get { return Mathf.Abs(_inputX) == 1; } }
		public bool isIdle { get { return _inputX == 0; } }
		public int health { get { return _health; } }
		public bool isLeft { get { return _isLeft; } }
		public bool isJump { get { return _isJump; } }
		public bool isDown { get { return _isDown; } }

		//Class Properties
		private Level _level;
		private Rigidbody2D _rigi;
		private Rigidbody2D _rigiDef;
		private GameObject groundedCheck;
		/// <summary>
		/// Set by rebirth and cleared three seconds later by timeToActiveEnemies; while it is true,
		/// hitByEnemy ignores every hit.
		/// </summary>
		private bool _isRespawn = false;

		//Component Settings
		private InputManager _inputManager;
		private MovementComponent _movement;
		private AnimationManager _animationManager;
		private PlayerSound _playerSound;
		private System.Action<bool> _defenseCollider;

		//Contructor
		private void Start()
		{
			_rigi = GetComponent<Rigidbody2D>();
			// Requires a child named defense carrying DefenseCollition. Its changeCollider is kept
			// so that crouching can switch that collider on and off.
			_defenseCollider = transform.FindChild("defense").GetComponent<DefenseCollition>().changeCollider;
			_playerSound = GetComponent<PlayerSound>();

			// Both components are added at runtime, and the handler registrations below need
			// _inputManager to exist.
			_inputManager = gameObject.AddComponent<InputManager>();
			_movement = gameObject.AddComponent<MovementComponent>();

			//Trigger Inputs
			_inputManager.listReleaseAction.Add("Weapon1", changeWeaponRelease);
			_inputManager.listPressAndHoldAction.Add("Fire", firePressed);
			_inputManager.listPressAction.Add("Jump", jumpPressed);
			_inputManager.listPressAction.Add("Grenade", changeGrenadePressed);
			_inputManager.listPressAction.Add("PutGrenade", putGrenadePressed);

			// Body and footer report finished animations here. This is how the shooting state
			// clears and how death leads to rebirth or game over.
			body.setActionCompleted(eventCompletedAnimation);
			footer.setActionCompleted(eventCompletedAnimation);

			//Add Settings
			var listItems = new System.Collections.Generic.Dictionary<int, int>();
			listItems.Add(ItemManager.STAKE, STAKE);
			listItems.Add(ItemManager.MISIL_SHORT, MISIL_SHORT);
			listItems.Add(ItemManager.MISIL_LONG, MISIL_LONG);
			listItems.Add(ItemManager.GRENADE, GRENADE_MORTAR);
			listItems.Add(ItemManager.VOLCANO, GRENADE_VOLCANO);
			listItems.Add(ItemManager.C4, GRENADE_C4);
			GameController.instance.inventory.AddSetItems(listItems);
		}

		void finishedCount()
		{
			Debug.Log("Player.finishedCount");
		}

		//Public Settings
		public void init(Level level)
		{
			_level = level;
			// Counters start at -1 so the first change calls land on slot 0, which is short and
			// volcano. If volcano has no stack, the grenade cycle moves on to mortar.
			_counterWeapon = -1;
			_counterGrenade = -1;
			changeWeaponRelease();
			changeGrenadePressed();
			_canMove = true;
			_level.updateMiniHudLifes(_health);
			// Runs after changeWeaponRelease, so it overwrites the weapon HUD entry just written
			// with slot 0 and a dash.
			_level.updateMiniHudWeapon(0, "---");
		}

		/// <summary>
		/// Invoked half a second after a dying animation ends while lives remain. It resets the
		/// action flags, starts the blink, and makes hits ignored for three seconds.
		/// </summary>
		public void rebirth()
		{
			//Setup Player
			showIdle();
			_isJump = false;
			_isDead = false;
			_isFalling = false;
			_isShooting = false;
			_isRespawn = true;
			footer.visible = true;
			body.visible = true;
			_counterAppear = 30;
			appear();

			//Show Level
			_level.playerRebirth();
			Invoke("timeToActiveEnemies", 3f);

			//Flip
			if (_isLeft)
			{
				// _isDead was cleared above, so setFlip is not skipped here. One flip from left
				// means every rebirth starts facing right.
				setFlip();
			}
		}

		public void visible(bool value)
		{
			this.gameObject.SetActive(value);
		}

		/// <summary>
		/// Blink loop rescheduled by Invoke every 0.1 s. Starting from 30, the body toggles 31
		/// times (about 3.1 s), then the call at -1 makes both parts visible and stops
		/// rescheduling.
		/// </summary>
		void appear()
		{
			if (_counterAppear < 0)
			{
				_counterAppear = 0;
				footer.visible = true;
				body.visible = true;
				return;
			}

			_counterAppear--;
			body.visible = !body.visible;

			if (body.visible)
			{
				footer.visible = true;
			}
			else
			{
				footer.visible = false;
			}

			// While crouched, the footer stays hidden even on the visible blink frames.
			if (_isDown)
			{
				footer.visible = false;
			}

			Invoke("appear", .1f);
		}

		public void hitByEnemy(string type, int atkId, int dmg, int dmgDirection)
		{
			if (_isRespawn || _isDead) return;
			// Turns the player so the facing sign equals dmgDirection; for example, facing right
			// (1) with dmgDirection -1 flips once. This must happen before _isDead is set, because
			// setFlip does nothing while dead.
			if ((dmgDirection == -1 && getFlip() == 1) || (dmgDirection == 1 && getFlip() == -1))
				setFlip();
			_health--;
			_level.updateMiniHudLifes(_health);
			_playerSound.playSound(Sound.TypeSound.DEATH);
			_isDead = true;
			footer.visible = false;
			body.showDead(type, atkId);
			_level.playerDead();
		}

		void timeToActiveEnemies()
		{
			_isRespawn = false;
		}

		//Private Settings
		private void changeWeaponRelease()
		{
			// Cycles 0, 1, 2, 0 and recurses past slots with no stack. Short is accepted even when
			// empty, so the recursion stops there; from short, with long and stake both empty, it
			// goes 1, 2, then back to 0.
			if (_isDead) return;
			_counterWeapon++;
			if (_counterWeapon > 2) _counterWeapon = 0;
			_currentWeapon = Relations.getNameWeapon(_counterWeapon);
			if (!currentItemHasAmount() && _currentWeapon != "short")
			{
				changeWeaponRelease();
				return;
			}
			if (_currentWeapon != "short")
			{
				_level.updateMiniHudWeapon(_counterWeapon, getStackItem(false).ToString());
			}
			else
			{
				_level.updateMiniHudWeapon(_counterWeapon, "---");
			}
			body.setWeapon(_currentWeapon);
		}

		/// <summary>
		/// Returns 0 when the inventory has no item for the current name.
		/// </summary>
		private int getStackItem(bool isGrenade)
		{
			var data = getItem(isGrenade);
			return data != null ? data.getStack() : 0;
		}

		private void changeGrenadePressed()
		{
			// Same cycle as the weapons but with no death check. Mortar (slot 1) is always
			// accepted, which ends the recursion.
			_counterGrenade++;
			if (_counterGrenade > 2) _counterGrenade = 0;
			_currentGrenade = Relations.getNameGrenade(_counterGrenade);
			if (!currentItemHasAmount(true) && _currentGrenade != "mortar")
			{
				changeGrenadePressed();
				return;
			}
			_level.updateMiniHudGrenade(_counterGrenade, getStackItem(true).ToString());
		}

		private void putGrenadePressed()
		{
			if (_isDead) return;
			// Survival mode places grenades regardless of stock. Otherwise, with no stock, the
			// press only advances the grenade selection.
			if (getStackItem(true) > 0 || GameController.instance.isSurvivalMode)
			{
				Vector3 posPut = transform.localPosition;
				// The grenade spawns three units above the player's local position.
				posPut.y += 3;
				// Falls back to an EmitterGranade on the bullet emitter's object when none is
				// assigned, and keeps it after the first lookup.
				if (emitterGrenade == null)
				{
					emitterGrenade = emitterBullets.GetComponent<EmitterGranade>();
				}
				emitterGrenade.shootGranade(posPut, Relations.getValueDirectionX(_isLeft), _currentGrenade, unsetStackGrenade);
			}
			else
			{
				changeGrenadePressed();
			}
		}

		/// <summary>
		/// Landing counts only while jumping or falling, so touching a floor or platform while
		/// standing changes nothing. A platform landing leaves _isGrounded false and relies on
		/// _isPlatform for the next jump.
		/// </summary>
		private void OnCollisionEnter2D(Collision2D col)
		{
			if (col.gameObject.tag == "Floor" || col.gameObject.tag == "Platform")
			{
				if (_isJump || _isFalling)
				{
					if (col.gameObject.tag == "Platform")
					{
						_isPlatform = true;
						_isGrounded = false;
					}
					else if (col.gameObject.tag == "Floor")
					{
						_isPlatform = false;
						_isGrounded = true;
					}
					_movement.cancelVelocity();
					_isJump = false;
					_isFalling = false;
				}
			}
		}

		/// <summary>
		/// Leaving a floor clears grounded and leaving a platform clears platform, which is what
		/// blocks jumpPressed in mid-air.
		/// </summary>
		private void OnCollisionExit2D(Collision2D col)
		{
			if (col.gameObject.tag == "Floor")
			{
				_isGrounded = false;
			}
			if (col.gameObject.tag == "Platform")
			{
				_isPlatform = false;
			}

		}

		void Update()
		{
			// Pressing U logs the movement flags to the console.
			if (Input.GetKeyUp(KeyCode.U))
			{
				Debug.Log("isJump: " + _isJump + " - isDown: " + _isDown + " - _isDamage: " + _isDamage);
				Debug.Log("isPlatform: " + _isPlatform + " - _isGrounded: " + _isGrounded + " - _canMove: " + _canMove);
			}

			_inputY = _inputManager.axisY;
			_inputX = _inputManager.axisX;
			// Runs before the _canMove check, so fall tracking continues while movement is locked.
			checkFall();

			if (!_canMove) return;
			checkFlip();
			checkDirection();
			movementAxisX();
			movementAxisY();
		}

		/// <summary>
		/// The first matching branch wins. With no horizontal input and up held, the result is Up;
		/// down while jumping gives Down; down plus a horizontal input on the ground falls through
		/// to Right or Left. These strings must match Weapon.changePosition and
		/// Directions.getValueDirection.
		/// </summary>
		private void checkDirection()
		{
			if (_inputX == 0 && _inputY > 0)
			{
				_currentDirection = "Up";
			}
			else if (!_isLeft && _inputY > 0)
			{
				_currentDirection = "UpRight";
			}
			else if (_isLeft && _inputY > 0)
			{
				_currentDirection = "UpLeft";
			}
			else if (_inputY < 0 && _inputX == 0 && !_isJump && !_isLeft)
			{
				_currentDirection = "DownRight";
			}
			else if (_inputY < 0 && _inputX == 0 && !_isJump && _isLeft)
			{
				_currentDirection = "DownLeft";
			}
			else if (_inputY < 0 && _isJump)
			{
				_currentDirection = "Down";
			}
			else if (!_isLeft)
			{
				_currentDirection = "Right";
			}
			else if (_isLeft)
			{
				_currentDirection = "Left";
			}
		}

		private void checkFlip()
		{
			// With no horizontal input, the current facing is kept.
			if (_inputX == 0) return;
			if (Mathf.Sign(_inputX) > 0 && Mathf.Sign(transform.localScale.x) < 0 || Mathf.Sign(_inputX) < 0 && Mathf.Sign(transform.localScale.x) > 0)
				setFlip();
		}

		/// <summary>
		/// _posY is refreshed whenever vertical velocity is not negative, so it holds roughly the
		/// jump peak or ledge height. Once falling, the circle collider that jumpPressed disabled
		/// comes back when localPosition.y drops more than 3 below it; a peak of 10 re-enables it
		/// below 7.
		/// </summary>
		private void checkFall()
		{
			if (_rigi.velocity.y < 0)
			{
				_isFalling = true;
			}
			else
			{
				_posY = transform.position.y;
			}
			if (_isFalling)
			{
				if (transform.localPosition.y - _posY < -3)
				{
					GetComponent<CircleCollider2D>().enabled = true;
				}
			}

		}

		/// <summary>
		/// Shooting clips clear _isShooting. Any dying clip either schedules rebirth after 0.5 s
		/// while lives remain, or calls gameOver once they reach zero.
		/// </summary>
		private void eventCompletedAnimation(string name)
		{
			Debug.Log("<color=lime>Animation Complete: " + name + "</color>");
			switch (name)
			{
				//Attack
				case "shooting_diagonal":
				case "shooting_up":
				case "shooting_side":
				case "crouching_shooting":
				case "shooting_down":
					{
						_isShooting = false;
						break;
					}
				//Verify Death
				case "dying_picho":
				case "dying_picho_puke":
				case "dying_meldator":
				case "crouching_dying_meldator":
				case "dying_tengu":
				case "dying_horse":
				case "crouching_dying_horse":
				case "dying_Ox":
				case "dying_OxUp":
				case "dying_Xiao2":
				case "dying_Xiao1":
				case "dying_terracota":
				case "dying_nian_bottom":
				case "dying_nian_middle":
				case "dying_nian_near":
				case "dying_nian_top":
				case "dying_nian_special":
					{
						if (_health > 0)
						{
							Invoke("rebirth", .5f);
						}
						else
						{
							_level.gameOver();
						}
						break;
					}

			}
		}

		private void firePressed()
		{
			// A missing or empty stack makes the press only switch weapon. Otherwise the weapon is
			// placed for the current aim, fired in that direction, and unsetStackWeapon is handed
			// to the emitter as its callback.
			var data = getItem();
			if (_isDead) return;
			if (data == null || data.getStack() <= 0)
			{
				changeWeaponRelease();
			}
			else
			{
				emitterBullets.gameObject.GetComponent<Weapon>().changePosition(_currentDirection);
				emitterBullets.shoot(Directions.getValueDirection(_currentDirection), _currentWeapon, unsetStackWeapon);
				// Cleared by eventCompletedAnimation when a shooting clip ends; until then,
				// movement keeps showing the shooting pose.
				_isShooting = true;
			}
		}

		private void unsetStackWeapon()
		{
			// Survival mode never consumes ammo. The short weapon is never decremented and always
			// shows a dash in the HUD.
			if (GameController.instance.isSurvivalMode) return;
			var data = getItem();
			if (_currentWeapon != "short")
			{
				data.unsetStack();
				_level.updateMiniHudWeapon(_counterWeapon, data.getStack().ToString());
			}
			else
			{
				_level.updateMiniHudWeapon(_counterWeapon, "---");
			}
		}

		private void unsetStackGrenade()
		{
			// Skipped in survival mode; otherwise it decrements the current grenade stack and
			// refreshes its HUD count.
			if (GameController.instance.isSurvivalMode) return;
			var data = getItem(true);
			if (_currentGrenade != "short")
			{
				data.unsetStack();
			}
			_level.updateMiniHudGrenade(_counterGrenade, data.getStack().ToString());
		}

		public void updateHud()
		{
			// Refreshes both HUD counts from the inventory, but leaves the weapon entry unchanged
			// while short is selected.
			var data = getItem();
			var dataGranade = getItem(true);
			_level.updateMiniHudGrenade(_counterGrenade, dataGranade.getStack().ToString());
			if (_currentWeapon != "short")
			{
				_level.updateMiniHudWeapon(_counterWeapon, data.getStack().ToString());
			}
		}

		private ItemInventory getItem(bool isGrenade = false)
		{
			// The name is turned into an item id through Relations. An unknown or empty name
			// yields id -1 and an error log before the inventory lookup.
			string nameWeapon = isGrenade ? _currentGrenade : _currentWeapon;
			return GameController.instance.inventory.GetItem(Relations.getIdItemAmount(nameWeapon));
		}

		private bool currentItemHasAmount(bool isGrenade = false)
		{
			var data = getItem(isGrenade);
			if (data != null && data.getStack() > 0)
			{
				return true;
			}
			return false;
		}

		private void movementAxisY()
		{
			// Holding down at exactly -1 crouches and enables the defense collider. Releasing the
			// vertical axis, or any horizontal input on the ground, stands back up, so down plus a
			// side direction ends the frame standing.
			if (_inputY == -1 && !_isDead)
			{
				_defenseCollider(true);
				_isDown = true;
				footer.visible = false;
				if (!_isShooting)
				{
					body.showIdle(_currentDirection);
				}
				else
				{
					body.showShoot(_currentDirection);
				}
			}
			if (_isDown && _inputY == 0 && !_isDead)
			{
				_defenseCollider(false);
				_isDown = false;
				footer.visible = true;
			}
			if (_inputX != 0 && !_isDead && !_isJump)
			{
				_defenseCollider(false);
				_isDown = false;
				footer.visible = true;
			}
		}

		private void movementAxisX()
		{
			// Computed before the death check but used only while running, so Mathf.Sign returning
			// 1 for zero input has no effect.
			float value = Vector2.right.x * speed * Mathf.Sign(_inputX);
			if (_isDead) return;
			// Running needs an input of exactly 1 in either direction. In the air the speed is
			// halved (15 becomes 7.5) and vertical velocity is kept; the walk sound plays on the
			// ground or while shooting.
			if (isRun)
			{
				footer.showRun();
				if (_isJump)
				{
					_movement.applyVelocity(value / 2, _rigi.velocity.y);
				}
				else
				{
					_playerSound.playSound(Sound.TypeSound.WALK);
					_movement.applyVelocity(value, _rigi.velocity.y);
				}

				if (_isShooting)
				{
					_playerSound.playSound(Sound.TypeSound.WALK);
					body.showShoot(_currentDirection);
				}
				else
				{
					body.showIdle(_currentDirection);
				}
			}
			else if (_isShooting)
			{
				body.showShoot(_currentDirection);
				if (_isJump)
				{
					footer.showRun();
				}
				else
				{
					footer.showIdle();
				}
			}
			else
			{

				body.showIdle(_currentDirection);
				if (_isJump)
				{
					footer.showRun();
				}
				else
				{
					footer.showIdle();
				}

			}
		}

		public void setFlip()
		{
			// Negating scale.x mirrors the whole object and _isLeft toggles with it; nothing
			// happens while dead.
			if (_isDead) return;
			Vector3 scale = gameObject.transform.localScale;
			scale.x *= -1;
			gameObject.transform.localScale = scale;
			if (!_isLeft)
			{
				_isLeft = true;
			}
			else
			{
				_isLeft = false;
			}
		}

		private void jumpPressed()
		{
			// Rejected while dead, mid-jump, or when touching neither a floor nor a platform.
			if (_isDead || _isJump || (!_isGrounded && !_isPlatform)) return;
			// Down plus jump on a platform drops through it: the circle collider is disabled and
			// checkFall turns it back on after a 3-unit fall.
			if (_isPlatform && _isDown)
			{
				GetComponent<CircleCollider2D>().enabled = false;
				_isGrounded = false;
				_isPlatform = false;
				_isFalling = true;
			}
			else
			if (!_isDown)
			{
				// Crouching on the floor does nothing. A normal jump disables the circle collider
				// until checkFall restores it, and adds a sideways push of 10 in the facing
				// direction only when horizontal input is held.
				_isJump = true;
				_isGrounded = false;
				GetComponent<CircleCollider2D>().enabled = false;
				_playerSound.playSound(Sound.TypeSound.JUMP);
				if (_inputX == 0)
				{
					_movement.applyForce(0, JUMP_POWER, true);
				}
				else
				{
					_movement.applyForce(10 * Mathf.Sign(getFlip()), JUMP_POWER, true);
				}
			}
		}

		public void activeInput(bool value)
		{
			// The safe house doors call this to lock and unlock the registered press handlers.
			_inputManager.canPress = value;
		}

		public bool getInput()
		{
			return _inputManager.canPress;
		}

		public void activeMovement(bool value)
		{
			_canMove = value;
		}

		public void catchItem(Item item)
		{
			GameController.instance.inventory.AddItem(item.itemID);
		}

		public void showIdle()
		{
			footer.showIdle();
			body.showIdle(_currentDirection);
		}

		public int getFlip()
		{
			// Returns 1 when facing right and -1 when facing left, read from the sign of scale.x.
			return (int)Mathf.Sign(gameObject.transform.localScale.x);
		}

		public bool getDown()
		{
			return _isDown;
		}
	}
}
