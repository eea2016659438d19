public enum CutsceneAction
{
	None,
	Move,
	Roar,
}
