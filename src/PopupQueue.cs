/*
 * Shows registered popups one at a time. A checker must first be added to the known list before it
 * can be registered to wait. Each Update opens the oldest waiting popup once nothing else is
 * showing.
 */
using System.Collections.Generic;

public class PopupQueue : Singleton<PopupQueue>
{
	public PopupQueue()
	{
	
	}

	public void Add(PopupChecker popup)
	{
		if(!_popupsList.Contains(popup))
		{
			_popupsList.Add(popup);
		}
	}

	public void RegisterToDisplay(PopupChecker popup)
	{
		if(_popupsList.Contains(popup) && !_waitingForDisplay.Contains(popup))
		{
			_waitingForDisplay.Add(popup);
		}
	}

	public void Update()
	{
		_freeToDisplay = true;

		// Nothing opens while the card promotion UI or any known popup is visible.
		if (_waitingForDisplay.Count == 0 || GUIHelper.IsUIVisble("CardPromote"))
		{
			_freeToDisplay = false;
		}
		else
		{
			foreach(PopupChecker popup in _popupsList)
			{
				if(GUIHelper.IsUIVisble(popup.PopupName))
				{
					_freeToDisplay = false;
					break;
				}
			}
		}

		if(_freeToDisplay)
		{
			GUIHelper.SetUIVisible(_waitingForDisplay[0].PopupName, true);
			_waitingForDisplay[0].ExecuteAction();
			_waitingForDisplay.RemoveAt(0);
		}
	}

	private List<PopupChecker> _popupsList = new List<PopupChecker>();
	private List<PopupChecker> _waitingForDisplay = new List<PopupChecker>();
	private bool _freeToDisplay = true;
}
