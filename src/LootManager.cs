/*
 * Picks a loot prefab to drop. On boss levels the boss type decides. Otherwise a heart drops with
 * 5% chance plus the shop bonus, and if it does not, a gem is chosen by threshold.
 */
using UnityEngine;

public class LootManager : GameMaster {

    public Loot[] gems;
    public int[] gemChance;
    public Loot health;
    public Loot healthSuper;

    public Loot GetLoot (int modifier) {

        // A boss level whose boss is neither a zombie boss nor a skeleton boss falls through to
        // the normal roll.
        if(GetLevelManager().GetActiveLevel().IsBossLevel()) {
            if(GetLevelManager().GetActiveLevel().bossMonster.GetComponent<ZombieBoss>() != null) {
                return GetSuperHealth();
            }
            if(GetLevelManager().GetActiveLevel().bossMonster.GetComponent<SkeletonBoss>() != null) {
                return GetHealth();
            }
        }

        // Integer Random.Range excludes 100, so the roll is 0 to 99; a shop bonus of 3 gives an 8%
        // heart chance.
        if (Random.Range(0, 100) < 5 + GetGameManager().GetShopObjectEffectValue(ObjectEffect.IncreaseHeartChance)) {
            return GetHealth();
        }
        else {
            return GetGem(modifier);
        }
    }

    public Loot GetHealth () {
        return health;
    }

	public Loot GetSuperHealth () {
		return healthSuper;
	}
	
    public Loot GetGem (int modifier) {
        
        // The roll is raised by the modifier and the shop gem bonus, and the last threshold it
        // exceeds picks the gem. With thresholds {0, 60, 90} and a total of 75, it returns
        // gems[1]; if no threshold is exceeded, gems[0] is kept.
        int randomNumber = Random.Range(0, 100) + modifier + GetGameManager().GetShopObjectEffectValue(ObjectEffect.IncreaseGemChance);

        Loot newGem = gems[0];

        for (int i = 0; i < gemChance.Length; i++) {
            if (randomNumber > gemChance[i]) {
                newGem = gems[i];
            }
        }

        return newGem;
    }
}
