/*
 * These tests place soldiers by dragging from spawners onto slots, spawn enemies straight into
 * lanes, and step the game to check combat. They cover ranged and melee attacks, stun and splash
 * bullets, buffs, money boxes, the enemy waves and lane weights, and enemies fighting back and
 * paying out when they die. Results are read from health points, flags, spawned clones and the
 * coin total.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class FightTests
{
	/// <summary>
	/// Takes the third child (index 2) of a slot object as the unit placed there; every test below
	/// relies on this layout.
	/// </summary>
	static GameObject Placed(string slot) => Play.Find(slot).transform.GetChild(2).gameObject;

	[Fact]
	public void RangedSoldiersShootAndMeleeSoldiersStrikeEnemiesInTheirLaneAfterTheirCooldown()
	{
		Play.InGame(19, 18, "okcu", "akin");
		Play.Do("drag Spawner_Okcu 12", "drag Spawner_Akin 25", "wait 0.1");
		Enemy far = Play.Spawn(0, 2, 5), other = Play.Spawn(0, 3, 5), near = Play.Spawn(0, 4, -1.6f);
		Play.Do("wait 0.1");
		Assert.True(Play.Active("Arrow(Clone)"));
		Assert.Contains("attack", Placed("12").GetComponent<Animator>().triggers);
		// Right after the shot, this grandchild's x scale is back under 0.1; the money box test
		// below reads about 0.5 from the same child at 5 seconds.
		Assert.True(Placed("12").transform.GetChild(0).GetChild(0).localScale.x < 0.1f);
		Assert.Equal(2, near.healthPoint);
		Play.Do("wait 1.5");
		// The other enemy is in a different lane and still has 4 points, while the one in the
		// archer's lane is down to 2.
		Assert.Equal(2, far.healthPoint);
		Assert.Equal(4, other.healthPoint);
		Assert.False(near);
	}

	[Fact]
	public void StunBulletsStunEverySecondHitForTwoSeconds()
	{
		Play.InGame(19, 18, "okcu");
		Play.Do("drag Spawner_Okcu 12", "wait 0.1");
		Enemy enemy = Play.Spawn(7, 2, 2);
		var attack = enemy.GetComponent<EnemyAttackController>();
		while (enemy.healthPoint > 16) Player.Frame();
		Assert.False(attack.stunFlag);
		while (enemy.healthPoint > 14) Player.Frame();
		Assert.True(attack.stunFlag);
		Play.Do("wait 0.1");
		Assert.Equal(2, enemy.positionIndex);
		Play.Do("wait 2");
		Assert.False(attack.stunFlag);
	}

	[Fact]
	public void SplashBulletsBurstInAPlusOfFiveShotsThatHurtTheEnemy()
	{
		Play.InGame(19, 18, "topcu");
		Play.Do("drag Spawner_Topcu 12", "wait 0.1");
		Enemy enemy = Play.Spawn(7, 2, 1);
		while (Play.Find("Bullet(Clone)") == null) Player.Frame();
		var shots = Player.SceneObjects.Where(g => g.name == "Bullet(Clone)").ToList();
		Assert.Equal(5, shots.Count);
		Vector3 centre = shots[0].transform.position;
		// One shot sits at the centre and four sit 1.5 away, rounded to two decimals; the 0 listed
		// first means the first clone found is the centre.
		Assert.Equal(new[] { 0f, 1.5f, 1.5f, 1.5f, 1.5f }, shots.Select(s => (float)System.Math.Round(Vector3.Distance(s.transform.position, centre), 2)));
		Play.Do("wait 0.1");
		Assert.True(enemy.healthPoint < 18);
		Play.Do("wait 1.5");
		// Every shot tests false, so all five are destroyed within 1.6 seconds.
		Assert.All(shots, s => Assert.False(s));
	}

	[Fact]
	public void ABuffedSoldierDoesOneMoreDamageAHitWhileItsStacksLast()
	{
		Play.InGame(19, 18, "akin");
		Play.Do("drag Spawner_Akin 12", "wait 0.1");
		AttackController soldier = Placed("12").GetComponent<AttackController>();
		soldier.Buff(2);
		Play.Do("wait 0.1");
		Assert.True(Play.Find("Buff(Clone)").transform.parent == soldier.transform);
		Enemy enemy = Play.Spawn(7, 2, -3.8f);
		Play.Do("wait 0.1");
		// Worked example with two stacks: 18 minus a buffed 3 gives 15, another buffed 3 gives 12,
		// and then a plain 2 gives 10 once the stacks run out.
		Assert.Equal(15, enemy.healthPoint);
		Play.Do("wait 2");
		Assert.Equal(10, enemy.healthPoint);
		Assert.Equal(0, soldier.buffIndex);
		Assert.Null(Play.Find("Buff(Clone)"));
	}

	[Fact]
	public void APlacedMoneyBoxGivesFiftyEveryCountDownWithARisingCoin()
	{
		DragDropCannon game = Play.InGame(19, 18, "kumbara");
		Play.Do("drag Spawner_Kumbara 12", "wait 5");
		Assert.InRange(Placed("12").transform.GetChild(0).GetChild(0).localScale.x, 0.45f, 0.55f);
		float before;
		// Records targetCoin before each frame, so when the coin clone first appears, before holds
		// the total from just before that frame and the difference is the payout.
		do { before = game.targetCoin; Player.Frame(); } while (Play.Find("Kapak(Clone)") == null);
		Assert.Equal(before + 50, game.targetCoin);
		Transform coin = Play.Find("Kapak(Clone)").transform;
		float y = coin.position.y;
		Play.Do("wait 0.5");
		Assert.True(coin.position.y > y);
		Play.Do("wait 1");
		Assert.False(coin);
	}

	[Fact]
	public void WavesComeDownTheLanesFromThePoolAndTheScreenIsLogged()
	{
		Play.InGame(1, 0, "akin");
		Play.Do("wait 20");
		Assert.Contains("LogScreen Level1", Play.Log.ToString());
		Transform all = Play.Find("AllEnemies").transform;
		Assert.InRange(all.childCount, 2, 5);
		// The pool starts at 20 and each spawn takes one enemy out; with no deaths yet, pool size
		// plus enemies on screen adds up to 20.
		Assert.Equal(20 - all.childCount, Play.Get<EnemySpawner>("EnemySpawner").allEnemies.Count);
		for (int i = 0; i < all.childCount; i++)
		{
			Assert.Contains(all.GetChild(i).position.y, Play.Lanes);
			Assert.True(all.GetChild(i).position.x < 9);
		}
	}

	[Fact]
	public void LanesArePickedByWeightADeathGivesTheWeightBackAndSpawnsSpeedUp()
	{
		Play.InGame(1, 0, "akin");
		EnemySpawner spawner = Play.Get<EnemySpawner>("EnemySpawner");
		// With every other lane weighted 0, all spawns go to lane 3, which the y of 0 below
		// confirms.
		spawner.slot1 = spawner.slot2 = spawner.slot4 = spawner.slot5 = 0;
		spawner.slot3 = 50;
		Assert.Equal((4f, 7f), (spawner.min, spawner.max));
		while (spawner.spawnedEnemyCount < 4) Player.Frame();
		Assert.Equal((3.5f, 6.5f), (spawner.min, spawner.max));
		// Four spawns took 50 down to 42, that is 2 per spawn; the death below gives 2 back, 42 to
		// 44.
		Assert.Equal(42, spawner.slot3);
		Transform all = Play.Find("AllEnemies").transform;
		Assert.All(Enumerable.Range(0, all.childCount), i => Assert.Equal(0, all.GetChild(i).position.y));
		// Two hits in one frame kill once: the lane gets its weight back once.
		Enemy dead = all.GetChild(0).GetComponent<Enemy>();
		dead.Damage(100);
		dead.Damage(100);
		Assert.Equal(44, spawner.slot3);
	}

	[Fact]
	public void EnemiesStopToHitOrShootSoldiersAndADeadEnemyLeavesRemainsAndACoinAndPays()
	{
		DragDropCannon game = Play.InGame(19, 18, "akin");
		Play.Do("drag Spawner_Akin 12", "wait 3.2", "drag Spawner_Akin 24", "wait 0.1");
		Unit hit = Placed("12").GetComponent<Unit>(), shot = Placed("24").GetComponent<Unit>();
		Enemy melee = Play.Spawn(6, 2, -3.6f), ranged = Play.Spawn(1, 4, -2.2f);
		Play.Do("wait 0.1");
		// Both enemies still have positionIndex 1 a moment after reaching the soldiers, so they
		// stopped in front of them.
		Assert.Equal(1, melee.positionIndex);
		Assert.Equal(1, ranged.positionIndex);
		Play.Do("wait 2.1");
		Assert.Equal(7, hit.healthPoint);
		Play.Do("wait 0.5");
		Assert.Equal(9, shot.healthPoint);
		float coins;
		// Same pattern as the coin check above: coins holds the total from just before the frame
		// in which the melee enemy dies.
		do { coins = game.targetCoin; Player.Frame(); } while (melee);
		Assert.Equal(coins + melee.price, game.targetCoin);
		Assert.True(Play.Active("Kapak(Clone)"));
		// The remains are the only root object named Body; a DropObject is on them, and they are
		// gone 5 seconds later.
		GameObject remains = Player.SceneObjects.Single(g => g.name == "Body" && g.transform.parent == null);
		Assert.NotNull(remains.GetComponent<DropObject>());
		Play.Do("wait 5");
		Assert.False(remains);
	}
}
