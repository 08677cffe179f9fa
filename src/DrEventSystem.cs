using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The platform layer's UI event system: the UI object that is selected, and the controller's
/// buttons delivered to it. A direction pressed moves the selection to the node found that way,
/// which then scrolls into view; any other button, and a held direction with nowhere to go, reach
/// the selected object.
/// </summary>
public class DrEventSystem
{
	public static DrEventSystem Instance = new DrEventSystem();

	private GameObject _selected;

	public GameObject currentSelectedGameObject
	{
		get { return _selected; }
	}

	public void SetSelectedGameObject( GameObject selected )
	{
		if( selected == _selected )
		{
			return;
		}
		GameObject previous = _selected;
		_selected = selected;
		if( previous != null && previous.GetComponent<Selectable>() != null )
		{
			previous.GetComponent<Selectable>().OnDeselect( new BaseEventData() );
		}
		if( selected != null && selected.GetComponent<Selectable>() != null )
		{
			selected.GetComponent<Selectable>().OnSelect( new BaseEventData() );
		}
	}

	public void SendButton( DrControllerEventData.Button button, DrControllerEventData.ButtonState state )
	{
		if( _selected == null )
		{
			return;
		}
		GUIControllerNode node = _selected.GetComponent<GUIControllerNode>();
		if( node != null && state == DrControllerEventData.ButtonState.Down )
		{
			Selectable next = button == DrControllerEventData.Button.Left ? node.FindSelectableOnLeft() :
				button == DrControllerEventData.Button.Right ? node.FindSelectableOnRight() :
				button == DrControllerEventData.Button.Up ? node.FindSelectableOnUp() :
				button == DrControllerEventData.Button.Down ? node.FindSelectableOnDown() : null;
			if( next != null )
			{
				GUIControllerNode.NavigatingFrom = node;
				SetSelectedGameObject( next.gameObject );
				GUIControllerNode.NavigatingFrom = null;
				GUIControllerNode nextNode = next as GUIControllerNode;
				if( nextNode != null )
				{
					nextNode.SetupVisabilityMovement();
				}
				return;
			}
		}
		IButtonPressedHandler handler = _selected.GetComponent<IButtonPressedHandler>();
		if( handler != null )
		{
			handler.OnControllerPressed( new DrControllerEventData { Action = button, State = state } );
		}
	}

	/// <summary>
	/// Moves the selected node's scroll view on.
	/// </summary>
	public void Update( float elapsedTime )
	{
		GUIControllerNode node = _selected == null ? null : _selected.GetComponent<GUIControllerNode>();
		if( node != null )
		{
			node.UpdateVisabilityMovement( elapsedTime );
		}
	}
}
