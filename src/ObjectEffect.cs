public enum ObjectEffect
{
	ProtectCoins,
	IncreaseSpeed,
	IncreaseGemChance,
	IncreaseHeartChance,
	IncreaseMeleeDamage,
	IncreaseMagicDamage,
	IncreaseMagicMeleeDamage,
	LongerInvincibility,
	NoDamageOnSpike,
	ChanceOfSurvivalOnDeath,
	HighlightSecretPassage,
}
