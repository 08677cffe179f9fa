/// <summary>
/// The options screen. SupportURL is read from the ConfigurationParameters table.
/// </summary>
public class GUIOptions : UIMappings
{
	public static string SupportURL;
}
