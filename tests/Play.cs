using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the example's host and reads what it shows.</summary>
static class Play
{
	public static StringWriter Log;
	public static readonly float[] Lanes = { 4, 2, 0, -2, -4 };

	// The saved game's file goes to a folder of the tests' own, never into the project.
	static Play() => Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory("lane-defence-tests").FullName);

	/// <summary>A fresh start from an empty saved game, with what the saved game is given to hold.</summary>
	public static void Start(params (string key, int value)[] saved)
	{
		Log = new StringWriter();
		Console.SetOut(Log);
		PlayerPrefs.DeleteAll();
		Host.Start();
		foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands) Host.Do(command);
	}

	public static GameObject Find(string name) =>
		Player.SceneObjects.Where(g => g.name == name).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
	public static T Get<T>(string name) where T : class => Find(name)?.GetComponent<T>();
	public static string Text(string name) => Get<Text>(name).text;
	public static int Count(string name) => Player.SceneObjects.Count(g => g.name == name);

	/// <summary>To a level's character chooser, as a returning player whose saved Level is given.</summary>
	public static void ToLevel(int level, int saved = 0)
	{
		Start(("Level", saved), ("MyFirstGame1", 2));
		Do("wait 2.4", "click Play", "wait 0.2", "click " + level, "wait 2.2");
	}

	/// <summary>Into a running level with these picks.</summary>
	public static DragDropCannon InGame(int level, int saved, params string[] picks)
	{
		ToLevel(level, saved);
		foreach (string pick in picks) Do("click Char_" + pick);
		Do("click Start");
		return Get<DragDropCannon>("Main Camera");
	}

	/// <summary>An enemy sent out as EnemySpawner sends one, into a lane at x.</summary>
	public static Enemy Spawn(int template, int lane, float x)
	{
		Transform enemy = UnityEngine.Object.Instantiate(Find("Enemies").transform.GetChild(template));
		enemy.SetParent(Find("AllEnemies").transform);
		enemy.GetComponent<Enemy>().enabled = true;
		enemy.GetComponent<EnemyAttackController>().enabled = true;
		enemy.GetComponent<Enemy>().speed = 0.4f;
		enemy.position = new Vector3(x, Lanes[lane], 0);
		return enemy.GetComponent<Enemy>();
	}

	public static bool Active(string name) => Find(name)?.activeInHierarchy == true;
}
