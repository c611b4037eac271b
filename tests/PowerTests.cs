/*
 * Exercises the placeable items (Yavas, Yapiskan, Bomba, Guc, Etiket) against enemies made by
 * Play.Spawn, which sets their speed to 0.4 and puts them at a lane's y. Each test enters a
 * running level, drags an item spawner onto a slot or a world point, then steps frames and checks
 * costs, parents and enemy stats. Level 19 with saved 18 is used wherever an item must already be
 * unlocked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PowerTests
{
	[Fact]
	public void ASlowFieldSlowsEnemiesOnItToATwentiethAndFadesAfterItsCountDown()
	{
		DragDropCannon game = Play.InGame(1, 0, "akin", "yavas");
		Play.Do("drag Spawner_Yavas 14", "wait 0.2");
		// Yavas costs 15, taking the 50 starting coins down to 35.
		Assert.Equal(35, game.targetCoin);
		GameObject field = Play.Find("Yavas(Clone)");
		Assert.Same(Play.Find("14").transform, field.transform.parent);
		// Lane 2 is y 0, the row of slot 14, so the enemy starts inside the field.
		Enemy enemy = Play.Spawn(0, 2, -1.2f);
		Play.Do("wait 0.1");
		// Play.Spawn sets speed 0.4; a twentieth of it is 0.02, compared to 4 decimals.
		Assert.Equal(0.02f, enemy.speed, 4);
		Play.Do("wait 12");
		Assert.False(field);
	}

	[Fact]
	public void AStickyItemSticksAStickerOnTheFirstEnemyThatStopsItAttackingForItsLife()
	{
		Play.InGame(19, 18, "akin", "yapiskan");
		Play.Do("drag Spawner_Yapiskan 14", "wait 0.2");
		GameObject item = Play.Find("Yapiskan(Clone)");
		Enemy enemy = Play.Spawn(0, 2, 0);
		var attack = enemy.GetComponent<EnemyAttackController>();
		while (Play.Find("Sticker(Clone)") == null) Player.Frame();
		Assert.Same(enemy.transform, Play.Find("Sticker(Clone)").transform.parent);
		Play.Do("wait 1.5");
		Assert.False(item);
		Assert.False(attack.isActive);
		// The stopped attack comes back once the sticker's time is up, and the sticker is
		// destroyed with it.
		Play.Do("wait 6");
		Assert.True(attack.isActive);
		Assert.Null(Play.Find("Sticker(Clone)"));
	}

	[Fact]
	public void ABombBurstsWhereItIsDroppedAndHurtsTheEnemiesThere()
	{
		DragDropCannon game = Play.InGame(19, 18, "akin", "bomba");
		// Template 7 is placed at x -1.5 in lane 2, so the burst of slot 14 must reach it.
		Enemy enemy = Play.Spawn(7, 2, -1.5f);
		Play.Do("drag Spawner_Bomba 14");
		while (Play.Find("Bullet(Clone)") == null) Player.Frame();
		// The bomb costs 30 of 50; the burst is five Bullet clones all made at (-1.5, 0, 0).
		Assert.Equal(20, game.targetCoin);
		Assert.Equal(5, Play.Count("Bullet(Clone)"));
		Assert.Equal(new Vector3(-1.5f, 0, 0).ToString(), Play.Find("Bullet(Clone)").transform.position.ToString());
		Play.Do("wait 0.1");
		Assert.True(enemy.healthPoint < 18);
		Play.Do("wait 2");
		Assert.Null(Play.Find("Bomba(Clone)"));
	}

	[Fact]
	public void TheBuffItemBuffsASoldierOrDebuffsAnEnemyAndTheStickerItemSticksAFreeEnemy()
	{
		DragDropCannon game = Play.InGame(19, 18, "akin", "guc", "etiket");
		Play.Do("drag Spawner_Akin 12", "wait 0.1");
		AttackController soldier = Play.Find("12").transform.GetChild(2).GetComponent<AttackController>();
		Play.Do("drag Spawner_Guc 12", "wait 0.1");
		Assert.Equal(2, soldier.buffIndex);
		// Akin's 20 and Guc's 20 leave 10 of the 50 coins.
		Assert.Equal(10, game.targetCoin);

		// The wait lets income and the Guc spawner's refill come back for the second drop.
		Play.Do("wait 10");
		Enemy enemy = Play.Spawn(7, 0, 2), free = Play.Spawn(7, 4, 2);
		var debuffed = enemy.GetComponent<EnemyAttackController>();
		// Lane 0 is y 4 and lane 4 is y -4, so these points fall on the two enemies.
		Play.Do("drag Spawner_Guc 2,4", "wait 0.1");
		Assert.Equal(2, debuffed.buffIndex);
		Assert.Same(enemy.transform, Play.Find("Debuff(Clone)").transform.parent);
		Play.Do("drag Spawner_Etiket 2,-4", "wait 0.1");
		Assert.Same(free.transform, Play.Find("Sticker(Clone)").transform.parent);
	}

	[Fact]
	public void ItemsDroppedOnNothingShrinkAwayAndCostNothing()
	{
		DragDropCannon game = Play.InGame(19, 18, "akin", "guc", "yavas");
		// Both drops land below the lowest lane, so neither item is charged and both are gone
		// within 2 seconds.
		Play.Do("drag Spawner_Guc 2,-5.2", "drag Spawner_Yavas 2,-5.2", "wait 2");
		Assert.Null(Play.Find("Guc(Clone)"));
		Assert.Null(Play.Find("Yavas(Clone)"));
		Assert.Equal(50, game.targetCoin);
	}

	[Fact]
	public void EachDebuffStackTakesOneDamageOffAnEnemyHit()
	{
		Play.InGame(19, 18, "akin");
		Play.Do("drag Spawner_Akin 12", "wait 0.1");
		Unit soldier = Play.Find("12").transform.GetChild(2).GetComponent<Unit>();
		Enemy enemy = Play.Spawn(6, 2, -3.6f);
		// One debuff stack on template 6; the soldier goes 10 to 8 by 2.1 s, then to 5 two seconds
		// later.
		enemy.GetComponent<EnemyAttackController>().Debuff(1);
		Play.Do("wait 2.1");
		Assert.Equal(8, soldier.healthPoint);
		Play.Do("wait 2");
		Assert.Equal(5, soldier.healthPoint);
	}
}
