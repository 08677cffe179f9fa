// Stand-in for the UnityEngine.UI module (Unity engine): the widgets that the game's screens derive
// from. Nothing is drawn.
namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
	}
}
