using UnityEngine;

namespace LorriFen.MeldaTor
{
	/**
	 * Contenedor de un Enemigo a nivel de configuración.
	 * Las características de los enemigos guardadas en esta clase son
	 * comunes a todos los enemigos de un tipo específico.
	 */
	public class BossEnemyData : EnemyData
	{
		/**
		 * Información de los ataques que puede realizar el enemigo.
		 * La información contenida es:
		 * 		attackType: 		Tipo de ataque (melee, a distancia, persistente).
		 * 		attackPower: 		Cantidad de vida que le quita al jugador por tocarlo.
		 * 		attackStartFrame:	Frame de inicio en el que ocurre el daño del ataque.
		 * 		attackEndFrame:		Frame de finalización en el que ocurre el daño del ataque.
		 * 		attackRestTime:		Tiempo de espera entre un ataque y el siguiente.
		 * 		damageTriggerDelegate: función que devuelve un booleano indicando si está activa la condición de daño del enemigo.
		 */
		public EnemyData.AttackInfo[] attackInfo;


		/**
		 * Estado actual del enemigo.
		 */
		public EnemyAggresiveStates aggresiveState;


		//------------------------------------------------------------------------------
		public BossEnemyData(int id, BossEnemyType typ, string nam, float initLive, EnemyData.Directions initDirX, EnemyData.AttackInfo[] atkInfo)
			: base (id, EnemyClass.BOSS, nam, initLive, initDirX)
		{
			_bossType = typ;
			// The array reference is stored as given, so later changes to the caller's array show
			// here.
			attackInfo = atkInfo;
		}


		//----------------------------------------------------------------------
		#region Getters
		public override BossEnemyType bossType
		{
			get { return _bossType; }
		}


		/// <summary>
		/// These fixed-index getters need at least five entries. attack5Info throws
		/// IndexOutOfRangeException on a shorter array.
		/// </summary>
		public EnemyData.AttackInfo attack1Info
		{
			get	{ return attackInfo[0]; }
		}


		public EnemyData.AttackInfo attack2Info
		{
			get	{ return attackInfo[1]; }
		}

		
		public EnemyData.AttackInfo attack3Info
		{
			get	{ return attackInfo[2]; }
		}


		public EnemyData.AttackInfo attack4Info
		{
			get	{ return attackInfo[3]; }
		}


		public EnemyData.AttackInfo attack5Info
		{
			get	{ return attackInfo[4]; }
		}
		#endregion

	}
}
