using System;
using PlayerIOClient;

/// <summary>
/// A won crate in one of the player's slots. Once opening starts, it unlocks after the crate's
/// open duration, or at once when it is unlocked now; collecting opens it.
/// </summary>
public class PendingCrate
{
	private readonly CrateDefinition _definition;
	private readonly int _arena;

	public bool Opening;
	public DateTime OpenTime;

	public PendingCrate( CrateDefinition definition, int arena )
	{
		_definition = definition;
		_arena = arena;
	}

	public PendingCrate( DatabaseObject data )
	{
		_definition = GameData<GameData_Crates>.Instance.GetCrate( data.GetString( "Crate" ) );
		_arena = data.GetInt( "Arena", 1 );
		Opening = data.GetBool( "Opening", false );
		OpenTime = new DateTime( data.GetLong( "OpenTime", 0 ) );
	}

	public void Save( DatabaseObject data )
	{
		data.Set( "Crate", _definition.Id );
		data.Set( "Arena", _arena );
		data.Set( "Opening", Opening );
		data.Set( "OpenTime", OpenTime.Ticks );
	}

	public CrateDefinition Definition
	{
		get { return _definition; }
	}

	public int Arena
	{
		get { return _arena; }
	}

	public void StartOpening()
	{
		Opening = true;
		OpenTime = ServerAPI_Time.Now + TimeSpan.FromSeconds( _definition.OpenDuration );
	}

	public void UnlockNow()
	{
		Opening = true;
		OpenTime = ServerAPI_Time.Now;
	}

	public bool IsUnlocked
	{
		get { return Opening && ServerAPI_Time.Now >= OpenTime; }
	}

	/// <summary>
	/// Opens the crate and credits its rewards.
	/// </summary>
	public void Collect()
	{
		Singleton<CrateManager>.Instance.GenerateReward( _definition, _arena );
	}
}
