using System.Collections.Generic;

/// <summary>
/// The stats that a kind of card shows on its information screen, in order.
/// </summary>
public class CardStatDisplay
{
	public class DisplayedStat
	{
		public CardStat.StatType Type;
	}

	public readonly List<DisplayedStat> DisplayedStats = new List<DisplayedStat>();
}
