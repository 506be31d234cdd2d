/*
 * Switches among three weapon skins, each with its own AnimationManager, and maps direction,
 * action and death strings onto clip names played on the active skin. The callback given to
 * setActionCompleted reaches a skin only through setWeapon, so it must be set before a weapon is
 * chosen. A weapon must be chosen before any show method is called.
 */
using System;
using UnityEngine;

namespace LorriFen.MeldaTor
{
	public class Body : MonoBehaviour
	{
		//----- attributes -----------------------


		//|--- Public ---
		public AnimationManager _skinShort; // temp
		public AnimationManager _skinLong; // temp
		public AnimationManager _skinStake; // temp

        //|--- private ---
		private bool _visible;
		/// <summary>
		/// Null until the first setWeapon; every show method dereferences it.
		/// </summary>
		private AnimationManager _currentAnimationManager;
        private Action<string> _eventCompleteAnimation;


        //----- methods --------------------------

        // Use this for initialization
        void Start()
        {
        }

		public void setWeapon(string weaponName)
		{
			if(_currentAnimationManager != null)
			{
				// The previous skin is hidden so that only one skin is active at a time.
				_currentAnimationManager.gameObject.SetActive(false);
			}
			switch(weaponName)
			{
				case "short":
					_currentAnimationManager = _skinShort;
					break;
				case "long":
					_currentAnimationManager = _skinLong;
					break;
				case "stake":
					_currentAnimationManager = _skinStake;
					break;
			}
			// A name that matches no case leaves the previous skin selected and turns it back on.
			_currentAnimationManager.gameObject.SetActive(true);
			
			_currentAnimationManager.eventCompleted = _eventCompleteAnimation;
		}

		public void showIdle(String direction)
		{
			// Eight directions share five idle clips: each diagonal pair uses one clip, and the
			// downward diagonals use the crouching clip. Any other direction plays nothing.
			switch (direction) {
				case "Up":
					_currentAnimationManager.play ("idle_up",true);
					break;
				case "UpLeft":
				case "UpRight":
					_currentAnimationManager.play("idle_diagonal",true);
					break;
				case "Left":
				case "Right":
					_currentAnimationManager.play("idle_side",true);
					break;
				case "DownLeft":
				case "DownRight":
					_currentAnimationManager.play("crouching_idle",true);
					break;
				case "Down":
					_currentAnimationManager.play("idle_down",true);
					break;
			}
		}

		public void showJump()
		{
			_currentAnimationManager.play("jump",true);
		}

		public void showShoot(String direction)
		{
			// Same direction grouping as showIdle, mapped to shooting clips.
			switch(direction) {
				case "Up" :
					_currentAnimationManager.play("shooting_up",true);
					break;
				case "UpLeft" :
				case "UpRight" :
					_currentAnimationManager.play("shooting_diagonal",true);
					break;
				case "Left" :
				case "Right" :
					_currentAnimationManager.play("shooting_side",true);
					break;
				case "DownLeft" :
				case "DownRight" :
					_currentAnimationManager.play("crouching_shooting",true);
					break;
				case "Down" :
					_currentAnimationManager.play("shooting_down",true);
					break;
			}
		}


		/// <summary>
		/// The setter toggles the GameObject and records the value; _visible starts false whatever
		/// the object's actual state is.
		/// </summary>
		public bool visible
		{
			get { return _visible; }
			set
			{
				gameObject.SetActive(value);
				_visible = value;
			}
		}

        public void setActionCompleted(Action<string> eventCompleted)
        {
            _eventCompleteAnimation = eventCompleted;
        }

     	/// <summary>
     	/// type and atkId together pick the death clip. For the two-clip types, 0 selects the first
     	/// clip and any other value the second. tengu and terracota ignore atkId, nian takes 0 to 4
     	/// and plays nothing for other values, and an unknown type plays nothing.
     	/// </summary>
     	public void showDead(String type, int atkId) {
			switch(type) {
				case "meldator":
					if(atkId == 0){
						_currentAnimationManager.play("dying_meldator",true);
					}else{
						_currentAnimationManager.play("crouching_dying_meldator",true);
					}
				break;
				case "picho":
				if(atkId == 0){
					_currentAnimationManager.play("dying_picho",true);
					}else{
					_currentAnimationManager.play("dying_picho_puke",true);
					}
				break;
				case "tengu":
					_currentAnimationManager.play("dying_tengu",true);
				break;
				case "horse":
					if(atkId == 0){
						_currentAnimationManager.play("dying_horse",true);
					}else{
						_currentAnimationManager.play("crouching_dying_horse",true);	
					}
				break;
				case "ox":
					if(atkId == 0){
						_currentAnimationManager.play("dying_Ox",true);
					}else{
						_currentAnimationManager.play("dying_OxUp",true);
					}
				break;
				case "xiao":
					if(atkId == 0){
						_currentAnimationManager.play("dying_Xiao2",true);
					}else{
						_currentAnimationManager.play("dying_Xiao1",true);
					}
				break;
				case "terracota":
					_currentAnimationManager.play("dying_terracota",true);
				break;
				case "nian":
					switch(atkId){
						case 0:
							_currentAnimationManager.play("dying_nian_bottom",true);
						break;
						case 1:
							_currentAnimationManager.play("dying_nian_middle",true);
						break;
						case 2:
							_currentAnimationManager.play("dying_nian_top",true);
						break;
						case 3:
							_currentAnimationManager.play("dying_nian_near",true);
						break;
						case 4:
							_currentAnimationManager.play("dying_nian_special",true);
						break;
					}
				break;
			}
		}
	}
}
