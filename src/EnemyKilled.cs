/// <summary>
/// Raised by Enemy.OnEnemyKilled with the enemy that died.
/// </summary>
public delegate void EnemyKilled(Enemy enemy);
