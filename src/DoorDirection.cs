public enum DoorDirection
{
	Downwards,
	Upwards,
	Left,
	Right,
}
