/*
 * Ends the game when a player-tagged object with a Player component enters while the game is
 * active.
 */
using UnityEngine;

public class Pit : GameMaster {
	void OnTriggerEnter(Collider collision) {
		if (collision.gameObject.tag == "player" && collision.GetComponent<Player>() != null && GetGameManager().IsGameActive()){
			GetGameManager().GameOver();
		}
	}
}
