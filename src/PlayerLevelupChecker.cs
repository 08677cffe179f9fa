/// <summary>
/// Responsible for registering when a player is ready to be promoted
/// </summary>
public class PlayerLevelupChecker : PopupChecker
{
    public PlayerLevelupChecker()
    {
        _popupName = "PlayerPromote";
        
        // PopupChecker won't be able to add itself to the PopupQueue immediately, because in some situations PopupQueue won't exist yet - e.g. Milestone popup
        // so we need to handle it specially
        if (Singleton<PopupQueue>.Instance != null)
        {
            Singleton<PopupQueue>.Instance.Add(this);
        }
    }

    /// <summary>
    /// PopupQueue doesn't poll for changes because that would add extra overhead, so we need to manually call this from the Home menu.
    /// </summary>
    public void Update()
    {
        if (RequiresUpdate())
        {
            Singleton<PopupQueue>.Instance.RegisterToDisplay(this);
        }
    }

    /// <summary>
    /// test to see if we have leveled up but have no shown the level up dialog
    /// </summary>
    /// <returns></returns>
    bool RequiresUpdate()
    {
        // Any difference counts, not only Level being above LevelCollected. The popup is queued
        // until ExecuteAction makes the two equal.
        if (Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerInfo.Level != Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerInfo.LevelCollected)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Takes the current Level, so several level-ups made before the popup shows are collected at
    /// once.
    /// </summary>
    public override void ExecuteAction()
    {
        // mark level up as collected
        Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerInfo.LevelCollected = Singleton<PlayerManager>.Instance.DefaultPlayer.PlayerInfo.Level;
    }
}
