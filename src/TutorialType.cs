/// <summary>
/// TutorialUI.tutorialMessage is indexed by the value minus one, so None shows no message.
/// </summary>
public enum TutorialType
{
	None,
	Movement,
}
