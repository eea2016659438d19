using System;
using UnityEngine;

/// <summary>
/// Screen after the player dies: coins, diamonds, secret, a random hint, boss info and chest reward
/// state.
/// </summary>
public class DeathUI : UIMaster
{
	public override void UpdatePanel()
	{
		this.UpdateCoins();
		this.UpdateDiamonds();
		this.UpdateSecrets();
		// Random.Range with ints excludes the upper bound, so every hint index is valid; an empty
		// hints array fails here.
		this.hintText.text = "Hint: " + this.hints[UnityEngine.Random.Range(0, this.hints.Length)];
		if (this.GetLevelManager().GetActiveLevel().IsBossLevel())
		{
			this.normalHolder.gameObject.SetActive(false);
			this.bossHolder.gameObject.SetActive(true);
			// Boss names and descriptions are indexed by zone, zone 1 at index 0.
			this.bossName.text = this.bossNames[this.GetLevelManager().GetActiveLevel().zoneNumber - 1];
			this.bossDesc.text = this.bossDescs[this.GetLevelManager().GetActiveLevel().zoneNumber - 1];
		}
		else
		{
			this.normalHolder.gameObject.SetActive(true);
			this.bossHolder.gameObject.SetActive(false);
		}
		this.notFoundMenu.gameObject.SetActive(false);
		this.alreadyFoundMenu.gameObject.SetActive(false);
		this.foundMenu.gameObject.SetActive(false);
		if (this.GetLevelManager().GetActiveLevel().GetLevelChestReward() != null)
		{
			this.subNormalHolder.gameObject.SetActive(false);
			// Three states: reward already unlocked, chest found this run but not yet unlocked, or
			// not found.
			if (!this.GetLevelManager().IsChestRewardUnlocked())
			{
				if (this.GetLevelManager().WasChestFoundInThisLevel())
				{
					this.notFoundMenu.gameObject.SetActive(false);
					this.alreadyFoundMenu.gameObject.SetActive(false);
					this.foundMenu.gameObject.SetActive(true);
					CollectableObject levelChestReward = this.GetLevelManager().GetActiveLevel().GetLevelChestReward();
					ShopObject component = levelChestReward.GetComponent<ShopObject>();
					if (component != null)
					{
						this.itemIcon.gameObject.SetActive(true);
						this.itemIcon.spriteName = component.GetUIIconName();
						this.itemName.text = component.GetName();
					}
				}
				else
				{
					this.notFoundMenu.gameObject.SetActive(true);
				}
			}
			else
			{
				this.alreadyFoundMenu.gameObject.SetActive(true);
			}
		}
		else
		{
			this.subNormalHolder.gameObject.SetActive(true);
		}
		// Next-level button shows only for levels below 10 other than level 5.
		if (this.GetLevelManager().GetActiveLevel().levelNumber < 10)
		{
			if (this.GetLevelManager().GetActiveLevel().levelNumber == 5)
			{
				this.HideNextLevelButton();
			}
			else
			{
				this.ShowNextLevelButton();
			}
		}
		else
		{
			this.HideNextLevelButton();
		}
	}

	private void HideNextLevelButton()
	{
		this.nextLevelButton.gameObject.SetActive(false);
		// The menu button moves up to fill the space of the hidden next-level button.
		this.menuLevelButton.localPosition = new Vector3(0f, -175f, 0f);
	}

	private void ShowNextLevelButton()
	{
		this.nextLevelButton.gameObject.SetActive(true);
		this.menuLevelButton.localPosition = new Vector3(0f, -265f, 0f);
	}

	private void UpdateCoins()
	{
		// "N0" adds digit grouping with no decimals, for example 12345 shows as 12,345.
		this.coinsLabel.text = this.GetLevelManager().GetCoins().ToString("N0");
	}

	private void UpdateDiamonds()
	{
		this.UpdateCollectable(this.diamond1, this.GetLevelManager().IsDiamondCollected(1));
		this.UpdateCollectable(this.diamond2, this.GetLevelManager().IsDiamondCollected(2));
		this.UpdateCollectable(this.diamond3, this.GetLevelManager().IsDiamondCollected(3));
	}

	private void UpdateSecrets()
	{
		this.UpdateCollectable(this.secret1, this.GetLevelManager().IsSecretCollected());
	}

	public void UpdateCollectable(Transform collectable, bool objectFound)
	{
		if (objectFound)
		{
			collectable.GetComponent<Renderer>().material = this.GetUIManager().GetActiveMaterial();
		}
		else
		{
			collectable.GetComponent<Renderer>().material = this.GetUIManager().GetInactiveMaterial();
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
