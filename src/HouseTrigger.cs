using UnityEngine;

public class HouseTrigger : GameTrigger
{
	public HouseInfo houseInfo;
	public Transform houseObjectHolder;
	
	public bool triggered;
	
	public Transform hudTextHolder;
	public HouseHudText hudText;
	
	bool init;
	
	void Start(){
		
		// Initialization waits for the level manager's reset event rather than running directly in
		// Start. OnEnable's subscription is dropped first, so there is only one.
		GetLevelManager().levelManagerReset -= Initialize;
		GetLevelManager().levelManagerReset += Initialize;
		
	}
	
	void OnDestroy(){
		
		GetLevelManager().levelManagerReset -= Initialize;
		
	}
	
	void OnEnable(){
		GetLevelManager().levelManagerReset += Initialize;
	}
	
	void OnDisable(){
		
		GetLevelManager().levelManagerReset -= Initialize;
	}
	
	void Initialize(){
		// The init flag makes repeated reset events set up the HUD text and reward only once.
		if(!init){
			init = true;
			
			//Set up HUD text
			hudText = GetHudTextManager().AddHouseText(hudTextHolder).GetComponent<HouseHudText>();
			hudText.HideHudTextImmediate();
			
			//Just before you go to add, lets see if the house you are about to view already has a diamond unlocked!
			if(GetHouseInfo().GetHouseRewardObject() != null){
				//Just check it's a pickup
				CollectablePickup reward = GetHouseInfo().GetHouseRewardObject().GetComponent<CollectablePickup>();
				if(reward != null){
					//It's a pickup
					if(reward.collectableType == CollectableType.Diamond){
						//Is a diamond
						if(reward.collectableNumber == 1){
							// A diamond already unlocked for this level marks the house triggered
							// and skips spawning the reward again.
							if(GetLevelManager().IsDiamondUnlocked(GetActiveLevel().zoneNumber, GetActiveLevel().levelNumber, 1)){
								triggered = true;
								return;
							}
						}else if(reward.collectableNumber == 2){
							if(GetLevelManager().IsDiamondUnlocked(GetActiveLevel().zoneNumber, GetActiveLevel().levelNumber, 2)){
								triggered = true;
								return;
							}
						}else if(reward.collectableNumber == 3){
							if(GetLevelManager().IsDiamondUnlocked(GetActiveLevel().zoneNumber, GetActiveLevel().levelNumber, 3)){
								triggered = true;
								return;
							}
						}
					}
				}
			}
			
			//Add reward object
			if(GetHouseInfo().GetHouseRewardObject() != null){
				Transform rewardObject = Instantiate(GetHouseInfo().GetHouseRewardObject(), houseObjectHolder.position, Quaternion.identity) as Transform;
				rewardObject.parent = houseObjectHolder;
				// The reward is spawned hidden and shown only when the house is triggered.
				houseObjectHolder.gameObject.SetActive(false);
			}
		}
		
	}
	
	public HouseInfo GetHouseInfo(){
		return houseInfo;
	}
	
	public override void TouchedTrigger(){
		//Do check if house is open to be 'open'
		//Show hud text, if already open, show different text
		hudText.SetMessageText(GetHouseInfo().GetText(triggered), GetHouseInfo().GetHouseName());
		hudText.ShowHudText();
		
		
		if(!triggered){
			triggered = GetHouseInfo().CheckIfTriggerComplete();
			
			//If it's coins that trigger you we need to take them away
			if(triggered){
				
				if(houseInfo.triggerType == TriggerType.Coins){
					// Coin goals are paid: the required amount is deducted from the level coins
					// once, on triggering.
					GetLevelManager().AddCoins(houseInfo.triggerAmount*-1);
				}
				
			}
		}
		
		if(triggered){
			houseObjectHolder.gameObject.SetActive(true);
		}
	
	}
	
	public override void LeftTrigger(){
		
		hudText.HideHudText();
		
	}
	
}
