// Stand-in for UnityEngine.EventSystems (headless): EventSystem (current, selected object), the event data,
// the handler interfaces, ExecuteEvents (calls a handler on each matching component of an object) and
// the input modules (Submit to the selected object). Pointer hits on the screen are not computed (nothing is drawn); the host or the game
// delivers events through ExecuteEvents.
namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		public bool IsActive() { return enabled && gameObject != null && gameObject.activeInHierarchy; }
	}

	public class EventSystem : UIBehaviour
	{
		static EventSystem currentSystem;
		GameObject selected;

		public static EventSystem current { get { return currentSystem != null ? currentSystem : null; } }

		public EventSystem() { if (currentSystem == null) currentSystem = this; }

		void OnEnable() { if (currentSystem == null) currentSystem = this; }

		public GameObject currentSelectedGameObject { get { return selected; } }

		public void SetSelectedGameObject(GameObject go) { SetSelectedGameObject(go, new BaseEventData(this)); }

		public void SetSelectedGameObject(GameObject go, BaseEventData data)
		{
			if (selected == go) return;
			GameObject old = selected;
			selected = go;
			if (old != null) ExecuteEvents.Execute(old, data, ExecuteEvents.deselectHandler);
			if (go != null) ExecuteEvents.Execute(go, data, ExecuteEvents.selectHandler);
		}

		void Update()
		{
			foreach (BaseInputModule m in GetComponents<BaseInputModule>())
				if (m.enabled) { m.Process(); break; }
		}
	}

	public abstract class BaseInputModule : UIBehaviour
	{
		public EventSystem eventSystem { get { return GetComponent<EventSystem>() ?? EventSystem.current; } }
		public abstract void Process();
	}

	public abstract class PointerInputModule : BaseInputModule { }

	// Without drawing there is nothing under the pointer; Process sends Submit (the input manager's
	// "Submit" button) to the selected object.
	public class StandaloneInputModule : PointerInputModule
	{
		public override void Process()
		{
			GameObject selected = eventSystem.currentSelectedGameObject;
			if (selected != null && Input.GetButtonDown("Submit"))
				ExecuteEvents.Execute(selected, new BaseEventData(eventSystem), ExecuteEvents.submitHandler);
		}
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left = 0, Right = 1, Middle = 2 }

		public InputButton button;
		public Vector2 scrollDelta;

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
	public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static readonly EventFunction<IPointerEnterHandler> pointerEnterHandler = (h, d) => h.OnPointerEnter((PointerEventData)d);
		public static readonly EventFunction<IPointerExitHandler> pointerExitHandler = (h, d) => h.OnPointerExit((PointerEventData)d);
		public static readonly EventFunction<IPointerDownHandler> pointerDownHandler = (h, d) => h.OnPointerDown((PointerEventData)d);
		public static readonly EventFunction<IScrollHandler> scrollHandler = (h, d) => h.OnScroll((PointerEventData)d);
		public static readonly EventFunction<ISelectHandler> selectHandler = (h, d) => h.OnSelect(d);
		public static readonly EventFunction<IDeselectHandler> deselectHandler = (h, d) => h.OnDeselect(d);
		public static readonly EventFunction<ISubmitHandler> submitHandler = (h, d) => h.OnSubmit(d);

		// Calls the handler on every enabled component of the object that implements T; true if any did.
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			if (target == null || !target.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in target.GetComponents<Component>())
			{
				if (!(c is T) || c == null) continue;
				Behaviour b = c as Behaviour;
				if (b != null && !b.enabled) continue;
				functor((T)(object)c, eventData);
				any = true;
			}
			return any;
		}
	}
}
