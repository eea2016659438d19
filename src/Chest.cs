/*
 * Tracks one chest that opens once per level: a level reset shows it open if its reward is already
 * unlocked, and OpenChest records the find and updates the UI.
 */
using UnityEngine;

public class Chest : GameMaster 
{
	public Animator animator;
	/// <summary>
	/// Set once opened, so OpenChest acts only the first time.
	/// </summary>
	private bool chestLooted;

	void Start()
	{
		// OnEnable has already subscribed; that one is dropped first, so a reset runs Initialize once.
		GetLevelManager().levelManagerReset -= Initialize;
		GetLevelManager().levelManagerReset += Initialize;
	}


	void OnDestroy(){
		GetLevelManager().levelManagerReset -= Initialize;
	}
	void OnEnable()
	{
		GetLevelManager().levelManagerReset += Initialize;
	}

	void OnDisable()
	{
		GetLevelManager().levelManagerReset -= Initialize;
	}

	public void Initialize()
	{
		if (GetLevelManager().IsChestRewardUnlocked())
		{
			animator.SetTrigger("Open");
			chestLooted = true;
		}
	}

	public void OpenChest()
	{
		if (!chestLooted)
		{
			chestLooted = true;
			animator.SetTrigger("Open");
			GetLevelManager().ChestFound();
			GetUIManager().ShowChestUI();
			GetUIManager().coreUI.UpdateChest();
		}
	}
}
