/// <summary>
/// An AI opponent from the LocalAI table: the ratings it is chosen for, what it shows, its cards at
/// their levels, and the order it must play them in, when it has one.
/// </summary>
public class LocalAIDefinition
{
	public string Id;
	public int Arena;
	public int PlayerLevel;
	public int DisplayRating;
	public int DisplayId;
	public int RatingRangeStart;
	public int RatingRangeEnd;
	public string ImagePath;
	public FixedFloat PlayerCommandPointMultiplier;
	public FixedFloat PlayerHealthScaleMultiplier;
	public FixedFloat AICommandPointMultiplier;
	public FixedFloat AIHealthScaleMultiplier;
	public string[] Cards;
	public int[] CardLevels;
	public int[] ForcedCardOrder;

	public string DisplayName
	{
		get { return GUIString.GetString( DisplayId ); }
	}
}
