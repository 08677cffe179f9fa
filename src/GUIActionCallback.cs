using System;

/// <summary>
/// What a controller node does for an action (a button such as "Submit", or "Click"), as set on
/// the node: the UI function that it runs, as "Category.Function", while its condition state, when
/// it has one, is "Enabled"; the banner option that shows it; and whether holding the button
/// repeats it, first after RepeatDelay, then every RepeatMax seconds, shortening to RepeatMin over
/// RepeatBlendTime.
/// </summary>
[Serializable]
public class GUIActionCallback
{
	public string ActionId;
	public string Function;
	public string Condition;
	public UIControllerBanner.Actions BannerDisplay;
	public bool Repeat;
	public float RepeatDelay;
	public float RepeatMin;
	public float RepeatMax;
	public float RepeatBlendTime;

	public bool IsValidAction( string actionId )
	{
		return ActionId == actionId;
	}

	public bool CanBeTriggered
	{
		get { return string.IsNullOrEmpty( Condition ) || Mapping( Condition ).GetState( Name( Condition ) ) == "Enabled"; }
	}

	public void Execute()
	{
		if( CanBeTriggered && !string.IsNullOrEmpty( Function ) )
		{
			Mapping( Function ).ExecuteFunction( Name( Function ) );
		}
	}

	private static UIMappings Mapping( string path )
	{
		return (UIMappings)UIVariableMappingManager.GetMapping( path.Substring( 0, path.IndexOf( '.' ) ) );
	}

	private static string Name( string path )
	{
		return path.Substring( path.IndexOf( '.' ) + 1 );
	}
}
