/*
 * Spins the object each frame by the per-axis rates times Time.deltaTime; with
 * onlyWhenGameInactive set, it spins only while the game is inactive.
 */
using UnityEngine;

public class RotateThis : GameMaster {

	public float rotateSpeedx = 100;
	public float rotateSpeedy = 100;
	public float rotateSpeedz = 100;
	
	public bool onlyWhenGameInactive;
	

	void Update () {
		
		if (onlyWhenGameInactive){
			if (!GetGameManager().IsGameActive()){
				transform.Rotate(new Vector3( rotateSpeedx, rotateSpeedy, rotateSpeedz) * Time.deltaTime);
			}
		} else{
			transform.Rotate(new Vector3( rotateSpeedx, rotateSpeedy, rotateSpeedz) * Time.deltaTime);
		}
	}
}
