/// <summary>
/// A curve with one instance: Register makes it and has GameDataManager load it from
/// Resources/Data/&lt;TableId&gt;, as a data table.
/// </summary>
public static class CurveData<T> where T : CurveDataLoader, new()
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
