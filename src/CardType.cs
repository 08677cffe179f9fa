/// <summary>
/// What kind of unit a card deploys.
/// </summary>
public enum CardType
{
	Unknown,
	Infantry,
	Vehicle,
	Building,
	AirSupport,
	SeaSupport
}
