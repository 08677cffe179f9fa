/// <summary>
/// No geolocation on Steam.
/// </summary>
public class Geolocation_Steam : Geolocation_Dummy
{

}
