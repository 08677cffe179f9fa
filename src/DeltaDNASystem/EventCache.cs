using System.Collections.Generic;
using DeltaDNA;

namespace DeltaDNASystem
{
	/// <summary>
	/// Sends an event at once when the analytics session has started, and otherwise keeps it until
	/// the session starts.
	/// </summary>
	public static class EventCache
	{
		private static readonly List<GameEvent> _cached = new List<GameEvent>();

		public static void TriggerOrCacheEvent( GameEvent gameEvent )
		{
			if( DeltaDNALogin.HasBeenInitialized() )
			{
				DDNA.Instance.RecordEvent( gameEvent );
			}
			else
			{
				_cached.Add( gameEvent );
			}
		}

		public static void SendCachedEvents()
		{
			foreach( GameEvent gameEvent in _cached )
			{
				DDNA.Instance.RecordEvent( gameEvent );
			}
			_cached.Clear();
		}
	}
}
