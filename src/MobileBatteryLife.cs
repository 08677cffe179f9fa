/// <summary>
/// The device's battery level in percent. A desktop runs on mains power, so it is always full.
/// </summary>
public static class MobileBatteryLife
{
	public static int GetCurrentBatteryLevel()
	{
		return 100;
	}
}
