namespace LorriFen.MeldaTor
{
	// States of the enemies' states machines; NONE first: a new machine starts in it.
	public enum EnemyAttitude
	{
		NONE,
		PASSIVE,
		AGGRESIVE
	}

	public enum EnemyPassiveStates
	{
		NONE,
		IDLE,
		PATROL,
		TURN,
		VICTORY
	}

	public enum EnemyAggresiveStates
	{
		NONE,
		APPEAR,
		REST,
		CHASE,
		TURN,
		SURROUND,
		FALL,
		JUMP_UP,
		JUMP_DOWN,
		JUMP_FRONT,
		LANDING,
		ATTACK_1,
		ATTACK_2,
		ATTACK_3,
		ATTACK_4,
		ATTACK_5,
		DAMAGE,
		DUMMY_WAIT,
		TRANSFORMATION,
		TRANSITION_TO_VICTORY,
		BOSS_DEATH
	}
}
