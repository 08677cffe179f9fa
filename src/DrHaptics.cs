/// <summary>
/// The platform layer's haptics. No device is attached here, so a haptic does nothing.
/// </summary>
public class DrHaptics
{
	public class HapticsManager : Singleton<HapticsManager>
	{
	}

	public class HapticDefinition
	{
		public void Trigger()
		{
		}
	}
}
