using UnityEngine;

public class GameTrigger : GameMaster
{
	public bool destroyTriggerOnTouch;
	public bool destroyTriggerOnComplete = true;
	
	//Checks whether you should destroy the trigger object when entered
	public bool ShouldDestroyTriggerOnTouch(){
		
		return destroyTriggerOnTouch;
		
	}
	
	//Checks whether you should destroy the object when triggered
	public bool ShouldDestroyTriggerOnComplete(){
	
		return destroyTriggerOnComplete;
		
	}
	
	void OnTriggerEnter(Collider collision){
		
		// Requires both the "player" tag and a Player component; exit checks only the component.
		if(collision.gameObject.tag == "player" && collision.GetComponent<Player>() != null && CheckTrigger()){
			
			TouchedTrigger();
			
			// Destroyed after TouchedTrigger, so the touch handler always runs first.
			if(ShouldDestroyTriggerOnTouch()){
				Destroy(gameObject);
			}
			
		}
		
	}
	
	void OnTriggerExit(Collider collision){
		
		if(collision.GetComponent<Player>() != null && CheckTrigger()){
			
			LeftTrigger();	
			
		}
		
	}
	
	//Looks to see if the trigger has been turned off
	public virtual bool CheckTrigger()
	{
		return true;
	}
	
	//Trigger function
	public virtual void TouchedTrigger()
	{
		
	}
	
	public virtual void LeftTrigger(){
		
	}
}
