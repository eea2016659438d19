/*
 * Shows the options screen with the holder for the current platform and sets the music and sound
 * sprites from the sound manager's settings.
 */
using UnityEngine;

public class OptionsUI : UIMaster
{
	public Transform background;
	public Transform optionsHolder;
	public Transform optionsHolderAndroid;
	public UISprite musicButton;
	public UISprite soundButton;
	public UISprite musicButtonAndroid;
	public UISprite soundButtonAndroid;
	public override void HideUI(){
		panel.gameObject.SetActive(false);
		background.gameObject.SetActive(false);
	}
	public override void UpdatePanel(){
		background.gameObject.SetActive(true);
		if (IsAndroid()){
			optionsHolderAndroid.gameObject.SetActive(true);
			optionsHolder.gameObject.SetActive(false);
		}
		else if (IsIphone()){
			optionsHolderAndroid.gameObject.SetActive(false);
			optionsHolder.gameObject.SetActive(true);
		}
		UpdateSoundButton();
		UpdateMusicButton();
	}
	/// <summary>
	/// Sets the sprite on both platform variants, whichever holder is visible.
	/// </summary>
	public void UpdateMusicButton(){
		if (GetSoundManager().IsMusicOn()){
			musicButton.spriteName = "MusicOn";
			musicButtonAndroid.spriteName = "MusicOn";
		}
		else{
			musicButton.spriteName = "MusicOff";
			musicButtonAndroid.spriteName = "MusicOff";
		}
	}
	public void UpdateSoundButton(){
		if (GetSoundManager().IsSoundOn()){
			soundButton.spriteName = "SoundOn";
			soundButtonAndroid.spriteName = "SoundOn";
		}
		else{
			soundButton.spriteName = "SoundOff";
			soundButtonAndroid.spriteName = "SoundOff";
		}
	}
}
