// Stand-in for the Unity engine's UI, which can't be had here: the values the scripts set, for the
// host to show. Nothing is drawn.
namespace UnityEngine.UI
{
	public class Image : Component
	{
		public float fillAmount = 1f;
		public Sprite sprite;
	}

	public class Text : Component
	{
		public string text = "";
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Component
	{
		public GameObject currentSelectedGameObject { get; private set; }

		public void SetSelectedGameObject( GameObject selected )
		{
			currentSelectedGameObject = selected;
		}
	}
}
