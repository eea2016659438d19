using UnityEngine;

/// <summary>
/// Touch button of the HUD that walks the hero left or right for as long as it is held.
/// </summary>
public class MovementButton : GameMaster {

	public bool left;
	bool pressed;

	public void SetButtonActive(bool state){
		gameObject.SetActive(state);
	}

	void OnPress(bool isDown){
		pressed = isDown;

		// Letting go stops the walk.
		if (!isDown && GetActivePlayer() != null){
			GetActivePlayer().SetMoving(false);
		}
	}

	/// <summary>
	/// A button hidden while held (a cutscene, an action) lets go of the hero.
	/// </summary>
	void OnDisable(){
		OnPress(false);
	}

	/// <summary>
	/// Each frame it is held, it turns and walks the hero as HandleInput's keyboard branch does.
	/// </summary>
	void Update(){
		if (!pressed || GetActivePlayer() == null || GetActivePlayer().IsActing()){
			return;
		}

		GetActivePlayer().GetActiveCharacter().CharacterNavigationButton(true);

		if (left){
			GetActivePlayer().SetLeft();
		} else{
			GetActivePlayer().SetRight();
		}
		GetActivePlayer().SetMoving(true);
	}
}
