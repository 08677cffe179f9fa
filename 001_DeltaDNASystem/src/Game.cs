using UnityEngine;

/// <summary>
/// The running game. In tools mode it is the admin tools, which change other players' records.
/// </summary>
public class Game : MonoBehaviour
{
	public static Game Instance;

	public bool ToolsMode;

	/// <summary>
	/// Frames a second, from the last frame's time.
	/// </summary>
	public float CurrentFPS
	{
		get { return Time.deltaTime > 0 ? 1.0f / Time.deltaTime : 0.0f; }
	}
}
