using System;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// The bosses of level 10 in their arenas (BossScene): the hero starts at the right end, the boss
/// at the left, frozen until his intro ends.
/// </summary>
public class BossTests : Fight
{
	/// <summary>Into level 10 of the zone, its earlier levels done, until the boss's intro is over.</summary>
	static Enemy EnterBoss(int zone)
	{
		for (int z = 1; z <= zone; z++)
			for (int level = 1; level <= (z < zone ? 10 : 9); level++) Levels.CompleteLevel(z, level);
		Do("tap Start", "wait 1", "tap MenuZone" + zone, "wait 1.5", "tap Boss", "wait 1.5");
		Enemy boss = Levels.activeLevel.bossMonster;
		Assert.False(boss.GetCutsceneEntity().IsUnFrozen());
		Assert.True(WaitUntil(() => boss.GetCutsceneEntity().IsUnFrozen(), 5));
		return boss;
	}

	/// <summary>Walks up to the demon and swings until it falls.</summary>
	static void Slay(Enemy demon)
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
	static void Take(Component thing)
	{
		for (int i = 0; i < 80 && thing != null; i++)
		{
			string way = thing.transform.position.x > Hero.transform.position.x ? "Left" : "Right";
			Do("hold " + way, "wait 0.05", "release " + way);
		}
	}

	/// <summary>Double-jumps over the bolt or the charge when it comes within reach.</summary>
	static void JumpOver(Func<Component> threat)
	{
		Assert.True(WaitUntil(() => threat() != null && Gap(threat()) < 2.5f, 12));
		Do("tap Jump", "wait 0.25", "tap Jump", "wait 1");
	}

	[Fact]
	public void SkeletonKingShootsChargesAndSummonsAWaveWhoseLastDropsAChange()
	{
		SkeletonBoss king = (SkeletonBoss)EnterBoss(1);
		Func<Component> bolt = () => All<EnemyAttack>().FirstOrDefault(a => a.name == "EnergyBolt(Clone)");

		// Far from the hero he fires bolts; the first takes a heart, the hero jumps the others.
		Assert.True(WaitUntil(() => bolt() != null, 1));
		Assert.True(WaitUntil(() => Hero.GetHealth() == 2, 5));
		JumpOver(bolt);
		JumpOver(bolt);
		Assert.Equal(2, Hero.GetHealth());

		// Then he charges across the arena, over the jumping hero, to the far wall.
		Assert.True(WaitUntil(() => king.speed == 7, 5));
		Assert.Equal(2, king.position);
		JumpOver(() => king);
		Assert.True(WaitUntil(() => king.position == 3, 2));
		Assert.InRange(king.transform.position.x, 21, 22);
		Assert.True(king.IsRight());
		Assert.Equal(2, Hero.GetHealth());

		// There he stands behind his shield and summons archers on the floor between x 8 and 17.
		Assert.True(WaitUntil(() => king.trackedEnemies.Count > 0, 3));
		Assert.True(king.shield.activeSelf);
		Assert.Equal(0, king.speed);
		Assert.All(king.trackedEnemies, archer => Assert.Contains(archer.transform.position.x, new[] { 8f, 11f, 14f, 17f }));
		Assert.All(king.trackedEnemies, archer => Assert.Equal(BossScene.FloorTop, archer.transform.position.y, 2));

		// The last of the wave drops a change of hero; once the spoils are taken he charges again.
		foreach (Enemy archer in king.trackedEnemies.ToList()) Slay(archer);
		Do("wait 0.2");
		CharacterChangePickUp change = All<CharacterChangePickUp>().Single(c => c.name.EndsWith("(Clone)"));
		CharacterClass becomes = change.characterClass;
		Assert.Equal(3, king.position);
		foreach (Loot spoil in All<Loot>().Where(l => l.name.EndsWith("(Clone)"))) Take(spoil);
		Assert.Equal(becomes, Hero.GetActiveCharacter().characterClass);
		Assert.True(WaitUntil(() => king.position == 4, 2));
		Assert.False(king.shield.activeSelf);
		Assert.True(WaitUntil(() => king.position == 1, 5));
		Assert.InRange(king.transform.position.x, 3, 4);
		Assert.True(king.IsLeft());
	}

