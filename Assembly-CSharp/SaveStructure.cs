// Element types of _GameSaveLoad.baseShared's lists.
namespace SaveStructure
{
	public class Equipments
	{
	}

	public class Player
	{
	}
}
