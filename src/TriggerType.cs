public enum TriggerType
{
	None,
	Character,
	Secrets,
	Diamonds,
	Coins,
	MonstersKilled,
}
