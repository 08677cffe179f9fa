// Stand-in for UnityEngine.EventSystems (Unity engine): the data of a UI event and the handler
// interfaces that the game's widgets implement.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
	}

	public class PointerEventData : BaseEventData
	{
		public Vector2 position;
		public float clickTime;
	}

	public interface ISubmitHandler { void OnSubmit(BaseEventData eventData); }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
