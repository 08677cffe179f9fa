using UnityEngine;

/// <summary>
/// Loads the registered data tables from Resources/Data, in the order that they register.
/// </summary>
public class GameDataManager : Singleton<GameDataManager>
{
	private int _dataVersion;

	/// <summary>
	/// The checksums of all the tables loaded, combined.
	/// </summary>
	public string DataVersion
	{
		get { return _dataVersion.ToString("X8"); }
	}

	public void Register(GameDataLoader table)
	{
		TextAsset data = Resources.Load("Data/" + table.TableId()) as TextAsset;
		if( data == null )
		{
			Debug.LogError("Missing data table " + table.TableId());
			return;
		}
		table.Load(data.text);
		_dataVersion ^= table.DataCRC;
	}
}
