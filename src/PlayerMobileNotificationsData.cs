/*
 * Keeps two notification flags and saves them under fixed keys, with false as the default.
 * AcceptCrateNotificationPopup records that the prompt was shown and what the player chose,
 * requests a save, and refreshes local notifications only when the answer is yes.
 */
using PlayerIOClient;

/// <summary>
/// Data relating to the notifications the player has agreed to.
/// </summary>
public class PlayerMobileNotificationsData
{
    readonly Player _player;
    bool _remindNotificationAppeared;
    bool _allowOpenedCratesNotification;

    public PlayerMobileNotificationsData(Player player)
    {
        _player = player;
    }

    public void Save( DatabaseObject datas )
    {
        datas.Set("RemindNotificationAppeared", _remindNotificationAppeared);
        datas.Set("AllowOpenedCratesNotification", _allowOpenedCratesNotification);
    }
   
    public void Load( DatabaseObject datas )
    {
        _remindNotificationAppeared = datas.GetBool("RemindNotificationAppeared", false);
        _allowOpenedCratesNotification = datas.GetBool("AllowOpenedCratesNotification", false);
    }
    
    public void AcceptCrateNotificationPopup(bool value)
    {
        // Set for either answer, so a refusal still counts as the reminder having appeared.
        _remindNotificationAppeared = true;
        _allowOpenedCratesNotification = value; // false means no, true means yes

        _player.RequestSaveIfDefaultPlayer();

        // If "yes" then refresh local notifications.
        if (value)
        {
            Singleton<NotificationSystem>.Instance.RefreshLocalNotifications();
        }
    }

    //-------------------------------------------------------------------

    public bool RemindNotificationAppeared
    {
        get { return _remindNotificationAppeared; }
    }

    public bool AllowOpenedCratesNotification
    {
        get { return _allowOpenedCratesNotification; }
    }
}
