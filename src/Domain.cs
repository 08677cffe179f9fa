using System;

/// <summary>
/// Where a unit is, or what an impact can reach. An impact reaches a unit when the two share a
/// flag.
/// </summary>
[Flags]
public enum Domain
{
	Land = 1,
	Sea = 2,
	Air = 4
}
