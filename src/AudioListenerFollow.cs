/*
 * Each frame, moves this object onto the active player, or onto the main camera when there is no
 * player.
 */
using UnityEngine;

public class AudioListenerFollow : GameMaster
{
	void Update()
	{
		if (GetActivePlayer() != null)
		{
			transform.position = GetActivePlayer().transform.position;
		}
		else
		{
			transform.position = GetGameManager().cameraController.mainCamera.transform.position;
		}
	}
}
