using UnityEngine;

namespace LorriFen.MeldaTor {
	// whenever the enemy changes states, we need to update animations. we follow a naming convention for animations
	// use this as the base for humanoid enemies
	public abstract class BossEnemyAnimationController : MonoBehaviour {
			
		/// <summary>
		/// These references are null until initialize is called.
		/// </summary>
		protected BossEnemyData _enemyData;
		protected BossEnemyPerception _perception;
		protected AnimationManager _animationManager;
		protected System.Action<string> _animationCompletedCallback; // nos permite llamar a un método del enemigo en el gameManager, de manera externa.
		protected BossEnemyStatesMachine _statesMachine;
		protected System.Random _randomGenerator;

		protected EnemiesManager _enemiesManager;
		protected CameraMovement _cameraMovement;

		protected Color _berserkColor;

		public abstract void showAppear();
		public abstract void showIdle();
		public abstract void showChase();
		public abstract void showHurt();
		public abstract void showAttack(EnemyData.AttackInfo attackInfo);
		public abstract void showTransformation(int transformationIndex = 0);
		public abstract void showDeath();
		
		/// <summary>
		/// Requires an AnimationManager in the children and a CameraMovement on Camera.main; both
		/// are dereferenced without null checks.
		/// </summary>
		protected virtual void Awake() {

			Log.Armando("<color=green>EnemyAnimationController Awake()</color>");
			this._enemiesManager = EnemiesManager.getInstance();
			this._animationManager = GetComponentInChildren<AnimationManager>();
			// Plain assignment replaces any handler already on the manager, so completion events
			// go only through onCompletedAnimation.
			this._animationManager.eventCompleted = onCompletedAnimation;

			this._cameraMovement = Camera.main.GetComponent<CameraMovement>();

			this._randomGenerator = new System.Random();
		}

		/// <summary>
		/// Every child of the AnimationManager must carry a GAFMovieClip, or GetComponent returns
		/// null and this throws.
		/// </summary>
		public void setAnimationOrderInLayer(int order) {
			for(int idx = 0; idx < _animationManager.transform.childCount; idx++) {
				_animationManager.transform.GetChild(idx).GetComponent<GAF.Core.GAFMovieClip>().settings.spriteLayerValue = order;
			}
		}

		public virtual void initialize(BossEnemyData enemyData, BossEnemyPerception perception, BossEnemyStatesMachine statesMachine) {
			Log.Armando("<color=green>EnemyAnimationController initialize()</color>");
			this._enemyData = enemyData;
			this._perception = perception;
			this._statesMachine = statesMachine;
		}

		public void setAnimationCompletedHandler(System.Action<string> handler) { //recupera el animación del videoclip en el juego
			_animationCompletedCallback = handler;
		}
		
		/// <summary>
		/// With no handler set, completion events are logged and dropped instead of throwing.
		/// </summary>
		protected void onCompletedAnimation(string animationName) { 
			if(_animationCompletedCallback != null)
				_animationCompletedCallback(animationName);
			else
				Debug.Log("<color=red>Error: el _animationCompletedCallback es nulo.</color>");
		}

		//Stops all animations.
		public void hideAnimations() { 
			_animationManager.stopAll();
		}
		
		public virtual void showBossPresentation() {
			Debug.Log("<color=red>Error en BossEnemyAnimationController: funcion virtual showBossPresentation no implementada.</color>");
		}

		//Tinta todas las animaciones del enemigo, según el modo en que se haya configurado.
		protected void tintAnimationsInBerserkMode() {
			GameObject child;
			for(int idx = 0; idx < _animationManager.transform.childCount; idx++) {
				child = _animationManager.transform.GetChild(idx).gameObject;
				// The "appear" and "dying" clips keep their own colors; every other clip is
				// multiplied by _berserkColor.
				if(getAnimationName(child.name) != "appear" && getAnimationName(child.name) != "dying")
					child.GetComponent<GAF.Core.GAFMovieClip>().settings.animationColorMultiplier = _berserkColor;
			}
		}
		
		//Animaciones de semi movimiento del personaje.
		public virtual void showInAir() {
			Log.Armando("<color=red>Error en EnemyAnimationController, funcion virtual showInAir() no implementada</color>");
		}

		public virtual void showLanding() {
			Log.Armando("<color=red>Error en EnemyAnimationController, funcion virtual showLanding() no implementada</color>");
		}
		
		/// <summary>
		/// Child names must contain an underscore. The count of 2 keeps later underscores, so
		/// "boss_attack_1" gives "attack_1", and a name without '_' makes split[1] throw.
		/// </summary>
		private string getAnimationName(string gameObjectName) {
			string[] split = gameObjectName.Split(new char[] { '_' }, 2);
			return split[1];
		}
	}

}
