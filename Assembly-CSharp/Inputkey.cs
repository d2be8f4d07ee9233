/// <summary>
/// Serializable input codes, where NoInput is 0 and the rest run 1 to 6.
/// </summary>
[System.Serializable]
public enum Inputkey
{
	NoInput,
	
	InputLeft,
	InputRight,
	InputWalk,
	InputRun,
	
	InputAttack,
	InputBackWalk,
}
