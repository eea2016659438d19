public enum CutsceneMovement
{
	None,
	MoveLeft,
	MoveRight,
	MoveUp,
}
