/// <summary>
/// No geolocation on PS4
/// </summary>
public class Geolocation_PS4 : Geolocation_Dummy
{

}
