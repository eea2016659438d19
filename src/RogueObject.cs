/*
 * Marks an object as belonging to rogue mode or normal mode. On a level manager reset it applies
 * the rogue-mode material to rogue objects, and only the first time.
 */
using UnityEngine;

public class RogueObject : GameMaster {

		public bool isRogueMode;
		public Renderer[] objectRenderers;
		bool init;
		
	void Start () {
		GetLevelManager().levelManagerReset += Initialize;
	}
	

	void OnDestroy(){
		GetLevelManager().levelManagerReset -= Initialize;
	}
	
	void OnDisable(){
		GetLevelManager().levelManagerReset -= Initialize;
	}

	void OnEnable(){
		GetLevelManager().levelManagerReset += Initialize;
	}


	public void Initialize(){
		
		if (!init){
		
			if (isRogueMode){
				for (int i=0;i<objectRenderers.Length;++i){
					objectRenderers[i].material = GetLevelManager().rogueModeMaterial;
				}
			}
			
			
			init = true;
		}
	}
	
	
	/// <summary>
	/// Collectable only when isRogueMode matches the active player's current mode.
	/// </summary>
	public bool IsCollectable(){
		
		if (GetActivePlayer().IsInRogueMode()){
			if (isRogueMode){
				
				return true;
			}
			
			return false;
		}
		
		
		if (isRogueMode){
			
			return false;
		}
		
		return true;
	}
	
	
}
