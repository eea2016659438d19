using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>What the fights read and wait for: the live objects of a kind, and a moment a player watches for.</summary>
public abstract class Fight : Play
{
	protected static List<T> All<T>() where T : Component =>
		Engine.Roots.SelectMany(root => root.GetComponentsInChildren<T>(false)).ToList();

	/// <summary>Runs the game in steps of 0.05 s until the condition holds, for at most seconds.</summary>
	protected static bool WaitUntil(Func<bool> condition, float seconds)
	{
		for (float waited = 0; waited < seconds && !condition(); waited += 0.05f) Do("wait 0.05");
		return condition();
	}

	protected static float Gap(Component thing) => Math.Abs(thing.transform.position.x - Hero.transform.position.x);

	/// <summary>Walks up to the demon and swings until it falls.</summary>
	protected static void Slay(Enemy demon)
	{
		for (int i = 0; i < 60 && !demon.IsDead(); i++)
		{
			float dx = demon.transform.position.x - Hero.transform.position.x;
			string way = dx > 0 ? "Left" : "Right";
			if (Math.Abs(dx) > 1.2f) Do("hold " + way, "wait 0.1", "release " + way);
			else if (Hero.IsLeft() != dx > 0) Do("hold " + way, "wait 0.02", "release " + way);
			else Do("tap Attack", "wait 0.5");
		}
	}

	/// <summary>Walks over the thing until it is picked up.</summary>
	protected static void Take(Component thing)
	{
		for (int i = 0; i < 80 && thing != null; i++)
		{
			string way = thing.transform.position.x > Hero.transform.position.x ? "Left" : "Right";
			Do("hold " + way, "wait 0.05", "release " + way);
		}
	}
}

/// <summary>
/// Demons placed in the plain level (floor top y = -9.5, the hero at x = 14 facing -x, the pit's gap
/// at x 10 and 11, the locked door at 18, the wall at 29.5).
/// </summary>
public class EnemyTests : Fight
{
	const float Floor = LevelScene.FloorTop;

	[Fact]
	public void EnemiesWalkTurnStopAndDropAsTheyAreSet()
	{
		EnterLevel(1);
		Enemy walker = null, turner = null, idler = null, dropper = null, watcher = null, backer = null;
		Engine.Build(() =>
		{
			walker = Kit.Enemy(null, 26, Floor, 0, InitialFacing.LeftFacing);
			turner = Kit.Enemy(null, 8, Floor, 0, InitialFacing.LeftFacing);
			idler = Kit.Enemy(null, 7, Floor, 0, InitialFacing.LeftFacing);
			idler.cantMove = WhenCantMove.IdleState;
			dropper = Kit.Enemy(null, 6, Floor, 0, InitialFacing.LeftFacing);
			dropper.drop = DropType.UnlimitedDrop;
			watcher = Kit.Enemy(null, 21, Floor, 0, InitialFacing.LeftFacing);
			watcher.facePlayer = true;
			watcher.speed = 0;
			backer = Kit.Enemy(null, 3, Floor, 0, InitialFacing.LeftFacing);
			backer.cantMove = WhenCantMove.ChangeMoveDirection;
		});
		backer.SetForward(false);
		Assert.True(walker.IsLeft());

		// Left means +x: the walker went to the wall and came back; at the gap's ledge one turned,
		// one stopped and one walked off. The watcher turned to the hero. The backer backed up to the
		// level's edge and walks on forward.
		Do("wait 6");
		Assert.True(walker.IsRight());
		Assert.InRange(walker.transform.position.x, 24, 28.5f);
		Assert.True(turner.IsRight());
		Assert.InRange(turner.transform.position.x, 4, 8);
		Assert.True(idler.IsLeft());
		Assert.False(idler.IsMoving());
		Assert.InRange(idler.transform.position.x, 8.8f, 9.5f);
		Assert.True(dropper.transform.position.y < Floor - 3);
		Assert.True(watcher.IsRight());
		Assert.Equal(21, watcher.transform.position.x, 2);
		Assert.InRange(backer.transform.position.x, 2, 4);
		Assert.Equal(Floor, backer.transform.position.y, 2);
	}

	/// <summary>The demon of that name in the level.</summary>
	static T Demon<T>(string name) where T : Component => Shell.Find(name).GetComponent<T>();

	[Fact]
	public void BoarsChargeSlimesJumpAndBatsFlyOverThePit()
	{
		EnterLevel(5);
		EnemyCharge boar = Demon<EnemyCharge>("Boar");
		EnemyJump slime = Demon<EnemyJump>("Slime");
		Enemy bat = Demon<Enemy>("Bat");
		Assert.True(bat.IsRight());
		Assert.True(WaitUntil(() => boar.IsCharging(), 3));
		Do("wait 0.1");
		Assert.Equal(5, boar.GetComponent<CharacterController>().velocity.magnitude, 2);
		Assert.True(WaitUntil(() => slime.transform.position.y > Floor + 1, 3));
		Assert.True(WaitUntil(() => bat.transform.position.x < 5, 3));
		Assert.Equal(Floor + 2.5f, bat.transform.position.y, 2);
	}

