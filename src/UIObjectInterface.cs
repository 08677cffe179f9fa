/// <summary>
/// Something that the screens can bind to, such as a mapping or an entry of a list.
/// </summary>
public class UIObjectInterface
{
}
