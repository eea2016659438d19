/*
 * Holds an enemy's static description: display name, id, description, ability text, UI icon,
 * height and whether it has been launched, each read through a plain getter.
 */
using UnityEngine;

public class EnemyData : GameMaster {
	
	public float enemyHeight = 1;
	public bool launched = true;
	public string enemyName, enemyID, enemyDesc, enemyAbility;
	public Transform enemyUIIcon;
	
	public bool HasMonsterBeenLaunched ()
	{
		return launched;
	}

	public string GetEnemyID ()
	{
		return enemyID;
	}

	public string GetEnemyName ()
	{
		return enemyName;
	}

	public string GetEnemyDesc ()
	{
		return enemyDesc;
	}

	public string GetEnemyAbility ()
	{
		return enemyAbility;
	}

	public Transform GetEnemyIcon ()
	{
		return enemyUIIcon;
	}

	public float GetHeight ()
	{
		return enemyHeight;
	}
}
