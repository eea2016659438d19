/*
 * Reports level completion to the game manager when touched.
 */
using UnityEngine;

public class LevelCompleteTrigger : GameTrigger {

    public override void TouchedTrigger(){
        GetGameManager().LevelComplete();
    }

}
