/// <summary>
/// The taunts that players may send in a battle. No screen sends one, so its rows are not read.
/// </summary>
public class GameData_Taunts : GameData<GameData_Taunts>
{
	public override string TableId()
	{
		return "Taunts";
	}

	public override void LoadEntry()
	{
	}
}