	[Fact]
	public void ADeadGuardDropsLootCountsAndOpensItsDoorToTheArcherBehind()
	{
		EnterLevel(5);
		Enemy guard = Shell.Find("Things").GetComponentsInChildren<Enemy>(false)[1];
		Door door = guard.GetComponent<UnlockDoor>().doorsToUnlockWhenOff[0];
		Enemy archer = Demon<Enemy>("Skeleton Archer");
		int total = Game.GetTotalMonstersKilled();

		// Behind the guard's door the archer never shoots.
		Do("wait 2");
		Assert.Empty(archer.animator.triggers);
		Slay(guard);
		Assert.Equal(1, Levels.GetMonstersKilled());
		Assert.Equal(total + 1, Game.GetTotalMonstersKilled());
		LootManager loot = Game.lootManager;
		string[] kinds = loot.gems.Select(g => g.name + "(Clone)").Append(loot.health.name + "(Clone)").ToArray();
		Loot drop = All<Loot>().Single(l => l.name.EndsWith("(Clone)"));
		Assert.Contains(drop.name, kinds);
		Assert.Equal(Floor + 1, drop.transform.position.y, 2);
		Do("wait 1");
		Assert.True(door.unlocked);
		Assert.True(door.transform.position.y > Floor + 2.9f);

		// Now he shoots: the hero jumps the first arrow, which flies on and breaks on the locked
		// door at x = 17.5; the next takes a heart.
		int health = Hero.GetHealth();
		Assert.True(WaitUntil(() => All<EnemyAttack>().Any(a => a.transform.position.x > X - 1.7f), 3));
		EnemyAttack arrow = All<EnemyAttack>().Single();
		Do("tap Jump");
		float last = 0;
		Assert.True(WaitUntil(() => { if (arrow != null) last = arrow.transform.position.x; return arrow == null; }, 1.5f));
		Assert.InRange(last, 16.5f, 17.5f);
		Assert.Equal(health, Hero.GetHealth());
		Assert.True(WaitUntil(() => Hero.GetHealth() == health - 1, 3));
	}

	[Fact]
	public void AGuardSwingsAgainWhenTheHeroComesBackFromOutOfHisRangeMidSwing()
	{
		EnterLevel(5);
		Enemy guard = Shell.Find("Things").GetComponentsInChildren<Enemy>(false)[1];
		Do("hold Right", "wait 0.2", "release Right");
		Assert.True(WaitUntil(() => guard.IsAttacking(), 2));

		// High above, over 20 units away, while he swings; then back.
		Vector3 spot = Hero.transform.position;
		int swings = guard.animator.triggers.Count;
		Hero.transform.position = spot + new Vector3(0, 60, 0);
		Do("wait 1.2");
		Assert.Equal(swings, guard.animator.triggers.Count);
		Hero.transform.position = spot;
		Assert.True(WaitUntil(() => guard.animator.triggers.Count > swings, 1.5f));
	}

	[Fact]
	public void SpawnersKeepUpTheirDemonsAndABarrelPileBreaks()
	{
		EnterLevel(5);
		EnemySpawner spawner = Demon<EnemySpawner>("EnemySpawner");
		DoorSpawner doors = Demon<DoorSpawner>("DoorSpawner");
		BarrelSpawner pile = Demon<BarrelSpawner>("BarrelSpawner");

		// The pile shows and rolls a barrel, which bursts on what stops it.
		Assert.True(WaitUntil(() => All<Enemy>().Any(e => e.exploder), 1));
		Assert.Equal("Attack1", pile.animator.triggers.Single());
		Enemy barrel = All<Enemy>().Single(e => e.exploder);
		Assert.True(WaitUntil(() => barrel == null, 4));
		Assert.Contains(All<EnemyAttack>(), burst => burst.name == "Burst(Clone)");
		Assert.False(pile.barrel.gameObject.activeSelf);

		Do("wait 1.5");
		Assert.Equal(2, spawner.trackedEnemies.Count);
		Assert.Equal(new[] { "Open", "Open", "Close", "Close" }, doors.animator.triggers);
		Assert.Equal(2, doors.trackedEnemies.Count);

		// Through the locked door the hero breaks the pile.
		int total = Game.GetTotalMonstersKilled();
		Do("hold Left", "wait 1.2", "release Left", "tap Special", "wait 1", "hold Left", "wait 0.3", "release Left", "tap Attack", "wait 0.2");
		Assert.True(pile.isdead);
		Assert.True(pile.enemyHitArea == null);
		Do("wait 1.5");
		Assert.True(pile == null);
		Assert.Equal(total + 1, Game.GetTotalMonstersKilled());
		Assert.Equal(Floor + 1, All<Loot>().Single(l => l.name.EndsWith("(Clone)") && l.transform.position.x > 18).transform.position.y, 2);

		// The door's demons fall; once their bodies are gone, it brings two more.
		foreach (Enemy walker in doors.trackedEnemies.ToList()) Slay(walker);
		Assert.True(WaitUntil(() => doors.trackedEnemies.Count(walker => !walker.IsDead()) == 2, 6));
	}
}
