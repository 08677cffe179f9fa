/// <summary>
/// One of the tutorials, named by its id.
/// </summary>
public class TutorialDefinition
{
	public readonly string Id;

	public TutorialDefinition( string id )
	{
		Id = id;
	}
}
