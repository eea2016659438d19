/*
 * Drives the shop screen. On the first refresh it creates one ShopPanel tile per shop object, then
 * lays out the visible tiles in a row. It shows the active item's details, price and buy or equip
 * button, along with both equip slots. The selected slot number decides which saved slot
 * EquipObject fills and which slot's item SetSlot makes active. Purchases, equips and selections
 * call UpdatePanel, which redraws everything from the game manager's coins and slot data.
 */
using UnityEngine;
using System.Collections.Generic;
public class ShopUI : UIMaster {
	
	public const float xMenuOffset = -220;
	public const float yMenuOffset = 0;
	
	public const string inactiveSlotButton = "BlueButtonSqSD01";
	public const string activeSlotButton = "GreenButtonSqSD01";
	
	public Transform tooExpensiveText;
	
	public Transform background;
	public UISprite backgroundSprite;
	
	public ShopObject activeShopObject;
	
	public List<ShopPanel> shopPanels = new List<ShopPanel>();
	
	public ShopObject[] shopObjects;
	public Transform holder;
	public ShopPanel shopPanel;
	public UILabel coinAmount;
	
	public UILabel activeItemName;
	public UILabel activeItemDesc;
	public UISprite activeUIIcon;
	public UILabel activeCost;
	
	public UIButton button;
	public UILabel buttonText;
	
	public Transform slot1;
	public UISprite slot1Background;
	public UISprite slot1Icon;
	public Transform slot1EmptyText;
	public Transform slot1Select;

	public Transform slot2;
	public UISprite slot2Background;
	public UISprite slot2Icon;
	public Transform slot2EmptyText;
	public Transform slot2Select;
	
	public Transform activeCostHolder;
	
	bool shopCreated;
	
	/// <summary>
	/// Starts at 1. SetSlot accepts any value, but only 1 or 2 change the active object.
	/// </summary>
	int slotNo = 1;
	
	public Transform equippedText;
	
	
	public int NumberOfShopObjectsUnlocked(){
		int unlockedCount = 0;
		for (int i=0;i<shopObjects.Length;++i){
			if (shopObjects[i].IsUnlocked()){
				unlockedCount++;				
			}	
		}

		return unlockedCount;
	}


	/// <summary>
	/// True if any object at that zone and level is unlocked; false when none matches.
	/// </summary>
	public bool IsSpecificShopObjectUnlocked(int zone, int level){

		for (int i=0;i<shopObjects.Length;++i){
			
			if (shopObjects[i].zone==zone && shopObjects[i].level==level){
				if (shopObjects[i].IsUnlocked()){
					return true;					
				}
			}
				
		}
	
	
		return false;
	}



	public int GetSlotNo(){
		return slotNo;
	}


	/// <summary>
	/// Expects activeShopObject to be non-null.
	/// </summary>
	public void PressMainButton(){
		
		if (activeShopObject.IsUnlocked()){
			activeShopObject.EquipObject();
		} else{
			activeShopObject.PurchaseObject();
		}

	}
	
	public void SetSlot(int newSlotNo){
		slotNo = newSlotNo;

		if (slotNo == 1){
			activeShopObject = GetGameManager().slot1Object;
		}
		
		if (slotNo == 2){
			activeShopObject = GetGameManager().slot2Object;
		}


		UpdatePanel();
	}

	

