/*
 * One tile in the shop grid. BuildPanel fills it from a ShopObject and ShopUI places it. A click
 * makes its item the shop's active object and redraws the shop.
 */
using UnityEngine;

public class ShopPanel : GameMaster {
	
	public const string unselectedButton = "BlueButtonSqSD01";
	public const string selectedButton = "GreenButtonSqSD01";
	
	public UISprite shopIcon;
	public Transform shopLockedText;
	public Transform shopComingSoonText;
	public UILabel shopTitle;
	public ShopObject shopObject;
	public UIButton shopBackground;
	
	public Transform shopOwned;
	
	void OnClick(){
		
		
		
		Press();
		
		
		
		// While the game is paused, the time scale is set to 1 only around the sound call and then
		// put back to 0, so the pause state is unchanged afterward.
		if (Time.timeScale==0){
			
			Time.timeScale = 1;
			GetSoundManager().PlayButtonSound();
			Time.timeScale = 0;
		} else{
			GetSoundManager().PlayButtonSound();
		}

	}
	
	public virtual void Press(){

			GetUIManager().shopUI.activeShopObject = shopObject;
			GetUIManager().shopUI.UpdatePanel();	
	}
	
	
	public bool ResetPanel(){
		
		return BuildPanel(shopObject);
		
	}
	
	
	void ChangeButton(string spriteName){
		shopBackground.normalSprite = spriteName;
		shopBackground.hoverSprite = spriteName;
		shopBackground.pressedSprite = spriteName;
		shopBackground.disabledSprite = spriteName;
	}
	
	/// <summary>
	/// Locked text shows for items that are not for sale, unless they are owned or unlaunched.
	/// Owned items show the owned badge and unlaunched ones the coming-soon text.
	/// </summary>
	public bool BuildPanel(ShopObject newShopObject){
		
		ChangeButton(unselectedButton);
		
			
		shopObject = newShopObject;
		shopIcon.spriteName = shopObject.GetUIIconName();
		shopTitle.text = shopObject.GetName();
		
		if (shopObject.IsPurchasable()){
			shopLockedText.gameObject.SetActive(false);	
		} else{
			shopLockedText.gameObject.SetActive(true);
		}
		
		if (GetUIManager().shopUI.activeShopObject!=null){
			if (shopObject.id == GetUIManager().shopUI.activeShopObject.id){
				ChangeButton(selectedButton);
			}
		} 
		
		if (shopObject.IsUnlocked()){
			shopLockedText.gameObject.SetActive(false);	
			shopOwned.gameObject.SetActive(true);
		} else{

				
			shopOwned.gameObject.SetActive(false);
			
		}

		shopComingSoonText.gameObject.SetActive(false);
		if (!shopObject.launched){
			shopComingSoonText.gameObject.SetActive(true);	
			shopLockedText.gameObject.SetActive(false);	
		}
		
		gameObject.SetActive(true);
	
		
		// Returns false and hides the tile when its item sits in either equip slot; ShopUI then
		// gives that position to the next tile. This compares references, unlike the id check in
		// IsEquipped.
		if (GetGameManager().slot1Object==shopObject){
			gameObject.SetActive(false);		
			return false;
		}
		
		if (GetGameManager().slot2Object==shopObject){
			gameObject.SetActive(false);		
			return false;
		}
	
		return true;
	
	}
}
