/*
 * These tests drive whole games through the Play helper: they start a level, run scripted commands
 * (waits, drags onto slots, clicks), step single frames, and then read the panels, PlayerPrefs,
 * Time.timeScale, the sound clip and the log text the game leaves behind. They cover three things:
 * winning, the two conditions a win needs, and hearths that sweep an enemy away until a spent
 * hearth loses the game.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class EndTests
{
	[Fact]
	public void KillingTheWholePoolWinsSavesTheLevelAndTheButtonGoesBackToTheLevels()
	{
		Play.InGame(1, 0, "akin");
		// Each drag comes after a 3.2 second wait, so the five placements happen one after another
		// rather than in one frame.
		foreach (string slot in new[] { "0", "6", "12", "18", "24" }) Play.Do("wait 3.2", "drag Spawner_Akin " + slot);
		// Waits in 10 second steps, at most 40 times (400 seconds), and stops as soon as WinPanel
		// shows, so the assert below fails only if no win comes in that span.
		for (int i = 0; i < 40 && !Play.Active("WinPanel"); i++) Play.Do("wait 10");
		Assert.True(Play.Active("WinPanel"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Win", Play.Get<AudioSource>("SoundManager").clip.name);
		// Marks how long the log is now, so the checks below only search text written after the
		// click.
		int seen = Play.Log.ToString().Length;
		// The Levels scene must not be requested within 1.9 seconds of Continue, but must be
		// requested by 2.1 seconds, which pins the delay between those bounds.
		Play.Do("click Continue", "wait 1.9");
		Assert.DoesNotContain("scene Levels", Play.Log.ToString().Substring(seen));
		Play.Do("wait 0.2");
		Assert.Contains("scene Levels", Play.Log.ToString().Substring(seen));
	}

	[Fact]
	public void TheWinNeedsTheTargetDeathsAndAnEmptyPoolAndTheSavedLevelNeverFalls()
	{
		Play.InGame(1, 5, "akin");
		EnemySpawner spawner = Play.Get<EnemySpawner>("EnemySpawner");
		// Setting the count to 25 and reporting a death while the pool still holds enemies gives
		// no win, so the count alone is not enough.
		spawner.destroyedEnemy = 25;
		spawner.EnemyDeath(0);
		Assert.False(Play.Active("WinPanel"));
		spawner.allEnemies.Clear();
		spawner.EnemyDeath(0);
		Assert.True(Play.Active("WinPanel"));
		// Level stays 5, the saved value this game started with, instead of being lowered to 1 by
		// the win.
		Assert.Equal(5, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void AnEnemyAtAHearthSendsItSweepingAndASpentHearthLosesTheGameOnce()
	{
		DragDropCannon game = Play.InGame(1, 0, "akin");
		Enemy first = Play.Spawn(0, 0, -4.5f);
		Transform hearth = Play.Find("Hearths").transform.GetChild(0);
		while (first) Player.Frame();
		Assert.True(hearth.GetComponent<Hearth>().activateFlag);
		Play.Do("wait 0.5");
		Assert.True(hearth.position.x > -5);
		Play.Do("wait 1.6");
		GameObject spent = Play.Find("CloneHeath");
		// Both sides go through ToString, which rounds to two decimals, so small float drift in
		// the position does not fail the check.
		Assert.Equal(new Vector3(-6.5f, 4, 0).ToString(), spent.transform.position.ToString());
		Assert.False(spent.GetComponent<SpriteRenderer>().enabled);
		Play.Do("wait 8");
		Assert.True(hearth.position.x > 41);
		Transform templates = Play.Find("Enemies").transform;
		// Counts the templates under Enemies that still exist, so none of the eight was destroyed
		// by the sweep.
		Assert.Equal(8, Enumerable.Range(0, templates.childCount).Count(i => templates.GetChild(i)));
		EnemySpawner waves = Play.Get<EnemySpawner>("EnemySpawner");
		int spawned = waves.spawnedEnemyCount;
		Play.Do("wait 8");
		Assert.True(waves.spawnedEnemyCount > spawned);
		Assert.DoesNotContain("Exception in EnemySpawner", Play.Log.ToString());
		Assert.False(Play.Active("LosePanel"));
		// Two enemies reach the spent hearth. Within 0.5 seconds the game is lost, time stops, and
		// "LoseEvents" appears exactly once in the log despite the two arrivals.
		Play.Spawn(0, 0, -5);
		Play.Spawn(0, 0, -5);
		Play.Do("wait 0.5");
		Assert.True(Play.Active("LosePanel"));
		Assert.Equal(0, Time.timeScale);
		Assert.Single(Regex.Matches(Play.Log.ToString(), "LoseEvents"));
	}
}
