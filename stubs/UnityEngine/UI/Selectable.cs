// Stand-in for UnityEngine.UI's Selectable, Button, Scrollbar and InputField (headless): interactable,
// selection (EventSystem.current's selected object), values; draw nothing.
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

	public class Selectable : UIBehaviour, ISelectHandler, IDeselectHandler, IPointerEnterHandler, IPointerExitHandler
	{
		public bool interactable = true;
		public SpriteState spriteState;

		public bool IsInteractable() { return interactable && enabled; }

		public virtual void Select()
		{
			EventSystem es = EventSystem.current;
			if (es != null) es.SetSelectedGameObject(gameObject);
		}


		public virtual void OnSelect(BaseEventData eventData) { }
		public virtual void OnDeselect(BaseEventData eventData) { }
		public virtual void OnPointerEnter(PointerEventData eventData) { }
		public virtual void OnPointerExit(PointerEventData eventData) { }
	}

	public class Button : Selectable { }

	public class Scrollbar : Selectable
	{
		float val;

		public float value { get { return val; } set { val = Mathf.Clamp01(value); } }
	}

	public class InputField : Selectable
	{
		public string text = "";

		public bool isFocused { get { return isSelected && focused; } }
		bool focused;

		public override void Select() { focused = true; base.Select(); }
		public override void OnDeselect(BaseEventData eventData) { focused = false; }
	}
}
