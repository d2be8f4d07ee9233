/// <summary>
/// Serializable player states; BackWalking is set to 6 and Die to 7, leaving 4 and 5 unnamed.
/// </summary>
[System.Serializable]
public enum PlayerState
{
	Idle,
	Walking,
	Running,
	Attacking,
	
	BackWalking = 6,
	Die = 7,
}
