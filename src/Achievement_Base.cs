/// <summary>
/// An achievement's progress, from 0 to 1: the player's stat over the achievement's target.
/// </summary>
public class Achievement_Base
{
	public readonly AchievementDefinition Definition;

	private Achievement_Base( AchievementDefinition definition )
	{
		Definition = definition;
	}

	/// <summary>
	/// Null for an achievement on a stat that the player doesn't have.
	/// </summary>
	public static Achievement_Base Create( AchievementDefinition definition )
	{
		return typeof( PlayerStats ).GetProperty( definition.Stat ) != null && definition.Target > 0 ? new Achievement_Base( definition ) : null;
	}

	public float Progress
	{
		get
		{
			Player player = Singleton<PlayerManager>.Instance.DefaultPlayer;
			if( player == null || !player.Ready )
			{
				return -1;
			}
			int value = (int)typeof( PlayerStats ).GetProperty( Definition.Stat ).GetValue( player.PlayerStats );
			return System.Math.Min( (float)value / Definition.Target, 1.0f );
		}
	}
}
