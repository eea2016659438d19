/*
 * Describes one shop item, giving its name, icon, cost, effect and where it can be found, and
 * handles buying it with coins and equipping it into the shop UI's selected slot. A purchase
 * unlocks the item, subtracts its cost and refreshes the shop panel.
 */
using UnityEngine;

public class ShopObject : CollectableObject {
	
	public bool launched = true;
	

	public string uiIcon;
	public string objectName;
	public string objectDesc;
	public bool purchasable;
	public int cost;
	public int zone;
	public int level;
	public ObjectEffect objectEffect;
	public int objectValue;

	/// <summary>
	/// Unlaunched items show a coming-soon note. Levels 11, 12 and 13 map to a, b and c, and any
	/// other level keeps a; for example, zone 2 level 12 reads "zone 2 level b".
	/// </summary>
	public string GetLockedText(){
		
		if (!launched){
			return "Coming soon in a future update.";
		}
		
		string levelLetter = "a";
		
		switch(level){
			
		case 11: levelLetter = "a"; break;
		case 12: levelLetter = "b"; break;
		case 13: levelLetter = "c"; break;

		}


		return "We lost this item in zone "+zone+" level "+levelLetter+". If you find it you can keep it.";
	}

	public string GetUIIconName(){
		return uiIcon;
	}

	public string GetName(){
		return objectName;
	}

	public string GetDescription(){
		return objectDesc;
	}

	public bool IsPurchasable(){
		return purchasable;
	}

	public int GetCost(){
		return cost;
	}
	
	
	public void EquipObject(){
		
		// Any slot number other than 1 saves to slot 2.
		if (GetUIManager().shopUI.GetSlotNo()==1){
			GetGameManager().SaveSlotData(1, this);
			GetUIManager().shopUI.UpdatePanel();
		} else{
			GetGameManager().SaveSlotData(2, this);
			GetUIManager().shopUI.UpdatePanel();
		}
		
		
	}
	
	/// <summary>
	/// Compares ids, so an item counts as equipped if either slot holds an object with the same id.
	/// </summary>
	public bool IsEquipped(){
		
		
		if (GetGameManager().slot1Object!=null){
			if (id == GetGameManager().slot1Object.id ){
				return true;
			}
		}
		
		if (GetGameManager().slot2Object!=null){
			if (id == GetGameManager().slot2Object.id ){
				return true;
			}
		}
		
		return false;
		
	}


	public bool PurchaseObject(){



		
			if (CanPurchaseObject()){
				Unlock();
				GetGameManager().AddTotalCoins(-1*GetCost());
				GetUIManager().shopUI.UpdatePanel();
				GetGameManager().CheckShopAchievements();
			}

		return false;
	}
	
	public bool CanPurchaseObject(){
		if (GetGameManager().GetTotalCoins()>=GetCost()){
			return true;
		}
		
		return false;
	}


}
