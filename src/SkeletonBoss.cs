/*
 * Runs a four-phase boss fight from a coroutine that reschedules itself every 0.5 s. Phase 1
 * counts down timeToNextAttack and swings or fires bolts, phases 2 and 4 are charges ended by wall
 * hits counted in CantMove, and phase 3 raises the shield and summons skeleton waves. The
 * coroutine, LateUpdate and CantMove all advance currentStep toward stepUntilNextPhase, and
 * EnterNewPhase resets it and moves to the next phase. Damage only lands while the shield is down,
 * and falling health raises difficulty, widening the random ranges for attack counts, waves and
 * archers. Death stops every coroutine and plays the end sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkeletonBoss : Enemy
{
    /// <summary>
    /// X positions of the four archer spawn slots; position5 is where a grunt spawns.
    /// </summary>
    public const float position1 = 8.0f;
    public const float position2 = 11.0f;
    public const float position3 = 14.0f;
    public const float position4 = 17.0f;
    public const float position5 = 12.5f;

    /// <summary>
    /// Health thresholds checked in Damage: below 115 difficulty becomes 2, below 85 it becomes 3,
    /// below 50 it becomes 4.
    /// </summary>
    public const int healthStep1 = 115;
    public const int healthStep2 = 85;
    public const int healthStep3 = 50;

    /// <summary>
    /// Seconds until the next attack. Each 0.5 s tick subtracts 0.5, and every attack resets it.
    /// </summary>
    public float timeToNextAttack = 0.0f;
    /// <summary>
    /// Counts timer expiries, charge wall hits or cleared waves in the current phase; EnterNewPhase
    /// runs once it reaches stepUntilNextPhase.
    /// </summary>
    public int currentStep = 0;
    public int stepUntilNextPhase = 0;

    /// <summary>
    /// Current phase, 1 to 4, in the order listed above EnterNewPhase.
    /// </summary>
    public int position = 1;

    public GameObject shield;

    /// <summary>
    /// Last chat message shown; Damage shows message n only when this is n - 1.
    /// </summary>
    public int messageStep = 0;

    public Enemy skeletonArcher;
    public Enemy skeletonGrunt;

    /// <summary>
    /// Set once a wave has finished spawning, so LateUpdate doesn't treat the empty tracked list as
    /// a cleared wave before the skeletons exist.
    /// </summary>
    bool spawnedEnemies = false;

    /// <summary>
    /// Summoned skeletons still alive; a wave can only end when this is empty.
    /// </summary>
    public List<Enemy> trackedEnemies = new List<Enemy>();

    /// <summary>
    /// characterChange is the pool drawn from without repeats, refilled from characterChangeList
    /// when it runs empty.
    /// </summary>
    public CharacterChangePickUp[] characterChangeList;
    public List<CharacterChangePickUp> characterChange = new List<CharacterChangePickUp>();
    /// <summary>
    /// Outstanding loot drops: SummonSkeleton adds one per skeleton that drops loot, and LateUpdate
    /// won't end a wave until this is 0.
    /// </summary>
    public int objectsToPickUp = 0;

    public EnemyAttack spawnAnim;

    public AudioClip[] shieldSounds;
    public AudioClip[] attack2Sounds;
    public AudioClip[] spawnSounds;
    public AudioClip[] chargeSounds;
    public AudioClip[] changePhaseSounds;

    public EnemyAttack energyBolt;

    /// <summary>
    /// When true, the 0.5 s tick runs the phase 1 attack countdown; phases 2 to 4 turn it off.
    /// </summary>
    bool timeCheck = true;

    /// <summary>
    /// Starts at 3 so the first summon at difficulty 3 or more is a grunt.
    /// </summary>
    int gruntCountdown = 3;
    /// <summary>
    /// Ranges 1 to 4; only Damage raises it.
    /// </summary>
    int difficulty = 1;

    public override void InitializePatrol()
    {
        position = 1;

        currentStep = 0;

        // With difficulty 1, Range(0, 1) always gives 0, so the first phase is always 4 attacks.
        stepUntilNextPhase = 4 - UnityEngine.Random.Range(0, difficulty);

        // CoreIEnumerator restarts itself at its end, so this call keeps it ticking until
        // StopAllCoroutines.
        StartCoroutine(CoreIEnumerator());

        TurnShieldOn(false);
    }

    /// <summary>
    /// Does nothing on a tick while the cutscene entity is missing or frozen. In phase 1 an expired
    /// timer adds a step and then either changes phase or attacks. In phase 3 it fires an energy
    /// bolt every 8 s and prunes destroyed skeletons.
    /// </summary>
    IEnumerator CoreIEnumerator()
    {

        yield return new WaitForSeconds(0.5f);

        if (GetCutsceneEntity() != null && GetCutsceneEntity().IsUnFrozen())
        {
            if (timeCheck == true)
            {
                timeToNextAttack -= 0.5f;

                if (timeToNextAttack <= 0.0f)
                {
                    // Trace for stepUntilNextPhase 4: expiries 1 to 3 attack and reset the timer
                    // to 3 s, and the fourth expiry changes phase.
                    currentStep++;

                    if (currentStep >= stepUntilNextPhase)
                    {
                        EnterNewPhase();
                    }
                    else if (position == 1)
                    {
                        CoreAttacks();

                    }
                }
            }

            if (position == 3)
            {
                timeToNextAttack -= 0.5f;

                if (timeToNextAttack <= 0.0f)
                {
                    EnergyBolt();

                    // Overrides the 3 s that EnergyBolt sets, so bolts come every 8 s while
                    // summoning.
                    timeToNextAttack = 8.0f;
                }

                UpdateTrackedEnemies();
            }


        }

        // Starting a fresh coroutine keeps a single tick chain running; StopAllCoroutines in
        // DestroyEntity ends it.
        StartCoroutine(CoreIEnumerator());
    }

    /// <summary>
    /// In phase 3, a wave ends once it has finished spawning, every tracked skeleton is gone and
    /// every loot drop is collected. It then either starts the next wave or moves to phase 4. While
    /// loot remains, the player is prompted to pick it up.
    /// </summary>
    void LateUpdate()
    {
        if (position == 3)
        {
            if (trackedEnemies.Count == 0)
            {
                if (spawnedEnemies == true)
                {
                    if (objectsToPickUp == 0)
                    {
                        GetUIManager().coreUI.HideCutsceneChat();

                        currentStep++;

                        if (currentStep >= stepUntilNextPhase)
                        {
                            EnterNewPhase();
                        }
                        else
                        {
                            // Cleared here and again in SummonUndead so this check can't fire
                            // again during the 2.75 s before the next wave exists.
                            spawnedEnemies = false;

                            StartCoroutine(SummonUndead(false));
                        }
                    }
                    else
                    {
                        GetUIManager().coreUI.SetCutsceneMainText(GetCutsceneEntity().entityName, "Pick up your spoils of war.", false);
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// Adds amount, which may be negative, to the outstanding loot count that LateUpdate waits to
    /// see at 0.
    /// </summary>
    public void ChangeNumberOfPickUps(int amount)
    {
        objectsToPickUp += amount;
    }

    // 1 - BOSS
    // 2 - BOSS CHARGE
    // 3 - SUMMONING
    // 4 - BOSS CHARGE

    void EnterNewPhase()
    {
        currentStep = 0;

        if (position == 1)
        {
            position = 2;

            timeCheck = false;

            BossCharge();

            // Gives 1 to difficulty wall hits, e.g. difficulty 3 gives 1, 2 or 3.
            stepUntilNextPhase = UnityEngine.Random.Range(0, difficulty) + 1;

        }
        else if (position == 2)
        {
            position = 3;

            timeCheck = false;

            // Stops the charge so the boss stands still while summoning.
            speed = 0.0f;

            timeToNextAttack = 8.0f;

            StartSummoning();
        }
        else if (position == 3)
        {
            TurnShieldOn(false);

            position = 4;

            timeCheck = false;

            BossCharge();

            // A single wall hit ends the second charge.
            stepUntilNextPhase = 1;
        }
        else if (position == 4)
        {

            position = 1;

            timeCheck = true;

            speed = 0.0f;

            // Range(0, difficulty) excludes difficulty, so this is 5 at difficulty 1 and 2 to 5 at
            // difficulty 4. At 5, four attacks happen before the fifth expiry changes phase.
            stepUntilNextPhase = 5 - UnityEngine.Random.Range(0, difficulty);

            // The first attack after a charge comes 2 s later.
            timeToNextAttack = 2.0f;
        }
    }

    public void BossCharge()
    {
        StartCoroutine(BossChargeIEnumerator());
    }

    /// <summary>
    /// Waits 0.4 s, plays the charge sound, then 0.1 s later sets speed 7 to start the charge.
    /// </summary>
    IEnumerator BossChargeIEnumerator()
    {
        yield return new WaitForSeconds(0.4f);

        GetSoundManager().PlaySound(GetComponent<AudioSource>(), chargeSounds, SoundVolume.Loud);

        yield return new WaitForSeconds(0.1f);

        speed = 7.0f;
    }

    public void UpdateTrackedEnemies()
    {
        for (int i = 0; i < trackedEnemies.Count; i++)
        {
            // Destroyed enemies compare equal to null in Unity, so RemoveAt drops them (List.Remove(null)
            // only finds real null references); removing during the forward loop can skip the following
            // entry until the next tick.
            if (trackedEnemies[i] == null)
            {
                trackedEnemies.RemoveAt(i);
            }
        }
    }

    public void StartSummoning()
    {
        // Waves this summoning phase: e.g. difficulty 4 gives 4 to 8, so 2 or 3 waves; difficulty
        // 1 always gives 1, and difficulty 2 gives 1 unless it rolls 4, which gives 2.
        int waveRoll = difficulty + UnityEngine.Random.Range(0, difficulty + 1);

        stepUntilNextPhase = 1;

        if (waveRoll >= 4)
        {
            stepUntilNextPhase = 2;
        }
        if (waveRoll >= 7)
        {
            stepUntilNextPhase = 3;
        }

        spawnedEnemies = false;

        StartCoroutine(SummonUndead(true));
    }

    /// <summary>
    /// Raises the shield 0.75 s in, spawns skeletons at 1.75 s and marks the wave spawned at 2.75
    /// s. The shield stays up between waves, so its sound plays only on the first wave.
    /// </summary>
    IEnumerator SummonUndead(bool firstWave)
    {
        // Pushes the next phase-3 energy bolt 8 s past the start of each wave.
        timeToNextAttack = 8.0f;

        yield return new WaitForSeconds(0.75f);

        TurnShieldOn(true);

        

        if (firstWave == true)
        {
            GetSoundManager().PlaySound(GetComponent<AudioSource>(), shieldSounds, SoundVolume.Loud);
        }
        
        AnimateBool("Summon", true);

        spawnedEnemies = false;

        yield return new WaitForSeconds(0.2f);

        GetSoundManager().PlaySound(GetComponent<AudioSource>(), spawnSounds, SoundVolume.Loud);

        yield return new WaitForSeconds(0.8f);

        // At difficulty 3 or 4, every fourth summon is a grunt. The counter runs 3, then 0, 1 and
        // 2 through three archer waves, then back to a grunt.
        if (difficulty > 2)
        {
            if (gruntCountdown >= 3)
            {
                SummonSkeletonGrunt();

                gruntCountdown = 0;
            }
            else
            {
                SummonSkeletonArchers();

                gruntCountdown++;
            }
        }
        else
        {
            SummonSkeletonArchers();
        }

        yield return new WaitForSeconds(1.0f);

        spawnedEnemies = true;

        AnimateBool("Summon", false);
    }

    /// <summary>
    /// The grunt spawns at position5, takes the boss's IsLeft value as its side, and always counts
    /// as last, so it carries a character-change pickup.
    /// </summary>
    void SummonSkeletonGrunt()
    {
        SummonSkeleton(skeletonGrunt,IsLeft(), position5, true);
    }

    /// <summary>
    /// Draws a random pickup and removes it from the pool, so no pickup repeats until a refill. A
    /// refill takes every entry whose class differs from the active character, read at refill time.
    /// The list must give at least one such entry for the draw to have anything to index.
    /// </summary>
    public CharacterChangePickUp GetCharacterChangePickUp()
    {
        if (characterChange.Count == 0)
        {
            for (int i = 0; i < characterChangeList.Length; i++)
            {
                if (characterChangeList[i].characterClass == (CharacterClass)GetActivePlayer().activeCharacter)
                {
                    continue;
                }

                characterChange.Add(characterChangeList[i]);
            }
        }

        CharacterChangePickUp characterChangeObject = characterChange[UnityEngine.Random.Range(0, characterChange.Count)];

        characterChange.Remove(characterChangeObject);

        return characterChangeObject;
    }

    /// <summary>
    /// Places difficulty or difficulty + 1 archers, at most 4, each on a different random slot, and
    /// gives the last one the pickup. For example, difficulty 2 that rolls 1 places 3 archers on
    /// three of the four slots.
    /// </summary>
    public void SummonSkeletonArchers()
    {
        List<float> possiblePositions = new List<float>();

        possiblePositions.Add(position1);
        possiblePositions.Add(position2);
        possiblePositions.Add(position3);
        possiblePositions.Add(position4);

        // Zero or one more archers than difficulty, capped at the four slots.
        int numberOfArchers = difficulty + UnityEngine.Random.Range(0, 2);

        if (numberOfArchers > 4)
        {
            numberOfArchers = 4;
        }

        for (int i = 0; i < numberOfArchers; i++)
        {
            // Each used slot is removed below, so no two archers share a slot.
            float activePosition = possiblePositions[UnityEngine.Random.Range(0, possiblePositions.Count)];

            bool left = false;

            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                left = true;
            }

            // Edge slots override the coin flip. At position1 with the boss IsLeft, the archer is
            // always left; at position4 otherwise, it is always right.
            if (IsLeft() == true)
            {
                if (activePosition == position1)
                {
                    left = true;
                }
            }
            else
            {
                if (activePosition == position4)
                {
                    left = false;
                }
            }

            bool last = false;

            if (i == numberOfArchers - 1)
            {
                last = true;
            }


            SummonSkeleton(skeletonArcher, left, activePosition, last);

            // Remove finds the value because every entry in the list is one of the same four
            // constants.
            possiblePositions.Remove(activePosition);
        }
    }

    /// <summary>
    /// Spawns the summoning effect and the enemy at (spawnX, -18.5), decides its loot, binds it
    /// within mirrored bounds, and tracks it so LateUpdate can tell when the wave is gone.
    /// </summary>
    public void SummonSkeleton(Enemy enemyToSpawn, bool left, float spawnX, bool last)
    {
        Transform spawnObject = (Transform)Instantiate(spawnAnim.transform, new Vector3(spawnX, -18.5f, 0.0f), Quaternion.identity);

        spawnObject.GetComponent<EnemyAttack>().InitialiseAttack(IsLeft());

        Transform enemyObject = (Transform)Instantiate(enemyToSpawn.transform, new Vector3(spawnX, -18.5f, 0.0f), Quaternion.identity);

        Enemy enemy = enemyObject.GetComponent<Enemy>();

        // The last skeleton of a wave always drops a character-change pickup; the others drop loot
        // one time in three.
        if (last == true)
        {
            enemy.lootOverride = GetCharacterChangePickUp().GetComponent<Loot>();
            enemy.dropsLoot = true;
        }
        else
        {
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                enemy.dropsLoot = true;
            }
            else
            {
                enemy.dropsLoot = false;
            }
        }
        
        
        if (left == true)
        {
            enemy.SetLeft();
        }
        else
        {
            enemy.SetRight();
        }

        // Each loot drop adds to the count LateUpdate waits on before ending a wave.
        if (enemy.dropsLoot == true)
        {
            ChangeNumberOfPickUps(1);
        }

        enemy.spawned = true;

        enemy.bound = true;

        // Bounds are mirrored for the two sides: 5 and 8 on the left, 8 and 5 on the right.
        if (left == true)
        {
            enemy.negativeBoundary = 5.0f;
            enemy.positiveBoundary = 8.0f;
        }
        else
        {
            enemy.negativeBoundary = 8.0f;
            enemy.positiveBoundary = 5.0f;
        }

        enemy.SetBoundary();

        enemy.SpawnEnemy();

        trackedEnemies.Add(enemy);
    }

    /// <summary>
    /// Turns the boss around and counts one step. Reaching stepUntilNextPhase enters the next
    /// phase; otherwise the charge sound replays for the bounce.
    /// </summary>
    public override void CantMove()
    {
        ChangeDirection();

        currentStep++;

        if (currentStep >= stepUntilNextPhase)
        {
            EnterNewPhase();
        }
        else
        {
            GetSoundManager().PlaySound(GetComponent<AudioSource>(), chargeSounds, SoundVolume.Loud);
        }
    }

    /// <summary>
    /// Beyond 7.5 units the boss always fires a bolt. Within it, Range(0, 4) &lt; 3 picks the sword
    /// three times in four and the bolt otherwise.
    /// </summary>
    void CoreAttacks()
    {
        float distance = Vector3.Distance(GetActivePlayer().transform.position, transform.position);

        if (distance > 7.5f)
        {
            EnergyBolt();
        }
        else if (UnityEngine.Random.Range(0, 4) < 3)
        {
            SwordSwipe();
        }
        else
        {
            EnergyBolt();
        }
    }

    public void SwordSwipe()
    {
        timeToNextAttack = 3.0f;

        StartCoroutine(NormalAttackIEnumerator());
    }

    /// <summary>
    /// The hit spawns 0.7 s after the swing starts, and only if the boss is still alive; the
    /// attacking flag clears 0.5 s later.
    /// </summary>
    IEnumerator NormalAttackIEnumerator()
    {
        AnimateTrigger("Attack1");

        SetAttacking(true);

        GetSoundManager().PlaySound(GetComponent<AudioSource>(), attackSound, SoundVolume.Loud);

        yield return new WaitForSeconds(0.7f);

        if (IsDead() == false)
        {
            Vector3 newPosition = GetPositionInfrontOfEnemy(attackOffset);

            Transform newAttack = (Transform)Instantiate(enemyAttack.transform, newPosition, Quaternion.identity);
            newAttack.GetComponent<EnemyAttack>().InitialiseAttack(IsLeft());
        }

        yield return new WaitForSeconds(0.5f);

        if (IsDead() == false)
        {
            SetAttacking(false);
        }
    }

    public void EnergyBolt()
    {
        timeToNextAttack = 3.0f;

        StartCoroutine(EnergyBoltIEnumerator());
    }

    /// <summary>
    /// The bolt spawns 0.5 s in, half a unit ahead and one unit up, and the attacking flag stays
    /// set for 2 s more.
    /// </summary>
    IEnumerator EnergyBoltIEnumerator()
    {
        AnimateTrigger("Attack2");

        SetAttacking(true);

        GetSoundManager().PlaySound(GetComponent<AudioSource>(), attack2Sounds, SoundVolume.Loud);

        yield return new WaitForSeconds(0.5f);

        if(IsDead() == false)
        {
            Vector3 newPosition = GetPositionInfrontOfEnemy(new Vector3(0.5f, 1.0f, 0.0f));

            Transform newAttack = (Transform)Instantiate(energyBolt.transform, newPosition, Quaternion.identity);
            newAttack.GetComponent<EnemyAttack>().InitialiseAttack(IsLeft());
        }
        

        yield return new WaitForSeconds(2.0f);

        if (IsDead() == false)
        {
            SetAttacking(false);
        }
    }

    /// <summary>
    /// Hits are dropped while the boss is dead, already taking damage, up against an active
    /// character that doesn't match the current weakness, or shielded. Difficulty and chat messages
    /// follow health read before the hit, so 120 health taking 10 leaves difficulty at 1 until the
    /// next hit lands at 110.
    /// </summary>
    public override void Damage(int damage)
    {
        if (IsDead())
        {
            return;
        }

        if (IsBeingDamaged())
        {
            return;
        }

        if (GetCurrentWeakness() != (int)CurrentWeakness.None)
        {
            if (GetCurrentWeakness() != GetActivePlayer().activeCharacter)
            {
                return;
            }
        }

        if (shield.activeSelf == true)
        {
            ShowProtectedFlashing();

            return;
        }

        if (GetHealth() < healthStep3)
        {
            difficulty = 4;

            if (messageStep == 2)
            {
                IngameChatMessage(3);
            }
        }
        else if (GetHealth() < healthStep2)
        {
            difficulty = 3;

            if (messageStep == 1)
            {
                IngameChatMessage(2);
            }
        }
        else if (GetHealth() < healthStep1)
        {
            difficulty = 2;

            if (messageStep == 0)
            {
                IngameChatMessage(1);
            }
        }

        // A hit that brings health to 0 or below goes to DestroyEntity instead of DamageEntity.
        if (GetHealth() - damage <= 0)
        {
            DestroyEntity();
        }
        else
        {
            DamageEntity(damage);
        }
    }

    /// <summary>
    /// Marks the boss dead and damaged, removes its hit area and weakness, and turns deathOffset
    /// into a world position flipped by facing: -1 by default, +1 when IsLeft. The controller is
    /// disabled only when that offset moves the body. StopAllCoroutines ends the tick loop and any
    /// pending attack or summon before the death sequence starts.
    /// </summary>
    public override void DestroyEntity()
    {
        SetIsBeingDamaged();

        StartDeathFlashing();

        if (enemyHitArea != null)
        {
            Destroy(enemyHitArea.gameObject);
        }

        SetWeakness((int)CurrentWeakness.None);

        SetDead();

        float direction = -1;

        if (IsLeft() == true)
        {
            direction = 1;
        }

        gameObject.layer = 18;

        deathOffset = transform.position + deathOffset * direction;

        if (deathOffset != transform.position)
        {
            controller.enabled = false;
        }

        AnimateSetInt("Health", 0);


        GetGameManager().AddToTotalMonstersKilled();

        GetSoundManager().PlaySound(GetComponent<AudioSource>(), GetLevelManager().enemyHitSound, SoundVolume.Loud);
        GetSoundManager().PlaySound(GetComponent<AudioSource>(), destroyedSound, SoundVolume.Loud);

        StopAllCoroutines();

        StartCoroutine(DeathIEnumerator());
    }

    /// <summary>
    /// Stops the game, shows only the HUD after 0.5 s and awards 250 coins. After 2.5 s more it
    /// fades every renderer out over 0.5 s, then completes the level.
    /// </summary>
    IEnumerator DeathIEnumerator()
    {
        GetGameManager().TurnGameOff();

        GetUIManager().HideAllUI();

        yield return new WaitForSeconds(0.5f);

        GetUIManager().hudUI.ShowUI();

        GetLevelManager().AddCoins(250);

        StopIsBeingDamaged();

        yield return new WaitForSeconds(2.5f);

        Shader transparentShader = Shader.Find("Transparent/Diffuse");

        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].material.shader = transparentShader;

            // Alpha snaps to 1 first so the 0.5 s tween to 0 starts from fully opaque.
            TweenAlpha.Begin(renders[i].gameObject, 0.0f, 1.0f);
            TweenAlpha.Begin(renders[i].gameObject, 0.5f, 0.0f);
        }

        yield return new WaitForSeconds(0.5f);

        GetGameManager().LevelComplete();
    }

    /// <summary>
    /// Plays the phase-change sound, records messageStep and shows one of three lines. Other values
    /// show no text but still set messageStep. The text hides after 2 s.
    /// </summary>
    public void IngameChatMessage(int message)
    {
        GetSoundManager().PlaySound(GetComponent<AudioSource>(), changePhaseSounds, SoundVolume.Loud);

        messageStep = message;

        switch(message)
        {
            case 1:
                GetUIManager().coreUI.SetCutsceneMainText(GetCutsceneEntity().entityName, "Well fought!", false);
                break;
            case 2:
                GetUIManager().coreUI.SetCutsceneMainText(GetCutsceneEntity().entityName, "I will end you.", false);
                break;
            case 3:
                GetUIManager().coreUI.SetCutsceneMainText(GetCutsceneEntity().entityName, "There'll be nothing left!", false);
                break;
        }

        StartCoroutine(HideChatMessage());
    }

    IEnumerator HideChatMessage()
    {
        yield return new WaitForSeconds(2.0f);

        GetUIManager().coreUI.HideCutsceneChat();
    }

    /// <summary>
    /// Does nothing; the boss's death runs through DestroyEntity and DeathIEnumerator.
    /// </summary>
    public override void DeathSequence()
    {

    }

    /// <summary>
    /// Reports health as a fraction of maxHealth, e.g. 60 of 120 gives 0.5.
    /// </summary>
    public override void DamageEffect()
    {
        GetLevelManager().UpdateCurrentBossHealth((float)GetHealth() / (float)maxHealth);
    }


    /// <summary>
    /// Skipped when no shield object is assigned.
    /// </summary>
    public void TurnShieldOn(bool state)
    {
        if (shield != null)
        {
            shield.SetActive(state);
        }
        
    }
}
