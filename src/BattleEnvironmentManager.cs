using UnityEngine;

/// <summary>
/// The arena that battles are fought in. SetArena builds the arena's layout objects from the
/// ArenaLayout table (tower and support positions, unit facing, cursor area, then one Levels
/// entry per region or lane) under "BattleEnvironment/ArenaLogic", and has the arena logic read
/// them. The battle view's cameras, its world labels' root "WorldUI/HudText" and the four spawn
/// area highlights under "PlayerVisualOrientation/SpawnArea" are made once.
/// </summary>
public class BattleEnvironmentManager : Singleton<BattleEnvironmentManager>
{
	private class ArenaLayout : GameDataLoader
	{
		public GameObject Root;

		public override string TableId()
		{
			return "ArenaLayout";
		}

		public override void LoadEntry()
		{
			Root = new GameObject( "BattleEnvironment" );
			GameObject logic = Child( Root, "ArenaLogic" );

			BattleTowerPosition towers = Child( logic, "Positions" ).AddComponent<BattleTowerPosition>();
			towers.CrownTowerPosition = GetFixedVector3( "CrownTowerPosition" );
			towers.Tower1Position = GetFixedVector3( "Tower1Position" );
			towers.Tower2Position = GetFixedVector3( "Tower2Position" );
			towers.SeaSupportLocation = GetFixedVector3( "SeaSupportLocation" );
			Child( logic, "SeaSupportLocator" ).transform.position = towers.SeaSupportLocation;
			Child( logic, "UnitOrientation" ).AddComponent<BattleUnitOrientation>().Rotation = GetFixedFloat( "UnitRotation" );
			Child( logic, "CursorRegion" ).AddComponent<ControllerCursorRegion>().Extents = GetRects( "Extents" )[0];

			for( int i = 0; i < NumLevels; i++ )
			{
				SetParsingLevel( i );
				if( HasValue( "Channel" ) )
				{
					BattleChannel channel = Child( logic, GetString( "Channel" ) ).AddComponent<BattleChannel>();
					FixedVector2[] points = GetFixedVector2Array( "Points" );
					FixedFloat width = GetFixedFloat( "Width" );
					channel.Points = new BattleChannel.BattleChannelPoint[points.Length];
					for( int p = 0; p < points.Length; p++ )
					{
						channel.Points[p].Centre = points[p];
						channel.Points[p].Width = width;
					}
				}
				else
				{
					BattleRegion region = Child( logic, GetString( "Region" ) ).AddComponent<BattleRegion>();
					region.Type = GetEnum<BattleRegion.RegionType>( "Type", BattleRegion.RegionType.Spawn );
					region.LinkedTo = GetString( "LinkedTo" );
					region.Rects = GetRects( "Rects" );
				}
			}
		}

		// Each rectangle is four numbers: min x, min y, max x, max y.
		private FixedRect[] GetRects( string column )
		{
			FixedVector2[] corners = GetFixedVector2Array( column );
			FixedRect[] rects = new FixedRect[corners.Length / 2];
			for( int i = 0; i < rects.Length; i++ )
			{
				rects[i].min = corners[2 * i];
				rects[i].max = corners[2 * i + 1];
			}
			return rects;
		}

		private static GameObject Child( GameObject parent, string name )
		{
			GameObject child = new GameObject( name );
			child.transform.SetParent( parent.transform, false );
			return child;
		}
	}

	private GameObject _environment;
	private int _arena;
	private bool _layoutRegistered;

	public Camera BattleCamera;

	private GameObject[] _scene;

	public override void Init()
	{
		BattleCamera = new GameObject( "BattleCamera" ).AddComponent<Camera>();
		GameObject worldUI = new GameObject( "WorldUI" );
		new GameObject( "HudText" ).transform.SetParent( worldUI.transform, false );
		GameObject orientation = new GameObject( "PlayerVisualOrientation" );
		_scene = new[] { BattleCamera.gameObject, new GameObject( "UICamera" ).AddComponent<Camera>().gameObject, worldUI, orientation };
		GameObject spawnArea = new GameObject( "SpawnArea" );
		spawnArea.transform.SetParent( orientation.transform, false );
		for( int i = 1; i <= 4; i++ )
		{
			GameObject highlight = (GameObject)GameObject.Instantiate( ResourceUtil.Load( "3D/Models/Props/SpawnArea_0" + i ) );
			highlight.name = "SpawnArea_0" + i;
			highlight.SetActive( false );
			highlight.transform.SetParent( spawnArea.transform, false );
		}
	}

	/// <summary>
	/// The battle's scene goes with the manager.
	/// </summary>
	public override void Shutdown()
	{
		foreach( GameObject part in _scene )
		{
			GameObject.Destroy( part );
		}
		if( _environment != null )
		{
			GameObject.Destroy( _environment );
		}
	}

	/// <summary>
	/// Builds the arena's layout again when the arena changes or force is set.
	/// </summary>
	public void SetArena( int arena, bool force )
	{
		if( _environment != null && arena == _arena && !force )
		{
			return;
		}
		_arena = arena;
		if( _environment != null )
		{
			GameObject.Destroy( _environment );
		}

		// The table counts once in the data version, however often the layout is built.
		ArenaLayout layout = new ArenaLayout();
		if( _layoutRegistered )
		{
			layout.Load( ( (TextAsset)Resources.Load( "Data/" + layout.TableId() ) ).text );
		}
		else
		{
			Singleton<GameDataManager>.Instance.Register( layout );
			_layoutRegistered = true;
		}
		_environment = layout.Root;
		if( Singleton<ArenaLogicManager>.Instance != null )
		{
			Singleton<ArenaLogicManager>.Instance.ArenaLogic = new ArenaLogic( GameObject.Find( "BattleEnvironment/ArenaLogic" ) );
		}
	}
}
