/// <summary>
/// The controller that runs the unit.
/// </summary>
public class AIAgentDefinition : EntityPluginDefinition< AIAgentDefinition >
{
	public AIControllerLibrary.AIType AIControllerType;
}
