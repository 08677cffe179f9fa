/// <summary>
/// Marks the rolling charge, whose motion AIPanjandrum drives; pushes from other units don't move
/// it.
/// </summary>
public class Panjandrum : EntityPlugin< PanjandrumDefinition >
{
}
