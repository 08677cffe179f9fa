// Stand-in for UnityEngine.RectTransform and Rect (Unity engine): a UI object's rectangle about
// its object's position. Its anchored position is the object's local position.
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Rect rect;

		public Vector2 anchoredPosition
		{
			// Unlike Unity, anchors and pivot are ignored, so this is simply the local position.
			get { return gameObject.transform.localPosition; }
			set { gameObject.transform.localPosition = new Vector3(value.x, value.y, 0); }
		}

		public void GetWorldCorners(Vector3[] corners)
		{
			// The corners ignore rotation and scale, unlike Unity.
			Vector3 at = gameObject.transform.position;
			corners[0] = new Vector3(at.x + rect.xMin, at.y + rect.yMin, at.z);
			corners[1] = new Vector3(at.x + rect.xMin, at.y + rect.yMax, at.z);
			corners[2] = new Vector3(at.x + rect.xMax, at.y + rect.yMax, at.z);
			corners[3] = new Vector3(at.x + rect.xMax, at.y + rect.yMin, at.z);
		}
	}

	public struct Rect
	{
		public float xMin;
		public float yMin;
		public float xMax;
		public float yMax;

		public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax)
		{
			return new Rect { xMin = xmin, yMin = ymin, xMax = xmax, yMax = ymax };
		}

		public Vector2 min { get { return new Vector2(xMin, yMin); } }
		public Vector2 max { get { return new Vector2(xMax, yMax); } }
		public Vector2 center { get { return new Vector2((xMin + xMax) / 2, (yMin + yMax) / 2); } }
		public float height { get { return yMax - yMin; } }

		public bool Contains(Vector2 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}
	}
}
