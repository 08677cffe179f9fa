/// <summary>
/// Plain data for one arena, linked to the arenas above and below it; ArenaLevel is ArenaIndex plus
/// one, so index 0 is level 1.
/// </summary>
public class ArenaDefinition 
{
    public int ArenaIndex;
    public string Id;
    public string ArenaArt;
    public bool Available;

    public int ArenaLevel   { get { return ArenaIndex + 1; } }

    public ArenaDefinition  ArenaBelow = null;
    public ArenaDefinition  ArenaAbove = null;
    public int              RatingEntry = 0;
    public int              RatingExitBelow = 0;
    public int              VictorySupplies = 0;
}
