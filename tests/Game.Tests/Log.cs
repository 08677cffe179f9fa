using System;
using System.IO;

/// <summary>
/// What the game writes to standard output while an action runs: its log and its analytics.
/// </summary>
public static class Log
{
	public static string During(Action action)
	{
		TextWriter output = Console.Out;
		StringWriter captured = new StringWriter();
		Console.SetOut(captured);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(output);
		}
		return captured.ToString();
	}
}
