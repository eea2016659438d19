public enum CollectableType
{
	Diamond,
	Secret,
}
