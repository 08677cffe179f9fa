#region

using UnityEngine;

#endregion

/// <summary>
/// Reports failure in Start, after the base start; the base Update hands the failure to the
/// callbacks on the first frame.
/// </summary>
public class Geolocation_Dummy : Geolocation_Base
{
    protected override void Start()
    {
        base.Start();
        GeolocationFailed("Using dummy. No geolocation.");
    }

    protected override void Update()
    {
        base.Update();
    }
}
