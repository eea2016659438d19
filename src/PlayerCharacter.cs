/*
 * Holds a playable character's stats and decides what its special-action button does for the
 * interactive object found in a small sphere beside it. GetInteractiveObject supplies that object.
 * ShouldShowSpecialButton picks whether to show the button and its label, and CharacterSpecial
 * performs the matching action. Both walk chests, doors, levers, a character-specific hook, the
 * active player's barrel drop-off point, summon circles and barrels in a largely shared order.
 * Virtual hooks with empty or false defaults let derived characters add abilities and override
 * movement. Speed and damage add shop effect values from the game manager to the base fields.
 */
using UnityEngine;

public class PlayerCharacter : GameMaster {

	public const float standStillTime = 0.5f;

	public string characterName;
	public string abilities;
	public string characterID;
	
	public float attackCoolDownTime = 0.5f;
	public Vector3 attackOffset = new Vector3(0, 0.75f, 0);
	public CharacterClass characterClass;
	
	public Animator animator;
	public Transform weapon;
	public Transform attack;
	public float jumpHeight;
	
	public int health;
	public float speed;
	public int damage;
	public Renderer characterRenderer;
	public Transform hand;
	string specialText;
	public Transform uiIcon;
	/// <summary>
	/// Non-null while a barrel is attached; IsCarryingBarrel reads only this reference.
	/// </summary>
	public Barrel attachedBarrel;
	
	public AudioClip[] attackSounds;


	public bool IsCarryingBarrel(){

		if (attachedBarrel!=null){
			return true;
		}

		return false;
	}

	public float GetAttackCoolDownTime(){
		return attackCoolDownTime;
	}

	public Vector3 GetAttackOffset(){
		return attackOffset;
	}

	public string GetCharacterName(){
		return characterName;
	}

	public string GetAbilities(){
		return abilities;
	}
	
	/// <summary>
	/// ShouldShowSpecialButton writes the button label here through SetSpecialText, so read it
	/// after that call.
	/// </summary>
	public virtual string GetSpecialText(){
		return specialText;
	}


	public Transform GetUIIcon(){
		return uiIcon;
	}



	public virtual void SetSpecialText(string text){
		specialText = text;
	}

	public virtual void CharacterSpecificUpdateCheck (){
		
	}




	/// <summary>
	/// Only the first matching case acts, and then the method returns. Look panels are picked by
	/// the index passed to SetObjectToShow.
	/// </summary>
	public void CharacterSpecial(){
	
		Transform aObject = GetInteractiveObject();
		

		if (IsChest(aObject)){
			// IsChest returns the component or null, so it serves both as the test and the lookup.
			Chest aChest = IsChest(aObject);
			aChest.OpenChest();
			
			GetSoundManager().PlaySound(GetActivePlayer().GetComponent<AudioSource>(), GetActivePlayer().openChestSound, SoundVolume.Loud);
			

			return;
		}


		if (IsDoor(aObject)){
			Door aDoor = IsDoor(aObject);
			
			// A key-locked door opens only when CanOpenDoorWithKey allows it; otherwise an
			// examinable door shows its look panel instead.
			if (aDoor.keyLocked){
				if (aDoor.CanOpenDoorWithKey()){
					aDoor.OpenDoorWithKey();
					
				} else{
					if (CanExamineDoor(aDoor)){
						GetUIManager().lookUI.SetObjectToShow(2);
						GetUIManager().ShowLookUI();	
					}
					
				}
				
				
						
			} else{
				if (CanExamineDoor(aDoor)){
					GetUIManager().lookUI.SetObjectToShow(1);
					GetUIManager().ShowLookUI();	
				}	
				
			}
			
			// Returns even when nothing happened, so a door never falls through to the lever,
			// drop-off or barrel cases.
			return;
		}


		// A lever acts only when its RogueObject is collectable in the current mode; a lever
		// without a RogueObject falls through to later checks.
		if (IsLever(aObject) && aObject.GetComponent<RogueObject>() != null && aObject.GetComponent<RogueObject>().IsCollectable()){
			Lever aLever = IsLever(aObject);
			aLever.PullLever();
			GetSoundManager().PlaySound(GetActivePlayer().GetComponent<AudioSource>(), GetActivePlayer().pullLeverSound, SoundVolume.Loud);
			return;
		}
		
		
		
		
		
		// Derived characters act after the shared chest, door and lever cases; returning true
		// skips the remaining look checks.
		if (CharacterSpecialSpecific()){
			return;
		}



		
		// The drop-off point comes from the active player rather than the overlap probe, so it is
		// checked even when aObject is null.
		if (GetActivePlayer().activeBarrelDropOffPoint!=null){
			
			if (GetActivePlayer().activeBarrelDropOffPoint.IsTeleporter()){
				GetUIManager().lookUI.SetObjectToShow(4);
				GetUIManager().ShowLookUI();
				return;
			}
		
			if (GetActivePlayer().activeBarrelDropOffPoint.IsButton()){
				GetUIManager().lookUI.SetObjectToShow(6);
				GetUIManager().ShowLookUI();
				return;
			}
			

			if (GetActivePlayer().activeBarrelDropOffPoint.IsBarrelExploder()){
				GetUIManager().lookUI.SetObjectToShow(5);
				GetUIManager().ShowLookUI();
				return;

			}

			

		}
		
	
		if (IsBarrel(aObject)){ 
			GetUIManager().lookUI.SetObjectToShow(0);
			GetUIManager().ShowLookUI();		
			return;
		}


		if (IsSummonCircle(aObject)){ 
			GetUIManager().lookUI.SetObjectToShow(7);
			GetUIManager().ShowLookUI();		
			return;
		}
		


	}





