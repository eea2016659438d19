public enum WhenCantMove
{
	ChangeDirection,
	IdleState,
	Explode,
	ChangeMoveDirection,
}
