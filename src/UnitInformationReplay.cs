using UnityEngine;

/// <summary>
/// A recorded demonstration of a unit, shown on its information screen.
/// </summary>
public class UnitInformationReplay : Object
{
}