	[Fact]
	public void OnlyTheWarriorHurtsTheSkeletonKingAndHisDeathPays250()
	{
		SkeletonBoss king = (SkeletonBoss)EnterBoss(1);
		Assert.True(UI.coreUI.bossLevelInfo.gameObject.activeSelf);
		Assert.Contains("bossName: Skeleton King", Do("look"));
		Assert.Equal(1, UI.coreUI.bossHealth.value);
		Assert.True(king.weaknesses[0].icons[(int)CharacterClass.Warrior].activeSelf);

		// A demon felled in his arena drops his level's own loot, a heart.
		Enemy guard = null;
		Engine.Build(() =>
		{
			guard = Kit.Enemy(null, 20, BossScene.FloorTop, 0, InitialFacing.RightFacing);
			guard.health = 1;
		});
		Do("tap Attack", "wait 0.2");
		Assert.True(guard.IsDead());
		Assert.Equal("Health(Clone)", All<Loot>().Single(loot => loot.name.EndsWith("(Clone)")).name);

		// The hero's sword does nothing to him.
		Do("hold Right");
		Assert.True(WaitUntil(() => Gap(king) < 1.5f, 5));
		Do("release Right", "tap Attack", "wait 0.5");
		Assert.Equal(150, king.GetHealth());

		// As the warrior, two hits bring a weakened king down: the bar falls, then he pays and the level is done.
		Become(CharacterClass.Warrior);
		king.health = 4;
		Do("tap Attack", "wait 0.6");
		Assert.Equal(2, king.GetHealth());
		Assert.Equal(2 / 150f, UI.coreUI.bossHealth.value, 4);
		int coins = Levels.GetCoins();
		Do("tap Attack", "wait 0.2");
		Assert.True(king.IsDead());
		Assert.False(Game.IsGameActive());
		Do("wait 0.5");
		Assert.Equal(coins + 250, Levels.GetCoins());
		Assert.False(UI.deathUI.panel.gameObject.activeSelf);
		Do("wait 3");
		Assert.True(UI.deathUI.panel.gameObject.activeSelf);
		Assert.Contains("bossName: Skeleton King", Do("look"));
		Assert.True(Levels.IsLevelCompleted(1, 10));
		Assert.True(Levels.IsLevelUnlocked(2, 1));
	}

	[Fact]
	public void ZombieChiefThrowsAndDropsFromHisLedgeThenHopsThroughThePitToTheOther()
	{
		ZombieBoss chief = (ZombieBoss)EnterBoss(2);
		Assert.Contains("bossName: Zombie Chief", Do("look"));
		Assert.Equal(BossScene.LedgeTop, chief.transform.position.y, 2);

		// From his ledge he throws rocks at the hero, lines of barrels fall from y = -5 and break on
		// the ledges and the pit's floor, and barrels roll out of the pile in the pit.
		bool held = false, rolled = false;
		float lowest = 0;
		var lines = new System.Collections.Generic.HashSet<float>();
		Assert.True(WaitUntil(() =>
		{
			held |= chief.rock.gameObject.activeSelf;
			rolled |= All<Enemy>().Any(e => e.exploder);
			foreach (EnemyAttack barrel in All<EnemyAttack>().Where(a => a.name == "FallingBarrel(Clone)"))
			{
				lines.Add(barrel.transform.position.x);
				lowest = Math.Min(lowest, barrel.transform.position.y);
			}
			return chief.position == 2;
		}, 30));
		Assert.True(held);
		Assert.True(rolled);
		Assert.InRange(Hero.GetHealth(), 1, 2);
		Assert.InRange(lines.Count, 13, 14);
		Assert.InRange(lines.Min(), 7.5f, 8.5f);
		Assert.InRange(lines.Max(), 19.5f, 20.5f);
		Assert.True(lowest > BossScene.FloorTop - 1);
		Assert.DoesNotContain(All<EnemyAttack>(), a => a.name == "FallingBarrel(Clone)");

		// He hops off his ledge into the pit and walks it; then his big jump takes him onto the
		// other ledge, where he turns to the hero.
		float top = 0;
		Assert.True(WaitUntil(() => { top = Math.Max(top, chief.transform.position.y); return chief.position == 3; }, 12));
		Assert.True(top > BossScene.LedgeTop);
		Assert.Equal(BossScene.FloorTop, chief.transform.position.y, 2);
		top = BossScene.FloorTop;
		Assert.True(WaitUntil(() => { top = Math.Max(top, chief.transform.position.y); return chief.position == 4; }, 8));
		Assert.True(top > BossScene.LedgeTop + 0.5f);
		Assert.InRange(chief.transform.position.x, 19, 20);
		Assert.Equal(BossScene.LedgeTop, chief.transform.position.y, 2);
		Assert.True(chief.IsRight());
		Assert.Equal(0, chief.speed);
	}

