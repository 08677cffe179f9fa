/// <summary>
/// The platform layer's haptics. No device is attached here, so a haptic only counts its
/// triggers.
/// </summary>
public class DrHaptics
{
	public class HapticsManager : Singleton<HapticsManager>
	{
	}

	public class HapticDefinition
	{
		public int TriggerCount;

		public void Trigger()
		{
			TriggerCount++;
		}
	}
}
