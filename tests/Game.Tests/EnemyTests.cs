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
}

/// <summary>
/// Demons placed in the plain level (floor top y = -9.5, the hero at x = 14 facing -x, the pit's gap
/// at x 10 and 11, the locked door at 18, the wall at 29.5).
/// </summary>
public class EnemyTests : Fight
{
	const float Floor = LevelScene.FloorTop;

	[Fact]
	public void EnemiesWalkTurnStopDropAndFlyAsTheyAreSet()
	{
		EnterLevel(1);
		Enemy walker = null, turner = null, idler = null, dropper = null, watcher = null, bat = null;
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
			bat = Kit.Bat(null, 13, Floor + 2.5f, InitialFacing.RightFacing);
		});
		Assert.True(walker.IsLeft());
		Assert.True(bat.IsRight());

		// Left means +x: the walker went to the wall and came back; at the gap's ledge one turned,
		// one stopped and one walked off. The watcher turned to the hero; the bat flew over the gap.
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
		Assert.Equal(Floor + 2.5f, bat.transform.position.y, 2);
		Assert.True(bat.transform.position.x < 5);
	}

	[Fact]
	public void ArchersShootTheHeroTheySeeAndArrowsBreakOnBlocks()
	{
		EnterLevel(1);
		Enemy archer = null, hidden = null;
		Engine.Build(() =>
		{
			archer = Kit.Archer(null, 8, Floor, InitialFacing.LeftFacing);
			hidden = Kit.Archer(null, 21, Floor, InitialFacing.RightFacing);
		});

		// The hero jumps over the first arrow, which flies on and breaks on the door at x = 17.5.
		Assert.True(WaitUntil(() => All<EnemyAttack>().Any(a => a.transform.position.x > 12.3f), 2));
		EnemyAttack arrow = All<EnemyAttack>().Single();
		Do("tap Jump");
		float last = 0;
		Assert.True(WaitUntil(() => { if (arrow != null) last = arrow.transform.position.x; return arrow == null; }, 1.5f));
		Assert.InRange(last, 16.5f, 17.5f);
		Assert.Equal(3, Hero.GetHealth());

		// The next one takes a heart. The archer behind the door never shoots.
		Assert.True(WaitUntil(() => Hero.GetHealth() == 2, 3));
		Assert.Empty(hidden.animator.triggers);
		Assert.Equal(2, archer.animator.triggers.Count);
	}

	[Fact]
	public void BoarsChargeSlimesJumpAndTouchingADemonHurts()
	{
		EnterLevel(1);
		EnemyCharge boar = null;
		EnemyJump slime = null;
		Enemy guard = null;
		Engine.Build(() =>
		{
			boar = Kit.Boar(null, 26, Floor, InitialFacing.LeftFacing);
			slime = Kit.Slime(null, 4, Floor, InitialFacing.LeftFacing);
			guard = Kit.Enemy(null, 15.2f, Floor, 0, InitialFacing.LeftFacing);
			guard.speed = 0;
			guard.hasAnAttack = false;
		});
		Assert.True(WaitUntil(() => boar.IsCharging(), 3));
		Do("wait 0.1");
		Assert.Equal(5, boar.GetComponent<CharacterController>().velocity.magnitude, 2);
		Assert.True(WaitUntil(() => slime.transform.position.y > Floor + 1, 3));

		// Into the guard: a heart at once and one a second later; none once out.
		Do("hold Left", "wait 0.3", "release Left", "wait 0.1");
		Assert.Equal(2, Hero.GetHealth());
		Do("wait 1");
		Assert.Equal(1, Hero.GetHealth());
		Do("hold Right", "wait 0.5", "release Right", "wait 2");
		Assert.Equal(1, Hero.GetHealth());
	}

	[Fact]
	public void ADeadDemonDropsLootCountsAndOpensItsDoor()
	{
		// With the heart charm worn, hearts drop about as often as gems.
		Game.SaveSlotData(1, UI.shopUI.shopObjects.Single(item => item.objectEffect == ObjectEffect.IncreaseHeartChance));
		EnterLevel(1);
		Door door = Shell.Find("Door").GetComponent<Door>();
		Enemy[] guards = new Enemy[3];
		Engine.Build(() =>
		{
			for (int i = 0; i < guards.Length; i++)
			{
				guards[i] = Kit.Enemy(null, 13, Floor, 0, InitialFacing.RightFacing);
				guards[i].health = 1;
			}
			Kit.Opens(guards[0], door);
		});
		Levels.activeLevel.specificMonsterTarget = guards[0];
		int total = Game.GetTotalMonstersKilled();

		Do("tap Attack", "wait 0.2");
		Assert.All(guards, guard => Assert.True(guard.IsDead()));
		Assert.Equal(3, Levels.GetMonstersKilled());
		Assert.Equal(3, Levels.GetSpecificMonstersKilled());
		Assert.Equal(total + 3, Game.GetTotalMonstersKilled());
		LootManager loot = Game.lootManager;
		string[] kinds = loot.gems.Select(g => g.name + "(Clone)").Append(loot.health.name + "(Clone)").ToArray();
		List<Loot> drops = All<Loot>().Where(l => l.name.EndsWith("(Clone)")).ToList();
		Assert.Equal(3, drops.Count);
		Assert.All(drops, drop => Assert.Contains(drop.name, kinds));
		Assert.Contains(drops, drop => drop.name == "Health(Clone)");
		Assert.Contains(drops, drop => drop.name != "Health(Clone)");
		Assert.All(drops, drop => Assert.Equal(Floor + 1, drop.transform.position.y, 2));

		Do("wait 1");
		Assert.True(door.unlocked);
		Assert.True(door.transform.position.y > Floor + 2.9f);
		Do("wait 1");
		Assert.All(guards, guard => Assert.True(guard == null));
	}

	[Fact]
	public void SpawnersKeepUpTheirDemonsAndABarrelPileBreaks()
	{
		EnterLevel(1);
		EnemySpawner spawner = null;
		DoorSpawner doors = null;
		BarrelSpawner pile = null;
		Engine.Build(() =>
		{
			Enemy guard = Kit.Enemy(Kit.Prefab("Guards").transform, 0, 0, 0, InitialFacing.RightFacing);
			guard.speed = 0;
			guard.hasAnAttack = false;
			guard.health = 1;
			spawner = Kit.Spawner<EnemySpawner>(null, 13, Floor, guard, 2, 1);
			doors = Kit.Spawner<DoorSpawner>(null, 26, Floor, Kit.Enemy(Kit.Prefab("Walkers").transform, 0, 0, 0, InitialFacing.RightFacing), 2, 1);
			pile = Kit.Spawner<BarrelSpawner>(null, 15.3f, Floor, Kit.RollingBarrel(InitialFacing.LeftFacing), 3, 3);
		});
		// The pile shows and rolls a barrel, which bursts on the door.
		Assert.True(WaitUntil(() => All<Enemy>().Any(e => e.exploder), 1));
		Assert.Equal("Attack1", pile.animator.triggers.Single());
		Enemy barrel = All<Enemy>().Single(e => e.exploder);
		Assert.True(WaitUntil(() => barrel == null, 2));
		Assert.Contains(All<EnemyAttack>(), burst => burst.name == "Burst(Clone)" && burst.transform.position.x > 16.5f);
		Assert.False(pile.barrel.gameObject.activeSelf);

		Do("wait 1.5");
		Assert.Equal(2, spawner.trackedEnemies.Count);
		Assert.Equal(new[] { "Open", "Open", "Close", "Close" }, doors.animator.triggers);
		Assert.Equal(2, doors.trackedEnemies.Count);

		// Both guards fall to one swing; once their bodies are gone, the spawner brings two more.
		Do("tap Attack", "wait 2");
		Assert.All(spawner.trackedEnemies, guard => Assert.True(guard == null || !guard.IsDead()));
		Do("wait 2");
		Assert.Equal(2, spawner.trackedEnemies.Count);
		Assert.All(spawner.trackedEnemies, guard => Assert.False(guard.IsDead()));
		Assert.Equal(2, doors.trackedEnemies.Count);

		// The hero breaks the pile.
		int total = Game.GetTotalMonstersKilled();
		Do("hold Left", "wait 0.05", "release Left", "tap Attack", "wait 0.2");
		Assert.True(pile.isdead);
		Assert.True(pile.enemyHitArea == null);
		Do("wait 1.5");
		Assert.True(pile == null);
		Assert.Equal(total + 1, Game.GetTotalMonstersKilled());
		Assert.Equal(Floor + 1, All<Loot>().Single(l => l.name.EndsWith("(Clone)") && l.transform.position.x > 15).transform.position.y, 2);
	}
}
