/*
 * Checks the level list: which buttons open for a saved Level value, which one pulses, how far the
 * list scrolls, and what clicking a level sets before loading goes through the progress bar.
 * ToLevels starts from a fresh save holding only Level and opens the list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	static void ToLevels(int saved)
	{
		Play.Start(("Level", saved));
		Play.Do("wait 2.4", "click Play", "wait 0.2");
	}

	[Fact]
	public void LevelsUpToTheNextAreOpenTheNextPulsesTheListScrollsAndBackOpensTheMenu()
	{
		// Saved 8 means levels up to 9 open; 9 gets the marker image and the only ScalePingPong,
		// and 10 stays locked.
		ToLevels(8);
		Assert.True(Play.Get<Button>("9").interactable);
		Assert.True(Play.Find("9").transform.GetChild(0).GetComponent<Image>().enabled);
		Assert.False(Play.Get<Button>("10").interactable);
		Assert.False(Play.Find("10").transform.GetChild(1).GetComponent<Image>().enabled);
		Assert.Equal(new[] { "9" }, Player.SceneObjects.Where(g => g.GetComponent<ScalePingPong>() != null).Select(g => g.name));
		Play.Do("wait 0.5");
		Assert.True(Play.Find("9").transform.localScale.x > 1);
		// The page holding level 9 puts Content at 1536; the page holding level 16 is 3072 below.
		Assert.Equal(1536f, Play.Get<RectTransform>("Content").anchoredPosition.y);
		Assert.Contains("LogScreen Levels", Play.Log.ToString());
		Play.Do("click Back", "wait 0.1");
		Assert.Contains("scene Menu", Play.Log.ToString());
	}

	[Theory]
	[InlineData(0, "1", 0f)]
	[InlineData(15, "16", 3072f)]
	[InlineData(21, null, 0f)]
	public void TheListScrollsToThePageOfTheNextLevel(int saved, string next, float y)
	{
		ToLevels(saved);
		Assert.Equal(y, Play.Get<RectTransform>("Content").anchoredPosition.y);
		Assert.Equal(next, Player.SceneObjects.FirstOrDefault(g => g.GetComponent<ScalePingPong>() != null)?.name);
		Assert.Equal(saved >= 21, Play.Get<Button>("21").interactable);
	}

	[Fact]
	public void ClickingAnOpenLevelSetsTheGameAndLoadsItThroughTheBar()
	{
		ToLevels(3);
		Play.Get<Button>("4").onClick.Invoke();
		// Level 4 unlocks the first two units (indices 0 and 1) and the first two cannons (indices
		// 10 and 11).
		Assert.Equal(new[] { 1, 1, 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0 }, CharacterChooser.characterIndex);
		Assert.Equal(new[] { 15, 5, 5, 0, 0, 0, 0, 0 }, EnemySpawner.enemyCounts);
		// targetEnemyCount 25 is the sum of the counts 15 + 5 + 5.
		Assert.Equal((25, 40, 4, 1), (EnemySpawner.targetEnemyCount, EnemySpawner.maxEnemyIndex, EnemySpawner.thisLevel, DragDropCannon.levelType));
		var shown = new List<string>();
		// The Percent label is sampled each frame until the BackUp scene is logged; it must run
		// from %25 to %100 without going down.
		while (!Play.Log.ToString().Contains("scene BackUp"))
		{
			shown.Add(Play.Text("Percent"));
			Player.Frame();
		}
		Assert.Equal("%25", shown.First());
		Assert.Equal("%100", shown.Last());
		Assert.Equal(shown.OrderBy(s => int.Parse(s.Substring(1))), shown);
	}

	[Theory]
	[InlineData(8, 4, 3)]
	[InlineData(20, 10, 6)]
	public void TheUnlockMapGrowsInBandsOfThreeLevels(int level, int units, int cannons)
	{
		ToLevels(level - 1);
		Play.Get<Button>(level.ToString()).onClick.Invoke();
		// Indices below units and cannons from index 10 are 1, the rest 0; level 20 gives indices
		// 0 to 9 and 10 to 15.
		Assert.Equal(Enumerable.Range(0, 16).Select(i => i < units || (i >= 10 && i < 10 + cannons) ? 1 : 0), CharacterChooser.characterIndex);
	}
}
