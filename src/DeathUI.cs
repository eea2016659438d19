/*
 * Fills the death screen: coin count, diamond and secret markers, a random hint, a boss or normal
 * layout, the chest-reward status and the next-level button. UpdatePanel runs these in order, and
 * the chest menus are all hidden before one of them is shown.
 */
using UnityEngine;

public class DeathUI : UIMaster
{
	public override void UpdatePanel()
	{
		UpdateCoins();
		UpdateDiamonds();
		UpdateSecrets();
		// Random.Range with ints excludes the maximum, so any index from 0 to hints.Length - 1 can
		// be picked, and hints needs at least one entry.
		hintText.text = "Hint: " + hints[Random.Range(0, hints.Length)];
		if (GetLevelManager().GetActiveLevel().IsBossLevel())
		{
			normalHolder.gameObject.SetActive(false);
			bossHolder.gameObject.SetActive(true);
			// Zone numbers start at 1, so zone 1 reads index 0 of bossNames and bossDescs.
			bossName.text = bossNames[GetLevelManager().GetActiveLevel().zoneNumber - 1];
			bossDesc.text = bossDescs[GetLevelManager().GetActiveLevel().zoneNumber - 1];
		}
		else
		{
			normalHolder.gameObject.SetActive(true);
			bossHolder.gameObject.SetActive(false);
		}
		notFoundMenu.gameObject.SetActive(false);
		alreadyFoundMenu.gameObject.SetActive(false);
		foundMenu.gameObject.SetActive(false);
		// With a chest reward, the shown menu is chosen by state: already unlocked gives
		// alreadyFoundMenu, found in this level gives foundMenu with the item's icon and name, and
		// otherwise notFoundMenu.
		if (GetLevelManager().GetActiveLevel().GetLevelChestReward() != null)
		{
			subNormalHolder.gameObject.SetActive(false);
			if (!GetLevelManager().IsChestRewardUnlocked())
			{
				if (GetLevelManager().WasChestFoundInThisLevel())
				{
					notFoundMenu.gameObject.SetActive(false);
					alreadyFoundMenu.gameObject.SetActive(false);
					foundMenu.gameObject.SetActive(true);
					ShopObject rewardItem = GetLevelManager().GetActiveLevel().GetLevelChestReward().GetComponent<ShopObject>();
					if (rewardItem != null)
					{
						itemIcon.gameObject.SetActive(true);
						itemIcon.spriteName = rewardItem.GetUIIconName();
						itemName.text = rewardItem.GetName();
					}
				}
				else
				{
					notFoundMenu.gameObject.SetActive(true);
				}
			}
			else
			{
				alreadyFoundMenu.gameObject.SetActive(true);
			}
		}
		else
		{
			subNormalHolder.gameObject.SetActive(true);
		}
		// Levels below 10 show the next-level button except level 5; level 5 and levels 10 and up
		// hide it.
		if (GetLevelManager().GetActiveLevel().levelNumber < 10)
		{
			if (GetLevelManager().GetActiveLevel().levelNumber == 5)
			{
				HideNextLevelButton();
			}
			else
			{
				ShowNextLevelButton();
			}
		}
		else
		{
			HideNextLevelButton();
		}
	}

	private void HideNextLevelButton()
	{
		nextLevelButton.gameObject.SetActive(false);
		// With the next-level button hidden, the menu button moves up to -175; it sits at -265
		// when the button is shown.
		menuLevelButton.localPosition = new Vector3(0f, -175f, 0f);
	}

	private void ShowNextLevelButton()
	{
		nextLevelButton.gameObject.SetActive(true);
		menuLevelButton.localPosition = new Vector3(0f, -265f, 0f);
	}

	private void UpdateCoins()
	{
		// "N0" formats with group separators and no decimals, so 12345 shows as "12,345" under an
		// English culture.
		coinsLabel.text = GetLevelManager().GetCoins().ToString("N0");
	}

	private void UpdateDiamonds()
	{
		UpdateCollectable(diamond1, GetLevelManager().IsDiamondCollected(1));
		UpdateCollectable(diamond2, GetLevelManager().IsDiamondCollected(2));
		UpdateCollectable(diamond3, GetLevelManager().IsDiamondCollected(3));
	}

	private void UpdateSecrets()
	{
		UpdateCollectable(secret1, GetLevelManager().IsSecretCollected());
	}

	/// <summary>
	/// Shows a collected item with the UI manager's active material and a missing one with its
	/// inactive material.
	/// </summary>
	public void UpdateCollectable(Transform collectable, bool objectFound)
	{
		if (objectFound)
		{
			collectable.GetComponent<Renderer>().material = GetUIManager().GetActiveMaterial();
		}
		else
		{
			collectable.GetComponent<Renderer>().material = GetUIManager().GetInactiveMaterial();
		}
	}

	public Transform normalHolder;

	public Transform subNormalHolder;

	public Transform bossHolder;

	public UILabel bossName;

	public UILabel bossDesc;

	public UILabel coinsLabel;

	public Transform secret1;

	public Transform diamond1;

	public Transform diamond2;

	public Transform diamond3;

	public UILabel hintText;

	public string[] hints;

	public Transform foundMenu;

	public Transform notFoundMenu;

	public Transform alreadyFoundMenu;

	public UILabel itemName;

	public UISprite itemIcon;

	public string[] bossNames;

	public string[] bossDescs;

	public Transform nextLevelButton;

	public Transform menuLevelButton;
}