	[Fact]
	public void ZombieChiefOpensHisDoorForABoarWhoseDeathMakesTheHeroAWarrior()
	{
		ZombieBoss chief = (ZombieBoss)EnterBoss(2);
		// His attacks from each ledge are cut short: straight into the pit, and at the other end
		// straight to the door.
		chief.currentStep = 3;
		Assert.True(WaitUntil(() => chief.position == 4, 30));
		chief.currentStep = 3;
		float closed = chief.door.transform.position.y;
		Assert.True(WaitUntil(() => chief.shield.activeSelf, 3));
		Assert.True(chief.door.transform.position.y > closed + 2.9f);
		Enemy boar = chief.enemySpawner.trackedEnemies.Single();

		// Behind his shield he can't be hurt.
		Do("hold Right");
		Assert.True(WaitUntil(() => Gap(chief) < 1.6f, 2));
		Do("release Right", "tap Attack", "wait 0.5");
		Assert.Equal(120, chief.GetHealth());

		// The boar out of the door drops the warrior; with it gone he drops his shield, shuts the
		// door and hops back into the pit.
		Slay(boar);
		Assert.True(WaitUntil(() => Hero.GetActiveCharacter().characterClass == CharacterClass.Warrior, 1));
		Assert.True(WaitUntil(() => chief.position == 6, 3));
		Assert.False(chief.shield.activeSelf);
		Assert.True(WaitUntil(() => chief.door.transform.position.y == closed, 1));
		Assert.True(WaitUntil(() => chief.transform.position.y == BossScene.FloorTop, 3));
		Assert.True(Hero.GetHealth() > 0);
	}

	[Fact]
	public void ZombieChiefsWeaknessFollowsHisHealthAndHisDeathPays150()
	{
		ZombieBoss chief = (ZombieBoss)EnterBoss(2);
		// He stays on his ledge. The hero goes down into the pit, breaks the barrel pile there, which
		// leaves this boss level's own drop, max hearts, and jumps up next to him.
		chief.stepUntilNextPhase = 10;
		Do("hold Right");
		Assert.True(WaitUntil(() => Hero.transform.position.x < 11.4f, 6));
		Do("release Right", "tap Attack", "wait 0.2");
		Assert.True(((BarrelSpawner)chief.barrelSpawner).isdead);
		Assert.Equal("HealthSuper(Clone)", All<Loot>().Single(loot => loot.name.EndsWith("(Clone)")).name);
		Do("hold Right", "tap Jump", "wait 0.25", "tap Jump");
		Assert.True(WaitUntil(() => Hero.transform.position.x < 6.6f, 3));
		Do("release Right");

		// At full health any hero hurts him, and the bar shows it.
		Do("tap Attack", "wait 0.5");
		Assert.Equal(119, chief.GetHealth());
		Assert.Equal(119 / 120f, UI.coreUI.bossHealth.value, 4);

		// Below 100 only the warrior does; below 70 only the mage, whose change his barrels then hold.
		chief.health = 99;
		Do("tap Attack", "wait 0.5", "tap Attack", "wait 0.5");
		Assert.Equal(98, chief.GetHealth());
		Assert.Equal((int)CurrentWeakness.Level1, chief.GetCurrentWeakness());
		Assert.True(chief.weaknesses[0].icons[(int)CharacterClass.Warrior].activeSelf);
		Become(CharacterClass.Warrior);
		chief.health = 69;
		Do("tap Attack", "wait 0.5", "tap Attack", "wait 0.5");
		Assert.Equal(67, chief.GetHealth());
		Assert.Equal((int)CurrentWeakness.Level3, chief.GetCurrentWeakness());
		Assert.True(WaitUntil(() => chief.activeBarrel != null, 20));
		Assert.Equal(CharacterClass.Mage, chief.activeBarrel.loot.GetComponent<CharacterChangePickUp>().characterClass);
		Assert.Equal(19.5f, chief.activeBarrel.transform.position.x, 2);

		// The mage fells him: 150 coins, then the level is complete.
		Become(CharacterClass.Mage);
		chief.health = 2;
		int coins = Levels.GetCoins();
		Do("tap Attack", "wait 0.6");
		Assert.True(chief.IsDead());
		Assert.Equal(coins + 150, Levels.GetCoins());
		Do("wait 3");
		Assert.True(UI.deathUI.panel.gameObject.activeSelf);
		Assert.Contains("bossName: Zombie Chief", Do("look"));
		Assert.True(Levels.IsLevelCompleted(2, 10));
	}
}
