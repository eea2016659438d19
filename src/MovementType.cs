public enum MovementType
{
	Walk,
	Fly,
}
