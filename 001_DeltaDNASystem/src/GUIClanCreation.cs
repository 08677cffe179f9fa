/// <summary>
/// The clan creation screen.
/// </summary>
public class GUIClanCreation : UIMappings
{
}
