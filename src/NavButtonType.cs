public enum NavButtonType
{
	Jump,
	Attack,
	Special,
}
