// Stand-in for Unity's UI: UnityEngine.Events (UnityEvent) and UnityEngine.UI (Button, RawImage, Text).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> m_listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { m_listeners.Add(call); }
		public void Invoke() { foreach (UnityAction a in m_listeners.ToArray()) a(); }
	}
}

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class RawImage : MonoBehaviour
	{
		public Texture texture;

		/// <summary>Sizes the RectTransform to the texture.</summary>
		public void SetNativeSize()
		{
			// Sets the whole texture size; Unity's also scales it by uvRect.
			if (texture != null && transform is RectTransform r) r.sizeDelta = new Vector2(texture.width, texture.height);
		}
	}
}
