using UnityEngine;

/// <summary>
/// Touch button of the HUD that jumps, attacks or uses the special the moment it is pressed, as
/// Player.HandleInput does for a key going down.
/// </summary>
public class NavButtons : GameMaster {

	public NavButtonType buttonType;

	public void SetButtonActive(bool state){
		gameObject.SetActive(state);
	}

	void OnPress(bool isDown){
		if (!isDown || GetActivePlayer() == null || GetActivePlayer().IsActing()){
			return;
		}

		switch (buttonType){
		case NavButtonType.Jump:
			GetActivePlayer().GetActiveCharacter().CharacterNavigationButton(false);
			GetActivePlayer().JumpNow();
			break;
		case NavButtonType.Attack:
			GetActivePlayer().GetActiveCharacter().CharacterNavigationButton(false);
			GetActivePlayer().Attack();
			break;
		case NavButtonType.Special:
			GetActivePlayer().Special();
			break;
		}
	}
}
