using System;
using UnityEngine;

/// <summary>
/// Runs the automated test named on the command line after "-automatedTest" (Clan runs
/// AutomatedTest_Clan), once the player has loaded.
/// </summary>
public class AutomationModule
{
	private readonly AutomatedTest _test;
	private bool _active;

	private AutomationModule( AutomatedTest test )
	{
		_test = test;
	}

	/// <summary>
	/// Null when the command line names no test.
	/// </summary>
	public static AutomationModule FromCommandLine()
	{
		string[] args = Environment.GetCommandLineArgs();
		int index = Array.IndexOf( args, "-automatedTest" );
		Type test = index >= 0 && index + 1 < args.Length ? Type.GetType( "AutomatedTest_" + args[index + 1] ) : null;
		if( test == null )
		{
			return null;
		}
		Debug.Log( "Automated test " + test.Name );
		return new AutomationModule( (AutomatedTest)Activator.CreateInstance( test ) );
	}

	public void Update( float elapsedTime )
	{
		if( !_active )
		{
			Player player = Singleton<PlayerManager>.Instance == null ? null : Singleton<PlayerManager>.Instance.DefaultPlayer;
			if( player == null || !player.Ready )
			{
				return;
			}
			_active = true;
			_test.Activate();
		}
		_test.Update( elapsedTime );
	}
}
