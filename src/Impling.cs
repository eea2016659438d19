/*
 * Impling character whose special action works only near a summon circle: it spawns an explosion
 * prefab there, changes the player back to the druid and calls TransformToImp. The special button,
 * labelled "Return to Druid", is offered only when the nearby interactive object is a summon
 * circle.
 */
using UnityEngine;

public class Impling : PlayerCharacter
{
	public PlayerAttack summonExplosion;
	
	public override bool CharacterSpecialSpecific(){
		
		// With no circle nearby, nothing happens and the method returns false.
		SummonCircle summonCircle = SummonCircleCheck();
		
		if(summonCircle != null){
			
			ShowSummonSplat(summonCircle.transform);
		
			// Summoning switches the player back to character 4, the druid, with the change's pause.
			GetActivePlayer().ChangeCharacter((int)CharacterClass.Druid);
			GetActivePlayer().TransformToImp();
			
			return true;
		}
		
		return false;
	}
	
	void ShowSummonSplat(Transform summonCircle){
		// Spawned 0.5 units above the circle's position.
		Transform splatter = Instantiate(summonExplosion.transform, summonCircle.position + new Vector3(0, 0.5f, 0), Quaternion.identity) as Transform;
		
		// Initialised with a null first argument and 0.
		splatter.GetComponent<PlayerAttack>().InitialiseAttack(null, 0);
	}
	
	public override bool ShouldShowSpecialButtonCharacterSpecific(Transform interactiveObject){
		
		if(IsSummonCircle(interactiveObject) != null){
			SetSpecialText("Return to Druid");
			return true;
		}
		
		return false;
	}
}
