public enum InitialFacing
{
	RightFacing,
	LeftFacing,
	RandomFacing,
}
