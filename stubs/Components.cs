// Stand-ins for Unity's rendering, animation and audio components and the editor-only parts
// (SpriteRenderer, Sprite, Animator, AudioSource, AudioClip, Camera, Gizmos, inspector
// attributes): nothing is drawn or heard, each keeps the state the game sets and reads.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class SpriteRenderer : Behaviour
	{
		public Color color = Color.white;
	}

	public class Animator : Behaviour
	{
		public Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public List<string> triggers = new List<string>();
		public void SetTrigger(string name) => triggers.Add(name);
		public void SetBool(string name, bool value) => bools[name] = value;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public int plays;
		public void Play() { isPlaying = true; plays++; }
		public void Stop() => isPlaying = false;
	}

	/// <summary>An orthographic camera over a 1920 x 1080 screen, 100 pixels a world unit.</summary>
	public class Camera : Behaviour
	{
		public const float PixelsPerUnit = 100, Width = 1920, Height = 1080;
		public static Camera main => Player.objects.Where(g => g.tag == "MainCamera" && !g.destroyed && g.activeInHierarchy)
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position
			+ new Vector3((p.x - Width / 2) / PixelsPerUnit, (p.y - Height / 2) / PixelsPerUnit, p.z);
		public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3((p.x - transform.position.x) * PixelsPerUnit + Width / 2,
			(p.y - transform.position.y) * PixelsPerUnit + Height / 2, p.z - transform.position.z);
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspectorAttribute : Attribute { }
}
