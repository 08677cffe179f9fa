/// <summary>
/// No geolocation on IOS.
/// </summary>
public class Geolocation_IOS : Geolocation_Dummy
{

}
