/*
 * Lets a battle card be dragged out and played. A drag that begins while the node's "Click"
 * responder can trigger selects the card. Ending that drag after more than _minValidDragTime
 * spawns the selected card at the release point.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUIDraggableBattleCard : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
	private float _dragStartTime;
	private GUIActionCallback _guiActionCallback;
	private float _minValidDragTime = 0.25f;

	private void Start()
	{
		GetActionCallback();
	}
    
    public virtual void OnBeginDrag(PointerEventData eventData)
	{
		// A drag begun while the card can't be played never lasts long enough to play it.
		_dragStartTime = float.MaxValue;
		if (_guiActionCallback != null && _guiActionCallback.CanBeTriggered == true)
		{
            // The drag is timed from the click time, so the duration counts from the press.
            _dragStartTime = eventData.clickTime;

            var card = GetBattleCard();
			if (card != null)
			{
				Singleton<BattleManager>.Instance.CurrentGame.LocalPlayerBattleCards.SelectedCard = card;
			}
		}
	}
    
    public virtual void OnDrag(PointerEventData eventData)
    {
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
        if (_guiActionCallback != null && _guiActionCallback.CanBeTriggered == true)
        {
            var dt = Time.unscaledTime - _dragStartTime;
            if (dt > _minValidDragTime)
            {
                Singleton<BattleInputManager>.Instance.SpawnSelectedAtScreenPos(eventData.position);
            }
        }
    }
    
    private Card GetBattleCard()
    {
        UIVariableObject variableObject = GetComponent<UIVariableObject>();
        if (variableObject != null)
        {
        	// The UIVariableObject index chooses which local player card this object shows.
        	return Singleton<BattleManager>.Instance.CurrentGame.LocalPlayerBattleCards.GetCard(variableObject.VariableIndex);
        }
        return null;
    }

    private void GetActionCallback()
	{
		var node = GetComponent<GUIControllerNode>();
		if (node != null)
		{
			// There is no break, so when several responders are "Click" the last one is kept.
			for (int i = 0; i < node.EventResponders.Length; ++i)
			{
				if (node.EventResponders[i].ActionId == "Click")
				{
					_guiActionCallback = node.EventResponders[i];
				}
			}
		}
	}
}
