/// <summary>
/// One instance of T for the whole game: Create makes it and calls Init, Destroy calls Shutdown
/// and drops it. Instance is null until Create and after Destroy.
/// </summary>
public class Singleton<T> where T : Singleton<T>, new()
{
	static T _instance;

	public static T Instance
	{
		get { return _instance; }
	}

	public static void Create()
	{
		if( _instance == null )
		{
			_instance = new T();
			_instance.Init();
		}
	}

	public static void Destroy()
	{
		if( _instance != null )
		{
			_instance.Shutdown();
			_instance = null;
		}
	}

	public virtual void Init()
	{
	}

	public virtual void Shutdown()
	{
	}
}