	public virtual bool CharacterSpecialSpecific(){
		return false;
	}


	public virtual bool OverrideCharacterMovement(){
		return false;
	}


	public virtual Vector3 GetMovementOverride(){
		return Vector3.zero;
	}


	public virtual void CharacterNavigationButton(bool state){
		
	}

	/// <summary>
	/// Returns whether the special button should appear, and sets the label to Open, Use or Look as
	/// a side effect. On false the previous label is left as it was.
	/// </summary>
	public bool ShouldShowSpecialButton(){
	

		
		Transform aObject = GetInteractiveObject();
		

		// A chest offers Open only while its reward is still locked; after that it falls through
		// to Look near the end.
		if (IsChest(aObject)){
			if (!GetLevelManager().IsChestRewardUnlocked()){
				SetSpecialText("Open");
				return true;
			}
			
		}


		// Only key-openable doors show Open here; other doors are reconsidered further down, where
		// examinable ones show Look.
		if (IsDoor(aObject)){
			
			Door aDoor = IsDoor(aObject);
			
			if (aDoor.CanOpenDoorWithKey()){
				SetSpecialText("Open");
				return true;
			}
			
			
		}


		if (aObject!=null && aObject.GetComponent<Lever>()!=null && aObject.GetComponent<RogueObject>()!=null && aObject.GetComponent<RogueObject>().IsCollectable()){
			
			SetSpecialText("Use");
			return true;
			
			
		}
		

		// The hook receives the probed object, which may be null, and must set its own label when
		// it returns true.
		if (ShouldShowSpecialButtonCharacterSpecific(aObject)){
			return true;
		}
		

				
		if (GetActivePlayer().activeBarrelDropOffPoint!=null){
			
			


			
			if (GetActivePlayer().activeBarrelDropOffPoint.IsTeleporter()){
				SetSpecialText("Look");
				return true;
			}
		
			if (GetActivePlayer().activeBarrelDropOffPoint.IsButton()){
				SetSpecialText("Look");
				return true;
			}
			

			if (GetActivePlayer().activeBarrelDropOffPoint.IsBarrelExploder()){
				SetSpecialText("Look");
				return true;

			}
			

		}
		
		

		
		if (IsSummonCircle(aObject)){
			SetSpecialText("Look");
			return true;
			
		}
		
		
		if (IsDoor(aObject)){
			
			Door aDoor = aObject.GetComponent<Door>();
			
			
			if (CanExamineDoor(aDoor)){
				SetSpecialText("Look");
				return true;
				
			}
			
		}
		
		
		if (IsBarrel(aObject)){
			
			SetSpecialText("Look");
			return true;
			
		}
		
		if (IsChest(aObject)){
			if (GetLevelManager().IsChestRewardUnlocked()){
				SetSpecialText("Look");
				return true;
			}
		}


		return false;
		
	}
	


	/// <summary>
	/// Callers pass a door already found by IsDoor. Locked examinable doors are always examinable,
	/// and unlocked ones only with examinableWhenUnlocked. For example, examinable with unlocked
	/// set and examinableWhenUnlocked clear gives false.
	/// </summary>
	public bool CanExamineDoor(Door newDoor){
		if (newDoor.examinable){
		
			if (newDoor.unlocked){
			
				if (newDoor.examinableWhenUnlocked){
					return true;
				}
			
				
			} else{
				return true;
			}
			
		}
		
		
		return false;
		
	}
	
	// For special buttons in derived classes.
	public virtual bool ShouldShowSpecialButtonCharacterSpecific(Transform interactiveObject){
		return false;
	}

	public virtual void CharacterSpecificAttack(){
		
	}


	public virtual void CharacterSpecificDamage(){
		
	}



	public void ShowWeapon(bool state){
		if (weapon!=null){
			weapon.gameObject.SetActive(state);
		}
	}




	public int GetCharacterLevel(){
		return 1;
	}
	
	/// <summary>
	/// Adds one to GetCharacterLevel; with its fixed value of 1 this shows 2.
	/// </summary>
	public int GetCharacterLevelPlayerFacing(){
		return GetCharacterLevel()+1;
	}

	public int GetMaxHealth(){
		return health;
	}


	public virtual float GetJumpHeight(){
		return jumpHeight;
	}


	/// <summary>
	/// The shop effect value is added to the base speed.
	/// </summary>
	public float GetSpeed(){
		float aSpeed = speed;
		
		
		aSpeed += GetGameManager().GetShopObjectEffectValue(ObjectEffect.IncreaseSpeed);
		
		return aSpeed;
	}

