using System.Collections.Generic;

/// <summary>
/// The tools' queue of processes. Once told to run, it runs them one after another, each until it
/// has finished, and stops after the last.
/// </summary>
public class ToolManager : Singleton<ToolManager>
{
	public class ToolProcessList
	{
		private readonly List<ToolProcess_Base> _processes = new List<ToolProcess_Base>();

		public int ProcessCount
		{
			get { return _processes.Count; }
		}

		public ToolProcess_Base GetProcess( int index )
		{
			return _processes[index];
		}

		public void Add( ToolProcess_Base process )
		{
			_processes.Add( process );
		}

		public void Clear()
		{
			_processes.Clear();
		}

		/// <summary>
		/// Advances the first process that hasn't finished; true once all have.
		/// </summary>
		public bool UpdateState()
		{
			ToolProcess_Base current = _processes.Find( process => !process.Finished );
			if( current != null )
			{
				current.UpdateState();
			}
			return _processes.TrueForAll( process => process.Finished );
		}
	}

	public readonly ToolProcessList ProcessList = new ToolProcessList();
	public bool Running;

	public void Update()
	{
		if( Running && ProcessList.UpdateState() )
		{
			Running = false;
		}
	}

	public void Promote( string playerId )
	{
		ProcessList.Add( new ToolProcess_Promote( playerId ) );
	}

	public void Demote( string playerId )
	{
		ProcessList.Add( new ToolProcess_Demote( playerId ) );
	}

	public void DemoteLeader( string playerId )
	{
		ProcessList.Add( new ToolProcess_Demote( playerId, true ) );
	}

	public void KickPlayerFromClan( string playerId )
	{
		ProcessList.Add( new ToolProcess_KickPlayerFromClan( playerId ) );
	}
}
