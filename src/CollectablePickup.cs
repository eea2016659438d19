/*
 * Handles a diamond or secret-scroll pickup in a level. On each level reset it destroys itself if
 * the active level's zone and level already record it as unlocked, so found items do not return.
 * On pickup it reports the collection to the level manager and shows HUD text.
 */
using UnityEngine;

public class CollectablePickup : PickUp 
{
    public CollectableType collectableType = CollectableType.Diamond;

    /// <summary>
    /// Which of the level's diamonds this is; secrets ignore it, since they are checked by zone and
    /// level only.
    /// </summary>
    public int collectableNumber;

	public Color textColor;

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

	void Initialize()
	{
		if (collectableType == CollectableType.Diamond)
		{
			if (GetLevelManager().IsDiamondUnlocked(GetLevelManager().GetActiveLevel().zoneNumber, GetLevelManager().GetActiveLevel().levelNumber, collectableNumber))
			{
				Destroy(gameObject);
			}
		}

		if (collectableType == CollectableType.Secret)
		{
			if (GetLevelManager().IsSecretUnlocked(GetLevelManager().GetActiveLevel().zoneNumber, GetLevelManager().GetActiveLevel().levelNumber))
			{
				Destroy(gameObject);
			}
		}
	}

    public override void PickUpObject()
    {

        // Only the branch matching collectableType runs, and other types do nothing.
        if (collectableType == CollectableType.Diamond)
        {
            GetLevelManager().CollectDiamond(collectableNumber);
			GetActivePlayer().playerHudText.Add("Diamond", textColor, 0);
        }

        if (collectableType == CollectableType.Secret)
        {
            GetLevelManager().CollectSecret();
			GetActivePlayer().playerHudText.Add("Scroll", textColor, 0);
        }
    }

    
}
