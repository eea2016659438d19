/// <summary>
/// None lets every character hurt the enemy; LevelN lets only character N (see CharacterClass).
/// </summary>
public enum CurrentWeakness
{
	None = 0,
	Level1 = 1,
	Level2 = 2,
	Level3 = 3,
	Level4 = 4,
	Level5 = 5,
}
