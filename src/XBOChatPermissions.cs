/// <summary>
/// Whom the Xbox user may chat with, asked of the platform again after a reset. This machine has
/// no Xbox service, so there is nothing to ask.
/// </summary>
public static class XBOChatPermissions
{
	public static void Reset()
	{
	}
}
