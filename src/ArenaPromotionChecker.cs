/// <summary>
/// Registers the TheaterPromote popup with the queue when one exists; DisplayPopup queues it for
/// showing.
/// </summary>
public class ArenaPromotionChecker : PopupChecker
{
	public ArenaPromotionChecker()
	{
		_popupName = "TheaterPromote";
		if(Singleton<PopupQueue>.Instance != null)
		{
			Singleton<PopupQueue>.Instance.Add(this);
		}
	}

	public void DisplayPopup()
	{
		Singleton<PopupQueue>.Instance.RegisterToDisplay(this);
	}
}
