using UnityEngine;

/// <summary>
/// The local player's pointer over the battle. While a card is selected, the cursor's point
/// shows where it would go: the placement preview and the open spawn area. Letting go plays the
/// card there. The battle camera maps screen points straight onto the field.
/// </summary>
public class BattleInputManager : Singleton<BattleInputManager>
{
	private SpawnPreviewer _previewer;
	private SpawnRegionExcludePreview _regionPreview;

	public void UpdateCursor( FixedVector2 position )
	{
		if( _previewer == null )
		{
			_previewer = new SpawnPreviewer();
			_regionPreview = new SpawnRegionExcludePreview();
		}
		bool selected = Singleton<BattleManager>.Instance.CurrentGame.LocalPlayerBattleCards.SelectedCard != null;
		_previewer.SetActive( selected );
		_regionPreview.SetActive( selected );
		_previewer.Update( position );
		_regionPreview.Update();
	}

	/// <summary>
	/// The cursor is hidden while the preview draws a target in its place.
	/// </summary>
	public void HideStateUpdated()
	{
		Cursor.visible = _previewer == null || !_previewer.HideCursor;
	}

	/// <summary>
	/// Plays the selected card at the screen point, counting its use, drawing the next card into its
	/// slot and telling the tutorial, and clears the selection.
	/// </summary>
	public void SpawnSelectedAtScreenPos( Vector2 screenPosition )
	{
		BattleRoom room = Singleton<BattleManager>.Instance.CurrentGame;
		Card card = room.LocalPlayerBattleCards.SelectedCard;
		if( card != null )
		{
			Vector3 world = Singleton<BattleEnvironmentManager>.Instance.BattleCamera.ViewportToWorldPoint( new Vector3( screenPosition.x, 0, screenPosition.y ) );
			if( room.DeployCard( room.LocalPlayerSide, card.CardDefinition, card.Level, new FixedVector2( FixedFloat.FromFloat( world.x ), FixedFloat.FromFloat( world.z ) ) ) )
			{
				Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerStats.RecordCardUsed( card.Id );
				room.LocalPlayerBattleCards.CardPlayed( card );
				Singleton<TutorialManager>.Instance.OnGUIEvent( "UnitPlaced" );
			}
			room.LocalPlayerBattleCards.SelectedCard = null;
			UpdateCursor( new FixedVector2( FixedFloat.FromFloat( world.x ), FixedFloat.FromFloat( world.z ) ) );
		}
	}
}
