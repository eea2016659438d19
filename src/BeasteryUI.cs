/*
 * Bestiary panel that cycles through an EnemyData list, one beast at a time. ShowUI records the
 * camera root position and shows the current entry. UpdatePanel steps the index with wraparound
 * and replaces the displayed model. It shows name and text only for beasts whose save flag reads
 * 1, and greys out undiscovered models instead. The camera root tweens vertically from the
 * recorded position according to each beast's height, and HideUI removes the model and the panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BeasteryUI : UIMaster
{
	public UILabel title;
	public UILabel desc;
	public UILabel ability;
	public Transform comingSoonText;
	public Transform character;
	public Transform activeCharacter;
	public EnemyData[] beasts;
	public Transform background;
	Vector3 cameraPosition;
	public int currentBeast;
    public Color inactiveColor;
	
	public override void ShowUI()
	{
		panel.gameObject.SetActive(true);
		cameraPosition = GetGameManager().cameraController.GetCameraRoot().position;
		UpdatePanel(0);
	}
	
	public void UpdatePanel(int movement)
	{
        background.gameObject.SetActive(true);
		currentBeast = currentBeast + movement;
		
		// Wraps at both ends: with 5 beasts, moving +1 from 4 gives 0 and moving -1 from 0 gives
		// 4.
		if (currentBeast >= beasts.Length)
		{
			currentBeast = 0;
		}
		else if (currentBeast < 0)
		{
			currentBeast = beasts.Length-1;
		}
		
		if (activeCharacter != null)
		{
			Destroy(activeCharacter.gameObject);
		}
		
		EnemyData beastData = beasts[currentBeast];
		
		activeCharacter = (Transform)Instantiate(beastData.GetEnemyIcon(), character.position, character.rotation);
		activeCharacter.parent = character;
		activeCharacter.localScale = new Vector3(1f, 1f, 1f);
		activeCharacter.localPosition = new Vector3(0f, 0f, 0f);
		
		if (beastData.HasMonsterBeenLaunched())
		{
			comingSoonText.gameObject.SetActive(false);
		}
		else
		{
			comingSoonText.gameObject.SetActive(true);
		}

        if (GetGameManager().GetSaveData(beastData.GetEnemyID() + "Found") == 1)
        {
            title.text = beastData.GetEnemyName();
            desc.text = beastData.GetEnemyDesc();
            ability.text = "Abilities: " + beastData.GetEnemyAbility();
        }
        else
        {
            title.text = "???";
            desc.text = "This demon has not been discovered yet.";
            ability.text = "Abilities: Unknown";
            UIIcon icon = activeCharacter.GetComponent<UIIcon>();
            for (int i = 0; i < icon.renderers.Length;i++)
            {
                // Only RGB is copied, so alpha takes the constructor's default of 1.
                icon.renderers[i].material.color = new Color(inactiveColor.r, inactiveColor.g, inactiveColor.b);
            }
        }

		// The offset is height minus 1, so a beast of height 3 raises the camera 2 units above the
		// recorded position.
		TweenPosition.Begin(GetGameManager().cameraController.GetCameraRoot().gameObject, 0.5f, cameraPosition + new Vector3(0f, beastData.GetHeight()-1f, 0f));
	}
	
	public int GetNumberOfMonsters()
	{
		// Counts discovered beasts using the same save flag that UpdatePanel checks.
		int monsterCount = 0;
		for (int i = 0; i < beasts.Length; i++)
		{
			if (GetGameManager().GetSaveData(beasts[i].GetEnemyID() + "Found") == 1)
			{
				monsterCount++;
			}
		}
		return monsterCount;
	}
	
	public override void HideUI()
	{
		if(activeCharacter != null)
		{
			Destroy(activeCharacter.gameObject);
		}
		panel.gameObject.SetActive(false);
        background.gameObject.SetActive(false);
    }
}
