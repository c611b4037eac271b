/*
 * Drives whole games through Play's scripted commands (click, wait, drag, tap) and checks the
 * scene objects, coin counters and time scale. Each test starts from a fresh saved game, so no
 * state carries between tests. Most tests reach the character chooser with Play.ToLevel or a
 * running level with Play.InGame; the tutorial test starts plain with Play.Start instead, because
 * the saved MyFirstGame1 value that ToLevel writes keeps the tutorial out of the other tests.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Picked characters are copied under this object. Its order of children is the pick order that
	/// later decides the spawner order in GamePanel.
	/// </summary>
	static Transform Picks => Play.Find("Picks").transform;

	[Fact]
	public void PicksAreAddedOnceRemovedByPressingAndStartMovesTheirSpawnersIntoTheGame()
	{
		// Saved level 18 lets level 19 open with every character unlocked, so Char_okcu's lock
		// (child 2) is hidden and its price label reads 30.
		Play.ToLevel(19, 18);
		Assert.Equal("30", Play.Find("Char_okcu").transform.GetChild(3).GetChild(0).GetComponent<Text>().text);
		Assert.False(Play.Find("Char_okcu").transform.GetChild(2).gameObject.activeSelf);
		// Char_akin is clicked twice but must show up in Picks only once.
		Play.Do("click Char_akin", "click Char_akin", "click Char_guc");
		Assert.Equal(new[] { "Char_akin", "Char_guc" }, Enumerable.Range(0, Picks.childCount).Select(i => Picks.GetChild(i).name));
		// Clicking the copy under Picks removes it; the short wait lets the removal finish before
		// the count is read.
		Play.Do("click Picks/Char_akin", "wait 0.1");
		Assert.Equal(1, Picks.childCount);
		// With a single pick, Start must leave the chooser open; a second pick is added before
		// Start is tried again.
		Play.Do("click Start");
		Assert.True(Play.Active("CharacterChooser"));
		Play.Do("click Char_okcu", "click ListDown", "wait 0.2");
		Assert.True(Play.Get<RectTransform>("List").anchoredPosition.y > 0);
		Play.Do("click Start");
		Assert.False(Play.Active("CharacterChooser"));
		// Spawners follow pick order: guc was picked before okcu.
		Assert.Equal(new[] { "Spawner_Guc", "Spawner_Okcu" }, Enumerable.Range(0, Play.Find("GamePanel").transform.childCount).Select(i => Play.Find("GamePanel").transform.GetChild(i).name));
		// A normal level starts with 50 coins and time running.
		Assert.Equal(50, Play.Get<DragDropCannon>("Main Camera").coin);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void LockedCharactersCannotBePickedAndTheTableHoldsSeven()
	{
		Play.ToLevel(1);
		Transform list = Play.Find("List").transform;
		// On level 1 with nothing saved, only these two buttons in List can be clicked.
		Assert.Equal(new[] { "Char_akin", "Char_yavas" }, Enumerable.Range(0, list.childCount).Select(list.GetChild).Where(c => c.GetComponent<Button>().interactable).Select(c => c.name));
		Assert.True(Play.Find("Char_okcu").transform.GetChild(2).gameObject.activeSelf);
		Play.Do("click Char_okcu");
		Assert.Equal(0, Picks.childCount);
		// Nine characters are clicked on an open level, but the table stops at seven.
		Play.ToLevel(20, 19);
		foreach (string id in new[] { "akin", "okcu", "topcu", "kumbara", "yavas", "yapiskan", "bomba", "guc", "etiket" }) Play.Do("click Char_" + id);
		Assert.Equal(7, Picks.childCount);
	}

	[Fact]
	public void TheFirstGameWalksThroughTheTutorial()
	{
		// No MyFirstGame1 is saved here, so level 1 opens with the tutorial.
		Play.Start();
		Play.Do("wait 2.4", "click Play", "wait 0.2", "click 1", "wait 2.2");
		Assert.Equal(new[] { "Spawner_Akin", "Spawner_Kumbara" }, Enumerable.Range(0, 2).Select(i => Play.Find("GamePanel").transform.GetChild(i).name));
		// The tutorial game starts with 150 coins and time stopped until Pass is clicked.
		Assert.Equal(150, Play.Get<DragDropCannon>("Main Camera").coin);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("Drag a soldier onto the board.", Play.Text("TutorialText"));
		// The Kumbara spawner stays undraggable until a first unit has been placed.
		Assert.False(Play.Get<BoxCollider2D>("Spawner_Kumbara").enabled);
		Play.Do("click Pass");
		Assert.Equal(1, Time.timeScale);
		Play.Do("drag Spawner_Akin 12", "wait 0.1");
		Assert.Equal("The money box is open now.", Play.Text("TutorialText"));
		Assert.True(Play.Get<BoxCollider2D>("Spawner_Kumbara").enabled);
		Play.Do("click Pass");
		Assert.Equal("A money box earns coins while it stands.", Play.Text("TutorialText"));
		Play.Do("click Pass", "drag Spawner_Kumbara 13", "wait 0.1");
		Assert.Equal("Coins buy more units.", Play.Text("TutorialText"));
		Play.Do("click Pass");
		// Asking for step 0 again after the tutorial is finished must not reopen its panel or stop
		// time.
		Play.Get<TutorialManager>("TutorialManager").ShowTutorial(0);
		Assert.False(Play.Active("TutorialPanel"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void DroppingOnASlotPlacesAndChargesAndTheSpawnerRefills()
	{
		DragDropCannon game = Play.InGame(1, 0, "akin");
		Assert.Equal("20", Play.Find("Spawner_Akin").transform.GetChild(1).GetChild(0).GetComponent<Text>().text);
		Play.Do("drag Spawner_Akin 12", "wait 0.1");
		Unit unit = Play.Find("12").transform.GetChild(2).GetComponent<Unit>();
		Assert.True(unit.GetComponent<SpriteRenderer>().enabled);
		// Placing Akin costs 20 of the 50 starting coins, leaving 30.
		Assert.Equal(30, game.targetCoin);
		Assert.True(unit.GetComponent<AttackController>().enabled);
		Assert.False(Play.Get<Spawner>("Spawner_Akin").isActive);
		// The spawner refills within 3 seconds, and by then the unit sits exactly on slot 12.
		Play.Do("wait 3");
		Assert.Equal(Play.Find("12").transform.position.ToString(), unit.transform.position.ToString());
		Assert.True(Play.Get<Spawner>("Spawner_Akin").isActive);
		Play.Do("drag Spawner_Akin 13", "wait 0.1");
		Assert.True(Play.Find("Spawner_Akin").transform.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void WhileDraggingTheSlotsRowAndColumnLightUp()
	{
		Play.InGame(1, 0, "akin");
		Camera camera = Camera.main;
		Vector3 from = Play.Find("Spawner_Akin").transform.position, to = Play.Find("14").transform.position;
		// Six mouse positions from the spawner to slot 14 with the button held, one frame each,
		// simulate a drag; the two extra frames let the highlights update.
		for (int i = 0; i <= 5; i++)
		{
			Input.SetMouse(camera.WorldToScreenPoint(Vector3.Lerp(from, to, i / 5f)), true);
			Player.Frame();
		}
		Player.Frame();
		Player.Frame();
		bool Lit(string slot) => Play.Find(slot).transform.GetChild(0).gameObject.activeSelf;
		// Slot 14 and the slots listed with it light up, while 1 and 19 stay dark; slot 14 also
		// shows its second child.
		Assert.True(Lit("12") && Lit("17") && Lit("2") && Lit("26") && Lit("14"));
		Assert.False(Lit("1") || Lit("19"));
		Assert.True(Play.Find("14").transform.GetChild(1).gameObject.activeSelf);
	}

	[Fact]
	public void AUnitDroppedOffTheBoardShrinksAwayAndCostsNothing()
	{
		DragDropCannon game = Play.InGame(1, 0, "akin");
		// The point 2,-5.2 lies below the lowest lane at -4, so the drop lands on no slot.
		Play.Do("drag Spawner_Akin 2,-5.2", "wait 0.4");
		Assert.True(Play.Find("Akin(Clone)").transform.localScale.x < 1);
		Play.Do("wait 2");
		Assert.Null(Play.Find("Akin(Clone)"));
		// Coins stay at the starting 50 because a failed drop is not charged.
		Assert.Equal(50, game.targetCoin);
	}

	[Fact]
	public void StarsFallAndPayTenOnceAndThirtyComesEveryFiveSeconds()
	{
		DragDropCannon game = Play.InGame(1, 0, "akin");
		// Income arrives every 5 seconds: nothing at 4.9 s, then 50 + 30 = 80.
		Play.Do("wait 4.9");
		Assert.Equal(50, game.targetCoin);
		Play.Do("wait 0.1");
		Assert.Equal(80, game.targetCoin);
		// coin trails targetCoin: after 0.1 s it has counted only from 50 to 52.
		Assert.Equal(52, game.coin);
		while (Play.Find("Star(Clone)") == null) Player.Frame();
		Play.Do("wait 0.5", "tap Star(Clone)");
		Star star = Play.Get<Star>("Star(Clone)");
		Assert.Equal(1, star.positionIndex);
		Assert.Equal(90, game.targetCoin);
		// A second tap on the same star pays nothing, so targetCoin stays 90.
		Play.Do("tap Star(Clone)");
		Assert.Equal(90, game.targetCoin);
		Play.Do("wait 1");
		// Unity objects compare as false once destroyed, so this checks that the star has gone.
		Assert.False(star);
	}

	[Fact]
	public void PauseStopsTimeResumeRestartsItAndBackOpensTheMenuRunning()
	{
		Play.InGame(1, 0, "akin");
		Play.Do("click Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Active("PausePanel"));
		Play.Do("click Resume");
		Assert.Equal(1, Time.timeScale);
		// Resume hides the whole Panels parent, not just the pause panel.
		Assert.False(Play.Active("Panels"));
		Play.Do("click Pause", "click PauseMenu");
		// Leaving to the menu from pause must also put the time scale back to 1.
		Assert.Contains("scene Menu", Play.Log.ToString());
		Assert.Equal(1, Time.timeScale);
	}

	[Theory]
	[InlineData(1, "BG1")]
	[InlineData(9, "BG2")]
	[InlineData(16, "BG3")]
	public void TheLevelTypePicksTheBackground(int level, string shown)
	{
		// Saving the level below the one chosen makes each chosen level open.
		Play.ToLevel(level, level - 1);
		Assert.Equal(new[] { shown }, new[] { "BG1", "BG2", "BG3" }.Where(Play.Active));
	}
}
