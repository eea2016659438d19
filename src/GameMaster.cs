/*
 * Base MonoBehaviour that gives game objects layer-mask constants, accessors reaching every
 * manager through the static GameManager instance, and fixed platform answers.
 */
using UnityEngine;

public class GameMaster : MonoBehaviour
{
	/// <summary>
	/// Bits for layers 16 and 11, that is 65536 + 2048 = 67584; layer 16 is also in
	/// interactiveMask.
	/// </summary>
	public const int blockMask = (1 << 16) | (1 << 11);
	public const int playerMask = (1 << 12);
	public const int enemyMask = (1 << 13);
	public const int interactiveMask = (1 << 16) | (1 << 17);
	
	public GameManager GetGameManager(){
		return GameManager.gameManager;
	}
	
	public UIManager GetUIManager(){
		return GetGameManager().uiManager;
	}
	
	public SoundManager GetSoundManager(){
		return GetGameManager().soundManager;
	}
	
	public HudTextUI GetHudTextManager(){
		return GetGameManager().uiManager.hudUI;
	}
	
	public LevelManager GetLevelManager(){
		return GetGameManager().levelManager;
	}
	
	public LootManager GetLootManager(){
		return GetGameManager().lootManager;
	}
	
	public Level GetActiveLevel(){
		return GetLevelManager().activeLevel;
	}
	
	public Player GetActivePlayer(){
		return GetGameManager().activePlayer;
	}
	
	public bool IsTablet(){
		return GetGameManager().isTablet;
	}
	
	/// <summary>
	/// The platform checks return constants: Android is reported, never iPhone or web player.
	/// </summary>
	public bool IsIphone(){
		return false;
	}
	
	public bool IsAndroid(){
		return true;
	}
	
	public bool IsWebPlayer(){
		return false;
	}
	
}
