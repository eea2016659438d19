/*
 * Switches the player to this pickup's character class and shows the new character's name, but
 * refuses pickup when that class is already active.
 */
using UnityEngine;

public class CharacterChangePickUp : PickUp 
{
	public CharacterClass characterClass;
	public Color textColor;

	public override void PickUpObject ()
	{
		GetGameManager().ChangeCharacter((int)characterClass);

		GetActivePlayer().playerHudText.Add(GetActivePlayer().GetActiveCharacter().GetCharacterName(), textColor, 0);
	}

	public override bool CheckToPickUp ()
	{
		if (GetActivePlayer().GetActiveCharacter().characterClass == characterClass)
		{
			return false;
		}
		else
		{
			return true;
		}
	}
}
