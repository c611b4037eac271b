// Stand-in for Unity's UI and event system parts that the game uses (Text, Image, Button,
// ScrollRect, UnityEvent): each keeps its state; ScrollRect moves its content by its velocity.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		internal UnityEvent Copy()
		{
			var copy = (UnityEvent)MemberwiseClone();
			copy.listeners = new List<UnityAction>(listeners);
			return copy;
		}
		public void RemoveAllListeners() => listeners.Clear();
		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray()) call();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public float fillAmount = 1;
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	/// <summary>Moves content by velocity each frame in unscaled time, the velocity decaying as Unity's inertia does.</summary>
	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
		public Vector2 velocity;
		public float decelerationRate = 0.135f;

		void LateUpdate()
		{
			if (content == null) return;
			float dt = Time.unscaledDeltaTime;
			content.anchoredPosition = content.anchoredPosition + velocity * dt;
			velocity = velocity * (float)Math.Pow(decelerationRate, dt);
		}
	}
}