	/// <summary>
	/// 2.5 plus half of GetSpeed; for example, base speed 3 with a shop bonus of 1 gives 2.5 + 4/2
	/// = 4.5.
	/// </summary>
	public virtual float ModifySpeed(){
		float aSpeed = 2.5f;
		aSpeed += GetSpeed()/2;
	
		return aSpeed;
	}




	/// <summary>
	/// Druids and Mages take the magic damage effect and every other class the melee one, and all
	/// classes add IncreaseMagicMeleeDamage. The | on bools gives the same result as ||.
	/// </summary>
	public int GetDamageBonus(){
		
		
		
		int aBonus = 0;
		
		
		if (characterClass==CharacterClass.Druid | characterClass==CharacterClass.Mage){
			aBonus += GetGameManager().GetShopObjectEffectValue(ObjectEffect.IncreaseMagicDamage);
		} else{
			aBonus += GetGameManager().GetShopObjectEffectValue(ObjectEffect.IncreaseMeleeDamage);
		}
		
		
		aBonus += GetGameManager().GetShopObjectEffectValue(ObjectEffect.IncreaseMagicMeleeDamage);
		
		return aBonus;

	}


	/// <summary>
	/// For example, damage 5 with a melee effect of 2 and a magic-melee effect of 1 gives 8.
	/// </summary>
	public int GetDamage(){

		
		
		return damage+GetDamageBonus();
	}



	/// <summary>
	/// Returns the enum's underlying integer.
	/// </summary>
	public int GetCharacterClass(){
		return (int) characterClass;
	}
	

	public Animator GetCharacterAnimator(){
		return animator;
	}

	public Transform GetAttack(){
		return attack;
	}




	/// <summary>
	/// Probes a sphere of radius 0.3 on interactiveMask, 0.4 up and 0.2 to the side. IsLeft moves
	/// it to +x and IsRight to −x; IsRight is checked second, so it wins if both hold. With
	/// neither, the probe sits at the character's position. When several colliders overlap, the
	/// first in the returned array is used; when none do, the result is null.
	/// </summary>
	public Transform GetInteractiveObject(){

		Vector3 aOffset = new Vector3(0, 0, 0);

		if (GetActivePlayer().IsLeft()){
			aOffset = new Vector3(0.2f, 0.4f, 0);
		}

		if (GetActivePlayer().IsRight()){
			aOffset = new Vector3(-0.2f, 0.4f, 0);
		}


		Vector3 aPos = transform.position + aOffset;
		
		Collider[] aColliders = Physics.OverlapSphere(aPos,  0.3f, interactiveMask);
			
		if (aColliders.Length>0){
			return aColliders[0].transform;
				
		} 
		
		return null;

		
		
	}
	
	
	/// <summary>
	/// Each of these helpers accepts a null transform and returns the component or null.
	/// </summary>
	public SummonCircle IsSummonCircle(Transform objectToCheck){
		if (objectToCheck!=null){
			if (objectToCheck.GetComponent<SummonCircle>()!=null){
				return objectToCheck.GetComponent<SummonCircle>();
			}	
		}
		
		return null;
	}
	
	public Lever IsLever(Transform objectToCheck){
		if (objectToCheck!=null){
			if (objectToCheck.GetComponent<Lever>()!=null){
				return objectToCheck.GetComponent<Lever>();
			}	
		}
		
		return null;
	}
	
	
	public Barrel IsBarrel(Transform objectToCheck){
		if (objectToCheck!=null){
			if (objectToCheck.GetComponent<Barrel>()!=null){
				return objectToCheck.GetComponent<Barrel>();
			}	
		}
		
		return null;
	}


	/// <summary>
	/// Runs a fresh overlap probe on every call.
	/// </summary>
	public Barrel BarrelCheck(){

		Transform aObject = GetInteractiveObject();

		if (aObject!=null && aObject.GetComponent<Barrel>()!=null){
			return aObject.GetComponent<Barrel>();
		} 
		
		return null;


	}
	


	public SummonCircle SummonCircleCheck(){

		Transform aObject = GetInteractiveObject();

		if (aObject!=null && aObject.GetComponent<SummonCircle>()!=null){
			return aObject.GetComponent<SummonCircle>();
		} 
		
		return null;


	}




	public Chest IsChest(Transform objectToCheck){
		if (objectToCheck!=null){
			if (objectToCheck.GetComponent<Chest>()!=null){
				return objectToCheck.GetComponent<Chest>();
			}	
		}
		
		return null;
	}


	public Chest ChestCheck(){

		Transform aObject = GetInteractiveObject();

		if (aObject!=null && aObject.GetComponent<Chest>()!=null){
			return aObject.GetComponent<Chest>();
		} 
		
		return null;


	}
	
	
	public Door IsDoor(Transform objectToCheck){
		if (objectToCheck!=null){
			if (objectToCheck.GetComponent<Door>()!=null){
				return objectToCheck.GetComponent<Door>();
			}	
		}
		
		return null;
	}
	

}