	public override void UpdatePanel(){
		background.gameObject.SetActive(true);
		
		// Builds the tiles lazily on the first refresh only.
		if (!shopCreated){
			CreateMenu();
		}
		
		UpdateShopPanels();
	
		coinAmount.text = GetGameManager().GetTotalCoins().ToString("N0");
	
		
		
	
		// Reached, for example, after SetSlot selects an empty slot.
		if (activeShopObject==null){
			activeItemName.text = "Empty";
			activeItemDesc.text = "This slot is empty. Buy and equip an object to fill it.";
			activeUIIcon.gameObject.SetActive(false);
			tooExpensiveText.gameObject.SetActive(false);
			activeCostHolder.gameObject.SetActive(false);
			equippedText.gameObject.SetActive(false);	
			button.gameObject.SetActive(false);
		} else{
			
			activeUIIcon.gameObject.SetActive(true);
			activeItemName.text = activeShopObject.GetName();
			activeItemDesc.text = activeShopObject.GetDescription();
			
			
			activeUIIcon.spriteName = activeShopObject.GetUIIconName();
			activeCost.text = activeShopObject.GetCost().ToString("N0");
			
			tooExpensiveText.gameObject.SetActive(false);
			button.isEnabled = true;
			
			// A locked item the player cannot afford disables the button; the too-expensive note
			// shows only if the item is for sale at all.
			if (!activeShopObject.IsUnlocked()){
				if (!activeShopObject.CanPurchaseObject()){
					
					if (activeShopObject.IsPurchasable()){
						tooExpensiveText.gameObject.SetActive(true);
					}
					
					button.isEnabled = false;
				}
				
			}
			
			// Items that are not for sale and still locked replace their description with where
			// they were lost.
			if (activeShopObject.IsPurchasable()){	
				activeCostHolder.gameObject.SetActive(true);
			} else{
				
				if (!activeShopObject.IsUnlocked()){
					activeItemDesc.text = activeShopObject.GetLockedText();	
				}
				
				
				activeCostHolder.gameObject.SetActive(false);
			}
			
			
			
			if (activeShopObject.IsUnlocked()){
				
				activeCostHolder.gameObject.SetActive(false);
				
				buttonText.text = "Equip";
			} else{
				buttonText.text = "Buy";
			}
			
			// The button is hidden first, then shown only for an item that is not equipped and is
			// either for sale or owned. Equipped items show the equipped label instead.
			button.gameObject.SetActive(false);
			
			if (activeShopObject.IsEquipped()){
				equippedText.gameObject.SetActive(true);	
			} else{
				if (activeShopObject.IsPurchasable()){
					button.gameObject.SetActive(true);
				} else if (activeShopObject.IsUnlocked()){
					button.gameObject.SetActive(true);
				}
				
				equippedText.gameObject.SetActive(false);
				
			}
			
			
		}
		
		
		
		
		
		
		// Both backgrounds are reset, and the selected slot is highlighted only if the active item
		// is the one in it. Picking another tile while slot 1 is selected leaves slot 1
		// unhighlighted.
		slot1Background.spriteName = inactiveSlotButton;
		slot2Background.spriteName = inactiveSlotButton;
		
		
		
		
		if (slotNo==1){
			slot1Select.gameObject.SetActive(true);
			slot2Select.gameObject.SetActive(false);
			
			
			if (activeShopObject==GetGameManager().slot1Object){
				slot1Background.spriteName = activeSlotButton;
			}
	
			
		}
		
		
		if (GetGameManager().slot1Object!=null){
			slot1.gameObject.SetActive(true);
			slot1Icon.spriteName = GetGameManager().slot1Object.GetUIIconName();
			slot1EmptyText.gameObject.SetActive(false);
				
		} else{
			slot1.gameObject.SetActive(false);
			slot1EmptyText.gameObject.SetActive(true);

		}
		
		
		
		

		
		
		if (slotNo==2){
			slot1Select.gameObject.SetActive(false);
			slot2Select.gameObject.SetActive(true);
			
			
			if (activeShopObject==GetGameManager().slot2Object){
				slot2Background.spriteName = activeSlotButton;
			}
			
		}
		
		
		if (GetGameManager().slot2Object!=null){
			slot2Icon.spriteName = GetGameManager().slot2Object.GetUIIconName();
			slot2.gameObject.SetActive(true);
			slot2EmptyText.gameObject.SetActive(false);

		} else{
			slot2.gameObject.SetActive(false);
			slot2EmptyText.gameObject.SetActive(true);
			
		}

		
		
		
	
	}
	
	/// <summary>
	/// visibleIndex advances only for visible panels, so hidden equipped items leave no gap.
	/// </summary>
	public void UpdateShopPanels(){
		
		int visibleIndex = 0;
			
		for (int i=0;i<shopPanels.Count;++i){
			
			// The position is set before ResetPanel decides visibility, so a hidden tile's column
			// goes to the next tile. For example, if the second of three is equipped, the third
			// lands at −220 + 1×220 = 0.
			shopPanels[i].transform.localPosition = new Vector3(xMenuOffset+(visibleIndex*220), yMenuOffset, 0);
				
				
			if (shopPanels[i].ResetPanel()){
				visibleIndex++;
			}
				
		}
		
	}
	
	public override void HideUI(){
		panel.gameObject.SetActive(false);
		background.gameObject.SetActive(false);
	}
	
	
	
	/// <summary>
	/// Creates one tile per shop object at 220-unit spacing starting at −220. Indexing
	/// shopPanels[i] relies on the list being empty before the loop, and shopCreated stops it
	/// running again.
	/// </summary>
	public void CreateMenu(){
		
		for (int i=0;i<shopObjects.Length;++i){
			
			Transform aShopPanel = (Transform) Instantiate(shopPanel.transform, new Vector3(0, 0, 0), Quaternion.identity);
			aShopPanel.parent = holder;
			aShopPanel.localScale = new Vector3(1, 1, 1);
			aShopPanel.localPosition = new Vector3(xMenuOffset+(i*220), yMenuOffset, 0);
			
			shopPanels.Add(aShopPanel.GetComponent<ShopPanel>());
			// The visibility result is ignored here; UpdatePanel calls UpdateShopPanels next,
			// which repositions the tiles.
			shopPanels[i].BuildPanel(shopObjects[i]);
			
		}
		
		shopCreated = true;
	}
	
	
}
