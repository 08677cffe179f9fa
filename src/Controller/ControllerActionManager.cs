/*
 * Holds one shared set of named controller mappings: single axes, and x/y pairs of axes used as
 * vectors.
 */
using System.Collections.Generic;

namespace Controller
{
	/// <summary>
	/// The controller's action mappings by name: axes, and vectors made of two axes.
	/// </summary>
	public class ControllerActionManager
	{
		public static ControllerActionManager Instance = new ControllerActionManager();

		private readonly Dictionary<string, ControllerActionAxis> _axes = new Dictionary<string, ControllerActionAxis>();
		private readonly Dictionary<string, ControllerActionAxis[]> _vectors = new Dictionary<string, ControllerActionAxis[]>();

		public ControllerActionAxis CreateAxisMapping( string name, bool wraps = false, float speed = 1.0f )
		{
			// Assigning through the indexer replaces any mapping that already has this name. The
			// new axis is returned so the caller can map axes and keys onto it.
			return _axes[name] = new ControllerActionAxis( name, wraps, speed );
		}

		public void CreateVectorMapping( string name, ControllerActionAxis x, ControllerActionAxis y )
		{
			// Stored as a pair, with x at index 0 and y at index 1.
			_vectors[name] = new[] { x, y };
		}
	}
}
