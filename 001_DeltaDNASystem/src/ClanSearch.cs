/// <summary>
/// The clan search screen's search. No screen starts one, so there is nothing to advance or drop.
/// </summary>
public class ClanSearch : Singleton<ClanSearch>
{
	public void Reset()
	{
	}

	public void Update()
	{
	}
}
