#region


#endregion

/// <summary>
/// No geolocation on XBox ONE.
/// </summary>
public class Geolocation_XBO : Geolocation_Dummy
{

}
