/*
 * Pair of labels above a house: the message and house name fade in over 0.2 s when shown and fade
 * out when hidden.
 */
using UnityEngine;

public class HouseHudText : MonoBehaviour
{
	public UILabel messageText;
	public UILabel houseNameText;

	public void SetMessageText(string newMessageText, string houseName){
		
		messageText.text = newMessageText;
		houseNameText.text = houseName;
	}
	
	public void ShowHudText(){
		
		// Alpha is snapped to 0 first, so the fade always runs its full range even if an earlier
		// fade was cut short.
		TweenAlpha.Begin(messageText.gameObject, 0f, 0f);
		TweenAlpha.Begin(houseNameText.gameObject, 0f, 0f);
		
		//Fade in the hud
		TweenAlpha.Begin(messageText.gameObject, 0.2f, 1);
		TweenAlpha.Begin(houseNameText.gameObject, 0.2f, 1);
		
	}
	
	public void HideHudTextImmediate(){
		TweenAlpha.Begin(messageText.gameObject, 0f, 0f);
		TweenAlpha.Begin(houseNameText.gameObject, 0f, 0f);
	}
	
	public void HideHudText(){
		
		// Starts from full alpha, for the same reason, before fading out.
		TweenAlpha.Begin(messageText.gameObject, 0f, 1);
		TweenAlpha.Begin(houseNameText.gameObject, 0f, 1);
		
		//Fade out hud
		TweenAlpha.Begin(messageText.gameObject, 0.2f, 0f);
		TweenAlpha.Begin(houseNameText.gameObject, 0.2f, 0f);
		
		
	}
}
