/// <summary>
/// Sounds an enemy plays through BaseEnemy.PlaySound.
/// </summary>
public enum ENEMY_SOUND {
	ATTACK = 0,
	DEATH = 1,
	SPECIAL = 2,
}
