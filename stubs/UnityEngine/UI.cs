// Stand-in for Unity's UI (Text, Image, Button, ScrollRect), UnityEngine.Events and EventSystems.UIBehaviour.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase { }

	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void Invoke(T0 arg) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg); }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public Material material;
	}

	public class Text : Graphic { public string text = ""; }

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public bool IsInteractable() { return interactable; }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	/// <summary>Follows a vertical drag of the finger with its content and reports the move through onValueChanged.</summary>
	public class ScrollRect : UIBehaviour
	{
		public class ScrollRectEvent : UnityEvent<Vector2> { }
		public RectTransform content;
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();
		float lastY;
		bool dragging;

		void Update()
		{
			if (Input.GetMouseButtonDown(0)) { dragging = true; lastY = Input.mousePosition.y; }
			else if (dragging && Input.GetMouseButton(0))
			{
				float dy = Input.mousePosition.y - lastY;
				lastY = Input.mousePosition.y;
				if (dy != 0 && content != null)
				{
					// The content follows the raw vertical drag with no bounds, inertia or
					// sideways movement, unlike Unity's ScrollRect, which stops or springs back at
					// its edges.
					content.anchoredPosition += new Vector2(0, dy);
					onValueChanged.Invoke(content.anchoredPosition);
				}
			}
			else dragging = false;
		}
	}
}
