public enum PatrolType
{
	Normal,
	HitandRun,
}
