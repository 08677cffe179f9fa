/// <summary>
/// The clan customisation editor: the customisation being edited, by number, which a new clan
/// takes.
/// </summary>
public class GUIClanCustomisationEditor : UIMappings
{
	public static GUIClanCustomisationEditor Instance = new GUIClanCustomisationEditor();

	public int EditingCustomisation;

	private enum Values
	{
		Customisation
	}

	public GUIClanCustomisationEditor()
	{
		AddValues( typeof( Values ), value => EditingCustomisation, ( value, set ) => EditingCustomisation = (int)set );
	}
}
