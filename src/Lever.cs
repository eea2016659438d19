/*
 * Runs a two-state lever in which lever1 and lever2 are alternate visuals, and each refresh swaps
 * which one is active. Pulling it swaps them, unlocks any UnlockDoor on the same object, and holds
 * the player in an action for half a second.
 */
using UnityEngine;
using System.Collections;

public class Lever : GameEntity {

    UnlockDoor unlockDoor;
    public Transform lever1;
    public Transform lever2;

    void Awake () {
        if (GetComponent<UnlockDoor>() != null) {
            unlockDoor = GetComponent<UnlockDoor>();
        }

        if (unlockDoor != null){
            unlockDoor.RefreshDoors();
        }

        // Awake already flips the visuals once, so at start the shown lever is the opposite of the
        // scene setup.
        RefreshLever();
    }

    public void RefreshLever () {
        if (lever1.gameObject.activeSelf) {
            lever1.gameObject.SetActive(false);
            lever2.gameObject.SetActive(true);
        }
        else {
            lever1.gameObject.SetActive(true);
            lever2.gameObject.SetActive(false);
        }
    }

    public void PullLever () {
        RefreshLever();

        if (unlockDoor != null) {
            unlockDoor.UnlockThisDoor();
        }

        StartCoroutine(PulledLeverIEnumerator());
    }

    IEnumerator PulledLeverIEnumerator () {
        // StartAction and StopAction bracket the 0.5 s pull; the active player must still exist
        // when the wait ends.
        GetActivePlayer().StartAction();
        yield return new WaitForSeconds(0.5f);
        GetActivePlayer().StopAction();
    }
}
