/*
 * Shows a tutorial message when touched, indexed by the enum value minus one, so value 1 shows
 * message 0.
 */
using UnityEngine;

public class TutorialTrigger : GameTrigger
{
    public TutorialType tutorialType = TutorialType.Movement;

    public override void TouchedTrigger()
    {
        GetUIManager().tutorialUI.ShowTutorialMessage((int)tutorialType - 1);
    }
}
