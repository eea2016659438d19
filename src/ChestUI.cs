/*
 * Fills the chest panel with the active level's chest reward; if the reward has no ShopObject, the
 * labels and sprite keep earlier values.
 */
using UnityEngine;

public class ChestUI : UIMaster {

	public UISprite itemSprite;
	public UILabel itemName;
	public UILabel itemDesc;

	public override void UpdatePanel(){
	
		CollectableObject collectable = GetLevelManager().GetActiveLevel().GetLevelChestReward();

		ShopObject shopObject = collectable.GetComponent<ShopObject>();
		if (shopObject != null){

			itemSprite.spriteName = shopObject.GetUIIconName();
			itemName.text = shopObject.GetName(); 
			itemDesc.text = shopObject.GetDescription();

			itemSprite.gameObject.SetActive(true);
		}
	}

	
}
