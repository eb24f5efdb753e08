// Stand-in for UnityEngine.UI.ScrollRect, VerticalLayoutGroup and UnityEngine.CanvasGroup: no layout is done; they keep their values.
namespace UnityEngine.UI
{
	public class ScrollRect : MonoBehaviour
	{
		public float verticalNormalizedPosition;
		public float horizontalNormalizedPosition;
	}

	public class VerticalLayoutGroup : MonoBehaviour
	{
	}
}

namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}
}
