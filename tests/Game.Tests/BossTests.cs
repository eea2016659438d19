using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// The bosses of level 10 in their arenas (BossScene): the hero starts at the right end, the boss
/// at the left, frozen until his intro ends. The fights are played to the end as a player would:
/// by the touch buttons, watching the boss, his demons, his shots and the spoils.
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

	// The player's hands. "Left" walks the hero toward +x.
	string held;
	float jumpAgainAt = -1;

	void Walk(string way)
	{
		if (held != null && held != way) Do("release " + held);
		if (way != null) Do("hold " + way);
		held = way;
	}

	void WalkTo(float x) => Walk(x > X ? "Left" : "Right");

	static bool Facing(float x) => Hero.IsLeft() == x > X;

	/// <summary>Jumps, and when twice, jumps again near the top, a quarter second later.</summary>
	void Jump(bool twice)
	{
		Do("tap Jump");
		jumpAgainAt = twice ? Time.time + 0.25f : -1;
	}

	/// <summary>Turns to x and stands.</summary>
	void Face(float x)
	{
		if (!Facing(x)) { WalkTo(x); Do("wait 0.02"); }
		Walk(null);
	}

	/// <summary>Turns to x and swings, from the ground.</summary>
	void Swing(float x)
	{
		Face(x);
		if (Hero.IsGrounded()) Do("tap Attack");
	}

	// The player's eyes: what comes at the hero, and when a demon draws.
	struct Threat { public float x, speed, reach, low, high; }
	readonly Dictionary<Component, float> lastX = new Dictionary<Component, float>();
	readonly Dictionary<Enemy, (int draws, float at)> draws = new Dictionary<Enemy, (int, float)>();
	List<Threat> coming = new List<Threat>();
	float lastY;

	/// <summary>The shots and charges seen, with their speed since the last look, reach to either side and heights.</summary>
	List<Threat> Watch(IEnumerable<(Component thing, float reach, float low, float high)> things)
	{
		var seen = new List<Threat>();
		foreach (var t in things)
		{
			Vector3 p = t.thing.transform.position;
			if (lastX.TryGetValue(t.thing, out float was))
				seen.Add(new Threat { x = p.x, speed = (p.x - was) / 0.05f, reach = t.reach, low = p.y + t.low, high = p.y + t.high });
			lastX[t.thing] = p.x;
		}
		return seen;
	}

	/// <summary>How high the hero's feet are t seconds into a jump, jumping again at again seconds (never, if negative).</summary>
	static float Rise(float t, float again)
	{
		float h = Hero.GetActiveCharacter().GetJumpHeight();
		Func<float, float> arc = u => h - (float)Math.Pow(4.5f * u - Math.Sqrt(h), 2);
		return Math.Max(0, again < 0 || t < again ? arc(t) : arc(again) + arc(t - again));
	}

	/// <summary>When, within a second and a half, something coming meets the hero staying where he is with his feet raised so.</summary>
	float Meets(Func<float, float> feet)
	{
		for (float t = 0; t < 1.5f; t += 0.025f)
			foreach (Threat c in coming)
				if (Math.Abs(c.x + c.speed * t - X) < c.reach + 0.4f && Y + feet(t) < c.high + 0.1f && Y + feet(t) + 1.6f > c.low) return t;
		return 99;
	}

	bool ClearJump(bool twice) => Meets(t => Rise(t, twice ? 0.25f : -1)) >= 1.5f;

	/// <summary>
	/// Jumps what is coming when, staying, it would meet him within half a second: once, or twice if
	/// once won't clear it; in the air, again when it would meet him on the way down. Returns 2 when
	/// he jumped, 1 when he should keep still for it, else 0.
	/// </summary>
	int Dodge(IEnumerable<(Component thing, float reach, float low, float high)> things)
	{
		coming = Watch(things);
		float falling = (Y - lastY) / 0.05f;
		lastY = Y;
		if (jumpAgainAt > 0 && Time.time >= jumpAgainAt) { Jump(false); return 2; }
		if (!Hero.IsGrounded())
		{
			// his fall bends down at 40.5 units a second squared
			if (Hero.CanDoubleJump() && Meets(t => falling * t - 20.25f * t * t) < 0.3f) { Jump(false); return 2; }
			// and he doesn't run along with a shot catching him up
			int walking = held == "Left" ? 1 : held == "Right" ? -1 : 0;
			return coming.Any(c => Math.Abs(c.x - X) < 3 && (c.x - X) * c.speed < 0 && Math.Sign(c.speed) == walking) ? 1 : 0;
		}
		float stay = Meets(t => 0);
		if (stay > 0.5f || !Hero.CanJump()) return stay < 1.2f ? 1 : 0;
		Jump(Meets(t => Rise(t, -1)) < Math.Min(1.5f, Meets(t => Rise(t, 0.25f))));
		return 2;
	}

	/// <summary>Seconds since the demon last drew its sword or bow, as its animation shows.</summary>
	float SinceDraw(Enemy enemy)
	{
		int n = enemy.animator.triggers.Count(t => t.StartsWith("Attack"));
		if (!draws.TryGetValue(enemy, out var last)) draws[enemy] = last = (n, -100);
		if (n != last.draws) draws[enemy] = last = (n, Time.time);
		return Time.time - last.at;
	}

	/// <summary>
	/// Jumps the swing or shot of a demon drawing nearby, facing him, and waits for it to pass; else
	/// goes up to it (hopping, to an archer, who sees only a hero on the ground) and swings when within
	/// reach. The king's bolt, his second attack, flies out sooner than a sword.
	/// </summary>
	void Strike(Enemy enemy, float reach, float windUp, bool hop)
	{
		float x = enemy.transform.position.x, gap = Math.Abs(x - X), a = SinceDraw(enemy);
		bool bolt = enemy.animator.triggers.LastOrDefault(t => t.StartsWith("Attack")) == "Attack2";
		float jumpAt = bolt ? 0.1f : Math.Max(0.1f, windUp - 0.5f), passed = bolt ? windUp : windUp + 0.35f;
		bool near = enemy.IsLeft() == X > x && gap < 3.2f;
		bool grounded = Hero.IsGrounded();
		if (hop && gap <= reach && grounded) Swing(x); // an archer falls to one swing before it shoots
		else if (near && a >= jumpAt && a < jumpAt + 0.2f && grounded && ClearJump(!hop))
		{
			if (gap <= reach && Facing(x)) Do("tap Attack");
			Walk(null);
			Jump(!hop);
		}
		else if (near && a < passed && (gap > reach || !grounded)) Walk(null);
		else if (gap < 1 && grounded) WalkTo(2 * X - x);
		else if (gap <= reach && grounded) Swing(x);
		else if (gap <= reach - 0.2f) Walk(null);
		else if (!hop) WalkTo(x);
		else if (!grounded) WalkTo(x);
		else if (ClearJump(false)) { WalkTo(x); Jump(false); }
		else Walk(null);
	}

	/// <summary>Each taunt that comes up, as look shows it.</summary>
	readonly List<string> taunts = new List<string>();

	void ReadTaunt()
	{
		UILabel chat = UI.coreUI.cutsceneChatText;
		if (chat.alpha < 0.9f || taunts.Contains(chat.text) || chat.text == "Pick up your spoils of war.") return;
		Assert.Contains("cutsceneChatText: " + chat.text, Do("look"));
		taunts.Add(chat.text);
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
	public void SkeletonKingFallsByPlayToTheWarriorTauntingOnTheWayAndPays250()
	{
		SkeletonBoss king = (SkeletonBoss)EnterBoss(1);
		Assert.Contains("bossName: Skeleton King", Do("look"));
		int coins = Levels.GetCoins(), health = king.GetHealth();
		for (int i = 0; i < 20000 && !king.IsDead(); i++)
		{
			// His bolts and his archers' arrows fly at head and knee height; his charges run the floor.
			var shots = All<EnemyAttack>().Where(a => a.name == "Arrow(Clone)" || a.name == "EnergyBolt(Clone)")
				.Select(a => a.name == "Arrow(Clone)" ? ((Component)a, 0.2f, -0.2f, 0.2f) : ((Component)a, 0.25f, -0.25f, 0.25f));
			bool charge = king.position == 2 || king.position == 4;
			int dodge = 0, way = king.IsLeft() ? 1 : -1;
			if (charge && king.speed == 0 && Gap(king) < 3 && Hero.IsGrounded()) { Walk(null); Jump(true); }
			else dodge = Dodge(charge ? shots.Append(((Component)king, 0.3f, 0.2f, 1.8f)) : shots);

			// Archers and grunts first, then the spoils they drop; the king only as the warrior, by his
			// wall; else away from him, clear of the walls his charge turns at.
			Enemy demon = king.trackedEnemies.Where(e => e != null && !e.IsDead()).OrderBy(e => Math.Abs(e.transform.position.x - X)).FirstOrDefault();
			Loot spoil = All<Loot>().FirstOrDefault(l => l.name.EndsWith("(Clone)") && l.GetComponent<CharacterChangePickUp>()?.characterClass != Hero.GetActiveCharacter().characterClass);
			float away = king.transform.position.x > 12.5f ? 9.5f : 15.5f;
			if (charge && !Hero.IsGrounded() && way * (king.transform.position.x - X) > 0.8f) Walk(way > 0 ? "Right" : "Left");
			else if (dodge > 0 || charge && !Hero.IsGrounded()) Walk(null);
			else if (demon != null) Strike(demon, 1.45f, demon.attackTimeBeforeAttack, demon.attackRange > 1);
			else if (spoil != null) WalkTo(spoil.transform.position.x);
			else if (king.position == 1 && Hero.GetActiveCharacter().characterClass == CharacterClass.Warrior) Strike(king, 1.5f, 0.7f, false);
			else if (Math.Abs(X - away) > 0.5f && Hero.IsGrounded()) WalkTo(away);
			else Walk(null);

			Do("wait 0.05");
			Assert.True(Hero.GetHealth() > 0);
			ReadTaunt();
			// Only the warrior hurts him, and the bar shows it.
			if (king.GetHealth() < health && !king.IsDead())
			{
				Assert.Equal(CharacterClass.Warrior, Hero.GetActiveCharacter().characterClass);
				Assert.Equal(king.GetHealth() / 150f, UI.coreUI.bossHealth.value, 4);
			}
			health = king.GetHealth();
		}
		Walk(null);
		Assert.True(king.IsDead());
		Assert.Equal(new[] { "Well fought!", "I will end you.", "There'll be nothing left!" }, taunts);

		// He pays, then the level is done.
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
		var lines = new HashSet<float>();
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
