// Stand-in for the UnityEngine.UI module (Unity engine): the widgets that the game's screens derive
// from, with their navigation as set in the editor (the selectable to each side), and a scroll
// view with its content. Nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		protected enum SelectionState
		{
			Normal,
			Highlighted,
			Pressed,
			Disabled
		}

		public Selectable selectOnLeft;
		public Selectable selectOnRight;
		public Selectable selectOnUp;
		public Selectable selectOnDown;

		protected virtual void OnEnable() { }
		protected virtual void OnDisable() { }
		protected virtual void DoStateTransition(SelectionState state, bool instant) { }
		public virtual void OnSelect(BaseEventData eventData) { DoStateTransition(SelectionState.Highlighted, false); }
		public virtual void OnDeselect(BaseEventData eventData) { DoStateTransition(SelectionState.Normal, false); }
		public virtual void OnPointerDown(PointerEventData eventData) { DoStateTransition(SelectionState.Pressed, false); }
		public virtual Selectable FindSelectableOnLeft() { return selectOnLeft; }
		public virtual Selectable FindSelectableOnRight() { return selectOnRight; }
		public virtual Selectable FindSelectableOnUp() { return selectOnUp; }
		public virtual Selectable FindSelectableOnDown() { return selectOnDown; }
	}

	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
		public bool horizontal;
		public bool vertical = true;
	}
}
