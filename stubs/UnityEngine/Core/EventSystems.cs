// Plain stand-in for the Unity engine: UnityEngine.EventSystems (the one EventSystem, pointer data and the handler interfaces).
namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		/// <summary>Always there; Engine.Tap selects the tapped button while its onClick runs.</summary>
		public static EventSystem current { get; } = new EventSystem();
		public GameObject currentSelectedGameObject { get; set; }
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem)
		{
		}
	}

	public class PointerEventData : BaseEventData
	{
		public Vector2 position;
		public Camera pressEventCamera;
		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}
	}

	public interface IEventSystemHandler
	{
	}

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler : IEventSystemHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IPointerExitHandler : IEventSystemHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}

	public interface IDragHandler : IEventSystemHandler
	{
		void OnDrag(PointerEventData eventData);
	}
}
