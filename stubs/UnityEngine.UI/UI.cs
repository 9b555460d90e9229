// Stand-in for UnityEngine.UI (Graphic, MaskableGraphic, Text, Image, Selectable, Button, InputField, ScrollRect, LayoutGroup, GridLayoutGroup): plain data, nothing is drawn.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		Color m_Color = Color.white;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public virtual Material material { get; set; }
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		public virtual string text { get; set; } = string.Empty;
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
	}

	public class Selectable : UIBehaviour
	{
		bool m_Interactable = true;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		/// <summary>
		/// Nothing here raises onClick from input; Unity's Button raises it on a click while
		/// interactable.
		/// </summary>
		ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } }
	}

	public class InputField : Selectable
	{
		public class SubmitEvent : UnityEvent<string>
		{
		}

		string m_Text = string.Empty;
		SubmitEvent m_OnEndEdit = new SubmitEvent();

		public string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
		public SubmitEvent onEndEdit { get { return m_OnEndEdit; } }
	}

	public class ScrollRect : UIBehaviour
	{
		public Vector2 velocity { get; set; }
		public float horizontalNormalizedPosition { get; set; }
	}

	public abstract class LayoutGroup : UIBehaviour
	{
	}

	public class GridLayoutGroup : LayoutGroup
	{
	}
}
