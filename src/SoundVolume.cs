public enum SoundVolume
{
	Low,
	Med,
	Loud,
	Soft,
}
