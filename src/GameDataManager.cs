using UnityEngine;

/// <summary>
/// Loads the registered data tables from Resources/Data, in the order that they register.
/// </summary>
public class GameDataManager : Singleton<GameDataManager>
{
	private int _dataVersion;
	private readonly System.Collections.Generic.Dictionary<string, string> _additionalFiles = new System.Collections.Generic.Dictionary<string, string>();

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

	/// <summary>
	/// Loads a data file that is not a table, kept by its name as text.
	/// </summary>
	public void RegisterAdditionalFile(string name)
	{
		TextAsset data = Resources.Load("Data/" + name) as TextAsset;
		if( data == null )
		{
			Debug.LogError("Missing data file " + name);
			return;
		}
		_additionalFiles[name] = data.text;
	}

	/// <summary>
	/// The text of a registered file, or null.
	/// </summary>
	public string GetAdditionalFile(string name)
	{
		string text;
		return _additionalFiles.TryGetValue(name, out text) ? text : null;
	}
}
