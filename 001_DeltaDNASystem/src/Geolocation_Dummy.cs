#region

using UnityEngine;

#endregion

/// <summary>
/// Reports failure in Start without calling base.Start. The empty Update replaces the base timeout
/// and callback dispatch.
/// </summary>
public class Geolocation_Dummy : Geolocation_Base
{
    protected override void Start()
    {
        GeolocationFailed("Using dummy. No geolocation.");
    }

    protected override void Update()
    {
        // Do nothing
    }
}
