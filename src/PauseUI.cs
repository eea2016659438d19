/*
 * Refreshes the pause screen's music and sound buttons so their sprites show the sound manager's
 * current on or off settings.
 */
using UnityEngine;

public class PauseUI : UIMaster
{
	public UISprite musicButton;
	public UISprite soundButton;
	public override void UpdatePanel(){
		UpdateSoundButton();
		UpdateMusicButton();
	}
	public void UpdateMusicButton(){
		if (GetSoundManager().IsMusicOn()){
			musicButton.spriteName = "MusicOn";
		}
		else{
			musicButton.spriteName = "MusicOff";
		}
	}
	public void UpdateSoundButton(){
		if (GetSoundManager().IsSoundOn()){
			soundButton.spriteName = "SoundOn";
		}
		else{
			soundButton.spriteName = "SoundOff";
		}
	}
}
