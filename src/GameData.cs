/// <summary>
/// A data table with one instance: Register makes it and has GameDataManager load it from
/// Resources/Data/&lt;TableId&gt;.
/// </summary>
public abstract class GameData<T> : GameDataLoader where T : GameData<T>, new()
{
	static T _instance;

	public static T Instance
	{
		get { return _instance; }
	}

	public static void Register()
	{
		_instance = new T();
		Singleton<GameDataManager>.Instance.Register(_instance);
	}
}
