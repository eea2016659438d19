/// <summary>
/// Index into Player.characters; every level starts as Hero.
/// </summary>
public enum CharacterClass
{
	Hero = 0,
	Warrior = 1,
	Thief = 2,
	Mage = 3,
	Druid = 4,
	Impling = 5,
}
