/// <summary>
/// The kinds of buff that an entity can give.
/// </summary>
public static class BuffControllerLibrary
{
	public enum BuffType
	{
		Damage,
		BarbedWire
	}
}
