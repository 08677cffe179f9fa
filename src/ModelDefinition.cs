/// <summary>
/// The art of the unit: its battle model, the model shown in the world and the card picture.
/// </summary>
public class ModelDefinition : EntityPluginDefinition< ModelDefinition >
{
	public string Model;
	public string WorldModel;
	public string CardArt;
}
