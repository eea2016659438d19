/*
 * Persists an unlock flag under id; a saved value of exactly 1 means unlocked.
 */
using UnityEngine;

public class CollectableObject : GameMaster {

	public string id;

	public string GetID(){
		return id;
	}

	public bool IsUnlocked(){
		if (GetGameManager().GetSaveData(id) == 1){
					return true;
		} else {
					return false;
		}
	}

	public void Unlock(){
		GetGameManager().SaveData(id, 1);
	}


}
