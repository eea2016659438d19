/*
 * Adds coinValue to the level manager's coins when picked up.
 */
using UnityEngine;

public class CoinPickUp : PickUp 
{
    public int coinValue;

    public override void PickUpObject()
    {
		GetLevelManager().AddCoins(coinValue);

    }
    


}
