using DeltaDNA;

namespace DeltaDNASystem
{
	/// <summary>
	/// Starts the analytics session once the player is known; events sent before that wait in the
	/// EventCache.
	/// </summary>
	public class DeltaDNALogin : Singleton<DeltaDNALogin>
	{
		private bool _initialized;

		public static bool HasBeenInitialized()
		{
			return Instance != null && Instance._initialized;
		}

		public void DelayedInit()
		{
			if( !_initialized )
			{
				_initialized = true;
				EventCache.SendCachedEvents();
			}
		}
	}
}
