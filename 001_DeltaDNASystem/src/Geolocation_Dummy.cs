#region

using UnityEngine;

#endregion

/// <summary>
/// Reports failure in Start without calling base.Start; the base Update hands the failure to the
/// callbacks on the first frame.
/// </summary>
public class Geolocation_Dummy : Geolocation_Base
{
    protected override void Start()
    {
        GeolocationFailed("Using dummy. No geolocation.");
    }

    protected override void Update()
    {
        base.Update();
    }
}
