/*
 * Unlocks the door on this object over and over: first after initialDelay plus normalDelay (8
 * seconds with the defaults), then every normalDelay seconds, with each coroutine starting the
 * next.
 */
using UnityEngine;
using System.Collections;

public class MoveDoors : GameMaster {
	UnlockDoor unlockDoor;

	public float initialDelay = 4f;
	public float normalDelay = 4f;
	void Awake () {
		unlockDoor = GetComponent<UnlockDoor>();
		StartCoroutine(InitialIEnumerator());
	}
	IEnumerator InitialIEnumerator(){
		yield return new WaitForSeconds(initialDelay);
		StartCoroutine(CoreIEnumerator());
	}
	IEnumerator CoreIEnumerator(){
		yield return new WaitForSeconds(normalDelay);
		unlockDoor.UnlockThisDoor();
		StartCoroutine(CoreIEnumerator());
	}
}
