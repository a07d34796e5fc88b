// Stand-in for UnityEngine.UI's Selectable, Button, Scrollbar and InputField (headless): interactable,
// selection (EventSystem.current's selected object), values, a button's onClick calls; draw nothing.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[Serializable]
	public struct SpriteState
	{
		public Sprite highlightedSprite;
		public Sprite pressedSprite;
		public Sprite disabledSprite;
	}

	public class Selectable : UIBehaviour, ISelectHandler, IDeselectHandler
	{
		public bool interactable = true;
		public SpriteState spriteState;

		public virtual void Select()
		{
			EventSystem es = EventSystem.current;
			if (es != null) es.SetSelectedGameObject(gameObject);
		}

		public virtual void OnSelect(BaseEventData eventData) { }
		public virtual void OnDeselect(BaseEventData eventData) { }
	}

	// onClick: what the inspector's On Click list calls (the host adds the calls).
	public class Button : Selectable, ISubmitHandler
	{
		public class ButtonClickedEvent
		{
			readonly System.Collections.Generic.List<Events.UnityAction> calls = new System.Collections.Generic.List<Events.UnityAction>();

			public void AddListener(Events.UnityAction call) { calls.Add(call); }
			public void Invoke() { foreach (Events.UnityAction call in calls.ToArray()) call(); }
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		// Submit presses the button, as a click does.
		public virtual void OnSubmit(BaseEventData eventData)
		{
			if (IsActive() && interactable)
				onClick.Invoke();
		}
	}

	public class Scrollbar : Selectable
	{
		float val;

		public float value { get { return val; } set { val = Mathf.Clamp01(value); } }
	}

	// Focused (typed into) from its selection until it is deselected or Return ends the edit, which
	// calls what the inspector's On End Edit list holds (onEndEdit; the host adds the calls).
	public class InputField : Selectable
	{
		public class SubmitEvent
		{
			readonly System.Collections.Generic.List<Events.UnityAction<string>> calls = new System.Collections.Generic.List<Events.UnityAction<string>>();

			public void AddListener(Events.UnityAction<string> call) { calls.Add(call); }
			public void Invoke(string value) { foreach (Events.UnityAction<string> call in calls.ToArray()) call(value); }
		}

		public string text = "";
		public SubmitEvent onEndEdit = new SubmitEvent();
		bool focused;

		void Update()
		{
			if (isFocused && Input.GetKeyDown(KeyCode.Return))
			{
				focused = false;
				onEndEdit.Invoke(text);
			}
		}

		public bool isFocused
		{
			get { return focused && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject; }
		}

		public override void OnSelect(BaseEventData eventData) { focused = true; }
		public override void OnDeselect(BaseEventData eventData) { focused = false; }
	}
}
