namespace Controller
{
	/// <summary>
	/// A controller's axes.
	/// </summary>
	public enum Axis
	{
		LeftXAxis,
		LeftYAxis,
		RightXAxis,
		DPadXAxis,
		DPadYAxis
	}
}
