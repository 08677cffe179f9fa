/// <summary>
/// Gives its side Points command points every Interval seconds while it runs.
/// </summary>
public class CommandPointGenerator : EntityPlugin< CommandPointGeneratorDefinition >
{
	private FixedFloat _timeTillPoints;

	public override void OnInit()
	{
		_timeTillPoints = Definition.Interval;
	}

	public void UpdateGeneration( FixedFloat elapsedTime )
	{
		_timeTillPoints -= elapsedTime;
		if( _timeTillPoints <= FixedFloat.Zero )
		{
			_timeTillPoints += Definition.Interval;
			Singleton<BattleManager>.Instance.CurrentGame.GetCommandPoints( _entity.Side ).AddPoints( Definition.Points );
		}
	}
}
