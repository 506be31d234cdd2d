namespace LorriFen.MeldaTor
{
	// Normal enemies, in the order EnemiesPoolManager builds their pools.
	public enum EnemyType
	{
		MELDATOR,
		PI_CHO,
		TENGU,
		OX,
		HORSE,
		XIAO,
		TERRACOTA
	}

	public enum BossEnemyType
	{
		NIAN
	}
}
