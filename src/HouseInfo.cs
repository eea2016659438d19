/*
 * Per-house settings: the texts shown before, at and after triggering, the condition that triggers
 * the house and an optional reward. CheckIfTriggerComplete tests that condition against the active
 * player and the level manager, and GetText picks the text from that result and from whether the
 * house was already triggered.
 */
using UnityEngine;

public class HouseInfo : GameMaster
{
	public string houseName = "House";
	
	public string preTriggerText;
	public string triggerText;
	public string postTriggerText;
	
	public TriggerType triggerType;
	
	public int triggerAmount;
	
	public CharacterClass characterTrigger;
	
	public Transform rewardObject;
	
	public bool CheckIfTriggerComplete(){
		// Coin, diamond and kill conditions pass at or above triggerAmount; None never passes.
		switch(triggerType){
			case TriggerType.None:
				return false;
			case TriggerType.Character:
				if(GetActivePlayer().GetActiveCharacter().characterClass == characterTrigger)
					return true;
				return false;
			case TriggerType.Secrets:
				if(GetLevelManager().IsSecretCollected())
					return true;
				return false;
			case TriggerType.Diamonds:
				if(GetLevelManager().DiamondCount() >= triggerAmount)
					return true;
				return false;
			case TriggerType.Coins:
				if(GetLevelManager().GetCoins() >= triggerAmount)
					return true;
				return false;
			case TriggerType.MonstersKilled:
				
				// A level with a specific monster target counts only kills of that target.
				if(GetActiveLevel().specificMonsterTarget != null){
					if(GetLevelManager().GetSpecificMonstersKilled() >= triggerAmount)
						return true;
				}else{
					if(GetLevelManager().GetMonstersKilled() >= triggerAmount)
						return true;
				}
				
				return false;
			default:
				return false;
		}
	}
	
	public string GetHouseName(){
		return houseName;
	}
	
	public string GetText(bool triggered){
		//Check if we've triggered the change already
		if(triggered)
			return postTriggerText;
		
		//Check if we could trigger the event right now
		if(CheckIfTriggerComplete())
			return triggerText;
		
		//If we can't change it yet, but haven't already changed it, then do this.
		string returnText = preTriggerText;
		
		// Kill goals add progress to the text: "Slay the rats" with 3 of 5 kills gives "Slay the
		// rats (3/5)".
		if(triggerType == TriggerType.MonstersKilled){
			if(GetActiveLevel().specificMonsterTarget != null){
				returnText = returnText + " (" + GetLevelManager().specificMonstersKilled + "/" + triggerAmount + ")";
			}else{
				returnText = returnText + " (" + GetLevelManager().monstersKilled + "/" + triggerAmount + ")";
			}
		}
		
		return returnText;
	}
	
	public Transform GetHouseRewardObject(){
		return rewardObject;
	}
	
}
