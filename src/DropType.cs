public enum DropType
{
	NoDrop,
	SmallDrop,
	UnlimitedDrop,
}
