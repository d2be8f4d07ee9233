/// <summary>
/// Serializable enemy states from Idle through Die, with implicit values 0 to 4.
/// </summary>
[System.Serializable]
public enum EnemyState
{
	Idle,
	Walking,
	Running,
	Attacking,
	Die,
}
