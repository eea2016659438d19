/*
 * Pickup that shows a red heart message over the player and adds 10 health when max is set,
 * otherwise 1.
 */
using UnityEngine;

public class HealthPickUp : PickUp
{
	public bool max;
	
	public override void PickUpObject(){
		
		if(max){
			GetActivePlayer().playerHudText.Add("Max Hearts", Color.red, 0f);
			GetActivePlayer().AddHealth(10);
		}else{
			GetActivePlayer().playerHudText.Add("1 Heart", Color.red, 0f);
			GetActivePlayer().AddHealth(1);
		}
		
	}
}
