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
		else if (!hop) GoTo(x);
		else if (!grounded) WalkTo(x);
		else if (ClearJump(false)) { WalkTo(x); Jump(false); }
		else Walk(null);
	}

	/// <summary>Goes in on a demon that one hit fells, between its swings, and swings at once.</summary>
	void Stab(Enemy enemy, float reach)
	{
		float x = enemy.transform.position.x, a = SinceDraw(enemy);
		if (Math.Abs(x - X) <= reach && Hero.IsGrounded()) Swing(x);
		else if (enemy.IsLeft() == X > x && a >= 0.35f && a < 0.85f && Math.Abs(x - X) < 2.2f) Walk(null);
		else WalkTo(x);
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
			// A grunt comes alone, the last of his wave, so he carries a change of hero.
			Assert.All(king.trackedEnemies.Where(e => e != null && e.enemyData == king.skeletonGrunt.enemyData), grunt => Assert.NotNull(grunt.lootOverride));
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

	// The zombie chief's arena: ledges at either end, the pit between them (x 9.5 to 16.5).
	ZombieBoss chief;
	static bool InPit(float x) => x > 9.5f && x < 16.5f;
	static bool OnLedge => Y > BossScene.FloorTop + 1.5f;
	List<CharacterChangePickUp> shun = new List<CharacterChangePickUp>();

	/// <summary>
	/// Walks toward x: down into the pit, leaping over the barrel pile by its left wall; out of it
	/// with a double jump from beside its wall; and over the chief standing in the way, or over a
	/// change the hero doesn't want.
	/// </summary>
	void GoTo(float x)
	{
		if (Math.Abs(x - X) < 0.15f) { Walk(null); return; }
		WalkTo(x);
		if (chief == null || !Hero.IsGrounded()) return;
		float cx = chief.transform.position.x;
		Func<float, bool> between = at => (at - X) * (x - X) > 0 && Math.Abs(x - X) > Math.Abs(at - X);
		bool still = (chief.position == 1 || chief.position >= 4 && chief.position <= 5) && !chief.rock.gameObject.activeSelf;
		bool inWay = still && Math.Abs(chief.transform.position.y - Y) < 0.5f && between(cx) && Math.Abs(cx - X) < 1.85f;
		if (inWay && Math.Abs(cx - X) < 1.45f) WalkTo(2 * X - cx); // a run-up to clear him
		else if (inWay || !OnLedge && !InPit(x) && (x < X ? X - 9.5f < 2.3f : 16.5f - X < 1.6f)) Jump(true);
		else if (OnLedge && X > 8.3f && X < 9.5f && x > X || shun.Any(c => Math.Abs(c.transform.position.y - Y) < 2
			&& between(c.transform.position.x) && Math.Abs(c.transform.position.x - X) < 1.3f)) Jump(false);
	}

	/// <summary>x, or the nearest place beside it clear of the changes the hero doesn't want.</summary>
	float Clear(float x)
	{
		foreach (CharacterChangePickUp c in shun)
			if (Math.Abs(c.transform.position.x - x) < 1.05f && Math.Abs(c.transform.position.y - Y) < 2)
				return Math.Clamp(c.transform.position.x + (x > c.transform.position.x ? 1.05f : -1.05f), 2.9f, 22.1f);
		return x;
	}

	/// <summary>
	/// Where to wait out a line of falling barrels that has yet to come down on the hero: back past
	/// its start while there is time, else ahead past its end; null when it can't reach him.
	/// </summary>
	float? OutOfLine(List<EnemyAttack> attacks)
	{
		var falling = attacks.Where(a => a.name.EndsWith("Barrel(Clone)")).OrderBy(a => -a.transform.position.y).ToList();
		if (falling.Count == 0) return null;
		float newest = falling[0].transform.position.x, oldest = falling.Last().transform.position.x;
		int way = falling.Count > 1 ? Math.Sign(newest - oldest) : newest < 14 ? 1 : -1;
		float start = way > 0 ? 7.5f : 20.5f, end = way > 0 ? 19.5f : 8.5f;
		bool above = falling.Any(a => Math.Abs(a.transform.position.x - X) < 0.8f && a.transform.position.y - 0.45f > Y);
		bool toCome = way * (X - newest) > 0.5f && way * (X - end) < 0.8f;
		if (!above && !toCome) return X < 6.9f || X > 21.1f ? (float?)null : X;
		float back = start - way * 1.1f, firstIn = (falling.Last().transform.position.y - 0.45f - Y - 1.5f) / 8;
		bool begun = falling.Count > 1 && falling.All(a => Math.Abs(a.transform.position.x - start) > 0.1f);
		return !begun && Math.Abs(X - back) / 3 < firstIn - 0.2f ? back : end + way * 1.3f;
	}

	[Fact]
	public void ZombieChiefFallsByPlayThroughHisWarriorMageAndDruidWeaknessesTauntingAndPays150()
	{
		chief = (ZombieBoss)EnterBoss(2);
		Assert.Contains("bossName: Zombie Chief", Do("look"));
		var pile = (BarrelSpawner)chief.barrelSpawner;
		var exploder = All<BarrelExploder>().Single();
		var weaknesses = new List<int> { 0 };
		var exploded = new List<CharacterClass>();
		var classes = new List<CharacterClass>();
		Barrel onExploder = null;
		EnemyAttack rock = null;
		Vector3 aim = Vector3.zero;
		float thrower = 0;
		int coins = Levels.GetCoins(), health = chief.GetHealth();
		for (int i = 0; i < 20000 && !chief.IsDead(); i++)
		{
			float cx = chief.transform.position.x;
			int at = chief.position, weak = chief.GetCurrentWeakness();
			CharacterClass me = Hero.GetActiveCharacter().characterClass, want = weak == 0 ? me : (CharacterClass)weak;
			bool hurts = weak == 0 || weak == (int)me;

			// A rock flies at where the hero stood as it left the chief's hand.
			List<EnemyAttack> attacks = All<EnemyAttack>();
			EnemyAttack thrown = attacks.FirstOrDefault(a => a.name == "Rock(Clone)");
			if (thrown != null && thrown != rock) { rock = thrown; aim = Hero.transform.position; thrower = cx; }
			// He sidesteps it beyond where it comes down or, thrown from close, back under it while it is high.
			float side = Math.Sign(aim.x - thrower), beyond = Math.Clamp(aim.x + 1.4f * side, 2.9f, 22.1f);
			if ((Math.Abs(beyond - aim.x) < 1 || Clear(beyond) != beyond) && Math.Abs(aim.x - thrower) > 2.7f && Math.Abs(aim.x - thrower) < 4) beyond = aim.x - 1.6f * side;

			// The changes he needs: into the warrior to carry a barrel, else into the class that hurts the chief.
			var lying = All<CharacterChangePickUp>().Where(c => c.name.EndsWith("(Clone)") && c.characterClass != me).ToList();
			Loot change = lying.Where(c => c.characterClass == want || c.characterClass == CharacterClass.Warrior && (!hurts || weak == 0))
				.Select(c => c.GetComponent<Loot>()).FirstOrDefault();
			shun = lying.Where(c => c.GetComponent<Loot>() != change).ToList();
			Loot heart = All<Loot>().FirstOrDefault(l => l.name == "HealthSuper(Clone)");
			Enemy boar = chief.enemySpawner.trackedEnemies.FirstOrDefault(e => e != null && !e.IsDead());
			Barrel barrel = chief.activeBarrel, carried = Hero.GetActiveCharacter().attachedBarrel;
			bool hurt = Hero.GetHealth() < Hero.GetActiveCharacter().GetMaxHealth() - 1;

			Dodge(All<Enemy>().Where(e => e.exploder && !e.IsDead()).Select(e => ((Component)e, 2f, 0f, 1f)));
			float? outOfLine = OutOfLine(attacks);
			if (outOfLine != null) GoTo(outOfLine.Value);
			else if (thrown != null && Math.Abs(X - aim.x) < 1.5f) GoTo(beyond);
			// The heart the pile leaves, fetched while he is on a ledge away from it.
			else if (heart != null && hurt && (at == 1 && X > cx || (at == 4 || at == 5) && X < cx)) GoTo(heart.transform.position.x);
			else if (change != null && (change.transform.position.x - cx) * (X - cx) > 0
				&& (at == 1 || at == 4 || at == 5 || X > 16.5f && change.transform.position.x > 16.5f)) GoTo(change.transform.position.x);
			// A barrel is carried down to the exploder once he is back on his left ledge.
			else if (carried != null && at == 1)
			{
				if (Hero.activeBarrelDropOffPoint == null) GoTo(exploder.transform.position.x);
				else { Walk(null); Do("tap Special"); }
			}
			else if (carried != null) GoTo(21.5f);
			// The warrior picks up the barrel of the change he needs once the chief has left the right ledge.
			else if (!hurts && me == CharacterClass.Warrior && barrel != null && at >= 6)
			{
				float bx = barrel.transform.position.x;
				if (X < bx || Math.Abs(bx - X) > 0.95f) GoTo(bx + 0.75f);
				else { Face(bx); Do("tap Special"); }
			}
			else if (boar != null && OnLedge && X > cx && Math.Abs(boar.transform.position.x - X) < 3 && boar.transform.position.x < 23.6f) Stab(boar, 1.45f);
			else if (!pile.isdead && (at == 1 || at == 4 || at == 5)) { if (Math.Abs(X - 11.4f) > 0.2f) GoTo(11.4f); else Swing(10); }
			// On his left ledge he is hit from behind, out of his lines; close by as he holds a rock, to step back as it flies.
			else if (at == 1 && hurts && X > cx && OnLedge) GoTo(chief.rock.gameObject.activeSelf ? Math.Max(X, 7) : cx - 1.3f);
			else if (at == 1 && hurts && chief.rock.gameObject.activeSelf) GoTo(cx - 0.8f);
			else if (at == 1 && hurts && Math.Abs(X - (cx - 1.3f)) > 0.2f) GoTo(cx - 1.3f);
			else if (at == 1 && hurts) Swing(cx);
			// Else on his right ledge, right of him, for the boar out of the door; or out of his way.
			else if (at == 4 || at == 5) GoTo(Clear(20.4f));
			else if (at == 1 && X < cx) GoTo(cx - 1.3f);
			else if (at == 1) GoTo(Clear(chief.rock.gameObject.activeSelf ? 20.4f : 21.3f));
			else GoTo(X > 13 ? Clear(20.4f) : 3.5f);

			Do("wait 0.05");
			Assert.True(Hero.GetHealth() > 0);
			ReadTaunt();
			if (exploder.attachedBarrel != null && exploder.attachedBarrel != onExploder)
				exploded.Add((onExploder = exploder.attachedBarrel).loot.GetComponent<CharacterChangePickUp>().characterClass);
			if (classes.LastOrDefault() != Hero.GetActiveCharacter().characterClass) classes.Add(Hero.GetActiveCharacter().characterClass);
			// Only the class of his weakness hurts him, and his weakness follows his health.
			if (chief.GetHealth() < health && !chief.IsDead()) Assert.True(weak == 0 || weak == (int)Hero.GetActiveCharacter().characterClass);
			if (chief.GetCurrentWeakness() != weaknesses.Last()) weaknesses.Add(chief.GetCurrentWeakness());
			health = chief.GetHealth();
		}
		Walk(null);
		Assert.True(chief.IsDead());
		Assert.Equal(new[] { 0, (int)CharacterClass.Warrior, (int)CharacterClass.Mage, (int)CharacterClass.Druid, 0 }, weaknesses);
		// The boar's death made the hero a warrior, who set the mage's barrel and then the druid's on the
		// one exploder; each blew up, and its change made the hero that class.
		Assert.Equal(new[] { CharacterClass.Mage, CharacterClass.Druid }, exploded.Distinct());
		Assert.Equal(new[] { CharacterClass.Warrior, CharacterClass.Mage, CharacterClass.Druid }, classes.Distinct());
		Assert.Equal(new[] { "You no kill me!", "You strong, Boy!", "Rarrrrrrgh!" }, taunts);

		// He pays, then the level is done.
		Do("wait 0.5");
		Assert.Equal(coins + 150, Levels.GetCoins());
		Do("wait 3");
		Assert.True(UI.deathUI.panel.gameObject.activeSelf);
		Assert.Contains("bossName: Zombie Chief", Do("look"));
		Assert.True(Levels.IsLevelCompleted(2, 10));
	}
}
