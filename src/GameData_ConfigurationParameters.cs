/*
 * Copies the support URL from the ConfigurationParameters entry into the static
 * GUIOptions.SupportURL on each load.
 */
using UnityEngine;

public class GameData_ConfigurationParameters : GameData<GameData_ConfigurationParameters> {
	public GameData_ConfigurationParameters() {}

	public override string TableId()
	{
		return "ConfigurationParameters";
	}

	public override void LoadEntry()
	{
		GUIOptions.SupportURL = GetString("SupportURL");
	}
}
