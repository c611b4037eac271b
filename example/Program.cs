// The start: stands in for the Unity player. It registers the game's scenes, seeds Random, loads
// scene 0 and turns typed commands into frames, clicks, taps and drags.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) Do(line);
	}

	/// <summary>A fresh run: the scenes in build order, the layer collision matrix, a seeded Random, scene 0.</summary>
	public static void Start(int seed = 1)
	{
		Player.Reset();
		Scenes.Register();
		UnityEngine.Random.InitState(seed);
		Player.LoadScene(0);
	}

	public static void Do(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		string name = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "wait":
				Player.Run(float.Parse(name, CultureInfo.InvariantCulture));
				break;
			case "click":
				Button button = Find(name)?.GetComponent<Button>();
				if (button == null) Console.WriteLine("no button " + name);
				else if (!button.interactable) Console.WriteLine(name + " can't be pressed");
				else button.onClick.Invoke();
				Player.Frame();
				break;
			case "tap":
				Drag(name, name);
				break;
			case "drag":
				Drag(name, words.Length > 2 ? words[2] : name);
				break;
			case "show":
				GameObject shown = Find(name) ?? Player.SceneObjects.FirstOrDefault(g => g.name == name);
				if (shown == null) Console.WriteLine("no " + name);
				else Show(shown.transform, "");
				break;
			default:
				Console.WriteLine("commands: wait S, click NAME, tap NAME, drag NAME TARGET, show NAME");
				break;
		}
	}

	/// <summary>The active object of that name; "Parent/Child" picks a child of a named parent.</summary>
	static GameObject Find(string path)
	{
		string[] parts = path.Split('/');
		GameObject found = GameObject.Find(parts[0]);
		foreach (string part in parts.Skip(1))
			found = Enumerable.Range(0, found?.transform.childCount ?? 0).Select(i => found.transform.GetChild(i).gameObject)
				.FirstOrDefault(g => g.name == part && g.activeInHierarchy);
		return found;
	}

	/// <summary>A point: "x,y" in world units, or where the named object is.</summary>
	static Vector3? Point(string target)
	{
		string[] xy = target.Split(',');
		if (xy.Length == 2) return new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0);
		return Find(target)?.transform.position;
	}

	/// <summary>Mouse down over the source, a few frames moving to the target, release there; a tap is a drag onto itself.</summary>
	static void Drag(string source, string target)
	{
		Vector3? from = Point(source), to = Point(target);
		if (from == null || to == null || Camera.main == null) { Console.WriteLine("nothing at " + (from == null ? source : target)); return; }
		const int steps = 5;
		for (int i = 0; i <= steps; i++)
		{
			Input.SetMouse(Camera.main.WorldToScreenPoint(Vector3.Lerp(from.Value, to.Value, i / (float)steps)), true);
			Player.Frame();
			if (source == target) break;
		}
		Input.SetMouse(Camera.main.WorldToScreenPoint(to.Value), false);
		Player.Frame();
	}

	static void Show(Transform t, string indent)
	{
		GameObject go = t.gameObject;
		string line = indent + go.name + (go.activeSelf ? "" : " (inactive)");
		if (go.GetComponent<Text>() is Text text) line += " \"" + text.text + "\"";
		if (go.GetComponent<Button>() is Button button) line += button.interactable ? " [button]" : " [button off]";
		if (go.GetComponent<Image>() is Image image && (!image.enabled || image.fillAmount < 1)) line += image.enabled ? $" [fill {image.fillAmount:0.00}]" : " [image off]";
		if (go.GetComponent<AudioSource>() is AudioSource audio && audio.isPlaying) line += " [playing " + audio.clip?.name + "]";
		if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite && !sprite.enabled) line += " [sprite off]";
		if (go.GetComponent<RectTransform>() is RectTransform rect) line += " at " + rect.anchoredPosition;
		else if (go.GetComponent<Collider2D>() != null) line += " at " + t.position;
		Console.WriteLine(line);
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
	}
}
